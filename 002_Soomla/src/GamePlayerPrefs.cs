/*
 * Offers a PlayerPrefs-style static API whose getters, setters and deletes pass straight through
 * to GameStorage. Values therefore go to the Soomla-backed key-value store under GameStorage's key
 * prefix, not to Unity's PlayerPrefs. Save does nothing, and DeleteAll throws on every call.
 */
using UnityEngine;
using UnityEngine.UI;
using GUI_Animations;

    public static class GamePlayerPrefs
    {
        public static void Save()
        {
            
        }

        public static string GetString(string key, string def = "")
        {
            return GameStorage.GetValue(key, def);
        }

        public static int GetInt(string key, int def = 0)
        {
            return GameStorage.GetValue(key, def);
        }

        public static float GetFloat(string key, float def = 0f)
        {
            return GameStorage.GetValue(key, def);
        }

        public static bool GetBool(string key, bool def = false)
        {
            return GameStorage.GetValue(key, def);
        }

        public static void SetString(string key, string val)
        {
            GameStorage.SetValue(key, val);
        }

        public static void SetInt(string key, int val)
        {
            GameStorage.SetValue(key, val);
        }

        public static void SetFloat(string key, float val)
        {
            GameStorage.SetValue(key, val);
        }

        public static void SetBool(string key, bool val)
        {
            GameStorage.SetValue(key, val);
        }

        public static bool HasKey(string key)
        {
            // With a null default, GetValue returns null whenever the stored value is null or
            // empty, so a key holding an empty string reports as absent.
            string val = GameStorage.GetValue(key, null);

            return val != null;
        }

        public static void DeleteKey(string key)
        {
            GameStorage.DeleteKeyValue(key);
        }

        public static void DeleteAll()
        {
           throw new System.Exception("DeleteAll is not possible with this version of GamePlayerPrefs");
        }
    }
