/*
 * On start, asks the Save object to record level 2.
 */
using UnityEngine;

public class Night2 : MonoBehaviour {
	void Start () {
		GameObject.Find("Save").GetComponent<Save>().SendMessageUpwards("SaveLevel", 2);
	}
}
