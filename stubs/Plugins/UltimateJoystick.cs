// Stand-in for the Ultimate Joystick on-screen stick. The stick is a device: each joystick's position is what the
// host last set for its name, else zero.
using System.Collections.Generic;
using UnityEngine;

public class UltimateJoystick : MonoBehaviour
{
	static readonly Dictionary<string, Vector2> positions = new Dictionary<string, Vector2>();

	public static Vector2 GetPosition(string joystickName)
	{
		Vector2 position;
		return joystickName != null && positions.TryGetValue(joystickName, out position) ? position : Vector2.zero;
	}

	/// Host only: the player holds the named joystick at this position (each axis -1..1) until it is set again.
	public static void SetPosition(string joystickName, Vector2 position) { positions[joystickName] = position; }

	/// Host only: every joystick back at rest.
	public static void Reset() { positions.Clear(); }
}
