/*
 * Rebuilds this object's children as a live room list every frame: the old entries are destroyed
 * and one text item is added per room, such as "Lobby 3/8".
 */
using UnityEngine;
using UnityEngine.UI;

public class PizzaJoinRoom : Photon.MonoBehaviour
{
	public GameObject itemPrefab;
	// Use this for initialization
	void Start ()
	{	

	}
	
	// Update is called once per frame
	void Update ()
	{
		foreach(Transform listing in gameObject.transform) Destroy(listing.gameObject);
		foreach(RoomInfo game in PhotonNetwork.GetRoomList())
		{
			GameObject tempListing = Instantiate(itemPrefab) as GameObject;
			tempListing.GetComponent<Text>().text = game.name + " " + game.playerCount + "/" + game.maxPlayers;
			tempListing.transform.parent = gameObject.transform;
		}
	}
	public void CR(){
	}
}
