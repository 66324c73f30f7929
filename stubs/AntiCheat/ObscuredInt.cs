// Stand-in for Anti-Cheat Toolkit's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): an int kept
// in memory masked with a random key of its own, read and written like a plain int.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Keeps no decoy copy for a cheating detector, unlike the toolkit's ObscuredInt, whose
    /// detector can notice a value edited in memory; in this stub such an edit is never reported.
    /// </summary>
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private int m_key;
        private int m_hidden;

        private ObscuredInt(int value)
        {
            m_key = ObscuredKeys.NextInt();
            m_hidden = value ^ m_key;
        }

        private int Value
        {
            get { return m_hidden ^ m_key; }
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.Value;
        }

        public static ObscuredInt operator ++(ObscuredInt value)
        {
            return new ObscuredInt(value.Value + 1);
        }

        public static ObscuredInt operator --(ObscuredInt value)
        {
            return new ObscuredInt(value.Value - 1);
        }

        public bool Equals(ObscuredInt other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt && Equals((ObscuredInt)obj);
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

    internal static class ObscuredKeys
    {
        internal static int NextInt()
        {
            int key = 0;
            while (key == 0)
            {
                key = Random.Shared.Next(int.MinValue, int.MaxValue);
            }
            return key;
        }

        internal static long NextLong()
        {
            long key = 0;
            while (key == 0)
            {
                key = Random.Shared.NextInt64(long.MinValue, long.MaxValue);
            }
            return key;
        }
    }
}
