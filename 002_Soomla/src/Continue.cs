/*
 * Resumes a saved night. LoadLevel reads CurrentLevel from PlayerPrefs and, for 1, 2 or 3, fades
 * an overlay to black while a second coroutine waits _seconds and then loads the matching night
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Continue : MonoBehaviour
{

    public GUITexture overlay;
    public float fadeTime;
    public int _seconds;

    public void LoadLevel()
    {
        int i = PlayerPrefs.GetInt("CurrentLevel");
        if (i == 1)
        {
            // The two coroutines run side by side, so the scene loads after _seconds whether or
            // not the fade has finished.
            StartCoroutine(FadeToBlack());
            StartCoroutine(First(_seconds));
        }
        if (i == 2)
        {
            StartCoroutine(FadeToBlack());
            StartCoroutine(Second(_seconds));
        }
        if (i == 3)
        {
            StartCoroutine(FadeToBlack());
            StartCoroutine(Third(_seconds));
        }
    }

    public IEnumerator FadeToBlack()
    {
        overlay.gameObject.SetActive(true);
        overlay.color = Color.clear;
        // With fadeTime 2, rate is 0.5 per second, so progress reaches 1 after about 2 seconds. A
        // fadeTime of 0 gives an infinite rate, and the loop ends after one frame.
        float rate = 1.0f / fadeTime;
        float progress = 0.0f;

            while (progress < 1.0)
            {
                overlay.color = Color.Lerp(Color.clear, Color.black, progress);
                progress += rate * Time.deltaTime;
                yield return null;
            }
            overlay.color = Color.black;
    }
    IEnumerator First(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        SceneManager.LoadScene("night1");
    }
    IEnumerator Second(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        SceneManager.LoadScene("night2");
    }
    IEnumerator Third(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        SceneManager.LoadScene("night3");
    }
}
