// Stand-in for Anti-Cheat Toolkit's ObscuredFloat (CodeStage.AntiCheat.ObscuredTypes): a float
// whose bits are kept in memory masked with a random key of its own, read and written like a float.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Keeps no decoy copy for a cheating detector, unlike the toolkit's ObscuredFloat, whose
    /// detector can notice a value edited in memory; here such an edit goes unreported.
    /// </summary>
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        private int m_key;
        private int m_hidden;

        private ObscuredFloat(float value)
        {
            m_key = ObscuredKeys.NextInt();
            m_hidden = BitConverter.SingleToInt32Bits(value) ^ m_key;
        }

        private float Value
        {
            get { return BitConverter.Int32BitsToSingle(m_hidden ^ m_key); }
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.Value;
        }

        public static ObscuredFloat operator ++(ObscuredFloat value)
        {
            return new ObscuredFloat(value.Value + 1f);
        }

        public static ObscuredFloat operator --(ObscuredFloat value)
        {
            return new ObscuredFloat(value.Value - 1f);
        }

        public bool Equals(ObscuredFloat other)
        {
            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredFloat && Equals((ObscuredFloat)obj);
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
