/*
 * Keeps a fighter in step across the network. The owner streams its position, rotation and two
 * walking flags, and other clients ease toward the received pose each physics step. Start enables
 * FreddyController only on the owning client.
 */
using UnityEngine;

public class FreddyObserver : Photon.MonoBehaviour
{
    private Vector3 direction = Vector3.zero;
    private Vector3 realPosition = Vector3.zero;
    private Quaternion realRotation = Quaternion.identity;

    private Animator anim;

    private bool gotFirstUpdate;
    void Start()
    {
        GetComponent<FreddyController>().enabled = photonView.isMine;
        anim = GetComponent<Animator>();
    }
    void FixedUpdate()
    {
        if (photonView.isMine)
        {
        }
        else
        {
            // Each step closes 10% of the remaining gap. The first received update snaps the pose
            // straight to the owner's instead.
            transform.position = Vector3.Lerp(transform.position, realPosition, 0.1f);
            transform.rotation = Quaternion.Lerp(transform.rotation, realRotation, 0.1f);
        }
    }
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Values are read in the same order they are written, so both branches must change
        // together.
        if (stream.isWriting)
        {
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
            stream.SendNext(anim.GetBool("isWalking"));
            stream.SendNext(anim.GetBool("isWalkingBack"));
        }
        else
        {
            realPosition = (Vector3)stream.ReceiveNext();
            realRotation = (Quaternion)stream.ReceiveNext();
            anim.SetBool("isWalking", (bool)stream.ReceiveNext());
            anim.SetBool("isWalkingBack", (bool)stream.ReceiveNext());

            if (gotFirstUpdate == false)
            {
                transform.position = realPosition;
                transform.rotation = realRotation;
                gotFirstUpdate = true;
            }
        }
    }
}
