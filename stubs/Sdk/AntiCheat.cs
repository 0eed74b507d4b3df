// Replacement for the anti-cheat toolkit (CodeStage.AntiCheat), written from the game's calls:
// obscured ints kept masked in memory, masked saves, and the two cheat detectors.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    using CodeStage.AntiCheat.Detectors;

    /// <summary>An int kept XOR-masked with a per-instance key, with a hidden check that finds a
    /// masked value changed from outside.</summary>
    public struct ObscuredInt
    {
        static readonly System.Random s_Keys = new System.Random();

        int m_Key;
        int m_Hidden;
        int m_CheckKey;
        int m_Check;

        ObscuredInt(int value)
        {
            lock (s_Keys)
            {
                m_Key = s_Keys.Next(1, int.MaxValue);
                m_CheckKey = s_Keys.Next(1, int.MaxValue);
            }
            m_Hidden = value ^ m_Key;
            m_Check = value ^ m_CheckKey;
        }

        int Value
        {
            get
            {
                int value = m_Hidden ^ m_Key;
                if ((value ^ m_CheckKey) != m_Check)
                {
                    ObscuredCheatingDetector.Detected();
                }
                return value;
            }
        }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }
        public static ObscuredInt operator ++(ObscuredInt a) { return a.Value + 1; }
        public static ObscuredInt operator --(ObscuredInt a) { return a.Value - 1; }
        public static ObscuredInt operator +(ObscuredInt a, ObscuredInt b) { return a.Value + b.Value; }
        public static ObscuredInt operator -(ObscuredInt a, ObscuredInt b) { return a.Value - b.Value; }
        public override string ToString() { return Value.ToString(); }
    }
}

namespace CodeStage.AntiCheat.Storage
{
    /// <summary>Values kept in PlayerPrefs in a masked form rather than as plain text.</summary>
    public static class ObscuredPrefs
    {
        static long Mask(string key)
        {
            long h = 1469598103934665603L;
            foreach (char c in key)
            {
                h = (h ^ c) * 1099511628211L;
            }
            return h;
        }

        static string Encode(string key, long value)
        {
            return Convert.ToBase64String(BitConverter.GetBytes(value ^ Mask(key)));
        }

        static long Decode(string key, string text)
        {
            return BitConverter.ToInt64(Convert.FromBase64String(text), 0) ^ Mask(key);
        }

        public static void SetInt(string key, int value) { SetLong(key, value); }
        public static int GetInt(string key, int defaultValue) { return (int)GetLong(key, defaultValue); }
        public static void SetLong(string key, long value) { PlayerPrefs.SetString(key, Encode(key, value)); }

        public static long GetLong(string key, long defaultValue)
        {
            return PlayerPrefs.HasKey(key) ? Decode(key, PlayerPrefs.GetString(key)) : defaultValue;
        }

        public static void Save() { PlayerPrefs.Save(); }
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    /// <summary>Called back when an obscured value finds its masked value tampered.</summary>
    public static class ObscuredCheatingDetector
    {
        static Action s_Callback;

        public static void StartDetection(Action callback) { s_Callback = callback; }

        internal static void Detected()
        {
            if (s_Callback != null)
            {
                s_Callback();
            }
        }
    }

    /// <summary>Nothing here can speed the engine up from outside, so it only holds the callback.</summary>
    public static class SpeedHackDetector
    {
        static Action s_Callback;

        public static void StartDetection(Action callback) { s_Callback = callback; }
    }
}
