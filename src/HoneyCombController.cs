/*
 * Lets the player eat a honeycomb by shrinking it. At full scale and not being eaten, it shows the
 * shared eat button to a player within 1.5 units and registers itself in EventHandler.HoneyComb.
 * EventHandler's eat button then calls getEaten to start or stop eating. While eating, the comb
 * shrinks and keeps setting the hunger fill rate, and at scale 0.1 or below it grants rewards.
 * Otherwise it slowly grows back toward full scale.
 */
using UnityEngine;

public class HoneyCombController : MonoBehaviour 
{
	private EventHandler eventHandler;
	private GameObject player;
	private Transform  honeyCombTransform;
	private BoxCollider eatButtonCollider;
	private UIPanel eatButtonPanel;
	private UISlider eatProgressBar;
	private float eatRange;
	private float shrinkRate;
	private float growRate;
	public  bool  eatInProgress;
	private bool  isEaten;
	
	
	
	// Use this for initialization
	private void Start () 
	{
		eventHandler 				=	GameObject.Find("Attack1").GetComponent<EventHandler>();
		player 						=	GameObject.FindWithTag("Player");
		honeyCombTransform  		= 	transform;
		eatButtonCollider 			= 	GameObject.Find("EatButton").GetComponent<BoxCollider>();
		eatButtonPanel				= 	GameObject.FindWithTag("EatButtonPanel").GetComponent<UIPanel>();
		eatProgressBar				= 	GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>();
		eatRange					= 	1.5f;
		// Per-second scale changes: shrinking from 1 to 0.1 takes about 2.1 seconds of eating, and
		// growing back from 0.1 takes 900 seconds.
		shrinkRate					= 	0.425f;
		growRate					= 	0.001f;
		eatInProgress				=	false;
		isEaten						= 	false;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		eatHoneyCombCheck();
	}
	
	private void eatHoneyCombCheck()
	{
		// isEaten is cleared only once the comb is back at full scale, so getEaten cannot restart
		// a partly regrown comb.
		if(honeyCombTransform.localScale.x >= 1 && !eatInProgress)
		{
			isEaten = false;
			if(Vector3.Distance(honeyCombTransform.position, player.transform.position) < eatRange) 
			{
				eatButtonCollider.enabled = true;
				eatButtonPanel.alpha = 1;
				EventHandler.HoneyComb = this.gameObject;
			}
		}
		else
		{
			if(eatInProgress && honeyCombTransform.localScale.x > 0.1f)
			{
				honeyCombTransform.localScale -= new Vector3(Time.deltaTime*shrinkRate, Time.deltaTime*shrinkRate, Time.deltaTime*shrinkRate);
				// Rewritten every shrinking frame, so hunger fills at 0.8 per second while this
				// comb is eaten.
				eventHandler.hungerGain(0.8f);
				if(honeyCombTransform.localScale.x <= 0.1f)
				{
					giveExperience();
					isEaten = true;
					eatInProgress = false;
				}
			}
			else if(honeyCombTransform.localScale.x < 1)
			{
				honeyCombTransform.localScale += new Vector3(Time.deltaTime*growRate, Time.deltaTime*growRate, Time.deltaTime*growRate);
			}
		}
	}
	
	public void getEaten(int mode)
	{
		if(!isEaten)
		{
			if(mode == 0)
			{
				eatInProgress = true;
			}
			else
			{
				eatInProgress = false;
			}
		}
	}
	
	private void giveExperience()
	{
		// A BeeHive object gives a quest update, 25 coins and 9 experience and stays in the scene;
		// any other comb gives 10 coins and 2 experience and is destroyed.
		if(gameObject.name == "BeeHive")
		{		
			QuestManager questManager = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<QuestManager>();
			questManager.updateQuest(gameObject.name);
			EventHandler eManager = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
			UserPrefs.totalCoins += 25;
			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(9);
			eManager.SetExtraXP("+"+(9).ToString() + "XP");
			eatButtonCollider.enabled = false;
			eatButtonPanel.alpha = 0;
		}
		else
		{
			EventHandler eManager = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
			eManager.SetExtraScore("+"+(10).ToString()+"$");
			UserPrefs.totalCoins += 10;
			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(2);
			eManager.SetExtraXP("+"+(2).ToString() + "XP");
			eatButtonCollider.enabled = false;
			eatButtonPanel.alpha = 0;
			Destroy(gameObject);

		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		// The other collider's tag is not checked; the distance test to the player decides
		// instead.
		if(!eatInProgress)
		{
			if(honeyCombTransform.localScale.x > 0.1f && !isEaten)
			{
				if(Vector3.Distance(honeyCombTransform.position, player.transform.position) < eatRange) 
				{
					eatButtonCollider.enabled = true;
					eatButtonPanel.alpha = 1;
					EventHandler.HoneyComb = this.gameObject;
				}
			}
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

}
