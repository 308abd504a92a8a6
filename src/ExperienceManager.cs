/*
 * Tracks the player's experience level and points and stores them with PreviewLabs.PlayerPrefs.
 * Start builds a 20-entry table of points needed per level. It then either writes level-0 defaults
 * on a first run or reloads the saved values, and sends the progress fraction to the EventHandler
 * on the object named Attack1. saveExp adds quest rewards and works through as many level-ups as
 * the points cover. Each level-up rescales health, energy and prey speeds, unlocks animals at set
 * levels and is saved. Progress is held in public static fields, so every instance and every class
 * sees the same values.
 */
using UnityEngine;


//User experience points are the reward for completing quests successfully and unlocking the animals
//uses a lookuptable to assign the experience points needed to advance to the next level
//saves the current exp points and level using player prefs
public class ExperienceManager : MonoBehaviour
{
    /// <summary>
    /// Holds only the points earned toward the next level. Each level-up subtracts expNeeded and
    /// carries the surplus over.
    /// </summary>
    public static float currentExpPoints;
    public static float remainingExpPoints;
    public static float expNeeded;
    /// <summary>
    /// Ranges from 0 up to totalExpLevels (20). While it is below 20 it also indexes
    /// expLookupTable.
    /// </summary>
    public  static int currentExpLevel = 0;
    /// <summary>
    /// Lifetime sum of awarded points. Unlike currentExpPoints, it is not reduced on level-up.
    /// </summary>
    public static float totalExpEarned;

    GameObject player;
    GameObject levelUpEffect;

    UILabel levelNumber;

    /// <summary>
    /// Entry i is the cost of leaving level i, e.g. 10 from level 0 and 35 from level 1. Points
    /// restart from the surplus at each level, so these are per-step costs, not cumulative totals.
    /// </summary>
    float[] expLookupTable;

    int totalExpLevels;

    public static bool  gameStarted;
    public static int currentQuest;

    /// <summary>
    /// Base stats and per-level gains used to recompute the EventHandler's health and energy on
    /// each level-up.
    /// </summary>
    float playerBaseHealth, playerBaseEnergy, healthUpgradeIncrement, energyUpgradeIncrement;
   
    //Initializes the exp lookuptable, player health and energy bases and loads the saved exp progress
	void Start ()
    {
        playerBaseHealth = 100f;
        playerBaseEnergy = 100f;
        healthUpgradeIncrement = 20f;
        energyUpgradeIncrement = 5f;

        levelUpEffect = (GameObject)Resources.Load("Effects/LevelUpEffect");
        levelNumber = GameObject.FindWithTag("LevelNumber").GetComponent<UILabel>();

        player = GameObject.FindWithTag("Player");
        totalExpLevels = 20;
        expLookupTable = new float[totalExpLevels];
        expLookupTable[0] = 10;
        expLookupTable[1] = 35;
        expLookupTable[2] = 72;
        expLookupTable[3] = 121;
        expLookupTable[4] = 181;
        expLookupTable[5] = 252;
        expLookupTable[6] = 332;
        expLookupTable[7] = 422;
        expLookupTable[8] = 522;
        expLookupTable[9] = 631;
        expLookupTable[10] = 749;
        expLookupTable[11] = 876;
        expLookupTable[12] = 1012;
        expLookupTable[13] = 1156;
        expLookupTable[14] = 1309;
        expLookupTable[15] = 1470;
        expLookupTable[16] = 1640;
        expLookupTable[17] = 1818;
        expLookupTable[18] = 2003;
        expLookupTable[19] = 2197;
        // A first run is detected by the saved gameStarted flag reading false. That branch writes
        // level-0 defaults and flushes them, so the next launch takes the load branch.
        if(PreviewLabs.PlayerPrefs.GetBool("gameStarted") == false)
        {
            gameStarted = true;
            currentExpLevel = 0;
            currentExpPoints = 0;
            remainingExpPoints = 0;
            expNeeded = expLookupTable[0];
            totalExpEarned = 0;

            // Sends progress as a fraction, here 0/10 = 0, together with the level.
            GameObject.Find("Attack1").GetComponent<EventHandler>().expGain(currentExpPoints / expNeeded, currentExpLevel);
            
            PreviewLabs.PlayerPrefs.SetBool("gameStarted", gameStarted);
            PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
            PreviewLabs.PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
            PreviewLabs.PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
            PreviewLabs.PlayerPrefs.SetFloat("expNeeded", expNeeded);
            PreviewLabs.PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
            PreviewLabs.PlayerPrefs.SetInt("currentQuest", currentQuest);

            PreviewLabs.PlayerPrefs.Flush();
        }
        else
        {
            currentExpLevel = PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
            currentExpPoints = PreviewLabs.PlayerPrefs.GetFloat("currentExpPoints");
            remainingExpPoints = PreviewLabs.PlayerPrefs.GetFloat("remainingExpPoints");
            expNeeded = PreviewLabs.PlayerPrefs.GetFloat("expNeeded");
            totalExpEarned = PreviewLabs.PlayerPrefs.GetFloat("totalExpEarned");
            // The in-memory currentQuest is passed as the fallback, so it is kept when no quest
            // was saved.
            currentQuest = PreviewLabs.PlayerPrefs.GetInt("currentQuest",currentQuest);
            GameObject.Find("Attack1").GetComponent<EventHandler>().expGain(currentExpPoints / expNeeded, currentExpLevel);
            // Restores the level-based prey speeds that saveExp sets on level-up; level 10 gives
            // hare 2 + 10/20f = 2.5 and rat 2.0. The first-run branch does not set them.
            Constants.updatedHareSpeed = 2 + (currentExpLevel / 20f);
            Constants.updatedRatSpeed = 1.5f + (currentExpLevel / 20f);
        }
	}



    //gets the animals to be unlocked based on the level of the user
    void checkAnimalUnlock()
    {
        // Runs from saveExp with the new level after each level-up. Levels 2, 4, 5 and 6 unlock
        // snake, lion, rhino and elephant, with unlock ids 4, 1, 3 and 2.
        if (currentExpLevel == 4)
        {
            AnimalUnlockManger animalUnlock;
            animalUnlock = GameObject.FindGameObjectWithTag("Manager").GetComponent<AnimalUnlockManger>();
            // The flag guard makes the analytics event, the remainingUnlockAnimal decrement and
            // the delayed popup happen once per animal. The activation below runs every time this
            // level is reached.
            if (!UserPrefs.isLionUnlock)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Animal::Unlock::Lion:LevelReached");
                UserPrefs.remainingUnlockAnimal--;
                Constants.currentUnlockAnimalId = 1;
                // Invoke finds the method by its name string, so renaming showUnlockSprite stops
                // the popup. The 1.75 s delay means the popup is created after the level-complete
                // menu that saveExp spawns right after this call.
                Invoke("showUnlockSprite", 1.75f);
                UserPrefs.isLionUnlock = true;
            }
            UserPrefs.isLionUnlock = true;
            animalUnlock.ActivateLion();

            // Stores the unlock flag and the reduced counter immediately.
            UserPrefs.Save();
        }
        if (currentExpLevel == 2)
        {
            AnimalUnlockManger animalUnlock;
            animalUnlock = GameObject.FindGameObjectWithTag("Manager").GetComponent<AnimalUnlockManger>();
            if (!UserPrefs.isSnakeUnlock)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Animal::Unlock::Snake:LevelReached");
                UserPrefs.remainingUnlockAnimal--;
                Constants.currentUnlockAnimalId = 4;
                Invoke("showUnlockSprite", 1.75f);
                UserPrefs.isSnakeUnlock = true;
            }

            UserPrefs.isSnakeUnlock = true;
            animalUnlock.ActivateSnake();

            UserPrefs.Save();
        }
        if (currentExpLevel == 6)
        {
            AnimalUnlockManger animalUnlock;
            animalUnlock = GameObject.FindGameObjectWithTag("Manager").GetComponent<AnimalUnlockManger>();
            if (!UserPrefs.isElephantUnlock)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Animal::Unlock::Elephant:LevelReached");
                UserPrefs.remainingUnlockAnimal--;
                Constants.currentUnlockAnimalId = 2;
                Invoke("showUnlockSprite", 1.75f);
                UserPrefs.isElephantUnlock = true;
            }
            UserPrefs.isElephantUnlock = true;
            animalUnlock.ActivateElephant();

            UserPrefs.Save();
        }
        if (currentExpLevel == 5)
        {
            AnimalUnlockManger animalUnlock;
            animalUnlock = GameObject.FindGameObjectWithTag("Manager").GetComponent<AnimalUnlockManger>();
            if (!UserPrefs.isRhinoUnlock)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Animal::Unlock::Rhino:LevelReached");
                UserPrefs.remainingUnlockAnimal--;
                Constants.currentUnlockAnimalId = 3;
                Invoke("showUnlockSprite", 1.75f);                
                UserPrefs.isRhinoUnlock = true;
            }
            UserPrefs.isRhinoUnlock = true;
            animalUnlock.ActivateRhino();

            UserPrefs.Save();
        }
    }
    
    //animal unlocked sprite load
    void showUnlockSprite()
    {
        // Spawns the unlock popup prefab; it is run through Invoke from checkAnimalUnlock.
        Instantiate(Resources.Load("SubMenus/LevelAnimalUnlock"));
    }

    //saving the exp of the user based on the exp points collected after completing a quest
    public void saveExp(int expPoints)
    {
        // Once level 20 is reached, rewards are ignored entirely, including in totalExpEarned.
        if (currentExpLevel < totalExpLevels)
        {
            // The reward is multiplied by questIterations + 1, e.g. 20 points with questIterations
            // 1 adds 40.
            currentExpPoints = currentExpPoints + expPoints * (UserPrefs.questIterations+1);
            totalExpEarned = totalExpEarned + expPoints * (UserPrefs.questIterations + 1);
            // Loops so that one large reward can cross several levels. Each pass either levels up
            // and checks again, or reports progress, saves and leaves through break.
            while (true)
            {
                // The level check also ends the loop at level 20, where the else branch reports
                // the pinned 1/1 progress.
                if (currentExpPoints - expNeeded >= 0 && currentExpLevel < totalExpLevels)
                {
                    currentExpLevel++;
                   SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelNumber:: " + currentExpLevel);
                    // Prey speeds grow by 0.05 per level.
                    Constants.updatedRatSpeed = 1.5f + (currentExpLevel / 20f);
                    Constants.updatedHareSpeed = 2f + (currentExpLevel / 20f);
                    checkAnimalUnlock();
                    Instantiate(Resources.Load("SubMenus/LevelComplete"));
                    Instantiate(levelUpEffect, player.transform.position, Quaternion.identity);
                    // Health becomes 100 + 10 per HealthBarCounter + 20 per level, e.g. level 3
                    // with counter 2 gives 100 + 20 + 60 = 180. Energy is 100 + 2 per
                    // EnergyBarCounter + 5 per level. Current values are set equal to the
                    // maximums.
                    GameObject.Find("Attack1").GetComponent<EventHandler>().playerUpdatedHealth = playerBaseHealth + UserPrefs.HealthBarCounter*10 + healthUpgradeIncrement * currentExpLevel;
                    GameObject.Find("Attack1").GetComponent<EventHandler>().totalHealth = playerBaseHealth + UserPrefs.HealthBarCounter * 10 + healthUpgradeIncrement * currentExpLevel;
                    GameObject.Find("Attack1").GetComponent<EventHandler>().playerUpdatedEnergy = playerBaseEnergy + UserPrefs.EnergyBarCounter * 2 + energyUpgradeIncrement * currentExpLevel;
                    GameObject.Find("Attack1").GetComponent<EventHandler>().totalEnergy = playerBaseEnergy + UserPrefs.EnergyBarCounter * 2 + energyUpgradeIncrement * currentExpLevel;
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
                    // Carries the surplus into the new level. Starting at level 0 with 20 points
                    // and expNeeded 10 leaves 10 points toward the next cost of 35.
                    remainingExpPoints = currentExpPoints - expNeeded;
                    currentExpPoints = 0;
                    currentExpPoints = currentExpPoints + remainingExpPoints;

                    // At level 20 there is no table entry, so points and requirement are both
                    // pinned to 1 rather than indexing past the array.
                    if (currentExpLevel < totalExpLevels)
                    {
                        expNeeded = expLookupTable[currentExpLevel];
                    }
                    else
                    {
                        currentExpPoints = 1F;
                        expNeeded = 1F;
                    }

                    // Each level-up is flushed on its own, before the loop checks for another one.
                    PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
                    PreviewLabs.PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("expNeeded", expNeeded);
                    PreviewLabs.PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);

                    PreviewLabs.PlayerPrefs.Flush();

                // The label tagged LevelNumber shows the remaining animal unlock count.
                levelNumber.text = UserPrefs.remainingUnlockAnimal.ToString();
                }
                else
                {
                    // Continuing the trace, 10 points out of 35 sends 10/35 ≈ 0.29 at level 1.
                    GameObject.Find("Attack1").GetComponent<EventHandler>().expGain(currentExpPoints / expNeeded, currentExpLevel);
                    

                    PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
                    PreviewLabs.PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
                    PreviewLabs.PlayerPrefs.SetFloat("expNeeded", expNeeded);
                    PreviewLabs.PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);

                    PreviewLabs.PlayerPrefs.Flush();
                    break;

                }

               }
        }
    }

    //save the level number, used to tell the user which level he is playing
    public void saveQuest()
    {
        // Stores only the static currentQuest; the experience values are saved by saveExp.
        PreviewLabs.PlayerPrefs.SetInt("currentQuest", currentQuest);
        PreviewLabs.PlayerPrefs.Flush();
    }
    public void loadQuest()
    {
        // Keeps the current value when no quest was saved.
        currentQuest = PreviewLabs.PlayerPrefs.GetInt("currentQuest", currentQuest);
    }
}
