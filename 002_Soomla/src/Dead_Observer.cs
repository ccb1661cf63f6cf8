/*
 * Streams position, rotation and the animator's isDead flag from the owner to observers, and the
 * PlayDead RPC sets that flag directly.
 */
using UnityEngine;


public class Dead_Observer : Photon.MonoBehaviour {

	private Animator anim;
	
	void Start () {
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Write and read must match in count and order.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		if(stream.isWriting)
		{
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
			stream.SendNext(anim.GetBool("isDead"));
		} else
		{
			transform.position = (Vector3)stream.ReceiveNext();
			transform.rotation = (Quaternion)stream.ReceiveNext();
			anim.SetBool("isDead", (bool)stream.ReceiveNext());
		}
	}
	
	[PunRPC]
	void PlayDead() {
		anim.SetBool("isDead", true);
	}

}
