/*
 * Drives a companion animal that trails a slot object near the player and, once given a target,
 * chases and bites it. Each physics step either follows its slot (turning away from the player and
 * the other companion, teleporting behind the player when far behind, idling once close) or, in
 * attack mode, chases the target until within attack range and then plays an attack.
 * setAttackTarget turns attack mode on and caches the target's controller, deliverAttack applies
 * the damage, and attack mode ends when the target dies or the player gets too far away. The three
 * animation helpers keep the animator's state bools mutually exclusive.
 */
using UnityEngine;
using System;

/*
 * Handles the support NPCs and determines how they should go about targeting other animal NPCs,
 * checking if the target is still in range, attacking the animal & playing appriote animations.
 * */

public class SupportController : MonoBehaviour {

	private Type1NPCAnimalController Type1Controller;
	private Type2NPCAnimalController Type2Controller;
	private Type3NPCAnimalController Type3Controller;
	private EasyMobileJoystick joyStick;
	private Animator supportAnimalAnim;
	private GameObject player,supportBody,targetAnimal,bloodEffect,waterSplashEffect;
	private GameObject[] supportBodies;
	private Transform supportTransform,otherSupportTransform;
	private Quaternion rot;
	private Vector3 moveDirection,tempPos;
	/// <summary>
	/// playerCollisionDetection is set by collisionDetection and read by followPlayer, where it
	/// suppresses steering so the avoidance spin is not undone in the same step.
	/// </summary>
	private bool isRun,isAttack,attackMode,playerCollisionDetection,targetDeathStatus;
	private float followRange,attackRange,leftBehindRange,retreatFromAttackRange,collisionDistance,supportCollisionDistance,spawnBackDistance,followTurnSpeed,
	collisionTurnSpeed,walkSpeed,runSpeed,speedLimiterY,speedLimiterX,waterSplashRunInterval,waterSplashWalkInterval,waterSplashTimeStamp,waterSplashHeight;
	private int hitCount;
	private string supportAnimal1Name,supportAnimal2Name;

	// Use this for initialization
	void Start () {
		supportAnimalAnim = GetComponent<Animator> ();
		supportTransform = transform;
		supportAnimal1Name = "Dog1";
		supportAnimal2Name = "Dog2";

		supportBodies = GameObject.FindGameObjectsWithTag("SupportPosition");

		// Pairs this companion with its slot by name: an object named with SupportDog1 takes
		// SupportPosition1, and one named with SupportDog2 takes SupportPosition2.
		foreach(GameObject supportBodyCheck in supportBodies)
		{
			if(supportBodyCheck.name.Equals("SupportPosition1") && gameObject.name.Contains("SupportDog1"))
			{
				supportBody = supportBodyCheck;
			}

			if(supportBodyCheck.name.Equals("SupportPosition2") && gameObject.name.Contains("SupportDog2"))
			{
				supportBody = supportBodyCheck;
			}
		}

		bloodEffect = (GameObject)Resources.Load ("BloodSplat");
		waterSplashEffect = (GameObject)Resources.Load ("Effects/WaterSplashEffect");

		// Intervals are seconds compared against Time.time in OnTriggerStay, so running splashes
		// spawn at most every 0.01 s and walking ones every 0.2 s.
		waterSplashRunInterval = 0.01f;
		waterSplashWalkInterval = 0.2f;
		waterSplashTimeStamp = Time.time;
		waterSplashHeight = 0.08f;
		followRange = 0.7f;
		attackRange = 2.5f;
		leftBehindRange = 25f;
		retreatFromAttackRange = 20f;
		collisionDistance = 1f;
		supportCollisionDistance = 0.5f;
		spawnBackDistance = 2F;
		
		followTurnSpeed = 15;
		collisionTurnSpeed = 60;
		walkSpeed = 2.7f;
		runSpeed = 7f;

		attackMode = false;
		isAttack = false;
		playerCollisionDetection = false;
		hitCount = 0;
	}

	void FixedUpdate () {

		// The joystick and player are looked up here rather than in Start, and each lookup repeats
		// only while its reference is still null.
		if(joyStick == null)
		{
			joyStick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();
		}

		if(player == null)
		{
			player = GameObject.FindWithTag("Player");
		}


		// Only the companion tagged SupportPlayer1 looks up the other companion, and only when
		// both are enabled, so only that one steers around the other.
		if(UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2 && supportTransform.CompareTag("SupportPlayer1"))
		{
			otherSupportTransform = GameObject.FindWithTag("SupportPlayer2").transform;
		}

		if (!attackMode) {
			collisionDetection();

			// More than 25 units from the player teleports the companion back behind the player
			// instead of running the whole way.
			if(Vector3.Distance(supportTransform.position,player.transform.position) > leftBehindRange)
			{
				spawnBehindPlayer();
			}

			// Within 0.7 units of its slot the companion stops and idles.
			if (Vector3.Distance(supportTransform.position, supportBody.transform.position) > followRange)
			{
				followPlayer();
			}
			else
			{
				if(!supportAnimalAnim.GetBool("IsIdle"))
				{
					idleAnimation();
				}
			}
		} else if(targetAnimal != null){
			// If the player gets 20 or more units away, the target is dropped and the companion
			// returns to following.
			if(Vector3.Distance(player.transform.position,supportTransform.position) < retreatFromAttackRange)
			{
				if (targetAnimal.CompareTag ("Type1Animal")) {
					// A Type1Animal may lack a Type1NPCAnimalController, so the death flag then
					// comes from its MeatSnatchAnimalController.
					if (Type1Controller != null ? !Type1Controller.isDead : !targetAnimal.GetComponent<MeatSnatchAnimalController>().isDead) {
						attackEnemy ();
					} else {
						setAttackMode (0);
					}
				} else if (targetAnimal.CompareTag ("Type2Animal")) {
					if (!Type2Controller.isDead) {
						attackEnemy ();
					} else {
						setAttackMode (0);
					}
				} else if (targetAnimal.CompareTag ("Type3Animal")) {
					if (!Type3Controller.isDead) {
						attackEnemy ();
					} else {
						setAttackMode (0);
					}
				}
			}
			else
			{
				setAttackMode(0);
			}
		} 
	}

	private void collisionDetection()
	{
		if(Vector3.Distance(supportTransform.position,player.transform.position) < collisionDistance)
		{
			if(playerCollisionDetection == false)
			{
				playerCollisionDetection = true;
			}

			// Turns at 60 degrees per second; with a 0.02 s step that is 1.2 degrees per step,
			// nudging the companion off the player.
			supportTransform.Rotate(0.0f, Time.deltaTime * collisionTurnSpeed, 0.0f);
		}
		else
		{
			if(playerCollisionDetection == true)
			{
				playerCollisionDetection = false;
			}

		}

		// When this block runs, its outcome sets the final value of the flag for this step.
		if(UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2 && supportTransform.CompareTag("SupportPlayer1"))
		{
			if(Vector3.Distance(otherSupportTransform.position,supportTransform.position) < supportCollisionDistance)
			{
				if(playerCollisionDetection == false)
				{
					playerCollisionDetection = true;
				}
				
				supportTransform.Rotate(0.0f, Time.deltaTime * collisionTurnSpeed, 0.0f);
			}
			else
			{
				if(playerCollisionDetection == true)
				{
					playerCollisionDetection = false;
				}
				
			}
		}
	}

	/// <summary>
	/// The companion moves along its current forward axis rather than straight at the slot, so it
	/// reaches the slot by turning toward it. The animator's Speed value is 0 for walking and 1 for
	/// running.
	/// </summary>
	private void followPlayer()
	{
		moveDirection = supportBody.transform.position - supportTransform.position;

		if(!playerCollisionDetection)
		{
			lookAtPosition(followTurnSpeed);
		}

		if(!supportAnimalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
		}

		setSpeedRelativeToJoystick ();

		if(isRun == false)
		{
			if(supportAnimalAnim.GetFloat("Speed") != 0f)
			{
				supportAnimalAnim.SetFloat("Speed", 0f);
			}
			supportTransform.position += supportTransform.forward * walkSpeed * Time.deltaTime * speedLimiterY;
		}
		else
		{
			if(supportAnimalAnim.GetFloat("Speed") != 1f)
			{
				supportAnimalAnim.SetFloat("Speed", 1f);
			}
			supportTransform.position += supportTransform.forward * runSpeed * Time.deltaTime * speedLimiterY;
		}
	}

	/// <summary>
	/// Maps the stick to a speed factor. For |y| ≥ 0.5 the factor is |y| times 1.0 when |x| &lt;
	/// 0.4, otherwise times 0.8; for example y = 0.8 and x = 0.5 give 0.64. A released stick (y =
	/// 0) gives 1.0, and any other |y| below 0.5 gives 0.5.
	/// </summary>
	private void setSpeedRelativeToJoystick()
	{
		if(Mathf.Abs(joyStick.position.y) >= 0.5f)
		{
			if((1 - Mathf.Abs(joyStick.position.x)) > 0.6f)
			{
				speedLimiterX = 1.0f;
			}
			else
			{
				speedLimiterX = 0.8f;
			}

			speedLimiterY = Mathf.Abs(joyStick.position.y) * speedLimiterX;
		}
		else if(Mathf.Abs(joyStick.position.y) <= 0f)
		{
			speedLimiterY = 1.0f;
		}
		else if(Mathf.Abs(joyStick.position.y) < 0.5f)
		{
			speedLimiterY = 0.5f;
		}
	}

	/// <summary>
	/// While inside water and moving, spawns a splash 0.08 units above the feet, throttled by the
	/// run or walk interval.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.CompareTag ("Water")) 
		{
			if(isRun == true && supportAnimalAnim.GetBool("IsLocomotion") == true && waterSplashTimeStamp + waterSplashRunInterval < Time.time)
			{
				waterSplashTimeStamp = Time.time;
				
				Vector3 particlePos = new Vector3(supportTransform.position.x,
				                                  supportTransform.position.y + waterSplashHeight,
				                                  supportTransform.position.z);
				
				Instantiate(waterSplashEffect,particlePos,Quaternion.identity);
			}	
			else if(isRun == false && supportAnimalAnim.GetBool("IsLocomotion") == true && waterSplashTimeStamp + waterSplashWalkInterval < Time.time)
			{
				waterSplashTimeStamp = Time.time;
				
				Vector3 particlePos = new Vector3(supportTransform.position.x,
				                                  supportTransform.position.y + waterSplashHeight,
				                                  supportTransform.position.z);
				
				Instantiate(waterSplashEffect,particlePos,Quaternion.identity);
			}	
		} 
	}

	/// <summary>
	/// Parenting to the player for a moment makes the 2-unit z offset run along the player's own
	/// back axis. Unparenting afterward keeps the resulting world position.
	/// </summary>
	private void spawnBehindPlayer()
	{
		supportTransform.parent = player.transform;
		
		tempPos = new Vector3 (supportBody.transform.position.x,
		                          supportBody.transform.position.y,
		                          supportBody.transform.position.z);
		
		supportTransform.position = tempPos;

		supportTransform.localPosition = new Vector3 (supportTransform.localPosition.x,
		                                              supportTransform.localPosition.y,
		                                              supportTransform.localPosition.z-spawnBackDistance);
		
		supportTransform.parent = null;
	}

	private void idleAnimation()
	{
		supportAnimalAnim.SetBool("IsLocomotion", false);
		supportAnimalAnim.SetBool("IsAttack1", false);
		supportAnimalAnim.SetBool("IsAttack2", false);
		supportAnimalAnim.SetBool("IsIdle", true);
	}

	private void locomotionAnimation()
	{
		supportAnimalAnim.SetBool("IsIdle", false);
		supportAnimalAnim.SetBool("IsAttack1", false);
		supportAnimalAnim.SetBool("IsAttack2", false);
		supportAnimalAnim.SetBool("IsLocomotion", true);
	}
	
	/// <summary>
	/// Picks one of the two attack bools with equal odds. A name containing neither Dog1 nor Dog2
	/// clears idle and locomotion but sets no attack bool.
	/// </summary>
	private void attackAnimation()
	{
		supportAnimalAnim.SetBool("IsLocomotion", false);
		supportAnimalAnim.SetBool("IsIdle", false);
		
		if(supportTransform.name.Contains(supportAnimal1Name))
		{
			if(UnityEngine.Random.Range(0,2) == 0)
			{
				supportAnimalAnim.SetBool("IsAttack2", false);
				supportAnimalAnim.SetBool("IsAttack1", true);
			}
			else
			{
				supportAnimalAnim.SetBool("IsAttack1", false);
				supportAnimalAnim.SetBool("IsAttack2", true);
			}
		}
		else if(supportTransform.name.Contains(supportAnimal2Name))
		{
			if(UnityEngine.Random.Range(0,2) == 0)
			{
				supportAnimalAnim.SetBool("IsAttack2", false);
				supportAnimalAnim.SetBool("IsAttack1", true);
			}
			else
			{
				supportAnimalAnim.SetBool("IsAttack1", false);
				supportAnimalAnim.SetBool("IsAttack2", true);
			}
		}
	}

	/// <summary>
	/// Chosen externally; decides walk versus run speed in followPlayer and which splash interval
	/// applies.
	/// </summary>
	public void setRun(bool runState)
	{
		if(runState == false)
		{
			isRun = false;
		}
		else
		{
			isRun = true;
		}
	}

	private void attackEnemy()
	{
		if(Vector3.Distance(supportTransform.position,targetAnimal.transform.position) > attackRange)
		{
			chaseEnemy();
		}
		else
		{
			supportAttackTarget();
		}
	}

	// Called from the player's side during animation (Only if attack mode is on)
	public void deliverAttack()
	{
		// Only counts while the target is within attackRange. hitCount cycles 1, 2, 3, then
		// resets, so blood spawns on every fourth counted hit. The second getHit argument is 1 or
		// 2 by companion name, and 0 for Type3 targets.
		if(targetAnimal != null && Vector3.Distance(supportTransform.position,targetAnimal.transform.position) < attackRange)
		{
			if(hitCount < 3)
			{
				hitCount = hitCount + 1;
			}
			else
			{
				hitCount = 0;
				Instantiate(bloodEffect,targetAnimal.transform.position,Quaternion.identity);
			}

			if (targetAnimal.CompareTag ("Type1Animal")) {
				if(Type1Controller != null)
				{
					if(supportTransform.name.Contains(supportAnimal1Name))
					{
						Type1Controller.getHit(1,1);
					}
					else if(supportTransform.name.Contains(supportAnimal2Name))
					{
						Type1Controller.getHit(1,2);
					}
				}
				else if(targetAnimal.GetComponent<MeatSnatchAnimalController>() != null)
				{
					if(supportTransform.name.Contains(supportAnimal1Name))
					{
						targetAnimal.GetComponent<MeatSnatchAnimalController>().getHit(1,1);
					}
					else if(supportTransform.name.Contains(supportAnimal2Name))
					{
						targetAnimal.GetComponent<MeatSnatchAnimalController>().getHit(1,2);
					}
				}
			}
			if (targetAnimal.CompareTag ("Type2Animal")) {
				if(supportTransform.name.Contains(supportAnimal1Name))
				{
					Type2Controller.getHit(1,1);
				}
				else if(supportTransform.name.Contains(supportAnimal2Name))
				{
					Type2Controller.getHit(1,2);
				}
			}

			if (targetAnimal.CompareTag ("Type3Animal")) {
				Type3Controller.getHit(1,0);
			}
		}
	}

	/// <summary>
	/// Chasing always uses the full run speed, with no joystick scaling.
	/// </summary>
	private void chaseEnemy()
	{
		moveDirection = targetAnimal.transform.position - supportTransform.position;
		lookAtPosition(followTurnSpeed);

		if(!supportAnimalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
			supportAnimalAnim.SetFloat("Speed", 1f);
		}

		supportTransform.position += supportTransform.forward * runSpeed * Time.deltaTime;
	}

	private void supportAttackTarget()
	{
		// The isAttack gate, together with the 1.05 s Invoke that resets it and returns to idle,
		// allows at most one attack animation per 1.05 s.
		if(!supportAnimalAnim.GetBool("IsAttack1") && !supportAnimalAnim.GetBool("IsAttack2") && !isAttack)
		{
			isAttack = true;
			attackAnimation();
			Invoke("isAttackFalse",1.05f);
		}
	}

	/// <summary>
	/// 0 turns attack mode off and clears the target; any other value turns it on.
	/// </summary>
	private void setAttackMode(int attackModeStatus)
	{
		if(attackModeStatus == 0) // Turn attack mode off
		{
			attackMode = false;
			targetAnimal = null;
		}
		else // Turn attack mode on
		{
			attackMode = true;
		}
	}

	/// <summary>
	/// A null enemy is ignored. Attack range depends on the target: Rhino or Elephant 3, other
	/// Type1 2.6, Type2 2.3, Type3 1.5. Any other tag keeps the previous range but still enters
	/// attack mode.
	/// </summary>
	public void setAttackTarget(GameObject enemy)
	{
		if(enemy != null)
		{
			targetAnimal = enemy;
			if(targetAnimal.CompareTag("Type1Animal"))
			{
				Type1Controller = targetAnimal.GetComponent<Type1NPCAnimalController>();

				if(targetAnimal.name.Contains("Rhino") || targetAnimal.name.Contains("Elephant"))
				{
					attackRange = 3f;
				}
				else
				{
					attackRange = 2.6f;
				}
			}
			else if(targetAnimal.CompareTag("Type2Animal"))
			{
				Type2Controller = targetAnimal.GetComponent<Type2NPCAnimalController>();
				attackRange = 2.3f;
			}
			else if(targetAnimal.CompareTag("Type3Animal"))
			{
				Type3Controller = targetAnimal.GetComponent<Type3NPCAnimalController>();
				attackRange = 1.5f;
			}
			
			setAttackMode(1);
		}
	}

	private void isAttackFalse()
	{
		isAttack = false;
		idleAnimation ();
	}
	
	/// <summary>
	/// Keeps only the yaw so the body stays upright. Each step closes a fraction deltaTime × speed
	/// of the remaining turn; for example 0.02 × 15 = 0.3.
	/// </summary>
	private void lookAtPosition(float rotateSpeed)
	{
		rot = Quaternion.LookRotation(moveDirection);
		rot = Quaternion.Euler(0.0f, rot.eulerAngles.y, 0.0f);
		supportTransform.rotation = Quaternion.Slerp(supportTransform.rotation,rot,Time.deltaTime * rotateSpeed);
	}
}
