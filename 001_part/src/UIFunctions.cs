/*
 * Moves its object forward along local Z at speed units per second each frame.
 */
using UnityEngine;

[System.Serializable]
public class UIFunctions : MonoBehaviour {
public float speed;


public void Start () {
}

public void Update () {
	transform.Translate (Vector3.forward * speed * Time.deltaTime);
}
}
