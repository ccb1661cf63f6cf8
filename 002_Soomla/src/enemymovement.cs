using UnityEngine;

public class enemymovement : MonoBehaviour {
	Transform myTransform; 
	// Cached transform of the object this script is attached to
	public Transform target; 
	// This is the object we want to look at. Note the "Transform" 
	// type. This means we are NOT looking for a gameobject
	// here. A transform component will suffice.
	
	public  int rotationSpeed = 1; 
	// A variable to control the speed of rotation
	
	public int movementSpeed =5;
	
	// This function only runs when the game starts
	void Start()
	{
		// An object tagged Player must exist at start, or go is null and the next line throws.
		GameObject go = GameObject.FindGameObjectWithTag("Player"); 
		target = go.transform; 
		// We set the target to the transform of the player
		myTransform=transform; 
		// Cache the transform of the object the script attaches to
	}
	void Update()
	{
		
		Rotate();
		
	}
	
	/// <summary>
	/// Slerp with t = rotationSpeed × deltaTime covers a fixed fraction of the remaining angle each
	/// frame, so the turn slows as it nears the target. At speed 1 and 60 fps that is about 1/60
	/// per frame.
	/// </summary>
	void Rotate()
	{
		// Draws a red line in the Editor that represents where our enemy is
		// going to be headed
		
		
		Debug.DrawLine(myTransform.position, target.position, Color.red);
		// slerp stands for spherical interpolation. It has the overall result
		// that rotation from one angle to another is not linear, but smooth
		myTransform.rotation = Quaternion.Slerp( myTransform.rotation,
		                                        Quaternion.LookRotation(target.position 
		                                                                - myTransform.position), rotationSpeed * 
		                                        Time.deltaTime);
	}
	
}
