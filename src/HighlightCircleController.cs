/*
 * Shows this object's mesh only while the player is within 10 units, re-finding the player by tag
 * when the reference is lost, and touches the renderer only when its state must change.
 */
using UnityEngine;

public class HighlightCircleController : MonoBehaviour 
{
	private GameObject player;
	private MeshRenderer meshRenderer;
	private float detectionRange;
	
	
	private void Start()
	{
		player = GameObject.FindWithTag("Player");
		meshRenderer = GetComponent<MeshRenderer>();
		meshRenderer.enabled = false;
		detectionRange = 10.0f;
	}
	
	
	private void Update()
	{
		if(player == null)
		{
			player = GameObject.FindWithTag("Player");
		}
		if(Vector3.Distance(transform.position, player.transform.position) < detectionRange)
		{
			if(!meshRenderer.enabled)
			{
				meshRenderer.enabled = true;
			}
		}
		else
		{
			if(meshRenderer.enabled)
			{
				meshRenderer.enabled = false;
			}
		}
	}
}
