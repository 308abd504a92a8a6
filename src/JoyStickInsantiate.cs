/*
 * Spawns a joystick prefab loaded from Resources at the first touch's screen position when that
 * touch begins, and destroys one object tagged "Single Joystick" when it ends; each frame reads
 * only touch index 0.
 */
using UnityEngine;

public class JoyStickInsantiate : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Debug.LogError("Position of joystick = "+Input.GetTouch(0).position);
			Instantiate(Resources.Load("Single Joystick"), new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0), Quaternion.identity);
			
			}
		}
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Debug.LogError("destroy the joystick ");
			GameObject joyStickGameObject = GameObject.FindGameObjectWithTag("Single Joystick");
			if(joyStickGameObject != null)
			Destroy(joyStickGameObject);
			}
		}
		
	}
}
