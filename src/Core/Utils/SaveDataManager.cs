using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public class SaveDataManager : Core.Utils.MonoSingleton<Core.Utils.SaveDataManager>
    {
        protected override void Init() { }
        public void Save(bool p0) { throw new System.NotImplementedException(); }
        public static string GetString(string key, string defaultValue) { throw new System.NotImplementedException(); }
        public static void SetString(string key, string value) { throw new System.NotImplementedException(); }
        public static int GetInt(string key, int defaultValue = 0) { throw new System.NotImplementedException(); }
        public static int GetInt(string key, string subKey, int defaultValue = 0) { throw new System.NotImplementedException(); }
        public static void SetInt(string key, int value) { throw new System.NotImplementedException(); }
        public static void SetInt(string key, string subKey, int value) { throw new System.NotImplementedException(); }
        public static bool GetBool(string key, bool defaultValue = false) { throw new System.NotImplementedException(); }
        public static bool GetBool(string key, string subKey, bool defaultValue = false) { throw new System.NotImplementedException(); }
        public static void SetBool(string key, bool value) { throw new System.NotImplementedException(); }
        public static void SetBool(string key, string subKey, bool value) { throw new System.NotImplementedException(); }
        public static long GetLong(string key, long defaultValue = 0) { throw new System.NotImplementedException(); }
        public static void SetLong(string key, long value) { throw new System.NotImplementedException(); }
        public static float GetFloat(string key, float defaultValue = 0) { throw new System.NotImplementedException(); }
        public static void SetFloat(string key, float value) { throw new System.NotImplementedException(); }
    }
}
