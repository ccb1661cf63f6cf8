/*
 * Opens a fixed web page in the device browser when url is called.
 */
using UnityEngine;

public class Url : MonoBehaviour {

	public void url()
	{
		Application.OpenURL("https://www.youtube.com/watch?v=xLvuBvML6gA");
	}

}
