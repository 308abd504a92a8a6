/*
 * Moves the player animal from a mobile joystick on each physics step and drives its Animator, its
 * support animals and its combat. FixedUpdate first finds the joystick and the support controllers
 * if it does not have them yet. It then calls playerMovement, which turns the stick's y axis into
 * idle, forward or backward motion and its x axis into yaw. The flags isAttack, isEat, isSpray and
 * isDig block all movement while set. playerAttack and playerEat store a nearby target in
 * attackedAnimal, which deliverAttack, eatAnimal and bloodSplatter act on later. Busy flags are
 * cleared by Invoke timers or from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour 
{
	private float blendingPosY = 0.06f;
	private float blendingPosX = 0.3f;

	//player components start
	private Animator playerAnim;
	//player components end

	private EasyMobileJoystick joyStick;
	/// <summary>
	/// Handler taken from the Attack1 object; its isPlayerRun flag is set from whether the player
	/// is currently moving or turning at run speed.
	/// </summary>
	private EventHandler HUDMenu;
	
	/// <summary>
	/// Slot 0 holds the SupportPlayer1 object and slot 1 the SupportPlayer2 object; a slot stays
	/// null when its UserPrefs flag is off, so every use checks the same flag before indexing.
	/// </summary>
	private GameObject[] supportAnimal;
	private SupportController[] supportController;


	private Transform playerTransform;

	private Rigidbody playerRigidBody;

	private GameObject emptyBody;
	private GameObject sprayPos;

	/// <summary>
	/// Target picked by playerAttack or playerEat; deliverAttack, eatAnimal and bloodSplatter act
	/// on whichever object was stored last.
	/// </summary>
	private GameObject attackedAnimal;

	private GameObject bloodEffect;
	private GameObject stinkEffect;
	private GameObject levelUpEffect;
	private GameObject digEffect;
	private GameObject beeEffect;
	private GameObject waterSplashEffect;

	/// <summary>
	/// Heading difference from the last scanned animal to the player, in degrees, wrapped into
	/// -180..180 by EulerAnglesBetween.
	/// </summary>
	private Vector3 attackFOV;
	/// <summary>
	/// Codes written by getHit and read by movePreviousState: 0 idle or not attacking, 1
	/// locomotion, 2 first attack, 3 second attack.
	/// </summary>
	private int previousState;
	
	private float joystickXRotation;
	private float joystickYRotation;

	private float joystickForwardSpeed;
	private float joystickBackwardSpeed;
	private float joystickRightSpeed;
	private float joystickLeftSpeed;

	private float speedAdjust;

	private float waterSplashRunInterval;
	private float waterSplashWalkInterval;
	/// <summary>
	/// Time.time of the last splash spawn, compared with the run or walk interval to space out
	/// splashes.
	/// </summary>
	private float waterSplashTimeStamp;
	private float waterSplashHeight;

	private float detectRadius;
	private float stinkRadius;

	private float runSpeed;
	private float walkSpeed;
	private float backWalkSpeed;
	private float walkTurnSpeed;
	private float runTurnSpeed;

	public float hitTime;
	

	private bool isLevelFinished;
	private bool isRun;
	public bool isAttack;
	public bool isEat;
	private bool isHit;
	public bool isDig;
	private bool isdead;
	private bool isSpray;
	/// <summary>
	/// Last run state sent to the support animals, so setRun is only called when that state
	/// changes.
	/// </summary>
	private bool isSupportRun;

	/// <summary>
	/// Minimum seconds between two splash sounds while running in water.
	/// </summary>
	private float waterSplashSoundPlayTime;
	private float waterSplashSoundTimeStamp;

	/// <summary>
	/// Caches components and loads effect prefabs by Resources path, then sets the tuning values;
	/// the joystick and support animals are looked up later in FixedUpdate.
	/// </summary>
	void Start () 
	{

		// The analytics event is sent only while Constants.PlayFirstTime is false, and setting the
		// flag right after makes later starts skip it.
		if (!Constants.PlayFirstTime)
		{
			Constants.PlayFirstTime = true;
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::LevelStartFirstTime");
		}
		
		//assign player components
		playerTransform = transform;
		
		playerRigidBody = GetComponent<Rigidbody>();

		bloodEffect = (GameObject)Resources.Load("BloodSplat");
	
		stinkEffect = (GameObject)Resources.Load("Effects/StinkSpray");

		digEffect = (GameObject)Resources.Load("Effects/DigEffect");

		waterSplashEffect = (GameObject)Resources.Load("Effects/WaterSplashEffect");

		levelUpEffect = (GameObject)Resources.Load("Effects/LevelUpEffect");
		
		sprayPos = GameObject.FindWithTag("SprayPosition");
		
		emptyBody = GameObject.Find("EmptyBody");

		HUDMenu = GameObject.Find("Attack1").GetComponent<EventHandler>();
		
		emptyBody.transform.Rotate(0, 187, 0);
		
		playerAnim = GetComponent<Animator>();

		playerAnim.SetBool ("IsIdle", true);

		// Radius of the OverlapSphere scans in playerEat and playerAttack, also re-checked there
		// against each object's origin.
		detectRadius = 2.7f;
		stinkRadius = 8f;
		
		// Multipliers on Constants.walkSpeed; backWalkSpeed is negative because backward steps use
		// the absolute stick value.
		runSpeed = 1.4f;
		walkSpeed = 0.7f;
		backWalkSpeed = -0.25f;
		
		walkTurnSpeed = 25f;
		runTurnSpeed = 30f;

		hitTime = 0f;

		// Seconds between splash spawns in water; the shorter run interval gives a denser trail
		// while running.
		waterSplashRunInterval = 0.05f;
		waterSplashWalkInterval = 0.20f;
		// Starting both stamps at the current time delays the first splash and the first splash
		// sound by one interval.
		waterSplashTimeStamp = Time.time;
		waterSplashHeight = 0.08f;

		waterSplashSoundTimeStamp = Time.time;

		//Boolean Assignments
		isLevelFinished = false;
		isRun = false;
		isAttack = false;
		isEat = false;
		isHit = false;
		isdead = false;
		isSpray = false;
		isDig = false;

		waterSplashSoundPlayTime = 1.2f;
	}	


	void FixedUpdate () 
	{

		// Searched for every step until found; once the level is finished the search stops.
		if (joyStick == null && !isLevelFinished)
		{
			joyStick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
		}

		// Built once on the first physics step; slots for disabled support animals stay null.
		if (supportAnimal == null)
		{
			supportAnimal = new GameObject[2];
			supportController = new SupportController[2];
			if (UserPrefs.supportAnimal1)
			{
				supportAnimal[0] = GameObject.FindWithTag("SupportPlayer1");
				supportController[0] = supportAnimal[0].GetComponent<SupportController>();
			}
			if (UserPrefs.supportAnimal2)
			{
				supportAnimal[1] = GameObject.FindWithTag("SupportPlayer2");
				supportController[1] = supportAnimal[1].GetComponent<SupportController>();
			}
		}

		// Once isdead is set, no more stick input is read, so the player stays where it died.
		if (!isdead)
		{
			playerMovement();
		}
		
	}

	#region "Player Control Movements"

	/// <summary>
	/// The y chain picks idle, forward or backward, then the x chain adds turning; neither runs
	/// while an action flag is set. The y dead zone is asymmetric, -0.1 to 0.05, and a value of
	/// exactly 0.05 or -0.1 matches no y branch.
	/// </summary>
	void playerMovement ()
	{
		
		// The idle animation and the kinematic rigidbody are applied only on the change into idle;
		// the HUD run flag is cleared on every step.
		if (joyStick.position.y >-0.1f &&  joyStick.position.y < 0.05f && !isAttack && !isEat && !isSpray && !isDig) 
			{
				if(!playerAnim.GetBool("IsIdle"))
				{
					idleAnimation();
					setSupportWalk();
					playerRigidBody.isKinematic = true;
				}
				HUDMenu.isPlayerRun = false;
			}

		else if(joyStick.position.y > 0.05f && !isAttack && !isEat && !isSpray && !isDig)
			{
				if (!Constants.MoveFirstTime)
				{
					Constants.MoveFirstTime = true;
					SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::MoveDogFirstTime");
				}
			
				// Animator state and physics switch only when entering locomotion, not on every
				// step.
				if(!playerAnim.GetBool("IsLocomotion"))
				{	
					locomotionAnimation();
					playerRigidBody.isKinematic = false;
				}

				// Maps stick y from 0.1..1 onto blend 0.6..1; for y = 0.55 this gives (0.45 * 0.4)
				// / 0.9 + 0.6 = 0.8.
				joystickForwardSpeed = scale(0.1f, 1f, 0.6f, 1f, joyStick.position.y);
				playerAnim.SetFloat ("DirectionY", joystickForwardSpeed);

				if (isRun)
				{
					if (!Constants.RunFirstTime)
					{
						Constants.RunFirstTime = true;
						SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::RunDogFirstTime");
					}
					setSupportRun();
					HUDMenu.isPlayerRun = true;
					// Run distance per step is Constants.walkSpeed * deltaTime * 1.4 * |y|, twice
					// the walking multiplier of 0.7.
					playerTransform.Translate(0f, 0f, Constants.walkSpeed * Time.deltaTime * runSpeed * Mathf.Abs(joyStick.position.y));
				}
				else
				{
					setSupportWalk();
					HUDMenu.isPlayerRun = false;
					playerTransform.Translate(0f, 0f, Constants.walkSpeed * Time.deltaTime * walkSpeed * Mathf.Abs(joyStick.position.y));
				}


			}

		else if(joyStick.position.y < -0.1f && !isAttack && !isEat && !isSpray && !isDig)
			{
				if(!playerAnim.GetBool("IsLocomotion"))
				{	
					locomotionAnimation();
					playerRigidBody.isKinematic = false;
				}

				setSupportWalk();
			
				// Maps stick y from -1..-0.1 onto 0..0.4, so a full back push gives 0 and y =
				// -0.55 gives 0.2.
				joystickBackwardSpeed = scale(-1f, -0.1f, 0f, 0.4f, joyStick.position.y);
				playerAnim.SetFloat ("DirectionY", joystickBackwardSpeed);
				HUDMenu.isPlayerRun = false;
				// The negative backWalkSpeed times the absolute stick value gives a negative z
				// step, so the player moves backward.
				playerTransform.Translate(0f, 0f, Constants.walkSpeed * Time.deltaTime * backWalkSpeed * Mathf.Abs(joyStick.position.y));

			}

			//x 
			if(!isAttack && !isEat && !isSpray && !isDig)
			{
				// When both axes are centered, this repeats the idle change made in the y chain.
				if (joyStick.position.x > -0.1f &&  joyStick.position.x < 0.1f && joyStick.position.y >-0.1f &&  joyStick.position.y < 0.05f) 
				{
					if(!playerAnim.GetBool("IsIdle"))
					{
						idleAnimation();
						setSupportWalk();
						playerRigidBody.isKinematic = true;
					}
					HUDMenu.isPlayerRun = false;
				}
				else if (joyStick.position.x > -0.1f &&  joyStick.position.x < 0.1f && joyStick.position.y >0.05f) 
				{
					if(!playerAnim.GetBool("IsLocomotion"))
					{	
						locomotionAnimation();
						playerRigidBody.isKinematic = false;
					}

				
					playerAnim.SetFloat ("DirectionX", 0.5f);
				}
				else if(joyStick.position.x >0.1f)
				{
					if(!playerAnim.GetBool("IsLocomotion"))
					{	
						locomotionAnimation();
						playerRigidBody.isKinematic = false;
					}
				
					joystickRightSpeed = scale(0.1f, 1f, 0.5f, 1f, joyStick.position.x);
					if (isRun)
					{
						setSupportRun();
						HUDMenu.isPlayerRun = true;
						// Yaw per step follows the signed stick x; walking with x = 0.5 and a 0.02
						// s step turns 25 * 0.02 * 0.5 = 0.25 degrees.
						playerTransform.Rotate(0, runTurnSpeed * Time.deltaTime * joyStick.position.x, 0);
					}
					else
					{
						setSupportWalk();
						HUDMenu.isPlayerRun = false;
						playerTransform.Rotate(0, walkTurnSpeed * Time.deltaTime * joyStick.position.x, 0);
					}

				}
				else if (joyStick.position.x <-0.1f)
				{
					if(!playerAnim.GetBool("IsLocomotion"))
					{	
						locomotionAnimation();
						playerRigidBody.isKinematic = false;
					}
				
					joystickLeftSpeed = scale(-1f, -0.1f, 0f, 0.5f, joyStick.position.x);
					if (isRun)
					{
						setSupportRun();
						HUDMenu.isPlayerRun = true;
						// Here x is negative, so the same formula as the right turn rotates the
						// other way.
						playerTransform.Rotate(0, runTurnSpeed * Time.deltaTime * joyStick.position.x, 0);
					}
					else
					{
						setSupportWalk();
						HUDMenu.isPlayerRun = false;
						playerTransform.Rotate(0, walkTurnSpeed * Time.deltaTime * joyStick.position.x, 0);

					}
				}
			}


	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.CompareTag("Water"))
		{
			// A splash needs locomotion and is throttled by mode, at most one per 0.05 s running
			// or 0.2 s walking, and is placed slightly above the player's origin.
			if (isRun && playerAnim.GetBool("IsLocomotion") && (waterSplashTimeStamp + waterSplashRunInterval) < Time.time)
			{
				waterSplashTimeStamp = Time.time;
				Vector3 wsPos = new Vector3(transform.position.x, transform.position.y + waterSplashHeight, transform.position.z);
				Instantiate(waterSplashEffect, wsPos, Quaternion.identity);
			}
			else if (isRun == false && playerAnim.GetBool("IsLocomotion") && (waterSplashTimeStamp + waterSplashWalkInterval) < Time.time)
			{
				waterSplashTimeStamp = Time.time;
				Vector3 wsPos = new Vector3(transform.position.x, transform.position.y + waterSplashHeight, transform.position.z);
				Instantiate(waterSplashEffect, wsPos, Quaternion.identity);
			}

			// The splash sound plays only while running, at most once per waterSplashSoundPlayTime
			// seconds.
			if (isRun)
			{
				if ((waterSplashSoundTimeStamp + waterSplashSoundPlayTime) < Time.time)
				{
					waterSplashSoundTimeStamp = Time.time;
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
				}
			}
	  	}

	}

	/// <summary>
	/// Tells each enabled support animal to walk, but only if they were last told to run, so
	/// calling it on every step costs nothing.
	/// </summary>
	void setSupportWalk()
	{
		if (isSupportRun)
		{
			isSupportRun = false;
			if (UserPrefs.supportAnimal1)
			{
				supportController[0].setRun(false);
			}

			if (UserPrefs.supportAnimal2)
			{
				supportController[1].setRun(false);
			}

		}
	}

	/// <summary>
	/// Counterpart of setSupportWalk that sends setRun(true) once, on the switch from walking.
	/// </summary>
	void setSupportRun()
	{
		if (!isSupportRun)
		{
			isSupportRun = true;
			if (UserPrefs.supportAnimal1)
			{
				supportController[0].setRun(true);
			}
			
			if (UserPrefs.supportAnimal2)
			{
				supportController[1].setRun(true);
			}

		}
	}

	//locomotion
	void locomotionAnimation()
	{
		// Each animation helper clears the other state bools before setting its own, so after any
		// of them runs only its own bool is set among these; none of them clears IsDeath.
		playerAnim.SetBool("IsIdle", false);
		playerAnim.SetBool("IsAttack1", false);
		playerAnim.SetBool("IsAttack2", false);
		playerAnim.SetBool("IsAttack3", false);
		playerAnim.SetBool("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool("IsSpray", false);
		playerAnim.SetBool("IsDig", false);
		playerAnim.SetBool ("IsLocomotion", true);
	}

	//idle
	void idleAnimation()
	{
		playerAnim.SetBool("IsLocomotion", false);
		playerAnim.SetBool("IsAttack1", false);
		playerAnim.SetBool("IsAttack2", false);
		playerAnim.SetBool("IsAttack3", false);
		playerAnim.SetBool("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool("IsSpray", false);
		playerAnim.SetBool("IsDig", false);
		playerAnim.SetBool ("IsIdle", true);
	}
	
	//attack
	void attackAnimation(int type)
	{
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool("IsSpray", false);
		playerAnim.SetBool("IsDig", false);

		// Type 3 always plays the third attack; any other value picks the first or second at
		// random, because the int form of Random.Range excludes the upper bound 2.
		if (type == 3)
		{
			playerAnim.SetBool("IsAttack3", true);
			playerAnim.SetBool("IsAttack2", false);
			playerAnim.SetBool("IsAttack1", false);
		}
		else if(Random.Range(0,2) == 0)
		{
			playerAnim.SetBool("IsAttack3", false);
			playerAnim.SetBool("IsAttack2", false);
			playerAnim.SetBool("IsAttack1", true);
		}
		else
		{
			playerAnim.SetBool("IsAttack3", false);
			playerAnim.SetBool("IsAttack1", false);
			playerAnim.SetBool("IsAttack2", true);
		}
	}
	
	//hit
	void hitAnimation()
	{
		playerAnim.SetBool("IsLocomotion", false);
		playerAnim.SetBool("IsAttack1", false);
		playerAnim.SetBool("IsAttack2", false);
		playerAnim.SetBool("IsAttack3", false);
		playerAnim.SetBool("IsIdle", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool("IsSpray", false);
		playerAnim.SetBool("IsDig", false);
		playerAnim.SetBool ("IsHit2", true);
	}
	
	//eat
	void eatAnimation()
	{
		playerAnim.SetBool("IsLocomotion", false);
		playerAnim.SetBool("IsAttack1", false);
		playerAnim.SetBool("IsAttack2", false);
		playerAnim.SetBool("IsAttack3", false);
		playerAnim.SetBool("IsIdle", false);
		playerAnim.SetBool("IsHit2", false);
		playerAnim.SetBool("IsSpray", false);
		playerAnim.SetBool("IsDig", false);
		playerAnim.SetBool ("IsEat", true);
	}
	//spray
	void sprayAnimation()
	{
		playerAnim.SetBool("IsLocomotion", false);
		playerAnim.SetBool("IsAttack1", false);
		playerAnim.SetBool("IsAttack2", false);
		playerAnim.SetBool("IsAttack3", false);
		playerAnim.SetBool("IsIdle", false);
		playerAnim.SetBool("IsHit2", false);
		playerAnim.SetBool("IsEat", false);
		playerAnim.SetBool("IsDig", false);
		playerAnim.SetBool ("IsSpray", true);
	}
	//dig
	void digAnimation()
	{
		playerAnim.SetBool("IsLocomotion", false);
		playerAnim.SetBool("IsAttack1", false);
		playerAnim.SetBool("IsAttack2", false);
		playerAnim.SetBool("IsAttack3", false);
		playerAnim.SetBool("IsIdle", false);
		playerAnim.SetBool("IsHit2", false);
		playerAnim.SetBool("IsEat", false);
		playerAnim.SetBool("IsSpray", false);
		playerAnim.SetBool ("IsDig", true);
	}

	public void deathAnimation()
	{
		// Repeat calls do nothing once dead; the death sound is set only if it is not already the
		// current sound state.
		if (!isdead)
		{
			if (SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.PLAYERDEATHSOUND)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
			}
			isdead = true;
			playerAnim.SetBool ("IsLocomotion", false);
			playerAnim.SetBool("IsAttack1", false);
			playerAnim.SetBool("IsAttack2", false);
			playerAnim.SetBool("IsAttack3", false);
			playerAnim.SetBool("IsIdle", false);
			playerAnim.SetBool("IsHit2", false);
			playerAnim.SetBool("IsEat", false);
			playerAnim.SetBool("IsSpray", false);
			playerAnim.SetBool("IsDig", false);
			playerAnim.SetBool ("IsDeath", true);
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Dog::Death");
			// ResetGame reloads the level scene by name four seconds later.
			Invoke ("ResetGame",4f);
		}
	}
	
	public bool getDeathStatus()
	{
		return isdead;
	}
	
	void ResetGame()
	{
		Application.LoadLevel("Test1 HB");
	}

	#endregion
	
	/// <summary>
	/// Linear remap of OldValue from OldMin..OldMax onto NewMin..NewMax; values outside the old
	/// range are extrapolated, not clamped.
	/// </summary>
	float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue){
		
		float OldRange = (OldMax - OldMin);  
		float NewRange = (NewMax - NewMin); 
		float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;
		
		return NewValue;
	}

	/// <summary>
	/// Blends from finalSpeed toward initialSpeed with t = deltaTime * speedTransitionSpeed, which
	/// Mathf.Lerp clamps to 0..1, and treats a result above 0.5 as running. With final 1, initial
	/// 0, deltaTime 0.02 and transition 5, t = 0.1 and the result is 1 + (0 - 1) * 0.1 = 0.9, so
	/// isRun becomes true.
	/// </summary>
	public void playerSpeed(float initialSpeed, float finalSpeed, float speedTransitionSpeed)
	{
		speedAdjust = Mathf.Lerp(finalSpeed, initialSpeed,Time.deltaTime * speedTransitionSpeed);
		playerAnim.SetFloat("Speed", speedAdjust);
		
		if(speedAdjust>0.5f)
		{
			isRun = true;
		}		
		else
		{
			isRun = false;
		}		
	}

	public void getHit()
	{
		if (!isdead)
		{
			// This test matches whenever isAttack is false, so codes 1 to 3 are recorded only
			// during an attack while not idle; if nothing matches, previousState keeps its old
			// value.
			if (playerAnim.GetBool("IsIdle") || !isAttack)
			{
				previousState = 0;
			}
			else if (playerAnim.GetBool("IsLocomotion"))
			{
				previousState = 1;
			}
			else if (playerAnim.GetBool("IsAttack1"))
			{
				previousState = 2;
			}
			else if (playerAnim.GetBool("IsAttack2"))
			{
				previousState = 3;
			}

			hitAnimation();
			// Setting isAttack blocks movement and new actions for the 0.8 s hit reaction.
			isAttack = true;
			isHit = true;
			Invoke ("movePreviousState" , 0.8f);
		}
	}

	/// <summary>
	/// Codes 0 and 1 clear both flags; codes 2 and 3 clear only isHit and leave isAttack to the
	/// pending isAttackFalse timer.
	/// </summary>
	void movePreviousState()
	{
		if (previousState == 0)
		{
			isAttack = false;
			isHit = false;
		}
		else if (previousState == 1)
		{
			isAttack = false;
			isHit = false;
		}
		else if (previousState == 2 || previousState == 3)
		{
			isHit = false;
		}
	}
	#region "Player Eat and Attack"
	/// <summary>
	/// Eating starts only when no action is running; every match in the scan sets eating, and each
	/// match except honeycomb becomes attackedAnimal and is eaten in turn.
	/// </summary>
	public void playerEat()
	{

		if (!playerAnim.GetBool("IsEat") && !isEat && !isAttack && !isdead && !isSpray && !isDig)
		{
			Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position, detectRadius);
			
			for (int i = 0; i < hitColliders.Length; i++)
			{
				if (hitColliders[i].CompareTag("Type1Animal"))
				{
					// OverlapSphere returns colliders that touch the sphere, so the distance to
					// the object's origin is checked again; Type1 also requires its controller to
					// exist.
					if (Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < detectRadius && hitColliders[i].GetComponent<Type1NPCAnimalController>() != null && hitColliders[i].GetComponent<Type1NPCAnimalController>().isDead)
					{
						isEat = true;
						eatAnimation();
						attackCollide(hitColliders[i].gameObject);
						eatAnimal();
					}
				}
				else if (hitColliders[i].CompareTag("Type2Animal"))
				{
					if (Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < detectRadius && hitColliders[i].GetComponent<Type2NPCAnimalController>().isDead)
					{
						isEat = true;
						eatAnimation();
						attackCollide(hitColliders[i].gameObject);
						eatAnimal();
					}
				}
				else if (hitColliders[i].CompareTag("Type3Animal"))
				{
					if (Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < detectRadius && hitColliders[i].GetComponent<Type3NPCAnimalController>().isDead)
					{
						isEat = true;
						eatAnimation();
						attackCollide(hitColliders[i].gameObject);
						eatAnimal();
					}
				}
				else if (hitColliders[i].CompareTag("HoneyComb"))
				{
					// Honeycomb only starts the eat animation; it stores no target and does not
					// call eatAnimal.
					if (Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < detectRadius)
					{
						isEat = true;
						eatAnimation();
					}
				}
				else if (hitColliders[i].CompareTag("DeadAnimal"))
				{
					if (Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < detectRadius)
					{
						isEat = true;
						eatAnimation();
						attackCollide(hitColliders[i].gameObject);
						eatAnimal();
					}
				}

			}
		}
		
	}

	public void playerDig()
	{
		if (!playerAnim.GetBool("IsDig") && !isAttack && !isEat && !isdead && !isSpray && !isDig)
		{
			// isDig blocks movement and other actions until something clears it, for example
			// isDigFalse.
			isDig = true;
			digAnimation();
		}
	}

	public void dustEffectOnDig()
	{
		// Dust spawns 0.30 above the player's origin, using the player's local rotation.
		Vector3 digPos = new Vector3(playerTransform.position.x, playerTransform.position.y + 0.30f, playerTransform.position.z);
		Instantiate(digEffect, digPos, playerTransform.localRotation);
	}

	public void playerAttack()
	{
		
		// An attack cannot start while either of the first two attack bools is set or any busy
		// flag is on.
		if (!playerAnim.GetBool("IsAttack1") && !playerAnim.GetBool("IsAttack2") && !isAttack && !isEat && !isdead && !isSpray && !isDig)
		{
			// fovType ends up as the type of the last tagged animal in the scan, whether or not
			// its angle test passed, and it picks both the animation and the cooldown.
			int fovType = 0;
			isAttack = true;
			attackedAnimal = null;

			Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position, detectRadius);
			
			for (int i = 0; i < hitColliders.Length; i++)
			{
					if (hitColliders[i].CompareTag("Type1Animal"))
					{
					fovType = 1;
					// A heading difference above 145 degrees means the two face roughly opposite
					// ways; an animal at 350 and the player at 170 give -180, which passes.
					attackFOV = EulerAnglesBetween(hitColliders[i].gameObject.transform.rotation, playerTransform.rotation);
					if (Mathf.Abs(attackFOV.y) > 145f)
					{
							attackCollide(hitColliders[i].gameObject);
							setSupportAttackTarget(hitColliders[i].gameObject);
					}

					}
					else if (hitColliders[i].CompareTag("Type2Animal"))
					{
					fovType = 2;
					attackFOV = EulerAnglesBetween(hitColliders[i].gameObject.transform.rotation, playerTransform.rotation);
					if (Mathf.Abs(attackFOV.y) > 145f)
					{
							attackCollide(hitColliders[i].gameObject);
							setSupportAttackTarget(hitColliders[i].gameObject);
					}

					// For names containing Anaconda the heading is shifted by 90 degrees and
					// tested again, so a second orientation also counts as a hit.
					if (hitColliders[i].name.Contains("Anaconda"))
					{
						if (Mathf.Abs(attackFOV.y + 90f) > 145f)
						{
								attackCollide(hitColliders[i].gameObject);
								setSupportAttackTarget(hitColliders[i].gameObject);
						}
					}
				}
					else if (hitColliders[i].CompareTag("Type3Animal"))
					{
						fovType = 3;
						attackFOV = EulerAnglesBetween(hitColliders[i].gameObject.transform.rotation, playerTransform.rotation);
						// Type 3 animals count only when the headings are within 50 degrees of
						// each other and the origins are closer than 2.6 units.
						if (Mathf.Abs(attackFOV.y) < 50f)
						{
							if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 2.6f)
							{
									attackCollide(hitColliders[i].gameObject);
									setSupportAttackTarget(hitColliders[i].gameObject);
							}
						}
				}
			}

			// isAttack clears after 0.7 s for type 3 and after 1.05 s otherwise.
			attackAnimation(fovType);
			if (fovType == 3)
			{
				Invoke("isAttackFalse" , 0.7f);
			}
			else
			{
				Invoke("isAttackFalse" , 1.05f);
			}
		}
	}

	/// <summary>
	/// Gives the same target to each enabled support animal.
	/// </summary>
	void setSupportAttackTarget(GameObject enemy)
	{
		if (UserPrefs.supportAnimal1)
		{
			supportController[0].setAttackTarget(enemy);
		}

		if (UserPrefs.supportAnimal2)
		{
			supportController[1].setAttackTarget(enemy);
		}
	}

	/// <summary>
	/// Invoke target scheduled by playerAttack to end the attack's busy state.
	/// </summary>
	void isAttackFalse()
	{
		isAttack = false;
	}

	void isEatFalse()
	{
		isEat = false;
	}

	void isDigFalse()
	{
		isDig = false;
	}

	void attackCollide(GameObject animal)
	{
		attackedAnimal = animal;
	}

	/// <summary>
	/// Calls bodyBeingEaten on the controller that matches the stored target's tag; a target with
	/// none of these tags is ignored.
	/// </summary>
	public void eatAnimal()
	{
		if (attackedAnimal != null && !isdead) 
		{
			if (attackedAnimal.CompareTag("Type1Animal"))
			{
				attackedAnimal.GetComponent<Type1NPCAnimalController>().bodyBeingEaten();
			}
			
			if (attackedAnimal.CompareTag("Type2Animal"))
			{
				attackedAnimal.GetComponent<Type2NPCAnimalController>().bodyBeingEaten();
			}
			
			if (attackedAnimal.CompareTag("Type3Animal"))
			{
				attackedAnimal.GetComponent<Type3NPCAnimalController>().bodyBeingEaten();
			}

			if (attackedAnimal.CompareTag("DeadAnimal"))
			{
				attackedAnimal.GetComponent<CarrionController>().bodyBeingEaten();
			}
		}
	}

	/// <summary>
	/// Looks up the object tagged Burrow on each call and asks its handler to spawn.
	/// </summary>
	public void digAnimal()
	{
		GameObject.FindGameObjectWithTag("Burrow").GetComponent<BurrowsHandler>().spawnOnDig();
	}

	/// <summary>
	/// Damage lands only if the target is still within 4 units, wider than the 2.7 scan radius.
	/// Components are checked instead of tags, so each matching controller gets a blood effect and
	/// a getHit call.
	/// </summary>
	public void deliverAttack()
	{
		if (attackedAnimal != null && !isdead && Vector3.Distance(playerTransform.position, attackedAnimal.transform.position) < 4f) 
		{
			if (attackedAnimal.GetComponent<Type1NPCAnimalController>() != null)
			{
				Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
				attackedAnimal.GetComponent<Type1NPCAnimalController>().getHit(0,0);
			}
			
			if (attackedAnimal.GetComponent<Type2NPCAnimalController>() != null)
			{
				// The first-attack analytics event is sent once, then the flag is set.
				if(!Constants.AttackFirstTime)
				{
					SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Quest1::AttackFoxFirstTime");
					Constants.AttackFirstTime = true;
				}
				Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
				attackedAnimal.GetComponent<Type2NPCAnimalController>().getHit(0,0);
			}
			
			if (attackedAnimal.GetComponent<Type3NPCAnimalController>() != null)
			{
				Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
				attackedAnimal.GetComponent<Type3NPCAnimalController>().getHit(0,0);
			}
			
			if (attackedAnimal.GetComponent<MeatSnatchAnimalController>() != null)
			{
				Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
				attackedAnimal.GetComponent<MeatSnatchAnimalController>().getHit(0,0);
			}
		}
	}

	/// <summary>
	/// Spawns blood at the stored target without dealing damage; does nothing before a target has
	/// been chosen.
	/// </summary>
	public void bloodSplatter()
	{
		if (attackedAnimal != null)
		{
			Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Subtracts the Euler angles axis by axis and wraps each difference into -180..180; a to.y of
	/// 10 and a from.y of 350 give -340, which becomes 20.
	/// </summary>
	private Vector3 EulerAnglesBetween(Quaternion from, Quaternion to) {
		Vector3 delta = to.eulerAngles - from.eulerAngles;

		if (delta.x > 180f)
		{
			delta.x -= 360f;
		}
		else if (delta.x < -180f)
		{
			delta.x += 360f;
		}

		if (delta.y > 180f)
		{
			delta.y -= 360f;
		}
		else if (delta.y < -180f)
		{
			delta.y += 360f;
		}

		if (delta.z > 180f)
		{
			delta.z -= 360f;
		}
		else if (delta.z < -180f)
		{
			delta.z += 360f;
		}

		return delta;
	}

	public void PlayHitSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.HITSOUND);
	}
	#endregion
	
	/// <summary>
	/// Snaps DirectionX to 1 for right, 0 for left and 0.5 inside the -0.1..0.1 dead zone.
	/// </summary>
	private void smoothLocomotion()
	{
		if ((joyStick.position.x >0.1f))
		{
			playerAnim.SetFloat ("DirectionX", 1f);
		}
		else if ((joyStick.position.x <-0.1f))
		{
			playerAnim.SetFloat ("DirectionX", 0f);
		}
		else
		{
			playerAnim.SetFloat ("DirectionX", 0.5f);
		}
	}
}
