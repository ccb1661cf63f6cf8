/*
 * Shows svButton when PlayerPrefs holds a CurrentLevel above 0 and hides it below 0. At 0, the
 * missing-key default, the button keeps its scene state. Delete removes the key.
 */
using UnityEngine;

public class ContinueLoader : MonoBehaviour
{
    public GameObject svButton;

    void Start()
    {
        int i = PlayerPrefs.GetInt("CurrentLevel");
        if (i > 0)
        {
            svButton.SetActive(true);
        }
        else if (i < 0)
        {
            svButton.SetActive(false);
        }
    }

    public void Delete()
    {
        PlayerPrefs.DeleteKey("CurrentLevel");
    }
}
