/*
 * Drives the player's HUD stats. Start caches the UI widgets and computes max health and energy
 * from upgrade counters and the saved level. Each frame, Update applies run speed, changes hunger,
 * energy and health, drains the eat bar and shows low-health warnings. The bars show
 * playerUpdatedHealth/totalHealth and playerUpdatedEnergy/totalEnergy, but they also move by
 * per-frame decrements toward targets set by healthDecrease or an attack. The class also sits on
 * buttons and reacts by object name: Attack1 clicks attack, ResetButton pauses, and EatButton
 * presses eat; static fields share eat and honeycomb state.
 */
using UnityEngine;
using System.Collections;

public class EventHandler : MonoBehaviour 
{
	private UILabel levelNumber;
	private UILabel expPercentage;
	private UICheckbox	runToggle;
	private GameObject  stinkBombEnable;
	private UISlider energyBar;
	private UISlider hungerBar;
	private UISlider healthBar;
	private UISlider expBar;
	private UISlider eatProgressBar;
	private UISlider stinkBombCooldownBar;
	private UIPanel eatPanel;
	private GameObject player;
	private BoxCollider eatButtonCollider;
	
	private float onHungryHealthDecrement;
	private float speedTransitionRate;
	private float walkSpeed;
	private float runSpeed;
	/// <summary>
	/// Energy ratio target set when an attack is clicked; energyCheck drains the bar toward it
	/// while the attack runs.
	/// </summary>
	private static float newEnergyValue;

	/// <summary>
	/// Per-second hunger fill rate while eating, set through hungerGain by carrion and honeycomb
	/// code.
	/// </summary>
	public float newHungerValue;
	/// <summary>
	/// Health ratio target after a hit; healthCheck drains the bar toward it while isPlayerHit is
	/// set.
	/// </summary>
	public float newHealthValue;
	
	/// <summary>
	/// Health and energy variables.
	/// </summary>	
	private float playerBaseHealth;
	public  float playerUpdatedHealth;
	private float healthUpgradeIncrement;
	public  float totalHealth;
	private float playerBaseEnergy;
	public  float playerUpdatedEnergy;
	private float energyUpgradeIncrement;
	public  float totalEnergy;
	private float healthBarReduceSpeed;
	private float hungerBarReduceSpeed;
	private float eatProgressSpeed;
	private float energyBarReduceSpeed;
	private float attackEnergy;
	private float runEnergy;
	private float healthRegenerateRate;
	private float energyRegenerateRate;
	private float healthRegenerationStartDelay;
	
	public  bool  isPlayerRun;
	/// <summary>
	/// Static, so the value set by the EatButton instance is seen by every instance's eatProgress.
	/// </summary>
	private static bool  isPlayerEat;
	public  bool  eatHoneyComb;
	
	private bool  isPlayerHit;
	private bool isHungry;
	private bool isThirsty;
	/// <summary>
	/// Set when the eat bar empties, which blocks hunger from rising until the next draining frame
	/// clears it.
	/// </summary>
	private bool colliderControl;
	
	private bool healthSound;
	private bool fadeHealth;
	

	private GameObject HealthPanel;

	public  UILabel CoinsWon;
	public	GameObject CoinsWonPanel;

	public	UILabel XPWon;
	public	GameObject XPWonPanel;

	private GUITexture bloodtexture;
	/// <summary>
	/// Minimum seconds between bloody-screen flashes at low health.
	/// </summary>
	private float timeInterval = 3f;
	private static float timeStamp;
	/// <summary>
	/// Honeycomb the player last came near, set by HoneyCombController; the eat button only acts on
	/// it within 2.7 units.
	/// </summary>
	public  static GameObject HoneyComb;

	private GameObject[] beeHives;
	private float closestHoneyComb;
	
	
	private void Start()
	{
		timeStamp 		= Time.time;
		healthSound 	= false;
		
		CoinsWon = GameObject.Find("CoinsWon").GetComponent<UILabel>();
		CoinsWonPanel = GameObject.Find("CoinsWonPanel");
		
		XPWon = GameObject.Find("XPWon").GetComponent<UILabel>();
		XPWonPanel = GameObject.Find("XPWonPanel");
		
		fadeHealth = false;
		
		HealthPanel = GameObject.FindGameObjectWithTag("HealthPanel");
		
		player 			=	GameObject.FindWithTag("Player");
		levelNumber		= 	GameObject.FindWithTag("LevelNumber").GetComponent<UILabel>();
		expPercentage	= 	GameObject.FindWithTag("ExperiencePercentage").GetComponent<UILabel>();
		
		runToggle		=	GameObject.FindWithTag("RunToggle").GetComponent<UICheckbox>();
		stinkBombEnable	= 	GameObject.FindWithTag("StinkBombEnable");
		
		energyBar		= 	GameObject.FindWithTag("EnergyBar").GetComponent<UISlider>();
		hungerBar		=	GameObject.FindWithTag("HungerBar").GetComponent<UISlider>();
		healthBar		=	GameObject.FindWithTag("HealthBar").GetComponent<UISlider>();
		expBar			=	GameObject.FindWithTag ("ExperienceBar").GetComponent<UISlider>();
		
		eatProgressBar	=	GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>();
		eatPanel		=	GameObject.FindWithTag("EatButtonPanel").GetComponent<UIPanel>();
		eatButtonCollider =	GameObject.Find("EatButton").GetComponent<BoxCollider>();
		
		playerBaseHealth = 100;
		healthUpgradeIncrement = 20;
		playerBaseEnergy = 100;
		energyUpgradeIncrement = 5;
		// Example: base 100, HealthBarCounter 2 and level 3 give 100 + 20 + 60 = 180 max health.
		playerUpdatedHealth = playerBaseHealth 
							  + UserPrefs.HealthBarCounter*10 
							  + healthUpgradeIncrement*(PreviewLabs.PlayerPrefs.GetInt("currentExpLevel"));
		totalHealth = playerUpdatedHealth;
		
		
		// Example: base 100, EnergyBarCounter 2 and level 3 give 100 + 4 + 15 = 119 max energy.
		playerUpdatedEnergy = playerBaseEnergy 
							  + UserPrefs.EnergyBarCounter*2 
							  + energyUpgradeIncrement*(PreviewLabs.PlayerPrefs.GetInt("currentExpLevel"));
		totalEnergy = playerUpdatedEnergy;
		
		
		eatPanel.alpha = 0;
		eatButtonCollider.enabled = false;
		
		energyBar.sliderValue = 1.0f;
		speedTransitionRate	  = 0.1f;
		walkSpeed			  = 0.02f;
		runSpeed			  = 0.98f;
		// Health points subtracted once per frame while starving, not scaled by frame time.
		onHungryHealthDecrement = 0.025f;
		attackEnergy		  = 5.0f;
		// Energy points subtracted once per frame while running, also not scaled by frame time.
		runEnergy 			  = 0.14f;
		healthRegenerateRate  = 4.0f;
		energyRegenerateRate  = 5.0f;
		healthRegenerationStartDelay = 5.0f;
		
		// Bar drain speeds in bar units per second, since each use multiplies by Time.deltaTime.
		healthBarReduceSpeed  = 0.4f;
		hungerBarReduceSpeed  = 0.0035f;
		eatProgressSpeed	  = 0.5f;
		energyBarReduceSpeed  = 0.3f;
		
		runToggle.isChecked   = false;

		isPlayerRun			  = false;
		isPlayerEat			  = false;
		
		isPlayerHit			  = false;
		isHungry			  = false;
		isThirsty			  = false;
		colliderControl		  = false;
		
		
		levelNumber.text = UserPrefs.remainingUnlockAnimal.ToString();
	}
	
	public void setBackground(GUITexture tex)
	{
		
		bloodtexture = tex;
		// Alpha runs from 2 down to 0 over one second, staying above 1 for the first half second.
		StartCoroutine(Fade(2, 0, 1));
		
	}
	
	private IEnumerator Fade(float startLevel, float endLevel, float duration)
	{
		var speed = 1/duration;
		// t advances by frame time divided by duration, so the loop ends after about duration
		// seconds; WaitForSeconds(0) resumes it on a later frame.
		for(var t=0.0f;t<1.0f;t+=Time.deltaTime*speed)
		{
			Color c = bloodtexture.color;
			c.a = Mathf.Lerp(startLevel, endLevel, t);
			bloodtexture.color = c;
			yield return new WaitForSeconds(0f);
		}
	}
	
	private void Update()
	{
		// hungerCheck runs before healthCheck, so the isHungry flag it sets is used in the same
		// frame.
		onCheck();
		hungerCheck();
		energyCheck();
		healthCheck();
		eatProgress();
		
		// At or below 20% health this shows a bloody screen at most every 3 seconds, a warning
		// sound at most every 1.5 seconds, and a blinking health panel.
		if(healthBar.sliderValue <= 0.2f)
		{	

			if(Time.time >= timeStamp + timeInterval)
			{
				GUITexture bloodyScreen = GameObject.Find("BloodyScreen").GetComponent<GUITexture>();	
				timeStamp = Time.time;
				setBackground(bloodyScreen);
			}
			
			
			if(HealthPanel != null)
			{
				if(!healthSound)
				{
				//sound of health over
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERHEALTHDOWNSOUND);
					healthSound = true;
					Invoke("ResetHealthSound", 1.5f);
				}
				

				// Blink cycle: the panel drops to 0.5, ResetFadeHealth restores it after 0.5 s,
				// and SetFadeHealth allows the next dimming another 0.5 s later, giving one blink
				// per second.
				if(!fadeHealth)
				{
				HealthPanel.GetComponent<UIPanel>().alpha = 0.5f;
					fadeHealth = true;
					Invoke("ResetFadeHealth", 0.5f);
				}
			
			
			}
		}
		else
		{
			healthSound = false;
			HealthPanel.GetComponent<UIPanel>().alpha = 1.0f;
		}
		
	}
	
	void ResetHealthSound() {
		healthSound = false;
   }
	
	
	/// <summary>
	/// Shows str, such as "+10$", then fades the label out while moving it up 0.25 local units over
	/// 3 seconds; resetExtraScore puts it back afterwards.
	/// </summary>
	public void SetExtraScore(string str)
	{
		CoinsWonPanel.GetComponent<UIPanel>().alpha = 1.0f;
		CoinsWon.GetComponent<UILabel>().text = str;
		TweenAlpha.Begin(CoinsWon.GetComponent<UILabel>().gameObject, 1, 0);
		iTween.MoveTo(CoinsWon.gameObject, iTween.Hash("position", new Vector3(CoinsWon.gameObject.transform.localPosition.x, CoinsWon.gameObject.transform.localPosition.y+0.25f, CoinsWon.gameObject.transform.localPosition.z),"time", 3, "islocal", true));
		Invoke("resetExtraScore", 3);
	}

	
	void resetExtraScore() {
		TweenAlpha.Begin(CoinsWon.GetComponent<UILabel>().gameObject, 0, 1);
		// Moves the label back down by the same 0.25 and restores its alpha, so the next call
		// starts from the same spot.
		iTween.MoveTo(CoinsWon.gameObject, iTween.Hash("position", new Vector3(CoinsWon.gameObject.transform.localPosition.x, CoinsWon.gameObject.transform.localPosition.y-0.25f, CoinsWon.gameObject.transform.localPosition.z),"time", 0.1f, "islocal", true));
		CoinsWonPanel.GetComponent<UIPanel>().alpha = 0.0f;
   }
	
	//XP Won
	public void SetExtraXP(string str)
	{
		XPWonPanel.GetComponent<UIPanel>().alpha = 1.0f;
		XPWon.GetComponent<UILabel>().text = str;
		TweenAlpha.Begin(XPWon.GetComponent<UILabel>().gameObject, 1, 0);
		iTween.MoveTo(XPWon.gameObject, iTween.Hash("position", new Vector3(XPWon.gameObject.transform.localPosition.x, XPWon.gameObject.transform.localPosition.y+0.25f, XPWon.gameObject.transform.localPosition.z),"time", 3, "islocal", true));
		Invoke("resetExtraXP", 3);
	}
	
	
	void resetExtraXP() {
		TweenAlpha.Begin(XPWon.GetComponent<UILabel>().gameObject, 0, 1);
		iTween.MoveTo(XPWon.gameObject, iTween.Hash("position", new Vector3(XPWon.gameObject.transform.localPosition.x, XPWon.gameObject.transform.localPosition.y-0.25f, XPWon.gameObject.transform.localPosition.z),"time", 0.1f, "islocal", true));
		XPWonPanel.GetComponent<UIPanel>().alpha = 0.0f;
   }
		
	void ResetFadeHealth()
	{
		HealthPanel.GetComponent<UIPanel>().alpha = 1.0f;
		Invoke("SetFadeHealth", 0.5f);
	}
	
	 void SetFadeHealth ()
	{
		fadeHealth = false;
	}
	
	private void healthCheck()
	{
		// Regeneration needs no active hit, no starvation and 5 seconds since the player's
		// hitTime. Mode 1 returns the ratio before adding regeneration, so the bar trails the
		// points by a frame.
		if(healthBar.sliderValue < 1 && !isPlayerHit && !isHungry && Time.time > (player.GetComponent<PlayerController>().hitTime + healthRegenerationStartDelay))
		{
			healthBar.sliderValue = updateHealth(0.0f,1);
		}
		else if(healthBar.sliderValue > 0 && healthBar.sliderValue > newHealthValue && isPlayerHit)
		{
			healthBar.sliderValue -= (Time.deltaTime*healthBarReduceSpeed);
		}
		else if(healthBar.sliderValue <= 0)
		{
			player.GetComponent<PlayerController>().deathAnimation();
		}
		
		// Starving subtracts 0.025 points each frame and sets the bar to the new ratio, whichever
		// branch above ran.
		if(isHungry)
		{
			healthBar.sliderValue = updateHealth(onHungryHealthDecrement, 0);
		}
	}
	
	private void energyCheck()
	{
		// Idle energy regenerates; an attack drains toward its target, and running costs runEnergy
		// per frame.
		if(energyBar.sliderValue < 1 && !player.GetComponent<PlayerController>().isAttack && !isPlayerRun)
		{
			energyBar.sliderValue = updateEnergy(0.0f,1);
		}
		else if(energyBar.sliderValue > 0 && energyBar.sliderValue >newEnergyValue && player.GetComponent<PlayerController>().isAttack)
		{
			energyBar.sliderValue -= (Time.deltaTime*energyBarReduceSpeed);
		}
		// Energy reduces when player is running
		else if(energyBar.sliderValue > 0 && isPlayerRun)
		{
			energyBar.sliderValue = updateEnergy(runEnergy, 0);
		}
		else if(energyBar.sliderValue <= 0)
		{
			// Empty energy unchecks the run toggle, so onCheck then moves speed back toward
			// walking.
			runToggle.isChecked = false;
		}
	}
	
	private void hungerCheck()
	{
		// colliderControl stops filling on the frame the eat bar completes.
		if(hungerBar.sliderValue < 1 && player.GetComponent<PlayerController>().isEat && !colliderControl)
		{
			isHungry = false;
			hungerBar.sliderValue += (Time.deltaTime*newHungerValue);
		}
		else if(hungerBar.sliderValue > 0 && !player.GetComponent<PlayerController>().isEat)
		{
			isHungry = false;
			hungerBar.sliderValue -= (Time.deltaTime*hungerBarReduceSpeed);
		}
		else if(hungerBar.sliderValue <= 0)
		{
			// At zero hunger, this flag starts the health drain in healthCheck.
			isHungry = true;
		}
	}
	
	private void eatProgress()
	{
		if(isPlayerEat)
		{
			// At 0.5 per second, a full eat bar empties in 2 seconds of holding; when empty, it
			// hides the eat button and refills.
			if(eatProgressBar.sliderValue > 0)
			{
				eatProgressBar.sliderValue -= (Time.deltaTime*eatProgressSpeed);
				colliderControl = false;
			}
			else if(eatProgressBar.sliderValue <= 0)
			{
				eatPanel.alpha = 0;
				eatButtonCollider.enabled = false;
				colliderControl = true;
				eatProgressBar.sliderValue = 1.0f;
			}
		}
		else
		{
			// Releasing refills a partly drained bar.
			if(eatProgressBar.sliderValue > 0)
			{
				eatProgressBar.sliderValue = 1.0f;
			}
		}
	}
	
		private void onCheck()
	{
		if(runToggle != null)
		{
			if(runToggle.isChecked)
			{
				// Called every frame, so the speed change keeps following the toggle's current
				// state.
				player.GetComponent<PlayerController>().playerSpeed(walkSpeed, runSpeed, speedTransitionRate);
			}
			else
			{
				player.GetComponent<PlayerController>().playerSpeed(runSpeed, walkSpeed, speedTransitionRate);
			}
		}
	}
	
	private void OnClick()
	{
		if(this.name.Equals("Attack1"))
		{
			if(!player.GetComponent<PlayerController>().isAttack )
			{
				// An attack needs at least attackEnergy (5) points; with 4 left, the click does
				// nothing.
				if(playerUpdatedEnergy > 0)
				{
					if(playerUpdatedEnergy - attackEnergy >= 0)
					{
						newEnergyValue = updateEnergy(attackEnergy,0);
						player.GetComponent<PlayerController>().playerAttack();
						// Attack sound
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
					}
				}
			}
		}
		else if(this.name.Equals("ResetButton"))
		{
			this.GetComponent<PauseResume>().pauseGame();

			//play sound
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELEXIT);
		}
	}
	
	private void OnPress(bool down)
	{
		if(this.name.Equals("EatButton"))
		{
			if(down)
			{
				isPlayerEat = true;
				
				// Pressing down starts a honeycomb within 2.7 units shrinking (mode 0), and
				// release stops it (mode 1).
				if(HoneyComb != null && Vector3.Distance(GameObject.FindWithTag("Player").transform.position, HoneyComb.transform.position) < 2.7f)
				{
					HoneyComb.GetComponent<HoneyCombController>().getEaten(0);
				}
				
				GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerEat();
				//play prey eat sound
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PREYEATSOUND);
			}
			else if(isPlayerEat)
			{
				if(HoneyComb != null && Vector3.Distance(GameObject.FindWithTag("Player").transform.position, HoneyComb.transform.position) < 2.7f)
				{
					HoneyComb.GetComponent<HoneyCombController>().getEaten(1);
				}
				
				GameObject.FindWithTag("Player").GetComponent<PlayerController>().isEat = false;
				isPlayerEat = false;
			}
		}
	}
	
	public void hungerGain(float gain)
	{
		newHungerValue = gain;
	}
	
	/// <summary>
	/// Subtracts decrease from health points at once and stores the resulting ratio; the bar then
	/// eases down to it during the next 0.5 s.
	/// </summary>
	public void healthDecrease(float decrease)
	{
		isPlayerHit = true;
		newHealthValue = updateHealth(decrease,0);
		Invoke("isPlayerHitFalse", 0.5f);
	}
	
	/// <summary>
	/// Mode 0 subtracts change and returns the new ratio, e.g. 90 of 180 with change 10 returns
	/// 80/180 ≈ 0.44. Any other mode returns the current ratio, then adds healthRegenerateRate
	/// times frame time.
	/// </summary>
	private float updateHealth(float change, int mode)
	{	
		float value;
				
		if(mode == 0)
		{
			value = (playerUpdatedHealth - change)/totalHealth;
			playerUpdatedHealth = playerUpdatedHealth - change;
		}
		else
		{
			value = (playerUpdatedHealth/totalHealth);
			playerUpdatedHealth += Time.deltaTime * healthRegenerateRate;
		}
		
		return value;
	}
	
	/// <summary>
	/// Same scheme as updateHealth, for energy points and energyRegenerateRate.
	/// </summary>
	private float updateEnergy(float change, int mode)
	{	
		float value;
		
		if(mode == 0)
		{
			value = (playerUpdatedEnergy - change)/totalEnergy;
			playerUpdatedEnergy = playerUpdatedEnergy - change;
		}
		else
		{
			value = (playerUpdatedEnergy/totalEnergy);
			playerUpdatedEnergy += Time.deltaTime * energyRegenerateRate;
		}
		
		return value;
	}
	
	/// <summary>
	/// exp is a 0–1 fraction, so 0.456 shows "46 %". The widgets are re-found if this is called
	/// before Start cached them.
	/// </summary>
	public void expGain(float exp, int level)
	{
		if(expBar == null)
		{
			expBar			=	GameObject.FindWithTag ("ExperienceBar").GetComponent<UISlider>();
			levelNumber		= 	GameObject.FindWithTag("LevelNumber").GetComponent<UILabel>();
			expPercentage	= 	GameObject.FindWithTag("ExperiencePercentage").GetComponent<UILabel>();
		}
		expBar.sliderValue = exp;
		levelNumber.text = UserPrefs.remainingUnlockAnimal.ToString();
		expPercentage.text = ((exp*100).ToString("F0") + " %");
	}
	
	
	void isPlayerHitFalse()
	{
		isPlayerHit = false;
	}
	
}
