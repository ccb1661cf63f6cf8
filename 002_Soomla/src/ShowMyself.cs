/*
 * Keeps this object active only on the client that owns its photon view.
 */
using UnityEngine;

public class ShowMyself : Photon.MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		if (photonView.isMine)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

}
