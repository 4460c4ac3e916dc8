using System.Security.Cryptography;
using System.Text;

namespace Core.Utils
{
    public static class StringExtensions
    {
        /// <summary>
        /// MD5 of the UTF-8 bytes, as 32 upper-case hex digits.
        /// </summary>
        public static string CalculateMD5Hash(this string input)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            StringBuilder builder = new StringBuilder();
            foreach (byte b in hash)
            {
                builder.Append(b.ToString("X2"));
            }
            return builder.ToString();
        }
    }
}
