/*
 * Drives one hostile animal NPC each physics step by its distance to the player. Beyond the
 * visible range it idles with its Animator switched off; inside that range it wanders with timed
 * idle pauses, chases once the player is within the detection range, and attacks inside the attack
 * range, while an active escape spray makes it flee instead. Species settings come from substrings
 * of the GameObject name, read once in Start. getHit lowers health through HealthManager and, once
 * the child health slider drops below 0.02, calls death and fills a respawn record. The dead body
 * then waits in layDead until it is eaten out or left behind, and dissolveBody pays the final
 * reward, hands the record to SpawnManager and passes the animal to killenemy.
 */
using UnityEngine;
 

public class Type2NPCAnimalController : MonoBehaviour {

    private HealthManager healthManager ;
    private PlayerController playerController;
    private PreyBO toSpawnObject;

    private Animator animalAnim;
    private CharacterController animalController;
    private GameObject player;
    private GameObject animalObject;
    /// <summary>
    /// Pose snapshot refreshed at most every 20 seconds while the player is within the visible
    /// range; getHit copies it into the respawn record.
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
    private Vector3 forward;

    private Quaternion rot;

    /// <summary>
    /// Counts down on each landed attack, so every fourth hit in deliverAttackType2 also calls the
    /// player's getHit.
    /// </summary>
    private int attackCount;

    /// <summary>
    /// Distances in world units from the player: 60 wakes the animal, 8 starts a chase, 2.7 (2 for
    /// Wolf) starts an attack, and 23 makes a dead body dissolve.
    /// </summary>
    private float visibleRange, detectionRange, attackRange ,destroyRange ;
    private float moveSpeed, casualWalkSpeed, runTurnSpeed, attackTurnSpeed, runAwayTranslateSpeed, runAwayTurnSpeed, chaseSpeed;
    /// <summary>
    /// snakePivotRotate is only set for Anaconda, as a 90 degree yaw offset added in lookAtPlayer.
    /// </summary>
    private float recordedTransformTime, snakePivotRotate, lastRecordedSpeed, animalBaseAttack;

    /// <summary>
    /// isStop blocks casualWalk during an idle pause, and noInvoke makes sure only one stopToIdle
    /// call is scheduled at a time.
    /// </summary>
    private bool isBoundary, isStop, noInvoke;
    public bool isDead, isEaten;
    private bool isAttack, expDelivered;

    /// <summary>
    /// Suffix removed from instantiated names before they are compared with species names in
    /// getHit.
    /// </summary>
    private string removeString, killedPrey;
    private int index;
	private bool hasPlayedSound=false ;


    void Start () {

        // Every lookup below needs its tagged or named object in the scene; a missing one makes
        // GetComponent throw here.
        healthManager = GameObject.FindWithTag("Manager").GetComponent<HealthManager>();
        animalObject = this.gameObject;
        removeString = "(Clone)";

        animalAnim = GetComponent<Animator>();
        animalController = GetComponent<CharacterController>();

        player = GameObject.FindGameObjectWithTag("Player");
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        healthBar = GetComponentInChildren<UISlider>();
        eatButtonCollider = GameObject.Find("EatButton").GetComponent<BoxCollider>();
        eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<UIPanel>();
        eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>();

        recordedPosition = transform.position;
        recordedRotation = transform.rotation;
        animalAnim.SetBool("IsIdle", true);

        chaseSpeed = 3.5f;

        visibleRange = 60f;
        detectionRange = 8f;
        attackRange = 2.7f;
        destroyRange = 23f;

        //custom animal speed
        if (animalObject.name.Contains("Fox"))
        {
            runAwayTranslateSpeed = 2f;
            moveSpeed = 0.9f;
            casualWalkSpeed = 0.8f;
        }

        else if (animalObject.name.Contains("Anaconda"))
        {
            runAwayTranslateSpeed = 1.8f;
            moveSpeed = 0.5f;
            casualWalkSpeed = 0.3f;
            snakePivotRotate = 90f;
        }

        else if (animalObject.name.Contains("WildCat"))
        {
            runAwayTranslateSpeed = 2.2f;
            moveSpeed = 0.7f;
            casualWalkSpeed = 0.55f;
        }

        else if (animalObject.name.Contains("Wolf"))
        {
            runAwayTranslateSpeed = 2f;
            moveSpeed = 0.85f;
            casualWalkSpeed = 0.8f;
            attackRange = 2f;
        }

        else if (animalObject.name.Contains("Deer"))
        {
            runAwayTranslateSpeed = 1.8f;
            moveSpeed = 0.65f;
            casualWalkSpeed = 0.5f;
        }

        else if (animalObject.name.Contains("Stag"))
        {
            runAwayTranslateSpeed = 1.8f;
            moveSpeed = 0.65f;
            casualWalkSpeed = 0.5f;
        }

        else if (animalObject.name.Contains("Goat"))
        {
            runAwayTranslateSpeed = 2f;
            moveSpeed = 0.6f;
            casualWalkSpeed = 0.5f;
        }

        // A global flag selects the base damage used by deliverAttackType2: 4 when set, 30
        // otherwise.
        if (Constants.isType2Killable)
        {
            animalBaseAttack = 4;
        }
        else
        {
            animalBaseAttack = 30;
        }

        runTurnSpeed = 3f;
        attackTurnSpeed = 1f;
        runAwayTurnSpeed = 2.5f;

        recordedTransformTime = Time.time;

        isBoundary = false;
        noInvoke = false;
        isStop = false;
        isDead = false;
        isAttack = false;
        expDelivered = false;
        isEaten = false;

        attackCount = 3;

        // The Animator stays off until FixedUpdate first finds the player within the visible
        // range.
        animalAnim.enabled = false;
        
    }

	void FixedUpdate () {
        
        if (!isDead)
        {
            // Health regenerates while the animal is alive and the bar is below full, even when
            // the player is far away.
            if (healthBar.sliderValue < 1f)
            {
                healthManager.regenerateHealth(animalObject, 1);
            }

            // The escape spray is checked first, so it overrides chasing and attacking whenever
            // the player is within the detection range.
            if (Constants.isEscapeSpray && Vector3.Distance(player.transform.position, this.transform.position) < detectionRange)
            {
                animalAnim.enabled = true;
                escapePlayer();
            }
            else if (Vector3.Distance(player.transform.position, this.transform.position) < visibleRange)
            {
                animalAnim.enabled = true;
                if (Time.time > recordedTransformTime + 20f)
                {
                    recordedPosition = transform.position;
                    recordedRotation = transform.rotation;
                    recordedTransformTime = Time.time;
                }

                moveDirection = player.transform.position - transform.position;
                // The species sound plays once per approach; the flag is cleared only after the
                // player leaves the visible range.
                if (!hasPlayedSound)
                {
					playSound(animalObject.name);
                    hasPlayedSound = true;
                }
                if (Vector3.Distance(player.transform.position, this.transform.position) < detectionRange)
                {
                    if (Vector3.Distance(player.transform.position, this.transform.position) < attackRange)
                    {
                        attackPlayer();
                    }
                    else
                    {
                        chasePlayer();
                    }
                }
                else if (!isStop)
                {
                    casualWalk();
                }
            }
            else
            {
                // The animal switches to idle and turns off the Animator only once, because after
                // that IsIdle stays true.
                if (!animalAnim.GetBool("IsIdle"))
                {
                    idleAnimation();
                    animalAnim.enabled = false;
                }
                hasPlayedSound = false;
            }
        }
        else
        {
            layDead();
        }
    }

    /// <summary>
    /// Two conditions dissolve the body: the player is more than 23 units away, or the player is
    /// within attack range once the eat progress bar has drained to zero; dissolveBody's isEaten
    /// guard keeps it to one run.
    /// </summary>
    private void layDead()
    {
        if (Vector3.Distance(transform.position, player.transform.position) > destroyRange && !isEaten )
        {
            dissolveBody();
        }

        
        if (Vector3.Distance(transform.position,player.transform.position) < attackRange && eatProgressBar.sliderValue<=0f && !isEaten)
        {
            dissolveBody();
        }
       
    }

   /// <summary>
   /// The eat button is shown only while the player stands in the trigger of a dead animal.
   /// </summary>
   private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && isDead)
        {
            eatButtonCollider.enabled =true;
            eatButtonPanel.alpha = 1f;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && isDead)
        {
            eatButtonCollider.enabled = false;
            eatButtonPanel.alpha = 0f ;
        }
    }

    private void attackPlayer()
    {
        lookAtPlayer(attackTurnSpeed);
        // An attack animation starts only when none is running; after that it keeps playing while
        // the player stays in range.
        if (!animalAnim.GetBool("IsAttack") && !isAttack && !isAttack)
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

        // A small downward move stands in for gravity, because CharacterController.Move does not
        // apply it.
        if (!animalController.isGrounded)
        {
            animalController.Move(Vector3.down * Time.deltaTime);
        }

        animalAnim.SetFloat("Speed", speedCalculation());

        // Anaconda moves along its local left axis, which lines up with the 90 degree offset
        // lookAtPlayer adds to its facing.
        if(animalObject.name.Contains("Anaconda"))
        {
            animalController.Move(transform.TransformDirection(Vector3.left) * speedCalculation() * chaseSpeed * Time.deltaTime);
        }
        else
        {
            // Speed is speedCalculation times 3.5; with the player 4.65 units away the factor is
            // 0.9 - 0.5 = 0.4, so the animal moves 1.4 units per second.
            animalController.Move(transform.TransformDirection(Vector3.forward) * speedCalculation() * chaseSpeed * Time.deltaTime);
        }
        lastRecordedSpeed = chaseSpeed;

    }

    private void escapePlayer()
    {
        // Points away from the player and is flattened so the animal flees on the ground plane.
        moveDirection = this.transform.position - player.transform.position;
        moveDirection = new Vector3(moveDirection.x , 0 , moveDirection.z);
        

        // Turning is skipped on a zero vector, which LookRotation cannot face.
        if (moveDirection != Vector3.zero)
            runAway();

        if (!animalController.isGrounded)
        {
            animalController.Move(Vector3.down * Time.deltaTime); 
        }

        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation(); 
        }

        // Maps the flee speed from a 0 to 0.7 range onto 0 to 1; a flee speed of 2 gives about
        // 2.86 for the Animator.
        animalAnim.SetFloat("Speed", scale(0f,0.7f , 0f, 1f, runAwayTranslateSpeed));
        animalController.Move(moveDirection.normalized * runAwayTranslateSpeed * Time.deltaTime);
        lastRecordedSpeed = runAwayTranslateSpeed;
    }

    private void casualWalk()
    {
        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation(); 
        }

        animalAnim.SetFloat("Speed", 0);

        if(animalObject.name.Contains("Anaconda"))
        {
            forward = transform.TransformDirection(Vector3.left);
        }
        else
        {
            forward = transform.TransformDirection(Vector3.forward);
        }

		// Looks 20 units ahead; a tree, rock or trunk in view turns the animal 40 degrees per
		// second until the way is clear. When the ray hits nothing, isBoundary keeps its last
		// value.
		if (Physics.Raycast(transform.position, forward, out hit, 20)) {
			if (hit.transform != this.transform && (hit.collider.gameObject.CompareTag("Tree") || hit.collider.gameObject.CompareTag("Rock") ||hit.collider.gameObject.CompareTag("TreeTrunk")))
			{
				transform.Rotate (0, Time.deltaTime * 40, 0);	
				isBoundary = true;

			} else {
				isBoundary = false;
			}
		}
        
        moveDirection = new Vector3(moveDirection.x, 0, moveDirection.z);
  
        if (!animalController.isGrounded)
        {
            animalController.Move(Vector3.down * Time.deltaTime);
        }

        if (isBoundary)
        {
            // While turning away from an obstacle it uses Move, which has no gravity; the
            // open-ground branch uses SimpleMove, which does, plus a slow turn of 1 degree per
            // second.
            animalController.Move(forward.normalized * casualWalkSpeed * Time.deltaTime);
        }
        else
        {
            animalController.SimpleMove(forward * casualWalkSpeed);
            transform.Rotate(0, 1f * Time.deltaTime, 0);
        }

        // Only one stopToIdle is scheduled per walking stretch; stopToIdle clears noInvoke again.
        if (!noInvoke)
        {
            Invoke("stopToIdle", 4f);
            noInvoke = true;
        }
    }

    /// <summary>
    /// The animation helpers set IsIdle, IsLocomotion and IsAttack so that only one of them is
    /// true.
    /// </summary>
    private void idleAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsIdle", true);
    }

    private void locomotionAnimation()
    {
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsLocomotion", true);
    }

    private void attackAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", true);

    }

    private void deathAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsDeath", true);
    }

    /// <summary>
    /// The isDead guard keeps the 50 coin reward to one payout. Setting the eat progress bar to 1
    /// holds off layDead's eat condition until the bar drains again.
    /// </summary>
    private void death()
    {
        if (!isDead)
        {
            EventHandler attack = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
            attack.SetExtraScore("+" + 50 + "$");
            UserPrefs.totalCoins = UserPrefs.totalCoins + 50;
            isDead = true;
            deathAnimation();
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().hideHealthBar(this.transform);
            GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>().sliderValue = 1f;
           
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<QuestManager>().updateQuest(animalObject.name);
        }
    }

    /// <summary>
    /// Gives 0.5 hunger per call for as long as the body has not been eaten.
    /// </summary>
    public void bodyBeingEaten()
    {
        if (!isEaten)
        {
            GameObject.Find("Attack1").GetComponent<EventHandler>().hungerGain(0.5f); 
        }
    }

    /// <summary>
    /// Pays 10 coins and 3 XP, then hands over the respawn record built in getHit before
    /// HealthManager.killenemy handles the animal.
    /// </summary>
    private void dissolveBody()
    {
        if (!isEaten)
        {
            EventHandler attack = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
            attack.SetExtraScore("+" + 10 + "$");
            UserPrefs.totalCoins = UserPrefs.totalCoins + 10;
            GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(3);
            attack.SetExtraXP("+" + 3 + "XP");

            isEaten = true;
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);

            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().killenemy(animalObject);

            

        }
    }

    /// <summary>
    /// Pauses wandering, then resumes after 5 to 8 seconds, because Random.Range with int arguments
    /// returns 0 to 3.
    /// </summary>
    private void stopToIdle()
    {
        isStop = true;
        noInvoke = false;
        idleAnimation();
        Invoke("idleToWalk", 5f + Random.Range(0,4));
    }
    
    private void idleToWalk()
    {
        locomotionAnimation();
        animalAnim.SetFloat("Speed",0);
        isStop = false;
    }

    /// <summary>
    /// Turns only around the vertical axis and moves a fraction deltaTime times rotateSpeed toward
    /// the player each step, so a higher speed turns faster.
    /// </summary>
    private void lookAtPlayer( float rotateSpeed )
    {
        rot = Quaternion.LookRotation(moveDirection);

        if(animalObject.name.Contains("Anaconda"))
        {
            rot = Quaternion.Euler(0, rot.eulerAngles.y + snakePivotRotate , 0);
        }
        else
        {
            rot = Quaternion.Euler(0, rot.eulerAngles.y, 0);
        }
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * rotateSpeed);

    }

    private void runAway()
    {
        rot = Quaternion.LookRotation(moveDirection);
        rot = Quaternion.Euler(0, rot.eulerAngles.y, 0);
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * runAwayTurnSpeed);
    }

    public void deliverAttackType2()
    {
        if (!playerController.getDeathStatus() && Vector3.Distance(player.transform.position, this.transform.position) < 3)
        {
            
            // Damage is base plus 1.5 per experience level plus 5 per quest iteration; with base
            // 30, level 4 and 2 iterations that is 30 + 6 + 10 = 46. It applies only while the
            // player is alive and within 3 units.
            GameObject.Find("Attack1").GetComponent<EventHandler>().healthDecrease(animalBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel") + UserPrefs.questIterations * 5);
            player.GetComponent<PlayerController>().hitTime = Time.time ;
            // attackCount goes 3, 2, 1, 0 over the first three hits; the fourth hit resets it and
            // calls the player's getHit.
            if (attackCount > 0)
            {
                attackCount--;

            }
            else
            {
                attackCount = 3;
                player.GetComponent<PlayerController>().getHit();
            }
        }


    }

    public void getHit(int attackFrom, int supportChildID)
    {
        // attackFrom values 0 and 1 both reduce health through HealthManager; any other value
        // reduces nothing but still reaches the death check.
        if (attackFrom == 0)
        {
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject,attackFrom, supportChildID );
        }
        else if(attackFrom == 1)
        {
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
        }


        // Death is triggered by the slider reading, not by a returned value, so it depends on
        // HealthManager updating this child slider first.
        if (this.GetComponentInChildren<UISlider>().sliderValue < 0.02f)
        {
            death();
            index = animalObject.name.IndexOf(removeString);
            string killedPrey = (index < 0)
            ? animalObject.name
            : animalObject.name.Remove(index, removeString.Length);

            // expDelivered makes the species XP and respawn ID apply once, even if getHit keeps
            // arriving after death.
            if (killedPrey.Equals("Fox") && !expDelivered)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 5;
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp( 14);
                EventHandler attack = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                attack.SetExtraXP("+" + 14 + "XP");
            }
            else if (killedPrey.Equals("Anaconda") && !expDelivered)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 6;
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(18);
                EventHandler attack = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                attack.SetExtraXP("+" + 18 + "XP");
            }
            else if (killedPrey.Equals("Deer") && !expDelivered)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 7;
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(11);
                EventHandler attack = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                attack.SetExtraXP("+" + 11 + "XP");
            }
            else if (killedPrey.Equals("WildCat") && !expDelivered)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 8;
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(9);
                EventHandler attack = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                attack.SetExtraXP("+" + 9 + "XP");
            }
            else if (killedPrey.Equals("Wolf") && !expDelivered)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 9;
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(24);
                EventHandler attack = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                attack.SetExtraXP("+" + 24 + "XP");
            }
            else if (killedPrey.Equals("Stag") && !expDelivered)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 14;
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(20);
                EventHandler attack = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                attack.SetExtraXP("+" + 20 + "XP");
            }
            else if (killedPrey.Equals("Goat") && !expDelivered)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 16;
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(16);
                EventHandler attack = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                attack.SetExtraXP("+" + 16 + "XP");
            }

            // Respawn uses the snapshot from up to 20 seconds before death rather than the place
            // where the animal fell.
            toSpawnObject.animalPosition = recordedPosition;
            toSpawnObject.animalRotation = recordedRotation;
        }
    }

    /// <summary>
    /// Linear remap from one range to another; scale(0, 1, 0, 10, 0.5) returns 5.
    /// </summary>
    private float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue)
    {
        float OldRange = OldMax - OldMin;
        float NewRange = NewMax - NewMin;


        float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;

        return (NewValue);
    }

    private float speedCalculation()
    {
        // Close players give a larger factor: at 1 unit it is 0.9 - 0.11 = 0.79. Past 7.44 units
        // the result falls under 0.1 and is raised to 0.2, and at 9.3 units or more it is 0.1.
        if (Vector3.Distance(player.transform.position, transform.position) / 9.3f < 1f)
        {
            float result = 0.9f - (Vector3.Distance(player.transform.position, transform.position) / 9.3f);

            if (result < 0.1f)
            {
                result = 0.2f;
                return result;
            }
            else
            {
                return result;
            }

        }
        else
        {
            return 0.1f;
        }


    }

	/// <summary>
	/// Strips the clone suffix so the switch can match the plain species name; any unmatched name
	/// plays no sound.
	/// </summary>
	private void playSound(string gameObjectName){

		string toRemove = "(Clone)" ;
		int sposition = gameObjectName.IndexOf (toRemove);
		string result = (sposition < 0)
			? gameObjectName
				: gameObjectName.Remove(sposition, toRemove.Length);


        switch(result)
        {
            case "Wolf":
                SoundManager.Instance.PlayPreySound(4);
                break;
            case "Fox":
                SoundManager.Instance.PlayPreySound(5);
                break;
            case "Deer":
                SoundManager.Instance.PlayPreySound(6);
                break;
            case "Anaconda":
                SoundManager.Instance.PlayPreySound(7);
                break;
            case "WildCat":
                SoundManager.Instance.PlayPreySound(8);
                break;
            case "Stag":
                SoundManager.Instance.PlayPreySound(14);
                break;
            case "Goat":
                SoundManager.Instance.PlayPreySound(15);
                break;
        }
	}

   /// <summary>
   /// Only Anaconda spawns the venom effect, placed at its SpitPos child and destroyed after 0.6
   /// seconds.
   /// </summary>
   private void instantiateVenomEffect()
    {
        if (this.gameObject.name.Contains("Anaconda"))
        {
            Transform spitPos = this.transform.FindChild("SpitPos");
            GameObject venom = (GameObject)GameObject.Instantiate(Resources.Load("VenomEffect"), spitPos.position, spitPos.rotation);
            Destroy(venom, 0.6f);
        }
    }
    
}
