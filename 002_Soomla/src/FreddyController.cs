/*
 * Moves and turns the owning player's character from two on-screen joysticks, read by name each
 * physics step, and offers a ground-checked jump. Movement takes the joystick's dominant axis to
 * pick forward, backward or sidestep speed and the walking animation flags. Rotation yaws the body
 * and pitches the camera, keeping pitch between minViewingAngle and maxViewingAngle.
 * PlayerJumpCheck refreshes the grounded flag every step so that PlayerJump refuses to jump in
 * mid-air.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class FreddyController : Photon.MonoBehaviour
{
    public Camera myCamera;
    public Transform cameraPivot;

    private Transform myTransform;
    private Rigidbody myRigidbody;

    private bool isGrounded;

    private Animator anim;

    private Quaternion myCharacterRotation;
    private Quaternion myCameraRotation;

    public string moveJoystickName = "Movement";
    public string lookJoystickName = "Rotation";

    public float forwardSpeed = 0.1f;
    public float backwardSpeed = 0.01f;
    public float sidestepSpeed = 0.01f;
    public float xSensitivity = 0.75f;
    public float ySensitivity = 1.0f;

    public float minViewingAngle = -45.0f;
    public float maxViewingAngle = 45.0f;

    void Start()
    {
        // Remote copies disable the component so FixedUpdate runs only for the owner, yet the
        // cached references below are still filled in.
        if (!photonView.isMine)
        {
            enabled = false;
        }
        myTransform = GetComponent<Transform>();
        myRigidbody = GetComponent<Rigidbody>();

        anim = GetComponent<Animator>();

        myCharacterRotation = myTransform.localRotation;
        myCameraRotation = myCamera.transform.localRotation;
    }
    void FixedUpdate()
    {
        ////////////////
        //////////////// CHARACTER MOVEMENT /////////////////////
        Vector2 movePos = UltimateJoystick.GetPosition(moveJoystickName);

        if (movePos != Vector2.zero)
        {
            // Example with forwardSpeed 0.1 and a stick at (0.3, 0.8): y dominates and is
            // positive, so moveDir = (0.3, 0, 0.8) * 0.1 * 0.8 = (0.024, 0, 0.064), which
            // Translate applies in local space. Both stick components stay in the vector; the
            // dominant axis only chooses the speed.
            Vector3 moveDir = new Vector3(movePos.x, 0, movePos.y);
            Vector2 absPos = new Vector2(Mathf.Abs(movePos.x), Mathf.Abs(movePos.y));

            if (absPos.y > absPos.x)
            {
                if (movePos.y > 0)
                {
                    moveDir *= forwardSpeed * absPos.y;

                    anim.SetBool("isWalking", true);
                    anim.SetBool("isWalkingBack", false);
                }
                else
                {
                    moveDir *= backwardSpeed * absPos.y;

                    anim.SetBool("isWalkingBack", true);
                    anim.SetBool("isWalking", false);
                }
            }
            else
            {
                // Sidestepping leaves both walking flags as they were.
                moveDir *= sidestepSpeed * absPos.x;
            }

            myTransform.Translate(moveDir);
        }
        else
        {
            anim.SetBool("isWalking", false);
            anim.SetBool("isWalkingBack", false);
        }

        ////////////////
        //////////////// CHARACTER ROTATION /////////////////////
        Vector2 lookPos = UltimateJoystick.GetPosition(lookJoystickName);

        if (lookPos != Vector2.zero)
        {
            float rotationX = lookPos.x * xSensitivity;
            float rotationY = lookPos.y * ySensitivity;
            // Yaw builds up on the body and pitch on the camera, held as separate quaternions.
            myCharacterRotation *= Quaternion.Euler(0, rotationX, 0);
            myCameraRotation *= Quaternion.Euler(-rotationY, 0, 0);
            // Dividing by w puts the quaternion in a form where x equals tan(half the X angle), so
            // the angle can be recovered, clamped and written back. A 60° pitch gives x = tan 30°
            // ≈ 0.577 and an angle of 60, which is clamped to 45, giving x = tan 22.5° ≈ 0.414.
            var q = myCameraRotation;
            q.x /= q.w;
            q.y /= q.w;
            q.z /= q.w;
            q.w = 1.0f;
            var angleX = 2.0f * Mathf.Rad2Deg * Mathf.Atan(q.x);
            angleX = Mathf.Clamp(angleX, minViewingAngle, maxViewingAngle);
            q.x = Mathf.Tan(0.5f * Mathf.Deg2Rad * angleX);
            myCameraRotation = q;
            myTransform.localRotation = myCharacterRotation;
            myCamera.transform.localRotation = myCameraRotation;
        }

        // Player Jump
        PlayerJumpCheck();
    }
    void PlayerJumpCheck()
    {
        // Player Jump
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
        if (isGrounded == true)
        {
            // This replaces the whole velocity, so any horizontal velocity is zeroed at take-off.
            Vector3 jumpVelocity = new Vector3(0, 5f, 0);
            myRigidbody.velocity = jumpVelocity;
        }
    }
}
