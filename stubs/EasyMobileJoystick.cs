// Stand-in for the on-screen joystick package: the host sets `position` (x, y in -1..1) from its input.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
	public Vector2 position;
	public bool enableJoyStick = true;
}
