using System;
using System.Collections;
using System.Collections.Generic;

namespace Core
{
    public class BigInteger
    {
        public BigInteger() { throw new System.NotImplementedException(); }
        public BigInteger(string value) { throw new System.NotImplementedException(); }
        public static implicit operator Core.BigInteger(int value) { throw new System.NotImplementedException(); }
        public static implicit operator Core.BigInteger(long value) { throw new System.NotImplementedException(); }
        public static implicit operator Core.BigInteger(ulong value) { throw new System.NotImplementedException(); }
        public static Core.BigInteger operator +(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static Core.BigInteger operator -(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static Core.BigInteger operator *(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static Core.BigInteger operator /(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static bool operator <(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static bool operator >(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static bool operator <=(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static bool operator >=(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static bool operator ==(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static bool operator !=(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static Core.BigInteger Max(Core.BigInteger a, Core.BigInteger b) { throw new System.NotImplementedException(); }
        public static Core.BigInteger Pow(Core.BigInteger value, int exponent) { throw new System.NotImplementedException(); }
        public override string ToString() { throw new System.NotImplementedException(); }
    }
}
