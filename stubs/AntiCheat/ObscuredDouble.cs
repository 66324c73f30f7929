// Stand-in for Anti-Cheat Toolkit's ObscuredDouble (CodeStage.AntiCheat.ObscuredTypes): a double
// whose bits are kept in memory masked with a random key of its own, read and written like a double.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredDouble : IEquatable<ObscuredDouble>
    {
        private long m_key;
        private long m_hidden;

        private ObscuredDouble(double value)
        {
            m_key = ObscuredKeys.NextLong();
            m_hidden = BitConverter.DoubleToInt64Bits(value) ^ m_key;
        }

        private double Value
        {
            get { return BitConverter.Int64BitsToDouble(m_hidden ^ m_key); }
        }

        public static implicit operator ObscuredDouble(double value)
        {
            return new ObscuredDouble(value);
        }

        public static implicit operator double(ObscuredDouble value)
        {
            return value.Value;
        }

        public bool Equals(ObscuredDouble other)
        {
            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredDouble && Equals((ObscuredDouble)obj);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public string ToString(string format)
        {
            return Value.ToString(format);
        }
    }
}
