/*
 * Keeps a networked character's pose and six animator flags in step, and receives the
 * animation-trigger RPCs sent by the fighter scripts. The owner writes position, rotation and the
 * flags on each serialisation. Other clients apply the flags at once and ease toward the received
 * pose in FixedUpdate, snapping to it on the first update. Punch, BlockHit and Hit fire animator
 * triggers using the hash passed in.
 */
using UnityEngine;

public class Network_Observer : Photon.MonoBehaviour
{
    private Vector3 direction = Vector3.zero;
    private Vector3 realPosition = Vector3.zero;
    private Quaternion realRotation = Quaternion.identity;

    private Animator anim;

    private bool gotFirstUpdate;
	void Start()
	{
		// Enables the PlayerController on every copy, whether owned or not.
		GetComponent<PlayerController>().enabled = true;
        anim = GetComponent<Animator>();
	}
	void FixedUpdate()
    {
        if (photonView.isMine)
        {
            
        }
        
        else
        {
            // Each physics step moves 10% of the remaining distance toward the last received pose.
            transform.position = Vector3.Lerp(transform.position, realPosition, 0.1f);
            transform.rotation = Quaternion.Lerp(transform.rotation, realRotation, 0.1f);
        }
    }
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // The eight values must be read back in exactly the order they are written here.
        if(stream.isWriting)
        {
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
            stream.SendNext(anim.GetBool("isWalking"));
            stream.SendNext(anim.GetBool("isWalkingBack"));
            stream.SendNext(anim.GetBool("isBlocking"));
            stream.SendNext(anim.GetBool("isIdle"));
            stream.SendNext(anim.GetBool("isDead"));
            stream.SendNext(anim.GetBool("isRunning"));
        }
        else
        {
            realPosition = (Vector3)stream.ReceiveNext();
            realRotation = (Quaternion)stream.ReceiveNext();
            anim.SetBool("isWalking", (bool)stream.ReceiveNext());
            anim.SetBool("isWalkingBack", (bool)stream.ReceiveNext());
            anim.SetBool("isBlocking", (bool)stream.ReceiveNext());
            anim.SetBool("isIdle", (bool)stream.ReceiveNext());
            anim.SetBool("isDead", (bool)stream.ReceiveNext());
            anim.SetBool("isRunning", (bool)stream.ReceiveNext());

            // The first update snaps the copy to the owner's pose instead of gliding toward it.
            if (gotFirstUpdate == false)
            {
                transform.position = realPosition;
                transform.rotation = realRotation;
                gotFirstUpdate = true;
            }
        }
    }
    public void TurnOn()
    {
        // Enables the Attack, Block and Player components on this same object.
        GetComponent<Attack>().enabled = true;
        GetComponent<Block>().enabled = true;
        GetComponent<Player>().enabled = true;
    }

    //NETWORODKING
    [PunRPC]
    public void Punch(int hash)
    {
        // The hash was built with Animator.StringToHash by the sender, so the parameter name is
        // resolved there rather than here.
        anim.SetTrigger(hash);
    }
    [PunRPC]
    public void BlockHit(int hash)
    {
        anim.SetTrigger(hash);
    }
    [PunRPC]
    public void Hit(int hash)
    {
        anim.SetTrigger(hash);
    }
}
