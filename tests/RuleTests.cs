/*
 * Checks the game's numeric rules by calling its managers directly rather than playing. The rules
 * covered are damage per blow, experience levels and percentages, quest progress, menu prices,
 * energy and hunger, game-state changes, saved prefs, respawns and the level timer. Most tests set
 * static fields on UserPrefs, PlayerPrefs, Constants or ExperienceManager just before the call
 * they check. Expected values are written as fractions or sums so the arithmetic behind them can
 * be traced.
 */
using PreviewLabs;
using UnityEngine;
using Xunit;

public class HealthManagerRules
{
	static HealthManager Health { get { return Game.Get<HealthManager>("Manager"); } }
	/// <summary>
	/// Reads the first slider under the named animal, which is its health bar.
	/// </summary>
	static float Bar(string animal) { return GameObject.Find(animal).GetComponentInChildren<UISlider>().sliderValue; }

	/// <summary>
	/// The bar is refilled to 1 before each blow, so each result stands alone. For example, a zebra
	/// blow of 20 out of 150 leaves 0.8667 and returns 0.1333.
	/// </summary>
	static float Blow(string animal, int attackFrom, int supportChildID)
	{
		GameObject.Find(animal).GetComponentInChildren<UISlider>().sliderValue = 1f;
		Health.reduceHealth(GameObject.Find(animal), attackFrom, supportChildID);
		return 1f - Bar(animal);
	}

	[Fact]
	public void Type1_PlayerBlowsCountUpgradesAndLevel_FamilyBlowsTheirOwnStrength()
	{
		Game.Start();
		UserPrefs.AttackBarCounter = 3;
		UserPrefs.Family1Counter = 2;
		UserPrefs.Family2Counter = 7;
		PlayerPrefs.SetInt("currentExpLevel", 5);
		// attackFrom 0 is the player. Three attack upgrades at level 5 take 20 of the zebra's 150.
		Assert.Equal(20f / 150f, Blow("Zebra", 0, 0), 4);
		// With attackFrom 1, supportChildID picks the family member: family 1 at counter 2 takes
		// 7, family 2 at counter 7 takes 12.
		Assert.Equal(7f / 150f, Blow("Zebra", 1, 1), 4);
		Assert.Equal(12f / 150f, Blow("Zebra", 1, 2), 4);
	}

	[Fact]
	public void Type2_AttackUpgradesCount25InTheEarlyGameOnly()
	{
		Game.Start();
		// At the start a player blow takes 37 of the fox's 100; from quest index 3 it takes 13.
		Assert.Equal(37f / 100f, Blow("Fox", 0, 0), 4);
		ExperienceManager.currentQuest = 3;
		Assert.Equal(13f / 100f, Blow("Fox", 0, 0), 4);
		UserPrefs.Family2Counter = 4;
		Assert.Equal(9f / 100f, Blow("Fox", 1, 2), 4);
	}

	[Fact]
	public void Type3_LoseFixedAmountsHalvedForHelpers_AndAnEmptyBarTakesNoMoreHits()
	{
		Game.Start();
		// Rat and hare lose 0.99 to one blow and the sheep 0.51; a helper's blow on the sheep is
		// half of that, 0.255.
		Assert.Equal(0.99f, Blow("Rat", 0, 0), 4);
		Assert.Equal(0.99f, Blow("Hare", 0, 0), 4);
		Assert.Equal(0.51f, Blow("Sheep", 0, 0), 4);
		Assert.Equal(0.255f, Blow("Sheep", 1, 0), 4);
		// A bar at 0.02 counts as empty: the hit leaves it at exactly 0.02.
		GameObject.Find("Sheep").GetComponentInChildren<UISlider>().sliderValue = 0.02f;
		Health.reduceHealth(GameObject.Find("Sheep"), 0, 0);
		Assert.Equal(0.02f, Bar("Sheep"));
	}
}

public class ExperienceRules
{
	static ExperienceManager Xp { get { return Game.Get<ExperienceManager>("Manager"); } }

	[Fact]
	public void SeveralThresholdsInOneGain_AndQuestRoundsMultiplyTheGain()
	{
		Game.Start();
		// 117 is exactly 10 + 35 + 72, so the gain crosses three thresholds and lands on 0 %.
		Xp.saveExp(117);
		Assert.Equal(3, ExperienceManager.currentExpLevel);
		Assert.Equal("0 %", Game.Get<UILabel>("ExperiencePercentage").text);
		// One finished round of quests doubles the gain: 30 becomes 60, and the total reaches 117
		// + 60 = 177.
		UserPrefs.questIterations = 1;
		Xp.saveExp(30);
		Assert.Equal(60f, ExperienceManager.currentExpPoints);
		Assert.Equal(177f, ExperienceManager.totalExpEarned);
	}

	[Fact]
	public void Levels2To6UnlockSnakeLionRhinoAndElephantOnce()
	{
		Game.Start();
		// The sum of the first six thresholds is 671, which lands exactly on level 6 with all four
		// unlocks used up.
		Xp.saveExp(10 + 35 + 72 + 121 + 181 + 252);
		Assert.Equal(6, ExperienceManager.currentExpLevel);
		Assert.Equal(0, UserPrefs.remainingUnlockAnimal);
		Assert.True(UserPrefs.isSnakeUnlock && UserPrefs.isLionUnlock && UserPrefs.isRhinoUnlock && UserPrefs.isElephantUnlock);
		foreach (string animal in new[] { "Anaconda", "Lion", "Rhino", "Elephant" }) Assert.NotNull(GameObject.Find(animal));
		Assert.Equal("0", Game.Get<UILabel>("LevelNumber").text);
		// The unlock popup appears only after two seconds.
		Host.Play(2);
		Assert.NotNull(GameObject.Find("LevelAnimalUnlock(Clone)"));
	}

	[Fact]
	public void TheTopLevelFillsTheBar()
	{
		Game.Start();
		// A huge gain stops at level 20 with the bar at 100 %.
		Xp.saveExp(100000);
		Assert.Equal(20, ExperienceManager.currentExpLevel);
		Assert.Equal("100 %", Game.Get<UILabel>("ExperiencePercentage").text);
	}
}

public class QuestRules
{
	static QuestManager Quests { get { return Game.Get<QuestManager>("MainCamera"); } }
	static string Number { get { return Game.Quest.lbl_questNumber.text; } }

	[Fact]
	public void OtherPreyDoesNotCount_AndDiggingQuestsNeedADugBurrow()
	{
		Game.Start();
		// A hare is not the first quest's prey, so the label stays at 1.
		Quests.updateQuest("Hare");
		Assert.Equal("Quest: 1 / 20", Number);
		Game.StartAtQuest(6);
		// A plain Rat leaves digging quest 7 unchanged; a Rat clone with the digging flag set
		// completes it.
		Quests.updateQuest("Rat");
		Assert.Equal("Quest: 7 / 20", Number);
		Constants.isDiggingDone = true;
		Quests.updateQuest("Rat(Clone)");
		Assert.Equal("Quest: 8 / 20", Number);
	}

	[Fact]
	public void AfterTheTwentiethQuestTheyStartAgainWithMoreXpPerKill()
	{
		// Index 19 is the last quest. Its four kills wrap the quest to 1, count one round, and
		// bring the total to 200 XP.
		Game.StartAtQuest(19);
		foreach (string prey in new[] { "Rhino", "Elephant", "Buffalo", "Buffalo" }) Quests.updateQuest(prey);
		Assert.Equal("Quest: 1 / 20", Number);
		Assert.Equal(1, UserPrefs.questIterations);
		Assert.Equal(200f, ExperienceManager.totalExpEarned);
		Assert.Equal("fox", Game.Get<QuestUIListener>("QuestPanel").image_1.spriteName);
		// With one round counted, 14 points become 28: 200 + 28 = 228.
		Game.Get<ExperienceManager>("Manager").saveExp(14);
		Assert.Equal(228f, ExperienceManager.totalExpEarned);
	}

	[Fact]
	public void AfterAWholeRoundInOneRunEachQuestStillNeedsItsKills()
	{
		Game.Start();
		// Twenty-eight rounds make one full cycle plus eight quests, ending on quest 9 with its
		// count reset to 0 / 1.
		for (int round = 0; round < 28; round++)
		{
			// The digging flag is set each round so digging quests can count their kills.
			Constants.isDiggingDone = true;
			foreach (string prey in Quests.questInfo[round % 20].ToArray()) Quests.updateQuest(prey);
			// Right after the wrap, a hare still does not count for the first quest.
			if (round == 19)
			{
				Assert.Equal("Quest: 1 / 20", Number);
				Quests.updateQuest("Hare");
				Assert.Equal("Quest: 1 / 20", Number);
			}
		}
		Assert.Equal("Quest: 9 / 20", Number);
		Assert.Equal("0 / 1", Game.Quest.lbl_1.text);
	}
}

public class MenuPriceRules
{
	[Fact]
	public void EvolvePricesFollowTheBarsAndFullBarsCloseTheButton()
	{
		Game.Start();
		UserPrefs.EnergyBarCounter = 3;
		UserPrefs.HealthBarCounter = 2;
		UserPrefs.AttackBarCounter = 9;
		UserPrefs.totalCoins = 3500;
		Game.Open(GameManager.GameState.EVOLVEMENU);
		// With counters at 3, 2 and 9, the prices read 650, 550 and 2300, all within the 3500
		// coins.
		Assert.Equal("650", Game.Text("EnergyPrice"));
		Assert.Equal("550", Game.Text("HealthPrice"));
		Assert.Equal("2300", Game.Text("AttackPrice"));
		// Each purchase costs what its label shows, and the tenth bar can be bought.
		Game.Click("btnEnergyPurchase");
		// 3500 - 650 leaves 2850, and the next energy bar costs 800.
		Assert.Equal(2850, UserPrefs.totalCoins);
		Assert.Equal("800", Game.Text("EnergyPrice"));
		Game.Click("btnHealthPurchase");
		// 2850 - 550 leaves 2300; health moves on to 650 while energy stays at 800.
		Assert.Equal(2300, UserPrefs.totalCoins);
		Assert.Equal("650", Game.Text("HealthPrice"));
		Assert.Equal("800", Game.Text("EnergyPrice"));
		// The last 2300 buys the tenth attack bar: coins reach 0, the button's collider turns off
		// and the price label is gone.
		Game.Click("btnAttacKPurchase");
		Assert.Equal(0, UserPrefs.totalCoins);
		Assert.Equal(10, UserPrefs.AttackBarCounter);
		Assert.False(Game.Get<Collider>("btnAttacKPurchase").enabled);
		Assert.Null(GameObject.Find("AttackPrice"));
	}

	[Fact]
	public void FamilyCostsTheUnlockThenCheaperUpgradesUpToTen()
	{
		Game.Start();
		UserPrefs.supportAnimal2 = true;
		UserPrefs.Family2Counter = 3;
		UserPrefs.totalCoins = 1000;
		Game.Open(GameManager.GameState.FAMILYMENU);
		Assert.Equal("1200", Game.Text("Family1Price"));
		Assert.Equal("175", Game.Text("Family2Price"));
		// 1200 is more than the 1000 held, so the purchase fails, coins stay put and an analytics
		// fail event is logged.
		Game.Click("btnFamily1Purchase");
		Assert.Equal(1000, UserPrefs.totalCoins);
		Assert.Contains("design Store:IAP:Fail:99", GA.Events);
		Game.Click("btnFamily2Purchase");
		// Family 2 at counter 3 costs 175, leaving 825, and the next upgrade costs 250.
		Assert.Equal(825, UserPrefs.totalCoins);
		Assert.Equal("250", Game.Text("Family2Price"));

		// From counter 9 one purchase reaches 10 and disables the button.
		UserPrefs.Family2Counter = 9;
		Game.Click("btnFamily2Purchase");
		Assert.Equal(10, UserPrefs.Family2Counter);
		Assert.False(Game.Get<Collider>("btnFamily2Purchase").enabled);
	}
}

public class EventHandlerRules
{
	[Fact]
	public void AnAttackCostsEnergy_AndWithoutEnergyNothingHappens()
	{
		Game.Start();
		Game.CloseTutorial();
		EventHandler hud = Game.Get<EventHandler>("Attack1");
		GameObject fox = Game.FaceToFace(GameObject.Find("Fox"), 2.2f);
		float energy = hud.playerUpdatedEnergy;
		Game.Click("Attack1");
		// One attack costs 5 energy, checked to one decimal.
		Assert.Equal(energy - 5f, hud.playerUpdatedEnergy, 1);
		Host.Play(1.2f);
		// 4 energy is below the 5 an attack costs, so no attack sound plays and the fox's bar does
		// not fall.
		hud.playerUpdatedEnergy = 4;
		float foxHealth = fox.GetComponentInChildren<UISlider>().sliderValue;
		// The log is cleared so the sound check sees only this attempt.
		Host.Log.Clear();
		Game.Click("Attack1");
		Host.Play(1.2f);
		Assert.False(Game.Logged("attackSound"));
		Assert.True(fox.GetComponentInChildren<UISlider>().sliderValue >= foxHealth);
	}

	[Fact]
	public void HungerDrainsAndTheEatButtonAwayFromABodyStaysShut()
	{
		Game.Start();
		Game.CloseTutorial();
		Host.Play(10);
		// Ten seconds drain hunger by 0.035, to two decimals.
		Assert.Equal(1f - 0.035f, Game.Bar("HungerBar"), 2);
		// Away from a body the eat press is refused; eating stays off and the progress bar stays
		// full.
		Assert.False(EventCamera.Press("EatButton"));
		Host.Play(1);
		Assert.False(Game.Get<PlayerController>("Player").isEat);
		Assert.Equal(1f, Game.Bar("EatProgressBar"));
	}

	[Fact]
	public void RunningOutOfEnergyTurnsRunningOff()
	{
		Game.Start();
		Game.CloseTutorial();
		Game.Click("RunToggle");
		Game.Stick(0, 1);
		// With 1 energy left while running, one second turns the run toggle off.
		Game.Get<EventHandler>("Attack1").playerUpdatedEnergy = 1;
		Host.Play(1);
		Assert.False(Game.Get<UICheckbox>("RunToggle").isChecked);
	}
}

public class GameManagerRules
{
	static GameManager Manager { get { return Game.Manager; } }

	[Fact]
	public void TheThirdLevelCompleteAsksForARating_UnlessRatedAlready()
	{
		Game.Start();
		Manager.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		Manager.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		// The third LEVELCOMPLETE in a run switches to RATEUS.
		Manager.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		Assert.Equal(GameManager.GameState.RATEUS, Manager.GetCurrentGameState());
		Game.Restart();
		// Once rated, three level completions leave the state at LEVELCOMPLETE.
		UserPrefs.isRatesUS = true;
		for (int i = 0; i < 3; i++) Manager.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, Manager.GetCurrentGameState());
	}

	[Fact]
	public void TheMainMenuShowsAnAdAtLaunchAndAfterPlay_NoneWithAdsRemoved()
	{
		Game.Start();
		Manager.ChangeState(GameManager.GameState.MAINMENU);
		// The first main menu after launch shows an ad.
		Assert.True(Game.Logged("[ads] an ad shows"));
		Host.Log.Clear();
		// Coming back from level settings shows none; coming back from gameplay shows one.
		Manager.ChangeState(GameManager.GameState.LEVELSETTINGS);
		Manager.ChangeState(GameManager.GameState.MAINMENU);
		Assert.False(Game.Logged("[ads] an ad shows"));
		Manager.ChangeState(GameManager.GameState.GAMEPLAY);
		Manager.ChangeState(GameManager.GameState.MAINMENU);
		Assert.True(Game.Logged("[ads] an ad shows"));
		Host.Log.Clear();
		// After removeAds, returning from gameplay shows no ad.
		SingeltonBase<AdsManager>.Instance.removeAds();
		Manager.ChangeState(GameManager.GameState.GAMEPLAY);
		Manager.ChangeState(GameManager.GameState.MAINMENU);
		Assert.False(Game.Logged("[ads] an ad shows"));
	}
}

/// <summary>Saved progress, respawns and the level timer.</summary>
public class PrefsSpawnAndTimerRules
{
	[Fact]
	public void UserPrefs_SaveKeepsTheValuesForTheNextStart()
	{
		Game.Start();
		// A fresh start reads an accelerometerFactor of 2 and a HealthBarCounter of 1.
		Assert.Equal(2, UserPrefs.accelerometerFactor);
		Assert.Equal(1, UserPrefs.HealthBarCounter);
		UserPrefs.totalCoins = 480;
		UserPrefs.HealthBarCounter = 4;
		UserPrefs.isLionUnlock = true;
		UserPrefs.Save();
		// The coin value changed after Save is not saved, so 480 comes back after the restart.
		UserPrefs.totalCoins = 1;
		Game.Restart();
		Assert.Equal(480, UserPrefs.totalCoins);
		Assert.Equal(4, UserPrefs.HealthBarCounter);
		Assert.True(UserPrefs.isLionUnlock);
		// The saved lion unlock brings the Lion in; the Rhino stays absent.
		Assert.NotNull(GameObject.Find("Lion"));
		Assert.Null(GameObject.Find("Rhino"));
	}

	[Fact]
	public void SpawnManager_BringsTheKindBackAfterItsDelay_AndDigsARatOrAHareByQuest()
	{
		Game.Start();
		SpawnManager spawn = Game.Get<SpawnManager>("Manager");
		// Animal ID 15 comes back as a Sheep clone with the saved position and a 90-degree yaw.
		PreyBO eaten = new PreyBO { animalID = 15, animalPosition = new Vector3(1, 0, 2), animalRotation = Quaternion.Euler(0, 90, 0) };
		spawn.saveAnimalTransform(eaten);
		// 0.1 seconds before the delay there is no sheep; 0.2 seconds later it exists.
		Host.Play(spawn.respawnDelay - 0.1f);
		Assert.Null(GameObject.Find("Sheep(Clone)"));
		Host.Play(0.2f);
		Transform sheep = GameObject.Find("Sheep(Clone)").transform;
		Assert.Equal(new Vector3(1, 0, 2), sheep.position);
		Assert.Equal(90f, sheep.eulerAngles.y, 1);

		Transform burrow = GameObject.FindWithTag("Burrow").transform;
		// Quest index 11 digs a hare out of the burrow; index 6 digs a rat.
		ExperienceManager.currentQuest = 11;
		spawn.spawnHareOrRatonClosestBurrow(burrow);
		Assert.NotNull(GameObject.Find("Hare(Clone)"));
		ExperienceManager.currentQuest = 6;
		spawn.spawnHareOrRatonClosestBurrow(burrow);
		Assert.NotNull(GameObject.Find("Rat(Clone)"));
	}

	[Fact]
	public void LevelTimer_AtZeroTheChallengeIsLost()
	{
		Game.Start();
		Game.Click("AcceptBtn");
		LevelTimer timer = Game.Get<LevelTimer>("Thumb");
		// With one second left, the challenge is still on at 0.9 seconds and off after 1.1, with
		// timeLeft clamped to 0.
		timer.timeLeft = 1;
		Host.Play(0.9f);
		Assert.True(Constants.ChallengeState);
		Host.Play(0.2f);
		Assert.False(Constants.ChallengeState);
		Assert.Equal(0f, timer.timeLeft);
	}
}
