/*
 * Moves and turns a networked character from two on-screen joysticks read through UltimateJoystick
 * on each physics step. The stronger stick axis picks forward, backward or sidestep speed and the
 * matching walk animation. The look stick yaws the body and pitches the camera within fixed
 * limits, and a downward ray keeps isGrounded current for PlayerJump.
 */
using UnityEngine;

[RequireComponent(typeof (Rigidbody))]
public class VincentController : Photon.MonoBehaviour
{
    #region Constants
    //Axis
    public string moveJoystickName = "Movement";
    public string lookJoystickName = "Rotation";

    public float forwardSpeed = 0.1f;
    public float backwardSpeed = 0.01f;
    public float sidestepSpeed = 0.01f;
    //Sensetivety
    public float xSensitivity = 0.75f;
    public float ySensitivity = 1.0f;

    //Rotation Restrictions
    public float minViewingAngle = -45.0f;
    public float maxViewingAngle = 45.0f;
    #endregion
    public Camera myCamera;
    public Transform cameraPivot;
    Transform myTransform;
    Rigidbody myRigidbody;
    bool isGrounded = false;


    Animator anim;
    Quaternion myCharacterRotation;
    Quaternion myCameraRotation;

    void Start()
    {
        

        if (photonView.isMine == false)
        { GetComponent<VincentController>().enabled = false; }

        // Start keeps running after disabling on remote copies, so this message and the cached
        // references happen there too.
        GameObject.Find("Canvas").GetComponent<TurnOnUI>().SendMessage("TurnOn");


        myTransform = GetComponent<Transform>();
        myRigidbody = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();

        // Rotations are accumulated quaternions that start from the current local rotations; each
        // look input multiplies onto them.
        myCharacterRotation = myTransform.localRotation;
        myCameraRotation = myCamera.transform.localRotation;
    }

    void FixedUpdate()
    {

        // Translate
        Vector2 moveDirection = UltimateJoystick.GetPosition(moveJoystickName);

        if (moveDirection != Vector2.zero)
        {
            Vector3 move = new Vector3(moveDirection.x, 0, moveDirection.y);

            Vector2 absDir = new Vector2(Mathf.Abs(moveDirection.x), Mathf.Abs(moveDirection.y));

            // The larger stick component chooses speed and animation, but both components still
            // move. Input (0.3, 0.8) is forward-dominant and becomes (0.3, 0, 0.8) times 0.1 times
            // 0.8, which is (0.024, 0, 0.064) in local space.
            if (absDir.y > absDir.x)
            {                
                if (moveDirection.y > 0)
                {
                    move *= forwardSpeed*absDir.y;
                    anim.SetBool("isWalking", true);
                    anim.SetBool("isWalkingBack", false);
                    anim.SetBool("isWalkingLeft", false);
                    anim.SetBool("isIdle", false);
                }
                else
                {
                    move *= backwardSpeed*absDir.y;
                    anim.SetBool("isWalkingBack", true);
                    anim.SetBool("isWalkingLeft", false);
                    anim.SetBool("isWalking", false);
                    anim.SetBool("isIdle", false);
                }
            }
            else
            {
                // Sidestep sets isWalkingLeft for both left and right input.
                move *= sidestepSpeed * absDir.x;
                anim.SetBool("isWalkingLeft", true);
                anim.SetBool("isWalkingBack", false);
                anim.SetBool("isWalking", false);
                anim.SetBool("isIdle", false);
            }
            myTransform.Translate(move);
        }
        else
        {
            anim.SetBool("isIdle", true);
            anim.SetBool("isWalking", false);
            anim.SetBool("isWalkingBack", false);
            anim.SetBool("isWalkingLeft", false);
        }

        // Rotate
        Vector2 lookDirection = UltimateJoystick.GetPosition(lookJoystickName);

        if (lookDirection != Vector2.zero)
        {
            //Calculate rotation values
            float yRotation = lookDirection.x * xSensitivity;
            float xRotation = lookDirection.y * ySensitivity;

           
            myCharacterRotation *=Quaternion.Euler (0f, yRotation, 0f);
            myCameraRotation *= Quaternion.Euler(-xRotation, 0.0f, 0.0f);

            // Rotation clamping
            Quaternion q = myCameraRotation;

            // Dividing by w leaves tan of half the pitch in x, valid while the camera turns about
            // its x axis alone. A 60 degree pitch gives q.x of about 0.577 and angleX 60, which is
            // clamped to 45, and q.x is rebuilt as tan 22.5, about 0.414.
            q.x /= q.w;
            q.y /= q.w;
            q.z /= q.w;
            q.w = 1.0f;

            //Calculate angle
            float angleX = 2.0f * Mathf.Rad2Deg * Mathf.Atan(q.x);

            //Clamp camera angle
            angleX = Mathf.Clamp(angleX, minViewingAngle, maxViewingAngle);

            //Update new Q value
            q.x = Mathf.Tan(0.5f * Mathf.Deg2Rad * angleX);
            myCameraRotation = q;


            // Update rotation
            myTransform.localRotation = myCharacterRotation;
            myCamera.transform.localRotation = myCameraRotation;
        }
        PlayerJumpCheck();
    }
    void PlayerJumpCheck()
    {
        // A ray of 1.1 units straight down from the object's origin counts as ground contact;
        // PlayerJump reads the result from the latest FixedUpdate.
        if (Physics.Raycast(myTransform.position, Vector3.down, 1.1f))
        {
            if (isGrounded == false)
            {
                isGrounded = true;
            }
        }
        else
        {
            isGrounded = false;
        }
    }

    public void PlayerJump()
    {
        if (isGrounded)
        {
            Vector3 jump = new Vector3(0.0f, 5.0f, 0.0f);
            // The whole velocity is replaced, so horizontal motion is dropped and the jump starts
            // at 5 units per second upward.
            myRigidbody.velocity = jump;
        }
    }
}
