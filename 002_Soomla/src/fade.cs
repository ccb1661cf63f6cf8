/*
 * Drives a full-screen GUITexture overlay: Awake sizes it to the screen and fades it from black to
 * clear, and the other coroutines fade it from clear to black and leave it visible. Each fade
 * advances by deltaTime divided by fadeTime, so it lasts fadeTime seconds at any frame rate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class fade : MonoBehaviour
{
	public GUITexture overlay;
	public float fadeTime;
	public AudioClip bell;
	public GameObject blk;


	void Awake()
	{
		overlay.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
		StartCoroutine(FadeToClear());

	}

	public IEnumerator FadeToClear()
	{
		overlay.gameObject.SetActive(true);
		overlay.color = Color.black;
		// With fadeTime 2 the rate is 0.5, so at 60 frames per second progress gains about 0.0083
		// a frame and the loop runs about 120 frames. fadeTime must be positive, since a negative
		// value keeps progress below 1.
		float rate = 1.0f / fadeTime;
		float progress = 0.0f;

		while (progress < 1.0f)
		{
			overlay.color = Color.Lerp(Color.black, Color.clear, progress);
			progress += rate * Time.deltaTime;
			
			yield return null;
		}

		// The last loop frame used progress below 1, so the end color is set here; only this fade
		// hides the overlay afterwards.
		overlay.color = Color.clear;
		overlay.gameObject.SetActive(false);

	}

	public IEnumerator FadeSound()
	{
		// Plays the bell, waits 3 seconds, then starts the fade to black.
		GetComponent<AudioSource>().PlayOneShot(bell);
		yield return new WaitForSeconds(3.0f);
		StartCoroutine(FadeToBlack(1));
	}
	
	public IEnumerator FadeToBlack(int num)
	{
		// Both branches run the same fade; num 1 exits through yield break.
		if(num == 1){
			overlay.gameObject.SetActive(true);
			overlay.color = Color.clear;
			float rate = 1.0f / fadeTime;
			float progress = 0.0f;

			while (progress < 1.0f)
			{
				overlay.color = Color.Lerp(Color.clear, Color.black, progress);
				progress += rate * Time.deltaTime;

				yield return null;
			}
			overlay.color = Color.black;
			yield break;
		}
		overlay.gameObject.SetActive(true);
		overlay.color = Color.clear;
		float rate2 = 1.0f / fadeTime;
		float progress2 = 0.0f;

		while (progress2 < 1.0f)
		{
			overlay.color = Color.Lerp(Color.clear, Color.black, progress2);
			progress2 += rate2 * Time.deltaTime;
			
			yield return null;
		}
		overlay.color = Color.black;

	}
	
	public IEnumerator FadeToRed()
	{
		overlay.gameObject.SetActive(true);
		overlay.color = Color.clear;
		float rate2 = 1.0f / fadeTime;
		float progress2 = 0.0f;
		
		while (progress2 < 1.0f)
		{
			overlay.color = Color.Lerp(Color.clear, Color.black, progress2);
			progress2 += rate2 * Time.deltaTime;
			
			yield return null;
		}
		overlay.color = Color.black;
		
	}
}
