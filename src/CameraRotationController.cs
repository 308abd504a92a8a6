/*
 * Turns a one-finger drag into camera yaw and pitch. A touch that begins in the middle half of the
 * screen, above the bottom quarter, with no Tutorial-tagged object present, arms rotation. Later
 * moves rotate only while the finger stays in that zone and the joystick, if found, is near its
 * vertical centre.
 */
using UnityEngine;

public class CameraRotationController : MonoBehaviour
{
	private Vector3 firstpoint;
	private Vector3 secondpoint;

	private float xAngle;
	private float yAngle;
	private float xAngTemp;
	private float yAngTemp;

	private bool rotate;

	private EasyMobileJoystick joyStick;

	private void Start()
	{
		xAngle = 0.0f;
		yAngle = 0.0f;
		if (Application.loadedLevel == 2)
		{
			// Looked up only in level 2; elsewhere it stays null and never blocks rotation.
			joyStick = GameObject.FindWithTag ("Joystick").GetComponent <EasyMobileJoystick>();
		}
	}

	private void Update()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				firstpoint = Input.GetTouch(0).position;
				xAngTemp = xAngle;
				// Clamping the start pitch means a drag past the limits need not be undone first.
				yAngTemp = Mathf.Clamp(yAngle, -6.5f, 90);

				// With integer division on an 800-pixel-wide screen, this zone is x from 200 to
				// 600.
				if (firstpoint.x > Screen.width / 2 / 2 && 
				    firstpoint.x < Screen.width / 2 + Screen.width / 2 / 2)
				{
					if (firstpoint.y > Screen.height / 4 
					    && GameObject.FindGameObjectWithTag ("Tutorial") == null)
					{
						rotate = true;
					}
					else
					{
						rotate = false;
					}
				}
				else
				{
					rotate = false;
				}
			}
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				secondpoint = Input.GetTouch(0).position;
				// A full-width drag adds 180 degrees: 100 pixels on a 1000-pixel screen adds 18.
				xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 180.0f / Screen.width;
				yAngle = yAngTemp - (secondpoint.y - firstpoint.y) * 90.0f / Screen.height;
				
				if (rotate && (joyStick == null || joyStick.position.y < 0.1f && joyStick.position.y > -0.1f) 
				    && secondpoint.x < Screen.width / 2 + Screen.width / 2 / 2 && 
				    secondpoint.x > Screen.width / 2 / 2 &&
				    secondpoint.y > Screen.height / 4)
				{
					transform.eulerAngles = new Vector3(Mathf.Clamp(yAngle, -6.5f, 90), xAngle, 0.0f);
				}
			}
		}
	}
}
