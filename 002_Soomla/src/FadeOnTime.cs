/*
 * Fades this object's Text, Image or both to transparent. After secsToWait seconds, each chosen
 * graphic's alpha crosses to 0 over secsToFade seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeOnTime : MonoBehaviour {
    Image img;
    Text txt;
    public bool t;
    public bool i;
    public float secsToWait;
    public float secsToFade;

    void Start()
    {
        if (t)
        {
            txt = GetComponent<Text>();
            StartCoroutine(StartTFade());
        }
        if (i)
        {
            img = GetComponent<Image>();
            StartCoroutine(StartIFade());
        }
    }

    IEnumerator StartTFade()
    {
        yield return new WaitForSeconds(secsToWait);
        // Passing false for ignoreTimeScale makes the fade follow Time.timeScale, like the
        // WaitForSeconds before it.
        txt.CrossFadeAlpha(0, secsToFade, false);
    }

    IEnumerator StartIFade()
    {
        yield return new WaitForSeconds(secsToWait);
        img.CrossFadeAlpha(0, secsToFade, false);
    }

}
