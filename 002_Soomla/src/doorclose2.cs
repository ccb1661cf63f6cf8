/*
 * Toggles a door animation on mouse click and ignores clicks while it plays. It tints this object
 * red after opening and green after closing.
 */
using UnityEngine;

public class doorclose2 : MonoBehaviour
{
	public GameObject door;
	private int LastIndex;
	
	void OnMouseDown()
	{
		
		if (!door.GetComponent<Animation>().isPlaying) { 
			
			// LastIndex 0 means the next click opens with doorOpen1; 1 means it closes with
			// doorClose2.
			if (LastIndex == 0) { 
				
				door.GetComponent<Animation>().Play("doorOpen1");
				
				LastIndex = 1;
				
			} 
			
			else
				
			{ 
				door.GetComponent<Animation>().Play("doorClose2");
				
				LastIndex = 0;
				
			}
		}
	}

	
	void Update()
	{
		if (LastIndex == 1)
		{
			GetComponent<Renderer>().material.color = Color.red;
		}
		if (LastIndex == 0)
		{
			GetComponent<Renderer>().material.color = Color.green;
		}
		
	}

	public void TurnOff()
	{
		GetComponent<doorclose2> ().enabled = false;
	}
}
