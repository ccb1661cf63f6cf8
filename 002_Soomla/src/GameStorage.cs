/*
 * Wraps Soomla's KeyValueStorage with typed get and set overloads that funnel into the string
 * pair. Every int, float and bool is stored as its string form and parsed back with
 * System.Convert, and every key gets a fixed prefix before it reaches the store.
 */
using UnityEngine;
using Soomla;

public static class GameStorage
{
    private const string GAME_KEY_PREFIX = "game.";
    #region Get

    public static string GetValue(string key, string def = "")
    {
        string val = KeyValueStorage.GetValue(GenerateDBKey(key));

        // An empty stored string is treated like a missing one and yields the default.
        if (string.IsNullOrEmpty(val))
        {
            val = def;
        }

        return val;
    }

    public static int GetValue(string key, int def = 0)
    {
        // The default is turned into a string so it can flow through the string overload; a stored
        // value that isn't an integer makes ToInt32 throw.
        return System.Convert.ToInt32(GetValue(key, System.Convert.ToString(def)));
    }

    public static float GetValue(string key, float def = 0f)
    {
        return (float)System.Convert.ToDouble(GetValue(key, System.Convert.ToString(def)));
    }

    public static bool GetValue(string key, bool def = false)
    {
        // def.ToString() gives "True" or "False", which Convert.ToBoolean parses back.
        return System.Convert.ToBoolean(GetValue(key, def.ToString()));
    }

    #endregion

    #region Set

    public static void SetValue(string key, string val)
    {
        KeyValueStorage.SetValue(GenerateDBKey(key), val);
    }

    public static void SetValue(string key, int val)
    {
        SetValue(key, System.Convert.ToString(val));
    }

    public static void SetValue(string key, float val)
    {
        SetValue(key, System.Convert.ToString(val));
    }

    public static void SetValue(string key, bool val)
    {
        SetValue(key, System.Convert.ToString(val));
    }

    #endregion

    public static void DeleteKeyValue(string key)
    {
        KeyValueStorage.DeleteKeyValue(GenerateDBKey(key));
    }

    private static string GenerateDBKey(string key)
    {
        // For example, key "score" becomes "game.score".
        return string.Format("{0}{1}", GAME_KEY_PREFIX, key);
    }


}
