using System.Collections;
using System.IO;
using Core.Utils;

namespace Core.Localisation
{
    /// <summary>
    /// The game's texts by key, in English, from the table Texts.json that is built into the
    /// assembly. A key missing from the table returns the key itself.
    /// </summary>
    public static class TextManager
    {
        private const string TABLE_RESOURCE = "Core.Localisation.Texts.json";

        private static Hashtable s_texts;

        public static string Get(string key)
        {
            if (s_texts == null)
            {
                using (Stream stream = typeof(TextManager).Assembly.GetManifestResourceStream(TABLE_RESOURCE))
                using (StreamReader reader = new StreamReader(stream))
                {
                    s_texts = (Hashtable)JSON.JsonDecode(reader.ReadToEnd());
                }
            }
            string text = key == null ? null : s_texts[key] as string;
            return text ?? key;
        }
    }
}
