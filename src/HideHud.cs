using UnityEngine;

public class HideHud : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Deactivates the object tagged Hud. Once it is inactive, the tag lookup no longer finds it.
	/// </summary>
	private void hidehud()
	{
		GameObject.FindGameObjectWithTag("Hud").SetActive(false);
	}
}
