/*
 * Drives a fleeing prey animal (hare, rat or sheep by object name). While it is alive, FixedUpdate
 * turns the animator on within visibleRange. Within detectionRange it plays a one-time cry and
 * runs from the player, steering around obstacles found by a forward raycast. getHit passes damage
 * to HealthManager; once the child health slider drops below 0.02 it calls death and builds a
 * PreyBO from the species ID and the last recorded transform. After death, layDead dissolves the
 * body when the player is far away, or is close with the eat bar empty, and the trigger callbacks
 * show the eat button while the player stands near the corpse.
 */
using UnityEngine;

public class Type3NPCAnimalController : MonoBehaviour
{
    private HealthManager healthManager;
    private PreyBO toSpawnObject;
    private float detectionRange;
    private float visibleRange;
    private float hitRange;
    private float destroyRange; //range at which the animal gets destroyed
    private Animator animalAnim;
    private CharacterController animalController;
    /// <summary>
    /// Position and rotation handed to the PreyBO on death; refreshed at most every 20 seconds
    /// while the player is in detection range, so they can lag behind the current transform.
    /// </summary>
    private Vector3 recordedPosition;
    private Quaternion recordedRotation;
    private GameObject player;
    private GameObject animalObject;
    private RaycastHit hit;
    private Vector3 moveDirection;
    private Vector3 angleDifference;
    private Quaternion rot;
    private BoxCollider eatButtonCollider;
    private UIPanel eatButtonPanel;
    private UISlider eatProgressBar;
    private float moveSpeed;
    private float turnSpeed;
    private float lastRecordedSpeed;
    private float recordedTransformTime;
    /// <summary>
    /// Set by escapePlayer when the forward raycast hits an obstacle; while true the animal moves
    /// straight forward instead of away from the player.
    /// </summary>
    private bool isBoundary;
    public bool isDead;
    /// <summary>
    /// Set in dissolveBody and checked there, in layDead and in bodyBeingEaten, so the coin, XP and
    /// removal rewards happen once.
    /// </summary>
    public bool isEaten;
    /// <summary>
    /// Keeps the species XP and PreyBO creation in getHit to one time even if the animal keeps
    /// taking hits.
    /// </summary>
    private bool expDelivered;
    private string removeString;
    private string killedPrey;

    /// <summary>
    /// Position of "(Clone)" in the object name, or -1; used to strip the suffix Unity adds to
    /// instantiated objects.
    /// </summary>
    private int index;
    /// <summary>
    /// Set by playSound and cleared only by setSoundState, so the cry plays once until that reset.
    /// </summary>
    bool hasPlayedSound;

    // Use this for initialization
    void Start()
    {
        healthManager = GameObject.FindWithTag("Manager").GetComponent<HealthManager>();
        animalObject = gameObject;
        removeString = "(Clone)";
        animalAnim = GetComponent<Animator>();
        animalController = GetComponent<CharacterController>();
        player = GameObject.FindGameObjectWithTag("Player");
        eatButtonCollider = GameObject.Find("EatButton").GetComponent<BoxCollider>();
        eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<UIPanel>();
        eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<UISlider>();
        recordedPosition = gameObject.transform.position;
        recordedRotation = gameObject.transform.rotation;
        animalAnim.SetBool("IsIdle", true);
        // Ranges in world units: the animal reacts to the player inside 10 and turns its animator
        // on inside 40; after death it is removed beyond 23, or inside 2.7 once the eat bar is
        // empty.
        detectionRange = 10f;
        visibleRange = 40f;
        hitRange = 2.7f;
        destroyRange = 23f;
        turnSpeed = 1.5f;
        // Starts the 20-second timer that gates refreshing recordedPosition and recordedRotation.
        recordedTransformTime = Time.time;

        isBoundary = false;
        isDead = false;
        expDelivered = false;
        isEaten = false;
        // The animator starts disabled and is enabled in FixedUpdate only once the player comes
        // within visibleRange.
        animalAnim.enabled = false;
    }

    private void FixedUpdate()
    {
        if (isDead == false)
        {
            if (Vector3.Distance(player.transform.position, transform.position) < visibleRange)
            {
                animalAnim.enabled = true;
                if (Vector3.Distance(player.transform.position, transform.position) < detectionRange)
                {
                    // If the record was taken at 5 s, the next refresh happens on the first flee
                    // step after 25 s.
                    if (Time.time > recordedTransformTime + 20f)
                    {
                        recordedPosition = gameObject.transform.position;
                        recordedRotation = gameObject.transform.rotation;
                        recordedTransformTime = Time.time;
                    }
                    // Points from the player to the animal, so moving along it increases the
                    // distance between them.
                    moveDirection = transform.position - player.transform.position;

                    if (hasPlayedSound == false)
                    {
                        playSound(gameObject.name);
                    }
                    escapePlayer();
                }
                else
                {
                    // Between 10 and 40 units the animal drops back to idle, and the flags are set
                    // only when idle is not already set.
                    if (!animalAnim.GetBool("IsIdle"))
                        idleAnimation();
                }
            }
            else
            {
                // Beyond 40 units the animator is disabled only if idle is not set, so an idle
                // animal keeps its animator running.
                if (!animalAnim.GetBool("IsIdle"))
                    animalAnim.enabled = false;
            }
        }
        else
        {          
            // A dead animal skips all movement and only checks the removal conditions each physics
            // step.
            layDead();
        }
    }

    void layDead()
    {
        // The two removal cases are independent; a second dissolveBody call in the same step does
        // nothing because of its isEaten guard.
        if (Vector3.Distance(transform.position, player.transform.position) > destroyRange && !isEaten)
        {
            dissolveBody();
        }
        // Being close to the player with the eat progress bar at or below zero counts as fully
        // eaten.
        if (Vector3.Distance(transform.position, player.transform.position) < hitRange && eatProgressBar.sliderValue <= 0 && !isEaten)
        {
            dissolveBody();
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Only a dead animal shows the eat button; its collider is enabled and its panel made
        // opaque on every step the player stays inside the trigger.
        if (other.gameObject.CompareTag("Player") && isDead == true)
        {
            if (ExperienceManager.currentQuest == 0)
            {
                // Logged on every stay callback while the first quest is active, not once per
                // animal.
                GAManager.Instance.LogDesignEvent("Tutorial::Quest1::EatFox");
            }


            eatButtonCollider.enabled = true;
            eatButtonPanel.alpha = 1f;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && isDead == true)
        {
            // Disabling the collider and zeroing the alpha hides the eat button again when the
            // player leaves a dead animal's trigger.
            eatButtonCollider.enabled = false;
            eatButtonPanel.alpha = 0f;
        }
    }

    void setSoundState()
    {
        hasPlayedSound = false;
    }

    private void escapePlayer()
    {
        if (!animalAnim.GetBool("IsRun"))
        {
            runAnimation();
        }

        // World-space forward, used both for the 20-unit obstacle raycast and as the escape
        // direction while blocked.
        Vector3 direction = transform.TransformDirection(Vector3.forward);

        if (Physics.Raycast(transform.position, direction, out hit, 20))
        {
            //hit what object
            angleDifference = EulerAnglesBetween(player.transform.rotation, transform.rotation);

            // Ignores a hit on the animal's own collider.
            if (hit.transform != transform)
            {
                if (hit.collider.gameObject.CompareTag("Tree") || hit.collider.gameObject.CompareTag("Rock") || hit.collider.gameObject.CompareTag("TreeTrunk") || hit.collider.gameObject.CompareTag("Boundary"))
                {
                    // Turns 40 degrees per second toward the side the yaw difference gives; at
                    // exactly zero it does not turn.
                    if (angleDifference.y > 0)
                    {
                        transform.Rotate(0, Time.deltaTime * 40, 0);
                    }
                    else if (angleDifference.y < 0)
                    {
                        transform.Rotate(0, Time.deltaTime * -40, 0);
                    }
                    // A hit on anything without these tags leaves isBoundary at its previous
                    // value; only a missed ray clears it.
                    isBoundary = true;
                }
            }
        }
        else
        {
            isBoundary = false;
        }

        // A zero vector is skipped because LookRotation cannot build a rotation from it.
        if (!isBoundary)
        {
            if (moveDirection != Vector3.zero)
                runAway();
        }

        // Flattening before the move keeps the controller from pushing the animal up or down along
        // the flee vector.
        moveDirection = new Vector3(moveDirection.x, 0, moveDirection.z); //reset heighet of vector

        if (!animalController.isGrounded)
        {
            // Acts as simple gravity: a downward move of 1 unit per second while not grounded.
            animalController.Move(Vector3.down * Time.deltaTime);
        }

        // Speed comes from Constants by species: names containing "Rat" use the rat speed, and
        // every other name, sheep included, uses the hare speed.
        if (isBoundary)
        {
            if (animalObject.name.Contains("Rat"))
            {
                animalController.Move(direction.normalized * Constants.updatedRatSpeed * Time.deltaTime);
            }
            else
            {
                animalController.Move(direction.normalized * Constants.updatedHareSpeed * Time.deltaTime);
            }
        }
        else
        {
            if (animalObject.name.Contains("Rat"))
            {
                animalController.Move(moveDirection.normalized * Constants.updatedRatSpeed * Time.deltaTime);
            }
            else
            {
                animalController.Move(moveDirection.normalized * Constants.updatedHareSpeed * Time.deltaTime);
            }
        }
    }

    private void idleAnimation()
    {
        animalAnim.SetBool("IsWalk", false);
        animalAnim.SetBool("IsRun", false);
        animalAnim.SetBool("IsIdle", true);
    }

    private void runAnimation()
    {
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsWalk", false);
        animalAnim.SetBool("IsRun", true);
    }

    private void deathAnimation()
    {
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsWalk", false);
        animalAnim.SetBool("IsRun", false);
        animalAnim.SetBool("IsDeath", true);
    }

    private void death()
    {
        // The coins and the quest update come only on the first call, because isDead is set after it.
        if (!isDead)
        {
            EventHandler extraScoreObject = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
            extraScoreObject.SetExtraScore("+" + 25 + "$");
            UserPrefs.totalCoins = UserPrefs.totalCoins + 25; //add to coins!        

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<QuestManager>().updateQuest(gameObject.name);
        }

        isDead = true;
        // Hiding the health bar and starting the death animation run on every call, unlike the
        // rewards above.
        GameObject.FindWithTag("Manager").GetComponent<HealthManager>().hideHealthBar(transform);
        deathAnimation();
    }

    public void bodyBeingEaten()
    {
        if (!isEaten)
        {
            // Adds 0.2 hunger through the Attack1 handler on each call until the body is
            // dissolved.
            GameObject.Find("Attack1").GetComponent<EventHandler>().hungerGain(0.2f);
        }
    }

    private void dissolveBody()
    {
        if (!isEaten)
        {
            // Gives 5 coins and 2 XP, then passes the PreyBO built in getHit to SpawnManager
            // before HealthManager removes the animal.
            EventHandler extraScoreObject = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
            extraScoreObject.SetExtraScore("+" + 5 + "$");
            UserPrefs.totalCoins = UserPrefs.totalCoins + 5; //add to coins!
            GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(2);
            extraScoreObject.SetExtraXP("+" + 2 + "XP");
            // Set before the manager calls, so any later layDead or bodyBeingEaten call does
            // nothing.
            isEaten = true;
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().killenemy(gameObject);
        }
    }

    public void getHit(int attackFrom, int childSupportID)
    {
        // Sources 0 and 1 go to the same reduceHealth call; any other value skips the damage but
        // still checks the slider.
        if (attackFrom == 0)
        {
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(this.gameObject, attackFrom, childSupportID);
        }
        else if (attackFrom == 1)
        {
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(this.gameObject, attackFrom, childSupportID);
        }

        // Reads the health slider in the children after the damage: 0.01 triggers death, while
        // 0.02 does not.
        if (GetComponentInChildren<UISlider>().sliderValue < 0.02f) //if going to die
        {
            death();

            // Strips "(Clone)" so that "Hare(Clone)" matches "Hare".
            index = animalObject.name.IndexOf(removeString);
            string cleanStringName = (index < 0) ? animalObject.name : animalObject.name.Remove(index, removeString.Length);
            // Each species gives its XP once: Hare 8 with animal ID 10, Rat 3 with ID 11, Sheep 12
            // with ID 15.
            if (cleanStringName.Equals("Hare"))
            {
                if (expDelivered == false)
                {
                    expDelivered = true;
                    toSpawnObject = new PreyBO();
                    toSpawnObject.animalID = 10;
                    GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(8);
                    EventHandler extraXPObject = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                    extraXPObject.SetExtraXP("+" + (8).ToString() + "XP");
                }
            }
            else if (cleanStringName.Equals("Rat"))
            {
                if (expDelivered == false)
                {
                    expDelivered = true;
                    toSpawnObject = new PreyBO();
                    toSpawnObject.animalID = 11;
                    GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(3);
                    EventHandler extraXPObject = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                    extraXPObject.SetExtraXP("+" + (3).ToString() + "XP");
                }
            }
            else if (cleanStringName.Equals("Sheep"))
            {
                if (expDelivered == false)
                {
                    expDelivered = true;
                    toSpawnObject = new PreyBO();
                    toSpawnObject.animalID = 15;
                    GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(12);
                    EventHandler extraXPObject = GameObject.FindGameObjectWithTag("Attack").GetComponent<EventHandler>();
                    extraXPObject.SetExtraXP("+" + (12).ToString() + "XP");
                }
            }
            //for transform. setsnares, use this to spawn objects
            toSpawnObject.animalPosition = recordedPosition;
            // Written on every dying hit, so the PreyBO holds the latest recorded transform when
            // dissolveBody hands it to SpawnManager.
            toSpawnObject.animalRotation = recordedRotation;
        }
    }

    private void runAway()
    {
        rot = Quaternion.LookRotation(moveDirection);
        rot = Quaternion.Euler(0, rot.eulerAngles.y, 0);
        // Keeps only yaw; at turnSpeed 1.5 and a 0.02 s step, each Slerp covers 3% of the
        // remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * turnSpeed);
    }

    private Vector3 EulerAnglesBetween(Quaternion from, Quaternion to)
    {
        // Subtracts Euler angles per axis and wraps each into -180..180; for example, y from 350
        // to 10 gives -340, which wraps to 20.
        Vector3 diff = to.eulerAngles - from.eulerAngles;
        if (diff.x > 180.0f)
            diff.x -= 360.0f;
        else if (diff.x < -180.0f)
            diff.x += 360.0f;

        if (diff.y > 180.0f)
            diff.y -= 360.0f;
        else if (diff.y < -180.0f)
            diff.y += 360.0f;

        if (diff.z > 180.0f)
            diff.z -= 360.0f;
        else if (diff.z < -180.0f)
            diff.z += 360.0f;

        return diff;
    }

    private void playSound(string gameObjectName)
    {
        // The flag is set before the name lookup, so a name with no matching case still counts as
        // played.
        hasPlayedSound = true; //boolean to restrict repetitive sound playing
        string removeString = "(Clone)";
        int index = gameObjectName.IndexOf(removeString);
        string cleanString = (index < 0) ? gameObjectName : gameObjectName.Remove(index, removeString.Length);
        // Rat, Hare and Sheep map to prey sound indices 9, 10 and 13; any other name plays
        // nothing.
        switch (cleanString)
        {
            case "Rat":
                SoundManager.Instance.PlayPreySound(9);
                break;
            case "Hare":
                SoundManager.Instance.PlayPreySound(10);
                break;
            case "Sheep":
                SoundManager.Instance.PlayPreySound(13);
                break;
        }
    }
}
