using UnityEngine;

[System.Serializable]
public class findbctext : MonoBehaviour {
public GameObject findtext;


/// <summary>
/// Find only locates active objects, so "FindBC" must already be active.
/// </summary>
public void OnTriggerEnter (Collider col) {
	if(col.tag == "Player") {
		GameObject script = GameObject.Find("FindBC");
		script.SetActive(true);
}
}
}
