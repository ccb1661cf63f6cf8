/*
 * Checks the first two touches against this object's GUITexture and forwards each hit as an
 * OnFirstTouchBegan message. It sets the static guiTouch flag, which all instances share.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {
	public static bool guiTouch = false;
	
	/// <summary>
	/// Unity does not call this method on its own, so other code has to call it each frame.
	/// </summary>
	public void TouchInput() {
		//check if this script has a guitexture attached
		if(GetComponent<GUITexture>() != null) {
			//check the first touch
			if(Input.touchCount > 0 && GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)) {
				guiTouch = true;
				// Began, Moved, Stationary and Ended all send the same message; Ended also clears
				// guiTouch, while Canceled matches no case and leaves it set.
				switch(Input.GetTouch(0).phase) {
				case TouchPhase.Began:
					SendMessage("OnFirstTouchBegan");
					break;
				case TouchPhase.Moved:
					SendMessage("OnFirstTouchBegan");
					break;
				case TouchPhase.Stationary:
					SendMessage("OnFirstTouchBegan");
					break;
				case TouchPhase.Ended:
					SendMessage("OnFirstTouchBegan");
					guiTouch = false;
					break;

				}
			}
			//check the second touch
			if(Input.touchCount > 1 && GetComponent<GUITexture>().HitTest(Input.GetTouch(1).position)) {
				guiTouch = true;
				switch(Input.GetTouch(1).phase) {
				case TouchPhase.Began:
					SendMessage("OnFirstTouchBegan");
					break;
				case TouchPhase.Moved:
					SendMessage("OnFirstTouchBegan");
					break;
				case TouchPhase.Stationary:
					SendMessage("OnFirstTouchBegan");
					break;
				case TouchPhase.Ended:
					SendMessage("OnFirstTouchBegan");
					guiTouch = false;
					break;
				}
			}
		}
	}
}
