/*
 * Hides an Image at start and, on each Fade call, asks for a quick fade to opaque followed by a
 * one-second fade back to clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageFade : MonoBehaviour 
{
    Image img;
	// Use this for initialization
	void Start () 
    {
        img = GetComponent<Image>();
        img.CrossFadeAlpha(0, 0.01f, false);
	}

    public void Fade()
    {
        img.CrossFadeAlpha(1, 0.01f, false);
        img.CrossFadeAlpha(0, 1, false);
    }
}
