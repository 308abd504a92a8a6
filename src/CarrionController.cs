/*
 * Lets the player eat a carcass. While the player stays in its trigger, the shared eat button is
 * shown. Once the shared eat progress bar is at or below zero with the player within 2.7 units,
 * the carcass grants 6 experience, updates the "Carrion" quest and destroys itself.
 */
using UnityEngine;

public class CarrionController : MonoBehaviour 
{
	private ExperienceManager experienceManager;
	private EventHandler eventHandler;
	private GameObject player;
	private Transform  carrionTransform;
	private BoxCollider eatButtonCollider;
	private UIPanel eatButtonPanel;
	private UISlider eatProgressBar;
	private float eatRange;
	private bool  isEaten;
	
	
	// Use this for initialization
	void Start () 
	{
		experienceManager = GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>();
		eventHandler      = GameObject.Find("Attack1").GetComponent<EventHandler>();
		player 			  = GameObject.FindWithTag("Player");
		eatButtonCollider = GameObject.Find("EatButton").GetComponent<BoxCollider>();
		eatButtonPanel	  = GameObject.FindWithTag("EatButtonPanel").GetComponent<UIPanel>();
		eatProgressBar	  = GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>();
		
		carrionTransform  = transform;
		eatRange		  = 2.7f;
		isEaten 		  = false;
	}
	
	private void FixedUpdate()
	{
		layDead();
	}
	
	private void layDead()
	{
		// Checked every physics step; the bar itself is drained by EventHandler.eatProgress while
		// the eat button is held.
		if( Vector3.Distance(carrionTransform.position, player.transform.position) < eatRange  &&
			eatProgressBar.sliderValue <= 0 && !isEaten)
		{
			dissolveBody();
		}
	}
	
	private void OnTriggerStay(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			eatButtonCollider.enabled = true;
			eatButtonPanel.alpha = 1;
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			eatButtonCollider.enabled = false;
			eatButtonPanel.alpha = 0;
		}
	}
	
	public void bodyBeingEaten()
	{
		if(!isEaten)
		{
			// Sets the per-second hunger fill rate that EventHandler.hungerCheck applies while the
			// player eats.
			eventHandler.hungerGain(0.3f);
		}
	}

	private void dissolveBody()
	{
		// The guard stops experience and quest credit being granted twice before the deferred
		// Destroy takes effect.
		if(!isEaten)
		{
			isEaten = true;
			experienceManager.saveExp(6);
			QuestManager questManager = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<QuestManager>();
			questManager.updateQuest("Carrion");
			Destroy(gameObject);
		}
	}
}
