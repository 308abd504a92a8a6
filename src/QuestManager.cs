using UnityEngine;


using System.Collections.Generic;

using System.Linq;



public class QuestManager : MonoBehaviour {





    public UILabel questText;

    // questInfo contains info about the creatures which are required to hunt in quests for a quest number at specific index

    // index is the questNumber

    public List<string>[] questInfo = new List<string>[Constants.totalQuests];

    //  selectedQuest contains the list of names of the creatures to be hunted for current selected quest

    private List<string> selectedQuest;

    public GameObject[] snatchQuestSpawnLocArr;

    public GameObject meatSnatchLion, meatSnatchBear;





    //Quests with numbers

     //QUEST_1 = HuntFoxes

     //QUEST_2 = HuntHares

     //QUEST_3 = HuntFox

     //QUEST_4 = HuntDeer

     //QUEST_5 = HuntGoatAndRats

     //QUEST_6 = HuntDeerAndSheep

     //QUEST_7 = HuntRats

     //QUEST_8 = HuntHareAndWildCat

     //QUEST_9 = HuntAnacondaAndSheep

     //QUEST_10 =  SnatchTheMeat

     //QUEST_11 = HuntStagAndGoat

     //QUEST_12 = HuntHares

     //QUEST_13 = HuntLioness

     //QUEST_14 = HuntWolfAndBear

     //QUEST_15 = SnatchCarrion

     //QUEST_16 = HuntBuffaloAndLioness

     //QUEST_17 = HuntRhino

     //QUEST_18 = HuntElephant  

     //QUEST_19 = HuntLionAndZebraStagStag

     //QUEST_20 = HuntRhinoElephantBuffaloBuffalo







    // This function loads all of the quest creature 

    // names in the questInfo[] of the QuestManager 



    void Start()
    {
        SingeltonBase<AdsManager>.Instance.RequestForMopubAd();


        for (int i = 0; i < Constants.totalQuests; i++)
        {
            questInfo[i] = new List<string>();
            loadQuest(i);
        }

        setQuestCount();
    }





    void loadQuest(int questNumber)
    {
        switch (questNumber)
        {
            case 0:
                questInfo[questNumber].Add("Fox");
                break;
            case 1:
                questInfo[questNumber].Add("Hare");
                break;
            case 2:
                questInfo[questNumber].Add("Fox");
                break;
            case 3:
                questInfo[questNumber].Add("Deer");
                break;
            case 4:
                questInfo[questNumber].Add("Goat");
                questInfo[questNumber].Add("Rat");
                break;
            case 5:
                questInfo[questNumber].Add("Deer");
                questInfo[questNumber].Add("Sheep");
                break;
            case 6:
                questInfo[questNumber].Add("Rat");
                break;
            case 7:
                questInfo[questNumber].Add("WildCat");
                questInfo[questNumber].Add("Hare");
                break;
            case 8:
                questInfo[questNumber].Add("Anaconda");
                questInfo[questNumber].Add("Sheep");
                break;
            case 9:
                questInfo[questNumber].Add("Carrion");
                break;
            case 10:
                questInfo[questNumber].Add("Stag");
                questInfo[questNumber].Add("Goat");
                break;
            case 11:
                questInfo[questNumber].Add("Hare");
                break;
            case 12:
                questInfo[questNumber].Add("Lioness");
                break;
            case 13:
                questInfo[questNumber].Add("Bear");
                questInfo[questNumber].Add("Wolf");
                break;
            case 14:
                questInfo[questNumber].Add("Carrion");
                break;
            case 15:
                questInfo[questNumber].Add("Buffalo");
                questInfo[questNumber].Add("Lioness");
                break;
            case 16:
                questInfo[questNumber].Add("Rhino");
                break;
            case 17:
                questInfo[questNumber].Add("Elephant");
                break;

            case 18:

                questInfo[questNumber].Add("Lion");
                questInfo[questNumber].Add("Zebra");
                questInfo[questNumber].Add("Stag");
                questInfo[questNumber].Add("Stag");
                break;


            case 19:
                questInfo[questNumber].Add("Rhino");
                questInfo[questNumber].Add("Elephant");
                questInfo[questNumber].Add("Buffalo");
                questInfo[questNumber].Add("Buffalo");
                break;
            default:



                break;
        }
    }







    public void updateQuest(string preyName)
    {

        

        QuestUIListener ui = GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>();

        // we use index of to remove clone prefix form the names of the prefabs

        //Example

        //Lion                  (Original Prefab Name)

        //Lion(Clone)      (Instantitated Prefab Name)

        // this is also applicable to the hit animals from which we are checking the animals to kill for the quests

        string removableWord = "(Clone)";

        int index = preyName.IndexOf(removableWord);

        string killedPrey;

        if (index < 0)
        {

            killedPrey = preyName;

        }
        else
        {

            killedPrey = preyName.Remove(index, removableWord.Length);

        }







        //check if the selected quest in Game has the name of the animal hit
        if (selectedQuest.Any(s => s.Equals(killedPrey)))
        {
            if (ExperienceManager.currentQuest == 6 || ExperienceManager.currentQuest == 11)
            {


                if (!Constants.isDiggingDone)
                {
                    return;
                }
            }

          
                Constants.currentQuestCount--;

                setQuestUI(killedPrey);


                // remove hit animal from selectedQuest list

                foreach (string str in selectedQuest)
                {
                    if (str.Equals(killedPrey))
                    {

                        selectedQuest.Remove(str);
                        break;


                    }
                }
            

           

        }


        // quest complete

        if (Constants.currentQuestCount <= 0)
        {

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.QUESTCOMPLETIONSOUND);



            int questExp = 10 * (ExperienceManager.currentQuest + 1);

            //saving quest exp in prefs

            GameObject experienceObj = GameObject.FindWithTag("Manager");
            ExperienceManager experiManager = experienceObj.GetComponent<ExperienceManager>();

            experiManager.saveExp(questExp);




            

            

           ExperienceManager.currentQuest++;



            // blink quest pannel to notify about completed quest


            ui.SendMessage("BlinkQuestPanel");

           
            if (ExperienceManager.currentQuest >= 0)
            {

                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Quest"+ExperienceManager.currentQuest + "::Complete");

            }





            // give a coin reward on quest completion

           
            UserPrefs.totalCoins += 10;
            UserPrefs.Save();




            // reset game quests (when game is completed)

            if (ExperienceManager.currentQuest >= Constants.totalQuests)
            {
                resetGameQuests();
			
			}

				//saving current quest in prefs

				experiManager.saveQuest ();
				experiManager.loadQuest ();
				setQuestCount ();
				ui.setCountsToDefaults ();
				ui.setUIComponents ();


			
        }
		
    }








    // spawn meat (carrion) placed in world as quest for player to snatch it


    void spawnCarrion()
    {

        int randIndex = Random.Range(0, 3);

        // we are taking a random value of 0 or 1 in order to generate
        // either a lion or bear carrion


        int lionOrBearCarrionIndex = Random.Range(0, 2);

        GameObject carrionPrefab;

        if (lionOrBearCarrionIndex == 0)
        {
            carrionPrefab = meatSnatchLion;

        }
        else
        {
            carrionPrefab = meatSnatchBear;
        }


        // instantiate carrion prefab at a random location


        Instantiate(carrionPrefab, snatchQuestSpawnLocArr[randIndex].transform.position, Quaternion.identity);



    }






    // set quest count with the number of animals

    // required for a particular quest number to be completed




    public void setQuestCount()
    {
        List<string> selectedQuestCreaturesList = questInfo[ExperienceManager.currentQuest];
        Constants.currentQuestCount = selectedQuestCreaturesList.Count;


        // pass a copy of the list to local selected quest, so that kills leave questInfo whole
        selectedQuest = new List<string>(selectedQuestCreaturesList);



        //Spawn Carrion in quest 10 & 15
        if (ExperienceManager.currentQuest == 9 || ExperienceManager.currentQuest == 14)
        {

            spawnCarrion();
        }
    }





    // reset game quests (when game is completed)


    void resetGameQuests()
    {

        ExperienceManager.currentQuest = 0;


        UserPrefs.questIterations++;


        // set ui quests controls to default Values

        QuestUIListener ui = GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>();



        // get experience manager
        GameObject experienceObj = GameObject.FindWithTag("Manager");
        ExperienceManager experiManager = experienceObj.GetComponent<ExperienceManager>();


        //saving current quest in prefs

        experiManager.saveQuest();



        // load quest

        experiManager.loadQuest();



        // set number of quests required to complete each quest

        setQuestCount();



        // set current count to default Values (0) so that the count must not carry over to new quests

        ui.setCountsToDefaults();



        // set the component values of the QuestListener to the updated Values


        // this is because quest initially starts and does not get UI updates and

        // sets the count to 0 in the setCountsToDefaults() function


        ui.setUIComponents();


        UserPrefs.Save();


    }



    void setQuestUI(string killedPrey)
    {

        QuestUIListener ui = GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>();

        if (killedPrey.Equals("Rat"))
            ui.ratCount++;


        else if (killedPrey.Equals("Hare"))
            ui.hareCount++;


        else if (killedPrey.Equals("Mouse"))
        { }



        else if (killedPrey.Equals("WildCat"))
            ui.wildCatCount++;



        else if (killedPrey.Equals("Fox"))
            ui.foxCount++;



        else if (killedPrey.Equals("Wolf"))
            ui.wolfCount++;


        else if (killedPrey.Equals("Deer"))
            ui.deerCount++;


        else if (killedPrey.Equals("Anaconda"))
            ui.anacondaCount++;

        else if (killedPrey.Equals("Lion"))
            ui.lionCount++;



        else if (killedPrey.Equals("Lioness"))
            ui.lionessCount++;



        else if (killedPrey.Equals("Bear"))
            ui.bearCount++;



        else if (killedPrey.Equals("Zebra"))
            ui.zebraCount++;



        else if (killedPrey.Equals("Buffalo"))
            ui.buffaloCount++;



        else if (killedPrey.Equals("Rhino"))
            ui.rhinoCount++;


        else if (killedPrey.Equals("Elephant"))
            ui.elephantCount++;

        else if (killedPrey.Equals("Stag"))
            ui.stagCount++;


        else if (killedPrey.Equals("Goat"))
            ui.goatCount++;


        else if (killedPrey.Equals("Sheep"))
            ui.sheepCount++;


        else if (killedPrey.Equals("Carrion"))
            ui.carrionCount++;


        else if (killedPrey.Equals("BeeHive"))
            ui.beehiveCount++;



        else { }



        // update ui components to their updated Values in quest pannel

        ui.setUIComponents();

    }





}
