/*
 * Switches every GameObject in the go array on or off together.
 */
using UnityEngine;

public class TurnOnUI : MonoBehaviour {
	public GameObject[] go;

	public void TurnOn(){
		foreach(GameObject g in go)
		{
			g.SetActive(true);
		}
	}
	public void TurnOff(){
		foreach(GameObject g in go)
		{
			g.SetActive(false);
		}
	}
}
