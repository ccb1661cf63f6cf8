using UnityEngine;
 
/// <summary>
/// Smooths remote copies toward the pose received from the owner, and syncs four Animator bools.
/// </summary>
public class SonixObserver : Photon.MonoBehaviour {
 
    //The animator on the character
    Animator anim;
 
    //Has this game object received any messages from the network?
    bool gotFirstUpdate = false;
 
    //Vector3 movement value
    Vector3 direction = Vector3.zero;
     
    //Vector3 position value
    Vector3 realPosition = Vector3.zero;
 
    //Quaternion rotation value
    Quaternion realRotation = Quaternion.identity;
 
    void Start() {
         
        // Only the owning client's controller reads joystick input.
        GetComponent<SonixController>().enabled = photonView.isMine;
       
        anim = GetComponent<Animator>();
    }
 
    void FixedUpdate() {
         
        //If this sends messages over the network then we don't need to be here, exit out
        if (photonView.isMine) {
            // The owner's own transform is the source, so it is never lerped.
            return;
        }
 
        //MOVEMENT LERPING
        //Here we lerp for the position to the "real" position
        //This is where the actual clients character should be on our screen
        transform.position = Vector3.Lerp(transform.position, realPosition, 0.1f);
        // Each fixed step closes 10% of the gap. After 10 steps 0.9^10 ≈ 0.35 of it remains.
        transform.rotation = Quaternion.Lerp(transform.rotation, realRotation, 0.1f);
         
    }
 
    /// <summary>
    /// Writes and reads must keep the same order and types: position, rotation, then isWalking,
    /// isWalkingBack, isIdle and isBlocking.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
 
        //Are we the owner of this GameObject and sending messages on the network?
        if (stream.isWriting) {
 
            //Send our movement values and other data over the network
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
            stream.SendNext(anim.GetBool("isWalking"));
            stream.SendNext(anim.GetBool("isWalkingBack"));
            stream.SendNext(anim.GetBool("isIdle"));
            stream.SendNext(anim.GetBool("isBlocking"));
        } else {
 
            //We need to receive information about this game object over the network
 
            //Incoming detail on a serialized GameObject
            //Client to Master/Master to Client sending.

			realPosition = (Vector3)stream.ReceiveNext();

			realRotation = (Quaternion)stream.ReceiveNext();

            anim.SetBool("isWalking", (bool)stream.ReceiveNext());
            anim.SetBool("isWalkingBack", (bool)stream.ReceiveNext());
            anim.SetBool("isIdle", (bool)stream.ReceiveNext());
            anim.SetBool("isBlocking", (bool)stream.ReceiveNext());
 
            // The first packet snaps into place so the copy does not slide in from its spawn pose.
            if (gotFirstUpdate == false) {
                transform.position = realPosition;
                transform.rotation = realRotation;
                gotFirstUpdate = true;
            }
        }
    }
}
