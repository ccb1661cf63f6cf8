/*
 * Fades a GUITexture overlay between black and clear over fadeTime seconds, advancing one step per
 * frame. Awake starts the fade from black, which ends by deactivating the overlay.
 */
using UnityEngine;
using System.Collections;

public class MessageFade : MonoBehaviour {
	public GUITexture overlay;
	public float fadeTime;

	void Awake() {
		StartCoroutine(FadeToClear());
	}

	public IEnumerator FadeToBlack() {
		overlay.gameObject.SetActive(true);
		overlay.color = Color.clear;
		// With fadeTime 2, rate is 0.5, so at 60 fps progress gains about 0.0083 per frame and
		// finishes after about 120 frames.
		float rate = 1.0f / fadeTime;
		float progress = 0.0f;
		while (progress < 1.0f) {
			overlay.color = Color.Lerp(Color.clear, Color.black, progress);
			progress += rate * Time.deltaTime;
			yield return null;
		}
		overlay.color = Color.black;
	}

	public IEnumerator FadeToClear() {
		overlay.gameObject.SetActive(true);
		overlay.color = Color.black;
		float rate = 1.0f / fadeTime;
		float progress = 0.0f;
		while (progress < 1.0f) {
			overlay.color = Color.Lerp(Color.black,Color.clear  , progress);
			progress += rate * Time.deltaTime;
			yield return null;
		}
		overlay.color = Color.clear;
		overlay.gameObject.SetActive(false);
	}
}
