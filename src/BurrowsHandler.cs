/*
 * Runs a timed dig on burrows. When the player enters a burrow's trigger after the cooldown, the
 * dig panel and button appear with the progress bar full. Holding the dig button drains the bar,
 * and an empty bar hides the panel and restarts the cooldown. The same class sits on burrows and
 * on the object named DigBtn, so the static fields carry the chosen burrow, the holding flag and
 * the cooldown stamp between those instances.
 */
using UnityEngine;

public class BurrowsHandler : MonoBehaviour 
{
	/// <summary>
	/// Set by whichever burrow the player last entered; spawnOnDig spawns near its transform.
	/// </summary>
	private static GameObject diggedBurrow;
	public GameObject digBtn;
	private 	UISlider digProgressBar;
	private 	UIPanel  digPanel;
	private 	BoxCollider digButtonCollider;
	
	private static bool	  isPlayerDig;
	private static float  timeStamp;
	/// <summary>
	/// Seconds after the last emptied bar, or after Start, before any burrow reacts again; 10 from
	/// Start.
	/// </summary>
	private static float  digInterval;
	private 	   float  digProgressRate;


	private void Start()
	{
		digProgressBar = GameObject.FindWithTag("DigProgressBar").GetComponent<UISlider>();
		digPanel	   = GameObject.FindWithTag("DigButtonPanel").GetComponent<UIPanel>();
		digButtonCollider = GameObject.Find("DigBtn").GetComponent<BoxCollider>();
		
		timeStamp 	   = Time.time;
		isPlayerDig    = false;
		
		digPanel.alpha = 0;
		digInterval    = 10;
		digProgressRate = 0.0135f;
	}
	
	private void Update()
	{
		if( isPlayerDig )
		{
			if(digProgressBar.sliderValue > 0)
			{
				// At 0.0135 per second, a full bar takes about 74 seconds of holding to empty.
				digProgressBar.sliderValue -= (Time.deltaTime * digProgressRate);
			}
			else if(digProgressBar.sliderValue <= 0)
			{
				digPanel.alpha = 0;
				digButtonCollider.enabled = false;
				// To make the dig repeatable
				timeStamp = Time.time;
			}
		}
		else
		{
			// Releasing before the bar empties refills it, while a bar already at 0 stays empty.
			if(digProgressBar.sliderValue < 1 && digProgressBar.sliderValue > 0)
			{
				digProgressBar.sliderValue = 1.0f;
			}
		}
	}
	
	public void spawnOnDig()
	{
		GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().spawnHareOrRatonClosestBurrow(diggedBurrow.transform);
	}
	
	private void OnTriggerEnter(Collider collisionInfo)
	{
		if( collisionInfo.gameObject.CompareTag("Player") && Time.time > timeStamp+ digInterval)
		{
			diggedBurrow = this.gameObject;
			digButtonCollider.enabled = true;
			digPanel.alpha = 1;
			
			digProgressBar.sliderValue = 1.0f;
			
			//quest
			Constants.isDiggingDone=true;
		}
	}
	
	private void OnTriggerExit(Collider collisionInfo)
	{
		if( collisionInfo.gameObject.CompareTag("Player"))
		{
			digButtonCollider.enabled = false;
			digPanel.alpha = 0;	
		}
	}
	
	private void OnPress(bool down)
	{
		// OnPress reaches every instance, so only the copy on DigBtn acts on presses.
		if(this.name.Equals("DigBtn"))
		{
			if(down)
			{
				isPlayerDig = true;
				
				// Player Digs
				GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerDig();
				
				// Dig Sound
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.DIGSOUND);
			}
			else
			{
				if(isPlayerDig)
				{
					GameObject.FindWithTag("Player").GetComponent<PlayerController>().isDig = false;
					isPlayerDig = false;
				}
			}
		}
	}
	
}
