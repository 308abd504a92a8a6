using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;

public class MeatSnatchAnimalController : MonoBehaviour {

	// Script for handling animal behaviour

	private HealthManager healthManager;
	private PlayerController playerController;
	private PreyBO toSpawnObject;

	private Animator animalAnim;	// animator for animal movement
	private CharacterController animalController;	// animal character controller
	private GameObject player;	// player
	private GameObject deadAnimal;	// closest animal body in the scene
	private GameObject[] deadAnimals;	// foundgameobjects of animal bodys
	private Vector3 recordedPosition;	// recorded position of animal body
	private Quaternion recordedRotation;	// recorded rotation of animal body
	private RaycastHit hit;	// used a raycast to determine if the animal is near the boundary
	private Vector3 moveDirection;	// animal travel towards this direction
	private Vector3 angleDifference;	// difference of angle between two vector3
	private Quaternion rot;	// quaternion of direciton, for animals to turn direction
	//UI elements
	private UISlider healthBar;	// animal health bar
	private BoxCollider eatButtonCollider;	// collider of the eat button, box collider is used because it is universal for screen resolution
	private UIPanel eatButtonPanel;	// alpha value of the button, to make the button appear or disappear by changing the alpha value
	private UISlider eatProgressBar;	// the progress bar when player is eating the carcase
	//numbers
	private int fightRound;	// record how many time has the animal been beaten
	private int attackCount;	// 3 attack count, only the 3rd count will do the damge to player
	private float visibleRange;	// radius of the visible range
	private float detectionRange;	// radius of the shourt ranged detection sphere
	private float attackRange;	// radius of the attack sphere
	private float eatRange;	// radius of the distance where the animals can eat the body
	private float moveSpeed;	// speed used when the animals get near the boundary
	private float casualWalkSpeed;	// speed used in the casual walk of the animals
	private float runTurnSpeed;	// turn speed for casual walk
	private float attackTurnSpeed;	// turn speed when the animals are turnning around the player
	private float runAwayTurnSpeed;	// turn speed when the animals run away
	private float runAwayTranslateSpeed;	// translate speed when the animals run away
	private float recordedTransformTime;	// record time of Transform recording
	private float lastRecordedSpeed;	// last recorded translate speed of the animal
	private float regeneratingTime;	// time for regeneration
	private float animalBaseAttack;	// animal's damage to player
	//status
	private bool isBoundary;	// is animal near the boundary
	private bool isStop;	// animals stop for a short while (idle animation playing)
	private bool noInvoke;	// this is to see if the invoking function has been called/not
	public bool isDead;	// is animals dead
	public bool isEaten;	// body of the animal can be eaten by the player
	private bool isEscape;	// is animal escaping from the player
	private bool isAttack;	// is animal attacking the player
	private bool isRegenerate;	// is the animal health regenerating
	private bool expDelivered;	// is EXP given out to player
	private bool hasPlayedSound;	// a sound effect of the animal

	// animal controller script
	void Start () {
		healthManager = GameObject.FindWithTag("Manager").GetComponent<HealthManager>();
		animalAnim = GetComponent<Animator> ();	// get animator
		animalController = GetComponent<CharacterController> ();	// get character controller
		player = GameObject.FindWithTag ("Player"); // get player
		playerController = GameObject.FindWithTag ("Player").GetComponent<PlayerController> (); // for function called
		deadAnimals = GameObject.FindGameObjectsWithTag ("DeadAnimal");	// find all the body of animals in the scene
		healthBar = GetComponentInChildren<UISlider> ();	// get the health bar of the animal
		eatButtonCollider = GameObject.Find ("EatButton").GetComponent<BoxCollider> ();	// get the box collider component
		eatButtonPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<UIPanel> ();	// get the eat button panel component
		eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<UISlider> ();	// get the eat progress bar component

		//find the closest animal body
		float dis = Vector3.Distance (transform.position, deadAnimals [0].transform.position);	// set the first one as comparing base
		foreach (GameObject i in deadAnimals) {
			if (Vector3.Distance (transform.position, i.transform.position) <= dis) {
				dis = Vector3.Distance (transform.position, i.transform.position);
				deadAnimal = i;
			}
		}
		recordedPosition = transform.position;	// record the spawn transform of the animal
		recordedRotation = transform.rotation;
		animalAnim.SetBool ("IsIdle", true);
		//settings of speed for different animal
		if(this.gameObject.name.Contains ("Lion")){
			runAwayTranslateSpeed = 2.8f;
			moveSpeed = 0.75f;
			casualWalkSpeed = 0.65f;
		}else if(this.gameObject.name.Contains ("Bear")){
			runAwayTranslateSpeed = 2.0f;
			moveSpeed = 0.5f;
			casualWalkSpeed = 0.5f;
		}
		//settings of parameters
		visibleRange = 40.0f;
		detectionRange = 12.0f;
		attackRange = 2.7f;
		eatRange = 1.5f;	//herbivore 0.4f
		animalBaseAttack = 20.0f;
		runTurnSpeed = 1.75f;
		attackTurnSpeed = 1.25f;
		runAwayTurnSpeed = 2.5f;
		regeneratingTime = 0.0f;
		isBoundary = false;
		isStop = false;
		noInvoke = false;
		isDead = false;
		isAttack = false;
		isRegenerate = false;
		isEaten = false;
		fightRound = 1;
		attackCount = 2;
		//show the first health bar
		healthBar.transform.FindChild ("Health3").gameObject.SetActive (true);
		healthBar.transform.FindChild ("Health2").gameObject.SetActive (false);
		healthBar.transform.FindChild ("Health1").gameObject.SetActive (false);
		return;
	}

	void FixedUpdate () {
		if (isDead == false) {
			healthRegenerate ();	// health regenerate after certain period of time
			if (Vector3.Distance (player.transform.position, transform.position) < visibleRange) {	// enable the animation if the animals can be seen in the scene
				animalAnim.enabled = true;	// enable animation
				//record the animal body's transform after x sec
				if (Time.time > recordedTransformTime + 20) {
					recordedPosition = transform.position;
					recordedRotation = transform.rotation;
					recordedTransformTime = Time.time;
				}
				moveDirection = player.transform.position - transform.position;	// get the relation of direction between the animals and the player
				if(!hasPlayedSound){
					playSound(gameObject.name);
					hasPlayedSound = true;
				}

				if (Vector3.Distance (player.transform.position, transform.position) < detectionRange) {	// short ranged detection
					if (isEscape == false) {
						if (Vector3.Distance (player.transform.position, transform.position) < attackRange) {	// attack range detection
							attackPlayer ();	// animal will attack the player
						}
						else {
							chasePlayer ();	// or chase the player
						}
					}else{
						isRegenerate = true;	// start health regeneration if the animal is escaping from the player
						escapePlayer ();	// animal will run away
					}
				} else if (deadAnimal != null) {	// no player is around, and animals will travel to find a dead body
					if (Vector3.Distance (deadAnimal.transform.position, transform.position) > eatRange) {	// chase the dead body if it's far away
						walkBackTowardsDeadAnimal ();
					} else {
						if (!animalAnim.GetBool ("IsEat")) {
							eatAnimation ();	// animal will stop to eat the body if it finds one
						}
					}
				} else if (isStop == false) {
					casualWalk ();	// or will walk casually in the scene
				}
			} else if (deadAnimal != null) {	// no player is around, and animals will travel to find a dead body
				if (Vector3.Distance (deadAnimal.transform.position, transform.position) > eatRange) {	// chase the dead body if it's far away
					walkBackTowardsDeadAnimal ();
				} else {
					if (!animalAnim.GetBool ("IsEat")) {
						eatAnimation ();	// animal will stop to eat the body if it finds one
					}
				}
			} else {	// out of the visible range, no components and component animation won't be called
				hasPlayedSound = false;
				if ( !animalAnim.GetBool ("IsIdle")) {
					idleAnimation ();	// disable animation if the animals are hidden in the scene
					animalAnim.enabled = false;
				}
			}
		} else {
			layDead ();	// setup when the animal is dead
		}
	}

	void layDead(){	// animal is dead
		if(Vector3.Distance (transform.position, player.transform.position) > detectionRange && isEaten == false){	// if the demostrating body is far away from the player, and no player is aroung, the body will dissolve
			dissolveBody ();
		}
		if(eatProgressBar.sliderValue <= 0f && isEaten == false){
			dissolveBody ();
		}
	}

	void OnTriggerStay(Collider other){	// show the eat button if the player is near the body and the animal is dead
		if(other.gameObject.CompareTag ("Player") && isDead){
			eatButtonCollider.enabled = true;
			eatButtonPanel.alpha = 1.0f;
		}
	}

	void OnTriggerExit(Collider other){	// end showing the eat button if the player is far away from the body
		if(other.gameObject.CompareTag ("Player") && isDead){
			eatButtonCollider.enabled = false;
			eatButtonPanel.alpha = 0.0f;
		}
	}

	// regenerate animal health over time
	void healthRegenerate(){
		if (isRegenerate == true) {
			if (healthBar.sliderValue < 1.0f) {
				healthManager.regenerateHealth (gameObject, 0);
			} else {
				isRegenerate = false;
				isEscape = false;
			}
		}
	}

	// animal attack
	void attackPlayer(){
		lookAtPlayer (attackTurnSpeed);
		if (!animalAnim.GetBool ("IsAttack")) {	// to avoid restarting the animation from begining
			attackAnimation ();
		}
	}

	// animal chase player
	void chasePlayer(){
		lookAtPlayer (runTurnSpeed);
		if (!animalAnim.GetBool ("IsLocomotion")) {	// to avoid restarting the animation from begining
			locomotionAnimation ();
		} 
		if(!animalController.isGrounded){
			animalController.Move(Vector3.down * Time.deltaTime);
		}
		animalAnim.SetFloat ("Speed", speedCalculation());	// animator has a parameter for locomotion speed
		animalController.Move(transform.TransformDirection(Vector3.forward) * speedCalculation () * 4.5f  * Time.deltaTime);	// move the charactor controller if the animal is not stopping to idle
		lastRecordedSpeed = 4.5f;
	}
		

	// run away from player
	void escapePlayer(){
		moveDirection = transform.position - player.transform.position;
		moveDirection = new Vector3 (moveDirection.x, 0, moveDirection.z);	// force the y-axis to be zero
		if(moveDirection != Vector3.zero){
			runAway ();	// turn direction and run away
		}
		if(!animalController.isGrounded){
			animalController.Move(Vector3.down * Time.deltaTime);
		}
		// change animation and locomotion speed individually
		if (!animalAnim.GetBool ("IsLocomotion")) {	// to avoid restarting the animation from begining
			locomotionAnimation ();
		} 
		animalAnim.SetFloat ("Speed",scale(0f,0.7f,0f,1f,runAwayTranslateSpeed));	// animator has a parameter for locomotion speed
		animalController.Move(moveDirection.normalized * runAwayTranslateSpeed * Time.deltaTime);	// normalized direction for fixed speed
		lastRecordedSpeed = runAwayTranslateSpeed;
	}

	//animal casual walk
	void casualWalk(){
		if (!animalAnim.GetBool ("IsLocomotion")){	// to avoid restarting the animation from begining
			locomotionAnimation ();
		}
		animalAnim.SetFloat ("Speed", 0f);	// animator has a parameter for locomotion speed
		Vector3 forward = transform.TransformDirection (Vector3.forward);	// turn left or right
		//raycast for animal dectecting boundary,automatically change direction if near the boundary
		if (UnityEngine.Physics.Raycast (transform.position, forward, out hit, 20.0f)) {
			if (hit.transform != transform) {
				if (hit.collider.gameObject.CompareTag ("Tree") || hit.collider.gameObject.CompareTag ("Rock") || hit.collider.gameObject.CompareTag ("TreeTrunk")) {
					transform.Rotate (0.0f, Time.deltaTime * 40.0f, 0.0f);	// force rotate to turn around
					isBoundary = true;
				} else {
					isBoundary = false;
				}
			} else {
				isBoundary = false;
			}
		}
		moveDirection = new Vector3 (moveDirection.x, 0, moveDirection.z);	// force the y-axis to be zero
		if(!animalController.isGrounded){
			animalController.Move(Vector3.down * Time.deltaTime);
		}
		if(isBoundary == true){
			animalController.Move(forward.normalized * moveSpeed * Time.deltaTime);
		}else{
			animalController.Move(transform.TransformDirection (Vector3.forward) * casualWalkSpeed * Time.deltaTime);	// move the charactor controller if the animal is not stopping to idle
			transform.Rotate (0.0f, 1.0f * Time.deltaTime, 0.0f);	// animal will also turn direction a little while walking, instead of moving in a stright line all the time
		}
		if(noInvoke == false){
			Invoke ("stopToIdle", 6.0f);	// stop to idle after 6 sec, idle animtion will last for randomized 6-7 sec
			noInvoke = true;
		}
	}

	// animal go back to the dead animal body that animal remembered
	void walkBackTowardsDeadAnimal(){
		if (!animalAnim.GetBool ("IsLocomotion")){	// to avoid restarting the animation from begining
			locomotionAnimation ();
		}
		animalAnim.SetFloat ("Speed", 0f);	// animator has a parameter for locomotion speed
		moveDirection = deadAnimal.transform.position - transform.position;
		lookAtDeadAnimal (runTurnSpeed);
		Vector3 forward = transform.TransformDirection (Vector3.forward);	// turn left or right
		//raycast for animal dectecting boundary,automatically change direction if near the boundary
		if (UnityEngine.Physics.Raycast (transform.position, forward, out hit, 20.0f)) {
			if (hit.transform != transform) {
				if (hit.collider.gameObject.CompareTag ("Tree") || hit.collider.gameObject.CompareTag ("Rock") || hit.collider.gameObject.CompareTag ("TreeTrunk")) {
					transform.Rotate (0.0f, Time.deltaTime * 40.0f, 0.0f);	// force rotate to turn around
					isBoundary = true;
				} else {
					isBoundary = false;
				}
			} else {
				isBoundary = false;
			}
		}
		moveDirection = new Vector3 (moveDirection.x, 0, moveDirection.z);	// force the y-axis to be zero
		if(!animalController.isGrounded){
			animalController.Move(Vector3.down * Time.deltaTime);
		}
		if(isBoundary == true){
			animalController.Move(forward.normalized * moveSpeed * Time.deltaTime);
		}else{
			animalController.Move(transform.TransformDirection (Vector3.forward) * casualWalkSpeed * Time.deltaTime);	// move the charactor controller if the animal is not stopping to idle
		}
	}

	// start of animals animation calls
	// idle animation
	void idleAnimation(){	// idle animation
		animalAnim.SetBool ("IsIdle", true);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsEat", false);
	}

	// locomotion animation
	void locomotionAnimation(){
		animalAnim.SetBool ("IsLocomotion", true);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsEat", false);
	}

	// attack animation
	void attackAnimation(){
		animalAnim.SetBool ("IsAttack", true);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsEat", false);
	}

	// eat animation
	void eatAnimation(){
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsEat", true);
	}

	// death animation
	void deathAnimation(){
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsEat", false);
		animalAnim.SetBool ("IsDeath", true);
	}

	// start of functions that is public or inveded protected from another scripts calls
	// animal death
	public void death(){
		GameObject.FindGameObjectWithTag ("Attack").GetComponent<EventHandler> ().SetExtraScore ("+20$");
		GameObject.FindGameObjectWithTag ("Attack").GetComponent<EventHandler> ().SetExtraXP ("+5XP");

		isDead = true;
		deathAnimation ();	// start death animation
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<QuestManager>().updateQuest(gameObject.name);
	}

	// animal body is being eaten
	public void bodyBeingEaten(){
		if(isEaten == false){
			isEaten = true;
			GameObject.Find ("Attack1").GetComponent<EventHandler> ().hungerGain (0.60f);
		}
	}

	// animal dissolve
	void dissolveBody(){
		if(isEaten == false){
			GameObject.FindGameObjectWithTag ("Attack").GetComponent<EventHandler> ().SetExtraScore ("+20$");
			GameObject.FindGameObjectWithTag ("Attack").GetComponent<EventHandler> ().SetExtraXP ("+5XP");

			isEaten = true;
			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);
			Destroy (gameObject);
		}
	}

	// idle animation invoked
	void stopToIdle(){
		isStop = true;	// big branch for this if-statement is FixUpdate()
		noInvoke = false;
		idleAnimation ();	//start idle animation
		Invoke ("idleToWalk", 5.0f + Random.Range (1, 3));	// idle animation for 6-7 secs,then start casual walk
	}

	// start casual walk again
	void idleToWalk(){
		if (!animalAnim.GetBool ("IsLocomotion")){	// to avoid restarting the animation from begining
			locomotionAnimation ();
		}
		animalAnim.SetFloat ("Speed", 0f);	// animator has a parameter for locomotion speed
		isStop = false;
	}

	// look at player
	void lookAtPlayer(float rotateSpeed){
		rot = Quaternion.LookRotation (moveDirection);	// get rotation towards the player
		rot = Quaternion.Euler (0.0f, rot.eulerAngles.y, 0.0f);	// eular of x,z are 0
		transform.rotation = Quaternion.Slerp (transform.rotation, rot, Time.deltaTime * rotateSpeed);
	}

	// look at body of the dead animal
	void lookAtDeadAnimal(float rotateSpeed){
		rot = Quaternion.LookRotation (moveDirection);	// get rotation towards the body
		rot = Quaternion.Euler (0.0f, rot.eulerAngles.y, 0.0f);	// eular of x,z are 0
		transform.rotation = Quaternion.Slerp (transform.rotation, rot, Time.deltaTime * rotateSpeed);
	}

	// animal look at player to escape
	void runAway(){
		rot = Quaternion.LookRotation (moveDirection);
		rot = Quaternion.Euler (0.0f, rot.eulerAngles.y, 0.0f);
		transform.rotation = Quaternion.Slerp (transform.rotation, rot, Time.deltaTime * runAwayTurnSpeed);
	}

	// hitted
	public void getHit(int attackFrom,int supportChildID){
		if (isRegenerate == false) {	// stop player's attacking while the animal looks away to regenerate health
			if(attackFrom == 0){
				// animal receive damage 0.0f to 1.0f
				GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ().reduceHealth (gameObject, attackFrom, supportChildID);
			}else if(attackFrom == 1){
				// animal receive damage depends on the player strength
				GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ().reduceHealth (gameObject, attackFrom, supportChildID);
			}
			//animal fight with player for 3 rounds
			if (GetComponentInChildren<UISlider>().sliderValue < 0.02f) {
				if (fightRound < 0) {	// after excessing 3 rounds, animal will die
					death();
					if (this.gameObject.name.Contains("Lion") && !expDelivered) {
						expDelivered = true;
						//save transform
						toSpawnObject = new PreyBO();
						toSpawnObject.animalID = 0;
						//give experience to player
						GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(35);
					}else if(this.gameObject.name.Contains("Bear") && !expDelivered) {
						expDelivered = true;
						//save transform
						toSpawnObject = new PreyBO();
						toSpawnObject.animalID = 2;
						//give experience to player
						GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(27);
					}
					toSpawnObject.animalPosition = recordedPosition;
					toSpawnObject.animalRotation = recordedRotation;
				} else {
					isEscape = true;	// wait to regenerate/exit isRegenerate to continue to escape
					if (fightRound < 0) {
						healthBar.transform.FindChild ("Health1").gameObject.SetActive (true);	// high health if player's first attack to animal
					}else{
						healthBar.transform.FindChild ("Health"+(fightRound+1)).gameObject.SetActive (true);	// one step high health
					}
					fightRound--;
				}
			}
		}
	}

	// animals attack to player
	public void deliverAttackType1(){
		if (!playerController.getDeathStatus () && Vector3.Distance(player.transform.position,transform.position) < 3.0f) {
			GameObject.Find ("Attack1").GetComponent<EventHandler> ().healthDecrease(animalBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel"));	// low health if the player is attacked
			player.GetComponent<PlayerController> ().hitTime = Time.time;
			if (attackCount > 0) {
				attackCount--;
			} else {
				attackCount = 2;
				player.GetComponent<PlayerController> ().getHit ();
			}
		}
	}

	// animation event to change the status of attacking
	public void endAttackType1(){
		isAttack = false;
	}

	// animation event to change the status of attacking
	void isAttackFalse(){
		isAttack = false;
	}

	// difference between two diection vectors
	Vector3 EulerAnglesBetween( Quaternion from, Quaternion to)
	{
		Vector3 delta = to.eulerAngles - from.eulerAngles;
		// Bring delta into -180..180 range
		if(delta.x > 180){
			delta.x -= 360;
		}else if(delta.x < -180){
			delta.x += 360;
		}
		if(delta.y > 180){
			delta.y -= 360;
		}else if(delta.y < -180){
			delta.y += 360;
		}
		if(delta.z > 180){
			delta.z -= 360;
		}else if(delta.z < -180){
			delta.z += 360;
		}
		return delta;
	}

	// scale control
	float scale(float OldMin, float OldMax, float NewMin, float NewMax,float OldValue)
	{
		float OldRange = OldMax - OldMin;
		float NewRange = NewMax - NewMin;
		float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;
		return(NewValue);
	}

	// speed calculation for chasing player
	float speedCalculation(){
		float speed;
		//The calculation of fraction is for controlling the adjusted Speed within 1.3 (with basic animation speed 1.0)
		if (Vector3.Distance (player.transform.position, transform.position) / 9.3f < 1.0f) {	//dividing by gettting less than one
			speed = 1.3f - (Vector3.Distance (player.transform.position, transform.position)) / 9.3f;
			return speed;
		} else {
			speed = 0.3f;
			return speed;
		}
	}

	void playSound(string gameObjectName){
		
		string stringToCheck = "(Clone)";
		int intPosition = gameObjectName.IndexOf (stringToCheck);

		string result = intPosition < 0 ? gameObjectName : gameObjectName.Remove (intPosition, stringToCheck.Length);

		switch (result) {
		case "Lion":
			SingeltonBase<SoundManager>.Instance.PlayPreySound(0);
			break;
		case "Bear":
			SingeltonBase<SoundManager>.Instance.PlayPreySound(1);
			break;
		}
	}

}
