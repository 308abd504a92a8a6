// Replacement for the EasyMobileJoystick plug-in (the on-screen joystick device): the host sets the
// stick's position, each axis from -1 to 1.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
	public Vector2 position;
}
