/*
 * Once the particles have died, destroys the parent object, or this object when unparented.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour 
{
	private void LateUpdate () 
	{
		if (!particleSystem.IsAlive()) 
		{
			if(transform.parent != null)
			{
				Destroy(transform.parent.gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
