using UnityEngine;

[System.Serializable]
public class findbctext : MonoBehaviour {
public GameObject findtext;


/// <summary>
/// Shows findtext, the "FindBC" text that stays hidden until the player enters.
/// </summary>
public void OnTriggerEnter (Collider col) {
	if(col.tag == "Player") {
		findtext.SetActive(true);
}
}
}
