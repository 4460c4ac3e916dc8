using System.Globalization;

namespace Core
{
    /// <summary>
    /// Whole number of any size, used for every money amount. A reference type, so a field can be
    /// null until loaded; the arithmetic is done by System.Numerics.BigInteger. Division truncates
    /// toward zero, and ToString gives the plain decimal digits that the string constructor reads
    /// back.
    /// </summary>
    public class BigInteger
    {
        private readonly System.Numerics.BigInteger m_value;

        #region Constructors

        public BigInteger()
        {
            m_value = System.Numerics.BigInteger.Zero;
        }

        public BigInteger(string value)
        {
            m_value = System.Numerics.BigInteger.Parse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }

        private BigInteger(System.Numerics.BigInteger value)
        {
            m_value = value;
        }

        #endregion

        #region Conversions

        public static implicit operator BigInteger(int value)
        {
            return new BigInteger(value);
        }

        public static implicit operator BigInteger(long value)
        {
            return new BigInteger(value);
        }

        public static implicit operator BigInteger(ulong value)
        {
            return new BigInteger(value);
        }

        #endregion

        #region Operators

        public static BigInteger operator +(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_value + b.m_value);
        }

        public static BigInteger operator -(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_value - b.m_value);
        }

        public static BigInteger operator *(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_value * b.m_value);
        }

        public static BigInteger operator /(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_value / b.m_value);
        }

        public static bool operator <(BigInteger a, BigInteger b)
        {
            return a.m_value < b.m_value;
        }

        public static bool operator >(BigInteger a, BigInteger b)
        {
            return a.m_value > b.m_value;
        }

        public static bool operator <=(BigInteger a, BigInteger b)
        {
            return a.m_value <= b.m_value;
        }

        public static bool operator >=(BigInteger a, BigInteger b)
        {
            return a.m_value >= b.m_value;
        }

        /// <summary>
        /// Compares values; null equals only null, so `amount != null` works as a null check.
        /// </summary>
        public static bool operator ==(BigInteger a, BigInteger b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return ReferenceEquals(a, b);
            }
            return a.m_value == b.m_value;
        }

        public static bool operator !=(BigInteger a, BigInteger b)
        {
            return !(a == b);
        }

        #endregion

        #region Public Methods

        public static BigInteger Max(BigInteger a, BigInteger b)
        {
            return a >= b ? a : b;
        }

        public static BigInteger Pow(BigInteger value, int exponent)
        {
            return new BigInteger(System.Numerics.BigInteger.Pow(value.m_value, exponent));
        }

        public override bool Equals(object obj)
        {
            BigInteger other = obj as BigInteger;
            return !ReferenceEquals(other, null) && other.m_value == m_value;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public override string ToString()
        {
            return m_value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
