/*
 * Drives the NGUI quest panel: it shows the current quest's number, reward and up to three kill
 * targets with progress counts, and it can make the whole panel blink. Start loads the quest
 * through the tagged ExperienceManager, then fills the labels and calls setUIComponents, which
 * picks sprites and counts from the static ExperienceManager.currentQuest. The public counters are
 * read there and zeroed by setCountsToDefaults, which also shows the next-quest panel and hides it
 * again five seconds later. Blinking runs from Update through chained Invoke calls that share the
 * isBlink, fadeHealth and stopBlink flags.
 */
using UnityEngine;

public class QuestUIListener : MonoBehaviour
{
	public UIFilledSprite	image_1;
	public UIFilledSprite	image_2;
	public UIFilledSprite	image_3;
	public UILabel			lbl_1;
	public UILabel			lbl_2;
	public UILabel			lbl_3;
	public UILabel			lbl_reward;
	public GameObject		panel_nextQuest;
	public UILabel			lbl_nextQuest;
	public UILabel			lbl_questNumber;
	public UILabel			lbl_specialQuest;
	public UIPanel			panel_specialQuest;
	public UIPanel			panel_1;
	public UIPanel			panel_2;
	public UIPanel			panel_3;

	#region sprite names
	/// <summary>
	/// Filled with display names by getSpriteNames, separate from the sprite names that
	/// setUIComponents writes as literals.
	/// </summary>
	private string			lion;
	private string			lioness;
	private string			bear;
	private string			buffalo;
	private string			zebra;
	private string			rhino;
	private string			elephant;
	private string			fox;
	private string			wildcat;
	private string			deer;
	private string			snake;
	private string			wolf;
	private string			stag;
	private string			sheep;
	private string			goat;
	private string			hare;
	private string			rat;
	#endregion
	/// <summary>
	/// Progress counters shown as "count / target" by setUIComponents and all reset to zero by
	/// setCountsToDefaults.
	/// </summary>
	public int				ratCount;
	public int				hareCount;
	public int				anacondaCount;
	public int				wildCatCount;
	public int				foxCount;
	public int				deerCount;
	public int				wolfCount;
	public int				stagCount;
	public int				sheepCount;
	public int				goatCount;
	public int				lionCount;
	public int				lionessCount;
	public int				bearCount;
	public int				zebraCount;
	public int				buffaloCount;
	public int				rhinoCount;
	public int				elephantCount;
	public int				carrionCount;
	public int				beehiveCount;
	/// <summary>
	/// True while a blink run is active; BlinkQuestPanel sets it and StopBlinking clears it.
	/// </summary>
	private bool			isBlink		= false;

	/// <summary>
	/// True from the moment the panel is dimmed until SetFadeHealth runs one second later, so
	/// Update dims it only once per cycle.
	/// </summary>
	private bool			fadeHealth	= false;
	/// <summary>
	/// Ensures StopBlinking is scheduled only once per blink run.
	/// </summary>
	private bool			stopBlink	= false;

	void Start ()
	{
		isBlink		= false;
		fadeHealth	= false;
		stopBlink	= false;
		getSpriteNames ();
		// loadQuest runs before currentQuest is read below. For example, with currentQuest 2 the
		// labels show "Quest: 3 / totalQuests", 30 XP and 75 coins.
		GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().loadQuest ();
		lbl_questNumber.GetComponent<UILabel> ().text = "Quest: " + (ExperienceManager.currentQuest + 1) + " / " + Constants.totalQuests;
		int rewardXP 			= 10 * (ExperienceManager.currentQuest + 1);
		lbl_reward.GetComponent<UILabel> ().text = "Reward:  " + rewardXP + " XP " + "\n"
												+  "Coins:  "  + (25 + 25 * ExperienceManager.currentQuest) + " coins";
		setUIComponents ();
	}

	void getSpriteNames ()
	{
		lion		= "lion";
		lioness		= "lioness";
		bear		= "bear";
		buffalo		= "buffalo";
		zebra		= "zebra";
		rhino		= "Rhino";
		elephant	= "elephant";
		fox			= "fox";
		wildcat		= "cat";
		deer		= "deer";
		snake		= "snake";
		wolf		= "wolf";
		goat		= "goat";
		sheep		= "sheep";
		stag		= "stag";
		hare		= "rabbit";
		rat			= "mouse";
	}

	/// <summary>
	/// While blinking, each cycle dims the panel to 0.5 and restores it to 1.0 after 0.5 s. The
	/// flag clears 0.5 s after that, so the panel flashes once per second until StopBlinking ends
	/// the run after 5 s.
	/// </summary>
	void Update()
	{
		if(isBlink == true)
		{
			if(stopBlink == false)
			{
				Invoke ("StopBlinking", 5);
				stopBlink = true;
			}
			
			if(fadeHealth == false)
			{
				gameObject.GetComponent<UIPanel> ().alpha	= 0.5f;
				fadeHealth	= true;
				Invoke ("ResetFadeHealth", 0.5f);
			}
		}

	}
	
	/// <summary>
	/// Runs after the dimmed phase. It is still pending if StopBlinking fires mid-cycle, so the
	/// panel always ends at full alpha.
	/// </summary>
	private void ResetFadeHealth()
	{
		gameObject.GetComponent<UIPanel> ().alpha	= 1.0f;
		Invoke ("SetFadeHealth", 0.5f);
	}
	
	private void SetFadeHealth()
	{
		fadeHealth	  = false;
	}

	/// <summary>
	/// Clearing stopBlink as well lets a later BlinkQuestPanel call start a new five-second run
	/// with its own StopBlinking.
	/// </summary>
	void StopBlinking()
	{
		isBlink		= false;
		stopBlink	= false;
	}

	/// <summary>
	/// Cases 0 to 19 each set only the panels they name. Others, such as panel_2 and panel_3 in
	/// cases 12 and 17, keep the alpha left by an earlier case, and any other quest value leaves
	/// the UI unchanged. Every target is "/ 1" except the third target of cases 18 and 19, which is
	/// "/ 2".
	/// </summary>
	public void setUIComponents()
	{
		switch (ExperienceManager.currentQuest)
		{
		case 0:
			image_1.spriteName								 = "fox";
			lbl_1.GetComponent<UILabel> ().text				 = foxCount + " / 1";
			panel_2.alpha									 = 0f;
			panel_3.alpha 									 = 0f;
			break;
		case 1:
			image_1.spriteName								 = "rabbit";
			lbl_1.GetComponent<UILabel> ().text				 = hareCount + " / 1";
			panel_2.alpha									 = 0f;
			panel_3.alpha 									 = 0f;
			break;
		case 2:
			image_1.spriteName								 = "fox";
			lbl_1.GetComponent<UILabel> ().text				 = foxCount + " / 1";
			panel_2.alpha									 = 0f;
			panel_3.alpha 									 = 0f;
			panel_specialQuest.alpha						 = 0f;
			break;
		case 3:
			image_1.spriteName								 = "deer";
			lbl_1.GetComponent<UILabel> ().text				 = deerCount + " / 1";
			panel_2.alpha									 = 0f;
			panel_3.alpha 									 = 0f;
			panel_specialQuest.alpha						 = 0f;
			break;
		case 4:
			image_1.spriteName								 = "goat";
			lbl_1.GetComponent<UILabel> ().text				 = goatCount + " / 1";
			panel_2.alpha									 = 1f;
			lbl_2.GetComponent<UILabel> ().text				 = ratCount + " / 1";
			image_2.spriteName								 = "mouse";
			break;
		case 5:
			image_1.spriteName								 = "deer";
			lbl_1.GetComponent<UILabel> ().text				 = deerCount + " / 1";
			panel_2.alpha									 = 1f;
			lbl_2.GetComponent<UILabel> ().text				 = sheepCount + " / 1";
			image_2.spriteName								 = "sheep";
			break;
		case 6:
			// The burrow quests (6 and 11) clear the shared digging flag when they are displayed,
			// and they show the special-quest text panel.
			Constants.isDiggingDone							 = false;
			image_1.spriteName								 = "burrow";
			lbl_1.GetComponent<UILabel> ().text				 = ratCount + " / 1";
			panel_specialQuest.alpha 						 = 1f;
			lbl_specialQuest.GetComponent<UILabel> ().text	 = "Dig burrows and eat\\nrat";
			panel_2.alpha									 = 0f;
			panel_3.alpha 									 = 0f;
			break;
		case 7:
			panel_specialQuest.alpha 						 = 0f;
			image_1.spriteName								 = "cat";
			lbl_1.GetComponent<UILabel> ().text				 = wildCatCount + " / 1";
			panel_2.alpha									 = 1f;
			lbl_2.GetComponent<UILabel> ().text				 = hareCount + " / 1";
			image_2.spriteName								 = "rabbit";
			break;
		case 8:
			image_1.spriteName								 = "snake";
			lbl_1.GetComponent<UILabel> ().text				 = anacondaCount + " / 1";
			panel_2.alpha									 = 1f;
			image_2.spriteName								 = "sheep";
			lbl_2.GetComponent<UILabel> ().text				 = sheepCount + " / 1";
			break;
		case 9:
			image_1.spriteName								 = "deer";
			// The deer sprite is shown, but progress comes from carrionCount, matching the carrion
			// instructions in the special panel.
			lbl_1.GetComponent<UILabel> ().text				 = carrionCount + " / 1";
			panel_specialQuest.alpha 						 = 1f;
			lbl_specialQuest.GetComponent<UILabel> ().text	 = "Dodge and eat\\ncarrion from Lion/Bear";
			panel_2.alpha									 = 0f;
			panel_3.alpha 									 = 0f;
			break;
		case 10:
			panel_specialQuest.alpha 						 = 0f;
			panel_1.alpha									 = 1f;
			image_1.spriteName 								 = "stag";
			lbl_1.GetComponent<UILabel> ().text				 = stagCount + " / 1";
			panel_2.alpha									 = 1f;
			image_2.spriteName 								 = "goat";
			lbl_2.GetComponent<UILabel> ().text				 = goatCount + " / 1";
			break;
		case 11:
			Constants.isDiggingDone							 = false;
			image_1.spriteName								 = "burrow";
			lbl_1.GetComponent<UILabel> ().text				 = hareCount + " / 1";
			panel_specialQuest.alpha 						 = 1f;
			lbl_specialQuest.GetComponent<UILabel> ().text	 = "Dig burrows and eat\\nhare";
			panel_2.alpha									 = 0f;
			panel_3.alpha 									 = 0f;
			break;
		case 12:
			panel_specialQuest.alpha 						 = 0f;
			panel_1.alpha									 = 1f;
			image_1.spriteName								 = "lioness";
			lbl_1.GetComponent<UILabel> ().text				 = lionessCount + " / 1";
			break;
		case 13:
			panel_1.alpha									 = 1f;
			image_1.spriteName 								 = "bear";
			lbl_1.GetComponent<UILabel> ().text				 = bearCount + " / 1";
			panel_2.alpha									 = 1f;
			image_2.spriteName 								 = "wolf";
			lbl_2.GetComponent<UILabel> ().text				 = wolfCount + " / 1";
			panel_3.alpha									 = 0f;
			break;
		case 14:
			image_1.spriteName								 = "deer";
			lbl_1.GetComponent<UILabel> ().text				 = carrionCount + " / 1";
			panel_specialQuest.alpha 						 = 1f;
			lbl_specialQuest.GetComponent<UILabel> ().text	 = "Dodge and eat\\ncarrion from Lion/Bear";
			panel_2.alpha									 = 0f;
			panel_3.alpha 									 = 0f;
			break;
		case 15:
			panel_specialQuest.alpha 						 = 0f;
			panel_1.alpha									 = 1f;
			image_1.spriteName 								 = "buffalo";
			lbl_1.GetComponent<UILabel> ().text				 = buffaloCount + " / 1";
			panel_2.alpha									 = 1f;
			image_2.spriteName 								 = "lioness";
			lbl_2.GetComponent<UILabel> ().text				 = lionessCount + " / 1";
			break;
		case 16:
			panel_1.alpha									 = 1f;
			image_1.spriteName 								 = "Rhino";
			lbl_1.GetComponent<UILabel> ().text				 = rhinoCount + " / 1";
			panel_2.alpha									 = 0f;
			panel_3.alpha 									 = 0f;
			break;
		case 17:
			panel_1.alpha									 = 1f;
			image_1.spriteName 								 = "elephant";
			lbl_1.GetComponent<UILabel> ().text				 = elephantCount + " / 1";
			break;
		case 18:
			panel_1.alpha									 = 1f;
			image_1.spriteName 								 = "lion";
			lbl_1.GetComponent<UILabel> ().text				 = lionCount + " / 1";
			panel_2.alpha									 = 1f;
			image_2.spriteName 								 = "zebra";
			lbl_2.GetComponent<UILabel> ().text				 = zebraCount + " / 1";
			panel_3.alpha									 = 1f;
			image_3.spriteName 								 = "stag";
			lbl_3.GetComponent<UILabel> ().text				 = stagCount + " / 2";
			break;
		case 19:
			panel_1.alpha									 = 1f;
			image_1.spriteName 								 = "Rhino";
			lbl_1.GetComponent<UILabel> ().text				 = rhinoCount + " / 1";
			panel_2.alpha									 = 1f;
			image_2.spriteName 								 = "elephant";
			lbl_2.GetComponent<UILabel> ().text				 = elephantCount + " / 1";
			panel_3.alpha									 = 1f;
			image_3.spriteName 								 = "buffalo";
			lbl_3.GetComponent<UILabel> ().text				 = buffaloCount + " / 2";
			break;
		}
	}

	/// <summary>
	/// Calls made while a run is active are ignored, so they neither restart nor extend the
	/// five-second blink.
	/// </summary>
	public void BlinkQuestPanel()
	{
		if(isBlink == false)
		{
			isBlink 	= true;
		}
	}

	/// <summary>
	/// Prepares for the next quest. It shows the next-quest panel and refreshes the quest number
	/// and reward from the current currentQuest value. It then zeroes every counter and the digging
	/// flag, and schedules ResetText to hide the panel after five seconds.
	/// </summary>
	public void setCountsToDefaults()
	{
		NGUITools.SetActive (panel_nextQuest, true);
		
		// NGUI tween on the next-quest label's GameObject, taking the duration before the target
		// alpha.
		TweenAlpha.Begin (lbl_nextQuest.GetComponent<UILabel>().gameObject, 1.0f, 2.0f);
		int rewardXP 			= 10 * (ExperienceManager.currentQuest + 1);
		lbl_reward.GetComponent<UILabel> ().text = "Reward:  " + rewardXP + " XP " + "\n"
												+  "Coins:  "  + (25 + 25 * ExperienceManager.currentQuest) + " coins";
		lbl_questNumber.GetComponent<UILabel> ().text = "Quest: " + (ExperienceManager.currentQuest + 1) + " / " + Constants.totalQuests;
		ratCount 								 				 = 0;
		hareCount												 = 0;
		anacondaCount											 = 0;
		wildCatCount 											 = 0;
		foxCount												 = 0;
		deerCount												 = 0;
		wolfCount												 = 0;
		stagCount												 = 0;
		sheepCount												 = 0;
		goatCount												 = 0;
		lionCount												 = 0;
		bearCount												 = 0;
		zebraCount												 = 0;
		buffaloCount 											 = 0;
		carrionCount 											 = 0;
		beehiveCount 											 = 0;
		lionessCount 											 = 0;
		rhinoCount												 = 0;
		elephantCount											 = 0;
		Constants.isDiggingDone									 = false;
		Invoke ("ResetText", 5);
	}

	private void ResetText()
	{

		// A zero-duration tween applies the alpha at once, just before the panel is deactivated.
		TweenAlpha.Begin (lbl_nextQuest.GetComponent<UILabel>().gameObject, 0.0f, 1.0f);
		NGUITools.SetActive (panel_nextQuest, false);
	}
}
