/*
 * Opens a fixed store page in the device browser when url is called.
 */
using UnityEngine;

public class Url2 : MonoBehaviour {
	
	public void url()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.nightgame");
	}
	
}
