using UnityEngine;


public class Dead_Observer : Photon.MonoBehaviour {

	private Animator anim;
	
	void Start () {
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Write and read must match in count and order; this writes three values but reads four bools,
	/// so the two sides do not line up.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		if(stream.isWriting)
		{
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
			stream.SendNext(anim.GetBool("isDead"));
		} else
		{
			anim.SetBool("isWalking", (bool)stream.ReceiveNext());
			anim.SetBool("isWalkingBack", (bool)stream.ReceiveNext());
			anim.SetBool("isIdle", (bool)stream.ReceiveNext());
			anim.SetBool("isDead", (bool)stream.ReceiveNext());
		}
	}
	
	[PunRPC]
	void PlayDead() {
		// Sets the death state locally on each client that receives the RPC.
		anim.SetBool("isDead", true);
	}

}
