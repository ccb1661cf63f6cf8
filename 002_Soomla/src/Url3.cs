/*
 * Opens a fixed web page in the device browser when url is called.
 */
using UnityEngine;

public class Url3 : MonoBehaviour {
	
	public void url()
	{
		Application.OpenURL("https://www.youtube.com/watch?v=DOxAtxnQ29M");
	}
	
}
