using UnityEngine;
 
//We need to enforce that this game object will need a RigidBody component in the inspector
//This means that we cannot add the script component without first adding a rigidbody component
[RequireComponent(typeof(Rigidbody))]
public class SonixController : Photon.MonoBehaviour {
     

	//Transforms; which will help us with positioning, rotation and so-on.
	public Camera myCamera;
	/// <summary>
	/// Owner-side movement and look for the Sonic character, driven by UltimateJoystick.
	/// SonixObserver enables it only on the owner.
	/// </summary>
	public Transform cameraPivot;
    
    Transform myTransform;
 
	//Private variables, only accessable in this class
	Rigidbody myRigidbody;
  
    bool isGrounded;
    

	Animator anim;
    
    Quaternion myCharacterRotation;
    Quaternion myCameraRotation;
 
    //The action or player input names that we will use
    public string moveJoystickName = "Movement";
    public string lookJoystickName = "Rotation";

    //Speeds to move the player
    public float forwardSpeed = 0.1f;
    public float backwardSpeed = 0.01f;
    public float sidestepSpeed = 0.01f;
 
    //Speeds to rotate the player
    public float xSensitivity = 0.75f;
    public float ySensitivity = 1f;
 
    //How far in number of degrees we can look up/down
    public float minViewingAngle = -45.0f;
    public float maxViewingAngle = 45.0f;

    void Start() {
 
        //Get the transform and rigidbody components
		if(!photonView.isMine){
			// Setting enabled does not return, so the rest of Start still runs on a remote copy if
			// it is reached.
			enabled = false;
		}

		// Needs a "Canvas" object carrying TurnOnUI, or this line throws.
		GameObject.Find("Canvas").GetComponent<TurnOnUI>().SendMessage("TurnOn");
       

        myTransform = GetComponent<Transform>();
        myRigidbody = GetComponent<Rigidbody>();
 
        anim = GetComponent<Animator>();

        //Store the character and camera rotations so we can use them to accumulate input later
        myCharacterRotation = myTransform.localRotation;
        myCameraRotation = myCamera.transform.localRotation;
    }
 
    private void FixedUpdate() {
 
        //Local variables
        Vector3 movement;
 
        //Store the player joystick inputs in a Vector2
        Vector2 playerDirectionInput = UltimateJoystick.GetPosition(moveJoystickName);

       
 
        //Handle player movement only if the Vector2 is not 0
        if (playerDirectionInput != Vector2.zero) {
 
            //We want to set up a movement vector from the player input
            movement = new Vector3(playerDirectionInput.x, 0, playerDirectionInput.y);
 
            //We store the absolute version of the x and y inputs
            Vector2 inputAbs = new Vector2(Mathf.Abs(playerDirectionInput.x), Mathf.Abs(playerDirectionInput.y));
 
            //Move differently depending on if the forward input is greater or if the sideward input is greater
            //Forward movement has progressive speed, sidewards is the normal speed
            //If the Y is greater than X then we are mostly heading forward
            if (inputAbs.y > inputAbs.x) {
 
                //Forward
                if (playerDirectionInput.y > 0) {
 
                    // Example: input (0, 1) with forwardSpeed 0.1 moves 0.1 units along local z
                    // per fixed step.
                    movement *= forwardSpeed * inputAbs.y;
                anim.SetBool("isWalking", true);
                anim.SetBool("isWalkingBack", false);
                anim.SetBool("isIdle", false);
              
                
                }
 
                //Backwards
                else {
 
                    movement *= backwardSpeed * inputAbs.y;
                    anim.SetBool("isWalkingBack", true);
                    anim.SetBool("isWalking", false);
                    anim.SetBool("isIdle", false);
          
                }
                
                

            } else {
 
                // Sidestepping clears all three walk and idle bools, so the Animator gets no walk
                // state here.
                movement *= sidestepSpeed * inputAbs.x;
                anim.SetBool("isWalking", false);
                anim.SetBool("isWalkingBack", false);
                anim.SetBool("isIdle", false);
            }
            //Move the character based on our movement vector and rotation
             
           myTransform.Translate(movement);
        }
        else {
            anim.SetBool("isIdle", true);
                anim.SetBool("isWalking", false);
                anim.SetBool("isWalkingBack", false);
          
        }
 
        //Here we find out if there has been any look input
        //If the user has swiped left/anywhere the joystick then it will have a value, otherwise it will be Vector2.zero
        Vector2 lookDirectionInput = UltimateJoystick.GetPosition(lookJoystickName);
 
        //Handle camera rotation only if the Vector2 is not 0
        if (lookDirectionInput != Vector2.zero) {
 
            //What we are going to do here is accumulate rotation of the character and camera
            //Instead of just applying the rotation, we will accumulate it.
            //It's a very subtle difference, you could do it in your own game too.
 
            //So we get the horizontal and vertical rotations from the x and y
            float horizontalRotation = lookDirectionInput.x * xSensitivity;
            float verticalRotation = lookDirectionInput.y * ySensitivity;
 
            //Accumulate the horizontal character rotation (left to right)
            myCharacterRotation *= Quaternion.Euler(0f, horizontalRotation, 0f);
 
            //Accumulate the camera rotation (up and down)
            myCameraRotation *= Quaternion.Euler(-verticalRotation, 0f, 0f);
 
            //This next part here is important, so that we do not get a distortion in the viewing space
            //It is the Mathf.Tan of the angle of the camera
 
            //Convert the camera rotation into a quaternion that only rotates in the X axis
            Quaternion cameraRotation = myCameraRotation;

            // For a pure X rotation, x / w equals tan(a/2). The angle is rebuilt from it, clamped,
            // then written back as tan of half the clamped angle. Example: at the 45° limit, x
            // becomes tan(22.5°) ≈ 0.414 with w = 1.
            cameraRotation.x /= cameraRotation.w;
            cameraRotation.y /= cameraRotation.w;
            cameraRotation.z /= cameraRotation.w;
            cameraRotation.w = 1.0f;
 
            //Find the current angle, calculated using two times inverse tan, converted to degrees
            float currentAngle = (2.0f * Mathf.Rad2Deg * Mathf.Atan (cameraRotation.x));
 
            //Clamp this angle between our minimum and maximum values to stop us looking up and down too much
            currentAngle = Mathf.Clamp(currentAngle, minViewingAngle, maxViewingAngle);
 
            //Alter the camera rotation quaternion x axis by working out what it needs to be so that we get the clamped angle
            //It is Mathf.Tan of Mathf.Deg2Rad of the clamped angle over 2.0f
            //Long story on this one folks
            cameraRotation.x = Mathf.Tan(Mathf.Deg2Rad * currentAngle * 0.5f);
 
            //Set our current camera rotation to the alterred rotation
            myCameraRotation = cameraRotation;
 
            //Apply the accumulated rotation to the player and camera
            myTransform.localRotation = myCharacterRotation;
            myCamera.transform.localRotation = myCameraRotation;
        }
        
        // Unlike PlayerController, this class has no running step; only the ground check follows
        // look input.
        PlayerJumpCheck();
  }
    
    void PlayerJumpCheck()
    {
       // Grounded only when a collider lies within 1.1 units straight below the position.
       if (Physics.Raycast(myTransform.position, Vector3.down, 1.1f))
        {
            if (!isGrounded)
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
            Vector3 jump = new Vector3(0, 5, 0);
            // Replaces the full velocity; it only works if the previous fixed step found ground.
            myRigidbody.velocity = jump;
        }
    }
    
}
