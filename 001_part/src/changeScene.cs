/*
 * Waits four seconds after start, then loads the scene named menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class changeScene : MonoBehaviour {
public IEnumerator Start () {
	yield return new WaitForSeconds(4);
	Application.LoadLevel("menu");
	
}
}
