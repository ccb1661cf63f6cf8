using UnityEngine;
using UnityEngine.UI;

public class Roomlist : Photon.MonoBehaviour {
public Text txt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// The room count is rebuilt every frame.
	txt.text = "AR :" + PhotonNetwork.GetRoomList().Length.ToString();
	}
}
