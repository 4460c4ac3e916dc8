using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Core.XP;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Saved key/value data. Each key lives in the bucket that registered it (key + subKey is
    /// stored in the bucket of key); keys no bucket registered go to BucketDefault. Everything is
    /// read from one JSON file under Application.persistentDataPath on first use and written back
    /// by Save, when the app goes to the background and when the manager is destroyed (app quit).
    /// </summary>
    public class SaveDataManager : MonoSingleton<SaveDataManager>
    {
        private const string FILE_NAME = "SaveData.json";

        private static List<BucketBase> s_buckets;
        private static Dictionary<string, BucketBase> s_keyBucketDict;
        private static string s_loadedFolder;
        private static bool s_dirty;

        protected override void Init()
        {
            Load();
        }

        #region Unity Messages

        /// <summary>
        /// Going to the background first lets the game store its latest values (OnPrePause), then
        /// saves.
        /// </summary>
        protected virtual void OnApplicationPause(bool paused)
        {
            OnPrePause(paused);
            if (paused)
            {
                Save(false);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Save(false);
            // The next use reads the file again, as a restarted app would.
            s_buckets = null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the data file; unless force is set, only when something changed since the last
        /// save.
        /// </summary>
        public void Save(bool force)
        {
            if (s_buckets == null || (!s_dirty && !force))
            {
                return;
            }
            Hashtable file = new Hashtable();
            foreach (BucketBase bucket in s_buckets)
            {
                file[bucket.GetBucketKey()] = bucket.GetData();
            }
            Directory.CreateDirectory(s_loadedFolder);
            File.WriteAllText(Path.Combine(s_loadedFolder, FILE_NAME), JSON.JsonEncode(file));
            s_dirty = false;
        }

        /// <summary>
        /// The data of the buckets that allow cloud save, by bucket key, to send to the server.
        /// </summary>
        public static Hashtable GetCloudSaveData()
        {
            Load();
            Hashtable data = new Hashtable();
            foreach (BucketBase bucket in s_buckets)
            {
                if (bucket.GetAllowsCloudSave())
                {
                    data[bucket.GetBucketKey()] = bucket.GetData().Clone();
                }
            }
            return data;
        }

        /// <summary>
        /// Hands the server's saved data (by bucket key) to the buckets that allow cloud save.
        /// </summary>
        public static void HandleServerData(Hashtable serverData)
        {
            Load();
            foreach (BucketBase bucket in s_buckets)
            {
                Hashtable data = serverData[bucket.GetBucketKey()] as Hashtable;
                if (data != null && bucket.GetAllowsCloudSave())
                {
                    bucket.HandleBucketServerData(data);
                    s_dirty = true;
                }
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            return GetString(key, null, defaultValue);
        }

        public static string GetString(string key, string subKey, string defaultValue)
        {
            object value = GetValue(key, subKey);
            return value == null ? defaultValue : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            SetValue(key, null, value);
        }

        public static void SetString(string key, string subKey, string value)
        {
            SetValue(key, subKey, value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return GetInt(key, null, defaultValue);
        }

        public static int GetInt(string key, string subKey, int defaultValue = 0)
        {
            object value = GetValue(key, subKey);
            return value == null ? defaultValue : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            SetValue(key, null, (long)value);
        }

        public static void SetInt(string key, string subKey, int value)
        {
            SetValue(key, subKey, (long)value);
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            return GetBool(key, null, defaultValue);
        }

        public static bool GetBool(string key, string subKey, bool defaultValue = false)
        {
            object value = GetValue(key, subKey);
            return value == null ? defaultValue : Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        public static void SetBool(string key, bool value)
        {
            SetValue(key, null, value);
        }

        public static void SetBool(string key, string subKey, bool value)
        {
            SetValue(key, subKey, value);
        }

        public static long GetLong(string key, long defaultValue = 0)
        {
            return GetLong(key, null, defaultValue);
        }

        public static long GetLong(string key, string subKey, long defaultValue = 0)
        {
            object value = GetValue(key, subKey);
            return value == null ? defaultValue : Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public static void SetLong(string key, long value)
        {
            SetValue(key, null, value);
        }

        public static void SetLong(string key, string subKey, long value)
        {
            SetValue(key, subKey, value);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return GetFloat(key, null, defaultValue);
        }

        public static float GetFloat(string key, string subKey, float defaultValue = 0)
        {
            object value = GetValue(key, subKey);
            return value == null ? defaultValue : Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            SetValue(key, null, value);
        }

        public static void SetFloat(string key, string subKey, float value)
        {
            SetValue(key, subKey, value);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called when the app goes to the background or comes back, before the data is saved, so
        /// the game can store its latest values.
        /// </summary>
        protected virtual void OnPrePause(bool paused)
        {
        }

        #endregion

        #region Private Methods

        private static object GetValue(string key, string subKey)
        {
            return GetBucket(key).GetData()[key + subKey];
        }

        private static void SetValue(string key, string subKey, object value)
        {
            Hashtable data = GetBucket(key).GetData();
            if (value == null)
            {
                data.Remove(key + subKey);
            }
            else
            {
                data[key + subKey] = value;
            }
            s_dirty = true;
        }

        private static BucketBase GetBucket(string key)
        {
            Load();
            BucketBase bucket;
            return s_keyBucketDict.TryGetValue(key, out bucket) ? bucket : s_buckets[0];
        }

        /// <summary>
        /// Registers the buckets (BucketDefault first, for keys no bucket owns) and reads the data
        /// file, unless already done for the current data folder.
        /// </summary>
        private static void Load()
        {
            string folder = Application.persistentDataPath;
            if (s_buckets != null && s_loadedFolder == folder)
            {
                return;
            }
            s_loadedFolder = folder;
            s_dirty = false;
            s_buckets = new List<BucketBase>
            {
                new BucketDefault(), new BucketAds(), new BucketAnalyticsUAEvents(), new BucketCrossPromotion(),
                new BucketGDPR(), new BucketOnboardingLevelSkip(), new BucketBank(), new BucketHaptic(),
                new BucketPalette(), new BucketThemeManager(), new BucketXP(), new BucketSpecialOffer(),
            };
            s_keyBucketDict = new Dictionary<string, BucketBase>();
            foreach (BucketBase bucket in s_buckets)
            {
                bucket.AddKeys(s_keyBucketDict);
            }

            string path = Path.Combine(folder, FILE_NAME);
            Hashtable file = File.Exists(path) ? JSON.JsonDecode(File.ReadAllText(path)) as Hashtable : null;
            if (file == null)
            {
                return;
            }
            foreach (BucketBase bucket in s_buckets)
            {
                Hashtable data = file[bucket.GetBucketKey()] as Hashtable;
                if (data != null)
                {
                    foreach (DictionaryEntry entry in data)
                    {
                        bucket.GetData()[entry.Key] = entry.Value;
                    }
                }
            }
        }

        #endregion
    }
}
