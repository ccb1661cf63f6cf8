/*
 * A MonoBehaviour that survives scene loads and records levels 1 to 3 in Unity's PlayerPrefs under
 * "CurrentLevel".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Save : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void SaveLevel(int level)
    {
        if (level == 1)
        {
            PlayerPrefs.DeleteKey("CurrentLevel");
            // The key was just deleted, so GetInt returns the default, and level 2, say, is stored
            // as 2. Any other level leaves the key untouched.
            int ID = PlayerPrefs.GetInt("CurrentLevel", 1);
            PlayerPrefs.SetInt("CurrentLevel", ID);
        }
        if (level == 2)
        {
            PlayerPrefs.DeleteKey("CurrentLevel");
            int ID = PlayerPrefs.GetInt("CurrentLevel", 2);
            PlayerPrefs.SetInt("CurrentLevel", ID);
        }
        if (level == 3)
        {
            PlayerPrefs.DeleteKey("CurrentLevel");
            int ID = PlayerPrefs.GetInt("CurrentLevel", 3);
            PlayerPrefs.SetInt("CurrentLevel", ID);
        }
    }
}
