/*
 * Waits twelve seconds after start, then loads the scene named menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class somingsoon : MonoBehaviour {
public IEnumerator Start () {
	yield return new WaitForSeconds(12);
	Application.LoadLevel("menu");
}
}
