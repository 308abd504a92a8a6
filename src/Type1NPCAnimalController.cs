/*
 * Runs one wild animal's behaviour on each physics step. It picks idle, wander, chase, attack or
 * flee from the player's distance, and once dead it waits to be eaten or dissolved. Start reads
 * the species speeds from the object name and caches the scene objects it finds by tag. getHit,
 * called from outside, sends damage through HealthManager and then reads the child health slider.
 * When health runs low, a fight round is spent and the animal flees and regenerates; when no
 * rounds remain, it dies. death and dissolveBody award coins, experience and quest progress, and
 * dissolveBody passes the PreyBO built at death to SpawnManager.
 */
using UnityEngine;

public class Type1NPCAnimalController : MonoBehaviour
{
	private HealthManager healthManager;

	private PlayerController playerController;

	private PreyBO toSpawnObject;

	private Animator animalAnim;

	private CharacterController animalController;

	private GameObject player;

	private GameObject animalObject;

	/// <summary>
	/// Snapshot of where the animal stood, refreshed at most every 20 seconds while the player is
	/// visible; getHit copies it into the PreyBO at death, so it can trail the body's actual spot
	/// by up to that long.
	/// </summary>
	private Vector3 recordedPosition;
	private Quaternion recordedRotation;

	private RaycastHit hit;

	private UISlider healthBar;

	private BoxCollider eatButtonCollider;

	private UIPanel eatButtonPanel;

	private UISlider eatProgressBar;

	private Vector3 moveDirection;

	private Vector3 angleDifference;

	private Quaternion rot;

	/// <summary>
	/// Remaining knockdowns: each time health falls below 0.02 while this is zero or more, it is
	/// decremented and the animal flees; death needs it already below zero. With 1, the third
	/// depletion kills; with 200, the 202nd does.
	/// </summary>
	private int fightRound;

	/// <summary>
	/// Damage deliveries left before the player's hit reaction; starting at 2, the reaction fires
	/// on every third delivery.
	/// </summary>
	private int attackCount;

	private float visibleRange;

	private float detectionRange;

	private float attackRange;

	private float destroyRange;

	private float moveSpeed;

	private float casualWalkSpeed;

	private float runTurnSpeed;

	private float attackTurnSpeed;

	private float runAwayTurnSpeed;

	private float runAwayTranslateSpeed;

	private float chaseSpeed;

	private float recordedTransformTime;

	private float lastRecordedSpeed;

	private float animalBaseAttack;

	private float rhinoBaseAttack;

	private float elephantBaseAttack;

	private bool isBoundary;

	private bool isStop;

	/// <summary>
	/// Keeps casualWalk from scheduling stopToIdle again while one is pending; stopToIdle clears
	/// it.
	/// </summary>
	private bool noInvoke;

	public bool isDead;

	public bool isEaten;

	/// <summary>
	/// Set by getHit after a knockdown; while it is set, FixedUpdate flees instead of fighting and
	/// turns on isRegenerate, and healthRegenerate clears both once the slider is full.
	/// </summary>
	private bool isEscape;

	private bool isAttack;

	/// <summary>
	/// While true, getHit ignores every hit and healthRegenerate keeps restoring health.
	/// </summary>
	private bool isRegenerate;

	/// <summary>
	/// Lets the kill experience be granted only once, even if getHit runs again on the dead animal.
	/// </summary>
	private bool expDelivered;

	private string removeString;

	private string killedPrey;

	private int index;

	private bool hasPlayedSound;

	private void Start()
	{
		healthManager = GameObject.FindWithTag("Manager").GetComponent<HealthManager>();
		animalObject = gameObject;
		// Instantiated copies get this suffix on their name, so it is stripped before comparing
		// against plain species names.
		removeString = "(Clone)";
		animalAnim = GetComponent<Animator>();
		animalController = GetComponent<CharacterController>();
		player = GameObject.FindWithTag("Player");
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		healthBar = GetComponentInChildren<UISlider>();
		eatButtonCollider = GameObject.Find("EatButton").GetComponent<BoxCollider>();
		eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<UIPanel>();
		eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>();
		recordedPosition = transform.position;
		recordedRotation = transform.rotation;
		animalAnim.SetBool("IsIdle", true);
		chaseSpeed = 4f;
		visibleRange = 60f;
		detectionRange = 12f;
		attackRange = 2.7f;
		destroyRange = 23f;
		// Species is matched by substring, and "Lioness" contains "Lion", so the first branch must
		// exclude it. A name matching no branch leaves all three speeds at 0.
		if (animalObject.name.Contains("Lion") && !animalObject.name.Contains("Lioness"))
		{
			runAwayTranslateSpeed = 2.8f;
			moveSpeed = 0.75f;
			casualWalkSpeed = 0.65f;
		}
		else if (animalObject.name.Contains("Lioness"))
		{
			runAwayTranslateSpeed = 2.5f;
			moveSpeed = 0.7f;
			casualWalkSpeed = 0.6f;
		}
		else if (animalObject.name.Contains("Bear"))
		{
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.5f;
			casualWalkSpeed = 0.5f;
		}
		else if (animalObject.name.Contains("Zebra"))
		{
			runAwayTranslateSpeed = 2.5f;
			moveSpeed = 0.75f;
			casualWalkSpeed = 0.6f;
		}
		else if (animalObject.name.Contains("Buffalo"))
		{
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.5f;
			casualWalkSpeed = 0.5f;
		}
		else if (animalObject.name.Contains("Rhino"))
		{
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.5f;
			casualWalkSpeed = 0.6f;
		}
		else if (animalObject.name.Contains("Elephant"))
		{
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.5f;
			casualWalkSpeed = 0.5f;
		}
		recordedTransformTime = Time.time;
		// Killable mode lowers the animal's damage and gives it a single spare round; otherwise
		// 200 rounds make it practically unkillable.
		if (Constants.isType1Killable)
		{
			animalBaseAttack = 15f;
			rhinoBaseAttack = 30f;
			elephantBaseAttack = 25f;
		}
		else
		{
			animalBaseAttack = 40f;
			rhinoBaseAttack = 50f;
			elephantBaseAttack = 50f;
		}
		runTurnSpeed = 1.75f;
		attackTurnSpeed = 1.25f;
		runAwayTurnSpeed = 2.5f;
		isBoundary = false;
		isStop = false;
		noInvoke = false;
		isDead = false;
		isAttack = false;
		isRegenerate = false;
		isEaten = false;
		if (Constants.isType1Killable)
		{
			fightRound = 1;
		}
		else
		{
			fightRound = 200;
		}
		attackCount = 2;
		// The animator stays off until the player comes within visibleRange.
		animalAnim.enabled = false;
		// The bar starts with Health3 shown; getHit reveals Health2 and then Health1 as rounds are
		// spent.
		healthBar.transform.FindChild("Health3").gameObject.SetActive(true);
		healthBar.transform.FindChild("Health2").gameObject.SetActive(false);
		healthBar.transform.FindChild("Health1").gameObject.SetActive(false);
	}

	private void FixedUpdate()
	{
		// The escape spray outranks everything, and healthRegenerate does not run in that branch.
		// The ranges nest as 60 > 12 > 2.7. At 2 units the animal attacks, at 8 it chases, at 30
		// it wanders unless stopped, and at 70 it idles with the animator switched off.
		if (!isDead)
		{
			if (Constants.isEscapeSpray && Vector3.Distance(player.transform.position, transform.position) < detectionRange)
			{
				animalAnim.enabled = true;
				escapePlayer();
			}
			else
			{
				healthRegenerate();
				if (Vector3.Distance(player.transform.position, transform.position) < visibleRange)
				{
					animalAnim.enabled = true;
					if (Time.time > recordedTransformTime + 20f)
					{
						recordedPosition = transform.position;
						recordedRotation = transform.rotation;
						recordedTransformTime = Time.time;
					}
					// Points toward the player; lookAtPlayer turns along it for chase and attack.
					moveDirection = player.transform.position - transform.position;
					// Reset when the player leaves visibleRange, so the cry plays once per
					// approach.
					if (!hasPlayedSound)
					{
						playSound(animalObject.name);
						hasPlayedSound = true;
					}
					if (Vector3.Distance(player.transform.position, transform.position) < detectionRange)
					{
						if (!isEscape)
						{
							if (Vector3.Distance(player.transform.position, transform.position) < attackRange)
							{
								attackPlayer();
							}
							else
							{
								chasePlayer();
							}
						}
						else
						{
							// Turning on regeneration here also makes getHit ignore hits until
							// health is full again.
							isRegenerate = true;
							escapePlayer();
						}
					}
					else if (!isStop)
					{
						casualWalk();
					}
				}
				else
				{
					hasPlayedSound = false;
					// Switches to idle only once and then turns the animator off.
					if (!animalAnim.GetBool("IsIdle"))
					{
						idleAnimation();
						animalAnim.enabled = false;
					}
				}
			}
		}
		else
		{
			layDead();
		}
	}

	/// <summary>
	/// Dissolves the corpse if the player walks beyond 23 units without eating it, or stands within
	/// 2.7 units once the shared eat progress bar has reached 0. The isEaten check keeps the
	/// rewards to a single payout.
	/// </summary>
	private void layDead()
	{
		if (Vector3.Distance(transform.position, player.transform.position) > destroyRange && !isEaten)
		{
			dissolveBody();
		}
		if (Vector3.Distance(transform.position, player.transform.position) < attackRange && eatProgressBar.sliderValue <= 0f && !isEaten)
		{
			dissolveBody();
		}
	}

	private void OnTriggerStay(Collider other)
	{
		// The eat button is live only while this animal is dead and the player is inside its
		// trigger; OnTriggerExit hides it again.
		if (other.gameObject.CompareTag("Player") && isDead)
		{
			eatButtonCollider.enabled = true;
			eatButtonPanel.alpha = 1f;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag("Player") && isDead)
		{
			eatButtonCollider.enabled = false;
			eatButtonPanel.alpha = 0f;
		}
	}

	/// <summary>
	/// Restores health through HealthManager on each step until the slider reads 1, then clears
	/// both flags so the animal fights again.
	/// </summary>
	private void healthRegenerate()
	{
		if (isRegenerate)
		{
			if (healthBar.sliderValue < 1f)
			{
				healthManager.regenerateHealth(animalObject, 0);
			}
			else
			{
				isRegenerate = false;
				isEscape = false;
			}
		}
	}

	private void attackPlayer()
	{
		// Attack turns more slowly than chase (1.25 against 1.75), and the animator bools are set
		// only when they are not already in the attack state.
		lookAtPlayer(attackTurnSpeed);
		if (!animalAnim.GetBool("IsAttack"))
		{
			attackAnimation();
		}
	}

	private void chasePlayer()
	{
		lookAtPlayer(runTurnSpeed);
		if (!animalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
		}
		// Nudges the animal down while it is airborne, because CharacterController.Move applies no
		// gravity itself.
		if (!animalController.isGrounded)
		{
			animalController.Move(Vector3.down * Time.deltaTime);
		}
		animalAnim.SetFloat("Speed", speedCalculation());
		// speedCalculation scales both the animator blend and the forward movement, and chaseSpeed
		// 4 multiplies the movement.
		animalController.Move(transform.TransformDirection(Vector3.forward) * speedCalculation() * chaseSpeed * Time.deltaTime);
		lastRecordedSpeed = chaseSpeed;
	}

	private void escapePlayer()
	{
		// The direction away from the player is flattened to XZ; the zero check keeps LookRotation
		// from getting a zero vector when both stand at the same spot.
		moveDirection = transform.position - player.transform.position;
		moveDirection = new Vector3(moveDirection.x, 0f, moveDirection.z);
		if (moveDirection != Vector3.zero)
		{
			runAway();
		}
		if (!animalController.isGrounded)
		{
			animalController.Move(Vector3.down * Time.deltaTime);
		}
		if (!animalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
		}
		// Remaps the flee speed onto a 0–0.7 scale, so 2.5 gives about 3.57 and 2.8 gives 4.
		animalAnim.SetFloat("Speed", scale(0f, 0.7f, 0f, 1f, runAwayTranslateSpeed));
		// Moves straight away from the player even while the body is still turning toward that
		// direction.
		animalController.Move(moveDirection.normalized * runAwayTranslateSpeed * Time.deltaTime);
		lastRecordedSpeed = runAwayTranslateSpeed;
	}

	private void casualWalk()
	{
		if (!animalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
		}
		animalAnim.SetFloat("Speed", 0f);
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// Looks 20 units ahead; a tree, rock or trunk there makes the animal turn at 40°/s,
		// otherwise it drifts at 1°/s.
		if (Physics.Raycast(transform.position, forward, out hit, 20f))
		{
			if (hit.transform != transform && (hit.collider.gameObject.CompareTag("Tree") || hit.collider.gameObject.CompareTag("Rock") || hit.collider.gameObject.CompareTag("TreeTrunk")))
			{
				transform.Rotate(0f, Time.deltaTime * 40f, 0f);
				isBoundary = true;
			}
			else
			{
				isBoundary = false;
			}
		}
		moveDirection = new Vector3(moveDirection.x, 0f, moveDirection.z);
		if (!animalController.isGrounded)
		{
			animalController.Move(Vector3.down * Time.deltaTime);
		}
		if (isBoundary)
		{
			animalController.Move(forward.normalized * casualWalkSpeed * Time.deltaTime);
		}
		else
		{
			animalController.Move(transform.TransformDirection(Vector3.forward) * casualWalkSpeed * Time.deltaTime);
			transform.Rotate(0f, 1f * Time.deltaTime, 0f);
		}
		// After 6 seconds stopToIdle sets isStop, and FixedUpdate stops calling this until
		// idleToWalk clears it.
		if (!noInvoke)
		{
			Invoke("stopToIdle", 6f);
			noInvoke = true;
		}
	}

	/// <summary>
	/// Each of these helpers sets exactly one state bool true and the others false; only
	/// deathAnimation sets IsDeath, and no helper clears it.
	/// </summary>
	private void idleAnimation()
	{
		animalAnim.SetBool("IsIdle", true);
		animalAnim.SetBool("IsAttack", false);
		animalAnim.SetBool("IsLocomotion", false);
	}

	private void locomotionAnimation()
	{
		animalAnim.SetBool("IsLocomotion", true);
		animalAnim.SetBool("IsIdle", false);
		animalAnim.SetBool("IsAttack", false);
	}

	private void attackAnimation()
	{
		animalAnim.SetBool("IsAttack", true);
		animalAnim.SetBool("IsLocomotion", false);
		animalAnim.SetBool("IsIdle", false);
	}

	private void deathAnimation()
	{
		animalAnim.SetBool("IsLocomotion", false);
		animalAnim.SetBool("IsIdle", false);
		animalAnim.SetBool("IsAttack", false);
		animalAnim.SetBool("IsDeath", true);
	}

	/// <summary>
	/// Guarded by isDead, so the 75 coins, the hidden health bar and the quest update happen once
	/// per animal.
	/// </summary>
	private void death()
	{
		if (!isDead)
		{
			GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>().SetExtraScore("+" + 75 + "$");
			UserPrefs.totalCoins += 75;
			GameObject.FindWithTag("Manager").GetComponent<HealthManager>().hideHealthBar(transform);
			isDead = true;
			deathAnimation();
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<QuestManager>().updateQuest(animalObject.name);
		}
	}

	/// <summary>
	/// Grants 0.6 hunger on each call until the body is marked eaten.
	/// </summary>
	public void bodyBeingEaten()
	{
		if (!isEaten)
		{
			GameObject.Find("Attack1").GetComponent<EventHandler>().hungerGain(0.6f);
		}
	}

	/// <summary>
	/// Pays 20 coins and 5 XP, marks the body eaten, hands toSpawnObject to SpawnManager and then
	/// asks HealthManager to remove the animal.
	/// </summary>
	private void dissolveBody()
	{
		if (!isEaten)
		{
			EventHandler attack = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
			attack.SetExtraScore("+" + 20 + "$");
			UserPrefs.totalCoins += 20;
			GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(5);
			attack.SetExtraXP("+" + 5 + "XP");
			isEaten = true;
			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);
			GameObject.FindWithTag("Manager").GetComponent<HealthManager>().killenemy(animalObject);
		}
	}

	private void stopToIdle()
	{
		isStop = true;
		noInvoke = false;
		idleAnimation();
		// Random.Range with ints excludes the upper bound, so the pause lasts 6 or 7 seconds.
		Invoke("idleToWalk", 5f + Random.Range(1, 3));
	}

	private void idleToWalk()
	{
		locomotionAnimation();
		animalAnim.SetFloat("Speed", 0f);
		isStop = false;
	}

	private void lookAtPlayer(float rotateSpeed)
	{
		// Yaw-only turn toward the stored direction; at speed 1.75 and a 0.02 s step, each call
		// closes about 3.5% of the remaining angle.
		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler(0f, rot.eulerAngles.y, 0f);
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * rotateSpeed);
	}

	private void runAway()
	{
		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler(0f, rot.eulerAngles.y, 0f);
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * runAwayTurnSpeed);
	}

	public void getHit(int attackFrom, int supportChildID)
	{
		// Hits landing during regeneration do nothing at all, not even damage.
		if (isRegenerate)
		{
			return;
		}
		if (attackFrom == 0)
		{
			GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
		}
		else if (attackFrom == 1)
		{
			GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
		}
		// Returns unless health is nearly gone; only then is a round spent or death applied.
		if (!(GetComponentInChildren<UISlider>().sliderValue < 0.02f))
		{
			return;
		}
		if (fightRound < 0)
		{
			death();
			index = animalObject.name.IndexOf(removeString);
			// Strips "(Clone)" so the exact species comparisons below match spawned copies.
			string killedPrey = ((index >= 0) ? animalObject.name.Remove(index, removeString.Length) : animalObject.name);
			if (killedPrey.Equals("Lion") && !expDelivered)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = 0;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(35);
				GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>().SetExtraXP("+" + 35 + "XP");
			}
			else if (killedPrey.Equals("Lioness") && !expDelivered)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = 1;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(35);
				GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>().SetExtraXP("+" + 35 + "XP");
			}
			else if (killedPrey.Equals("Bear") && !expDelivered)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = 2;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(27);
				GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>().SetExtraXP("+" + 27 + "XP");
			}
			else if (killedPrey.Equals("Zebra") && !expDelivered)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = 3;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(17);
				GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>().SetExtraXP("+" + 17 + "XP");
			}
			else if (killedPrey.Equals("Buffalo") && !expDelivered)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = 4;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(22);
				GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>().SetExtraXP("+" + 22 + "XP");
			}
			else if (killedPrey.Equals("Rhino") && !expDelivered)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = 12;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(47);
				GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>().SetExtraXP("+" + 47 + "XP");
			}
			else if (killedPrey.Equals("Elephant") && !expDelivered)
			{
				expDelivered = true;
				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = 13;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(42);
				GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>().SetExtraXP("+" + 42 + "XP");
			}
			// Respawn data uses the last snapshot from FixedUpdate, not the position at death.
			toSpawnObject.animalPosition = recordedPosition;
			toSpawnObject.animalRotation = recordedRotation;
		}
		else
		{
			isEscape = true;
			// Reveals the next bar segment: a round of 1 shows Health2, and a round of 0 shows
			// Health1; Min caps the segment at Health3.
			healthBar.transform.FindChild("Health" + Mathf.Min(fightRound + 1, 3)).gameObject.SetActive(true);
			fightRound--;
		}
	}

	public void deliverAttackType1()
	{
		// Applies damage only while the player is alive and within 3 units. Damage is the base
		// attack plus 1.5 per experience level plus 5 per quest iteration. For example, a killable
		// lion against level 4 with 2 iterations deals 15 + 6 + 10 = 31.
		if (!playerController.getDeathStatus() && Vector3.Distance(player.transform.position, transform.position) < 3f)
		{
			if (animalObject.name.Contains("Rhino"))
			{
				GameObject.Find("Attack1").GetComponent<EventHandler>().healthDecrease(rhinoBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel") + UserPrefs.questIterations * 5);
			}
			else if (animalObject.name.Contains("Elephant"))
			{
				GameObject.Find("Attack1").GetComponent<EventHandler>().healthDecrease(elephantBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel") + UserPrefs.questIterations * 5);
			}
			else
			{
				GameObject.Find("Attack1").GetComponent<EventHandler>().healthDecrease(animalBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel") + UserPrefs.questIterations * 5);
			}
			player.GetComponent<PlayerController>().hitTime = Time.time;
			// Counts 2, then 1, then 0, and on the third delivery resets and triggers the player's
			// hit reaction.
			if (attackCount > 0)
			{
				attackCount--;
				return;
			}
			attackCount = 2;
			player.GetComponent<PlayerController>().getHit();
		}
	}

	private void isAttackFalse()
	{
		isAttack = false;
	}

	/// <summary>
	/// Linear remap from one range to another; OldMax must differ from OldMin. For example,
	/// scale(0, 0.7, 0, 1, 2.8) returns 4.
	/// </summary>
	private float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue)
	{
		float OldRange = OldMax - OldMin;
		float NewRange = NewMax - NewMin;
		return (OldValue - OldMin) * NewRange / OldRange + NewMin;
	}

	/// <summary>
	/// Gives 0.9 minus distance/9.3, clamped at 0.1. A distance of 4.65 gives 0.4, and 9.3 or more
	/// gives 0.1, so a chasing animal speeds up as it closes in.
	/// </summary>
	private float speedCalculation()
	{
		float speed;
		if (Vector3.Distance(player.transform.position, transform.position) / 9.3f < 1f)
		{
			speed = 0.9f - Vector3.Distance(player.transform.position, transform.position) / 9.3f;
			if (speed < 0.1f)
			{
				speed = 0.1f;
			}
			return speed;
		}
		return 0.1f;
	}

	private void playSound(string gameObjectName)
	{
		string toRemove = "(Clone)";
		int position = gameObjectName.IndexOf(toRemove);
		string animalName = ((position >= 0) ? gameObjectName.Remove(position, toRemove.Length) : gameObjectName);
		// Lion and Lioness share sound 0; a name not listed here plays nothing.
		switch (animalName)
		{
		case "Lion":
			SingeltonBase<SoundManager>.Instance.PlayPreySound(0);
			break;
		case "Lioness":
			SingeltonBase<SoundManager>.Instance.PlayPreySound(0);
			break;
		case "Bear":
			SingeltonBase<SoundManager>.Instance.PlayPreySound(1);
			break;
		case "Zebra":
			SingeltonBase<SoundManager>.Instance.PlayPreySound(2);
			break;
		case "Buffalo":
			SingeltonBase<SoundManager>.Instance.PlayPreySound(3);
			break;
		case "Rhino":
			SingeltonBase<SoundManager>.Instance.PlayPreySound(11);
			break;
		case "Elephant":
			SingeltonBase<SoundManager>.Instance.PlayPreySound(12);
			break;
		}
	}
}
