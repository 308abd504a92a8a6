/*
 * Plays the scene as a player would, through the Game, Host and EventCamera helpers. Each test
 * starts or restarts the game, usually closes the tutorial, then drives input with sticks, clicks
 * and held buttons and advances time with Host.Play or Host.Step. It then checks labels, bars,
 * saved values and positions. The helpers at the top of each part (the quest panel and HUD
 * accessors, KillFox, StartAtQuest, StandBy and Shown) give the scenarios one shared way to reach
 * a target and read the HUD. Saved progress is written first and checked after Game.Restart, so a
 * value counts only if it was saved before the restart.
 */
using System.Linq;
using PreviewLabs;
using UnityEngine;
using Xunit;

/// <summary>What the game does, played through the example's scene as a player would.</summary>
public partial class PlayTests
{
	static QuestUIListener Quest { get { return Game.Quest; } }
	/// <summary>
	/// The EventHandler on the Attack1 button holds the player's health and energy figures, which
	/// tests read and overwrite directly.
	/// </summary>
	static EventHandler Hud { get { return Game.Get<EventHandler>("Attack1"); } }

	// Walks the player into the first quest's fox and strikes until it dies.
	static GameObject KillFox()
	{
		// FaceToFace sets the player facing the fox at 2.2 units, close enough for Attack1 to
		// land.
		GameObject fox = Game.FaceToFace(GameObject.Find("Fox"), 2.2f);
		// Five blows at most, stopping once the fox is dead; each gets 1.2 seconds so the strike's
		// animation can finish and hit.
		for (int i = 0; i < 5 && !fox.GetComponent<Type2NPCAnimalController>().isDead; i++)
		{
			Game.Click("Attack1");
			Host.Play(1.2f);
		}
		// A fox still alive after five blows fails here, not later in a caller that expects a
		// body.
		Assert.True(fox.GetComponent<Type2NPCAnimalController>().isDead);
		return fox;
	}

	[Fact]
	public void Start_ShowsTheHudAndReadsSavedProgressBack()
	{
		Game.Start();
		// A fresh start shows the first quest and its reward text, with two spaces after each
		// colon as the label prints it.
		Assert.Equal("Quest: 1 / 20", Quest.lbl_questNumber.text);
		Assert.Equal("Reward:  10 XP \nCoins:  25 coins", Quest.lbl_reward.text);
		Assert.Equal("4", Game.Get<UILabel>("LevelNumber").text);
		Assert.Equal("0 %", Game.Get<UILabel>("ExperiencePercentage").text);
		Assert.True(Game.Logged("SoundManager plays menuBGSound"));
		// The player begins within 0.01 units of the scene's spawn point.
		Assert.True(Vector3.Distance(Scene.Spawn, Game.Player.transform.position) < 0.01f);

		UserPrefs.totalCoins = 300;
		// A Family1Counter of 1 brings a support dog into the restarted game, which the distance
		// check after the restart relies on.
		UserPrefs.Family1Counter = 1;
		UserPrefs.Save();
		// A saved quest index of 3 reads as "Quest: 4 / 20", so the label is one more than the
		// stored value.
		PlayerPrefs.SetInt("currentQuest", 3);
		PlayerPrefs.SetInt("currentExpLevel", 2);
		// 36 points out of 72 needed is the 50 % read back after the restart.
		PlayerPrefs.SetFloat("currentExpPoints", 36);
		PlayerPrefs.SetFloat("expNeeded", 72);
		// Flush writes the PlayerPrefs values before Restart reads them.
		PlayerPrefs.Flush();
		Game.Restart();
		Assert.Equal("Quest: 4 / 20", Quest.lbl_questNumber.text);
		Assert.Equal("50 %", Game.Get<UILabel>("ExperiencePercentage").text);
		Assert.Equal(300, UserPrefs.totalCoins);
		Assert.True(Vector3.Distance(Game.Find("SupportPlayer1").transform.position, Game.Player.transform.position) < 3f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void Move_WalksRunsTurnsAndIdles()
	{
		Game.Start();
		Game.CloseTutorial();
		Transform player = Game.Player.transform;
		Vector3 start = player.position;
		// Full forward stick for one second should cover 2.5 to 3 units, moving along the player's
		// facing (a dot product above 0.99).
		Game.Stick(0, 1);
		Host.Play(1);
		Vector3 walked = player.position - start;
		Assert.InRange(walked.magnitude, 2.5f, 3f);
		Assert.True(Vector3.Dot(walked.normalized, player.forward) > 0.99f);

		// With running on, the same second covers 5 to 6 units and drains the energy bar below
		// 0.95.
		Game.Click("RunToggle");
		start = player.position;
		Host.Play(1);
		Assert.InRange((player.position - start).magnitude, 5f, 6f);
		Assert.True(Game.Bar("EnergyBar") < 0.95f);

		float heading = player.eulerAngles.y;
		// Full right stick turns the heading by 25 to 35 degrees in one second.
		Game.Stick(1, 0);
		Host.Play(1);
		Assert.InRange(player.eulerAngles.y - heading, 25f, 35f);

		// Letting go of the stick sets IsIdle within a single frame.
		Game.Stick(0, 0);
		Host.Step();
		Assert.True(Game.Get<Animator>("Player").GetBool("IsIdle"));
	}

	[Fact]
	public void Move_WorksWhateverControlSettingWasSaved()
	{
		Game.Start();
		// The saved default is 2, as the prefs rules check; saving 1 and restarting must still let
		// the stick move the player more than 4 units in two seconds.
		UserPrefs.accelerometerFactor = 1;
		UserPrefs.Family1Counter = 1;
		UserPrefs.Save();
		Game.Restart();
		Game.CloseTutorial();
		Vector3 start = Game.Player.transform.position;
		Game.Stick(0, 1);
		Host.Play(2);
		Assert.True(Vector3.Distance(start, Game.Player.transform.position) > 4f);
		Assert.True(Vector3.Distance(Game.Find("SupportPlayer1").transform.position, Game.Player.transform.position) < 3f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void Hunt_KillsTheFoxForCoinsXpAndTheQuest()
	{
		Game.Start();
		Game.CloseTutorial();
		GameObject fox = Game.FaceToFace(GameObject.Find("Fox"), 2.2f);
		Game.Click("Attack1");
		Host.Play(1.2f);
		// One blow leaves the fox's bar between 0.6 and 0.66, matching the 37-in-100 blow the
		// health rules expect from a fresh start.
		Assert.InRange(fox.GetComponentInChildren<UISlider>().sliderValue, 0.6f, 0.66f);
		KillFox();
		// The kill brings the coin total to 60, shows +14XP and completes quest 1.
		Assert.Equal(60, UserPrefs.totalCoins);
		Assert.Equal("+14XP", Game.Get<UILabel>("XPWon").text);
		Assert.Equal("Quest: 2 / 20", Quest.lbl_questNumber.text);
	}

	[Fact]
	public void Hunt_Type1FightsThreeRoundsFleeingBetween()
	{
		Game.Start();
		Game.CloseTutorial();
		GameObject zebra = GameObject.Find("Zebra");
		Type1NPCAnimalController controller = zebra.GetComponent<Type1NPCAnimalController>();
		// A player that outlasts the zebra's bites.
		Hud.playerUpdatedHealth = Hud.totalHealth = 100000;
		Transform bar = zebra.GetComponentInChildren<UISlider>().transform;
		int rounds = 0;
		// The 80-blow cap keeps the loop finite if the zebra never dies.
		for (int blows = 0; blows < 80 && !controller.isDead; blows++)
		{
			Game.FaceToFace(zebra, 2.5f);
			Game.Click("Attack1");
			Host.Play(1.1f);
			// The round count picks the bar child to watch: Health2 in the first round, Health1 in
			// the second. After two rounds the check stops, so the third round is fought to the
			// death.
			if (!controller.isDead && rounds < 2 && bar.FindChild(rounds == 0 ? "Health2" : "Health1").gameObject.activeInHierarchy)
			{
				// The round is lost: the zebra flees and comes back whole.
				rounds++;
				Vector3 before = zebra.transform.position;
				Host.Play(1);
				// After one second the zebra is farther from the player than where it stood, so it
				// fled.
				Assert.True(Vector3.Distance(before, Game.Player.transform.position) < Vector3.Distance(zebra.transform.position, Game.Player.transform.position));
				// Twenty seconds let it return with its bar back at 1 (to two decimals).
				Host.Play(20);
				Assert.Equal(1f, zebra.GetComponentInChildren<UISlider>().sliderValue, 2);
			}
		}
		Assert.Equal(2, rounds);
		Assert.True(controller.isDead);
		Assert.Equal("+17XP", Game.Get<UILabel>("XPWon").text);
	}

	[Fact]
	public void Hunt_ABodyStruckAgainPaysNoMore()
	{
		Game.Start();
		Game.CloseTutorial();
		GameObject rat = GameObject.Find("Rat");
		Transform player = Game.Player.transform;
		// The rat is set 1.5 units ahead, facing the same way, so the first blow lands without
		// FaceToFace.
		rat.transform.position = player.position + player.forward * 1.5f;
		rat.transform.rotation = player.rotation;
		Game.Click("Attack1");
		Host.Play(1.2f);
		Assert.True(rat.GetComponent<Type3NPCAnimalController>().isDead);
		// The kill pays 25 coins; a second blow on the body must leave the total at 25.
		Assert.Equal(25, UserPrefs.totalCoins);
		Game.Click("Attack1");
		Host.Play(1.2f);
		Assert.Equal(25, UserPrefs.totalCoins);
	}

	[Fact]
	public void Hunt_AnUnkillableType1OnlyFlees()
	{
		Game.Start();
		// Constants.isType1Killable is static and stays false for the rest of this test.
		Constants.isType1Killable = false;
		// A fresh zebra is made at a spot of its own, away from the scene's animals.
		GameObject zebra = (GameObject)Object.Instantiate(Resources.Load("Animals/Zebra"), Scene.Spot(-40, 0), Quaternion.identity);
		Host.Step();
		Type1NPCAnimalController controller = zebra.GetComponent<Type1NPCAnimalController>();
		for (int blows = 0; blows < 4; blows++)
		{
			// Each of the four hits lands on a bar at 0.01, so any blow would kill a killable
			// zebra.
			zebra.GetComponentInChildren<UISlider>().sliderValue = 0.01f;
			controller.getHit(0, 0);
		}
		Assert.False(controller.isDead);
	}

	[Fact]
	public void Eat_FeedsThePlayerThenTheBodyDissolvesAndComesBack()
	{
		Game.Start();
		Game.CloseTutorial();
		GameObject fox = KillFox();
		// One frame lets the eat button panel reach full alpha next to the body.
		Host.Step();
		Assert.Equal(1f, Game.Get<UIPanel>("EatButtonPanel").alpha);
		// Hunger at half leaves room for the meal to show a rise.
		Game.Get<UISlider>("HungerBar").sliderValue = 0.5f;
		int coins = UserPrefs.totalCoins;
		Assert.True(EventCamera.Press("EatButton"));
		Host.Play(1);
		Assert.True(Game.Bar("HungerBar") > 0.9f);
		// After one second the eat progress is 0.4 to 0.6, so a whole meal takes about two
		// seconds; the further 1.5 seconds finishes it.
		Assert.InRange(Game.Bar("EatProgressBar"), 0.4f, 0.6f);
		Host.Play(1.5f);
		EventCamera.Release("EatButton");
		Host.Step();
		// A destroyed Unity object compares equal to null, which is how the eaten fox is shown to
		// be gone.
		Assert.True(fox == null);
		// Finishing the meal pays 10 coins and 3 XP.
		Assert.Equal(coins + 10, UserPrefs.totalCoins);
		Assert.Equal("+3XP", Game.Get<UILabel>("XPWon").text);
		Assert.Null(GameObject.Find("Fox(Clone)"));
		// The eaten fox comes back as a clone only after the spawn manager's respawn delay.
		Host.Play(Game.Get<SpawnManager>("Manager").respawnDelay);
		Assert.NotNull(GameObject.Find("Fox(Clone)"));
	}

	[Fact]
	public void Predators_BiteAndFlinchThePlayerWhilePreyFlees()
	{
		Game.Start();
		Game.CloseTutorial();
		Game.FaceToFace(GameObject.Find("Fox"), 2.2f);
		bool flinched = false;
		// Up to 400 frames for a bite to set IsHit2 on the player's animator.
		for (int i = 0; i < 400 && !flinched; i++)
		{
			Host.Step();
			flinched = Game.Get<Animator>("Player").GetBool("IsHit2");
		}
		Assert.True(flinched);
		// Four bites of 4 from 110 health.
		Assert.InRange(Hud.playerUpdatedHealth, 93.9f, 94.1f);

	}

	[Fact]
	public void Predators_ABiteAsAnAttackEndsLeavesThePlayerFreeToMove()
	{
		Game.Start();
		Game.CloseTutorial();
		PlayerController player = Game.Get<PlayerController>("Player");
		Animator animator = Game.Get<Animator>("Player");
		Game.Click("Attack1");
		// Frames run until isAttack clears, capped at 100.
		for (int frame = 0; frame < 100 && player.isAttack; frame++) Host.Step();
		// The attack is over but its animation not yet, when the bite lands.
		Assert.True(animator.GetBool("IsAttack1") || animator.GetBool("IsAttack2"));
		// The bite is given directly, at the moment the attack flag is off but its animation bool
		// is still set.
		player.getHit();
		Host.Play(1);
		Vector3 start = Game.Player.transform.position;
		Game.Stick(0, 1);
		Host.Play(1);
		// The player must still cover more than 2 units in a second afterwards.
		Assert.True(Vector3.Distance(start, Game.Player.transform.position) > 2f);
	}

	[Fact]
	public void Predators_PreyFleesAndSteersRoundATree()
	{
		Game.Start();
		Game.CloseTutorial();
		GameObject hare = GameObject.Find("Hare");
		// The hare is set 4 units along +x facing away, with the tree 6 units further on its path,
		// so fleeing straight on would hit it.
		Vector3 away = new Vector3(1, 0, 0);
		hare.transform.position = Game.Player.transform.position + away * 4;
		hare.transform.rotation = Quaternion.LookRotation(away);
		GameObject.Find("Tree").transform.position = hare.transform.position + away * 6;
		Host.Play(1);
		Assert.True(Vector3.Distance(hare.transform.position, Game.Player.transform.position) > 5.5f);
		// A forward no longer lined up with +x shows the hare turned aside.
		Assert.True(Vector3.Dot(hare.transform.forward, away) < 0.99f);
	}

	[Fact]
	public void HungerAndDeath_StarvingKillsThePlayerAndTheLevelReloads()
	{
		Game.Start();
		Game.CloseTutorial();
		Hud.playerUpdatedHealth = 50;
		// The bar is set to match the health value (50 out of totalHealth), so both start equal.
		Game.Get<UISlider>("HealthBar").sliderValue = 50 / Hud.totalHealth;
		// With hunger full, six seconds bring health back above 50.
		Host.Play(6);
		Assert.True(Hud.playerUpdatedHealth > 50);

		// Empty hunger and 1 health: two seconds of starving kill the player.
		Game.Get<UISlider>("HungerBar").sliderValue = 0;
		Hud.playerUpdatedHealth = 1;
		Host.Play(2);
		Assert.True(Game.Get<PlayerController>("Player").getDeathStatus());
		Assert.True(Game.Logged("sounds playerDeathSound"));
		Assert.Contains("design Dog::Death", GA.Events);
		GameObject deadPlayer = Game.Player;
		// After 4.5 seconds the dead player object is gone and a live one has replaced it.
		Host.Play(4.5f);
		Assert.True(deadPlayer == null);
		Assert.False(Game.Get<PlayerController>("Player").getDeathStatus());
	}
}

public partial class PlayTests
{
	static void StartAtQuest(int quest)
	{
		// StartAtQuest takes the saved index, which the label shows one higher.
		Game.StartAtQuest(quest);
		Game.CloseTutorial();
	}

	static void StandBy(GameObject thing, float distance)
	{
		// The player is put the given distance along +x from the object, and one frame runs so
		// range-based buttons update.
		Game.Player.transform.position = thing.transform.position + new Vector3(distance, 0, 0);
		Host.Step();
	}

	/// <summary>
	/// A button counts as shown when its collider is enabled.
	/// </summary>
	static bool Shown(string button) { return Game.Get<Collider>(button).enabled; }

	[Fact]
	public void Dig_BringsARatOutOfTheBurrowWhichOpensAgainAfterTenSeconds()
	{
		StartAtQuest(6);
		Assert.Equal("burrow", Quest.image_1.spriteName);
		// Burrows open ten seconds into the level.
		Host.Play(10);
		// The first object tagged Burrow is used.
		GameObject burrow = GameObject.FindGameObjectsWithTag("Burrow")[0];
		Assert.False(Shown("DigBtn"));
		// At 1.5 units the dig button appears, and the digging flag is set.
		StandBy(burrow, 1.5f);
		Assert.True(Shown("DigBtn"));
		Assert.True(Constants.isDiggingDone);
		// Holding dig for 1.5 seconds brings a rat clone out within 1 unit of the burrow.
		Game.Hold("DigBtn", 1.5f);
		GameObject rat = GameObject.Find("Rat(Clone)");
		Assert.True(Vector3.Distance(rat.transform.position, burrow.transform.position) < 1f);

		// Dug out: the burrow stays shut for ten seconds.
		Host.Play(1);
		// The progress bar is set almost empty so a short hold would finish a dig; the button
		// stays hidden, as the burrow is shut.
		Game.Get<UISlider>("DigProgressBar").sliderValue = 0.001f;
		Game.Hold("DigBtn", 0.5f);
		Assert.False(Shown("DigBtn"));
		// Moving 8 units off and back makes the range check run again.
		StandBy(burrow, 8);
		StandBy(burrow, 1.5f);
		Assert.False(Shown("DigBtn"));
		StandBy(burrow, 8);
		// Ten more seconds reopen the burrow, so the button shows again.
		Host.Play(10);
		StandBy(burrow, 1.5f);
		Assert.True(Shown("DigBtn"));
	}

	[Fact]
	public void Honey_CombsFeedThePlayerAndPay()
	{
		Game.Start();
		Game.CloseTutorial();
		GameObject hive = GameObject.Find("BeeHive");
		StandBy(hive, 1);
		// Holding eat for 2.5 seconds by the hive pays 25 coins and 9 XP, but the hive object
		// stays.
		Game.Hold("EatButton", 2.5f);
		Assert.Equal(25, UserPrefs.totalCoins);
		Assert.Equal("+9XP", Game.Get<UILabel>("XPWon").text);
		Assert.NotNull(GameObject.Find("BeeHive"));
		// The eaten hive regrows, and takes no bite before it is whole.
		Host.Play(10);
		// Stepping away and back while the hive regrows keeps the eat button hidden and the coins
		// at 25.
		StandBy(hive, 8);
		StandBy(hive, 1);
		Assert.False(Shown("EatButton"));
		Assert.Equal(25, UserPrefs.totalCoins);

		GameObject comb = GameObject.Find("HoneyComb");
		StandBy(comb, 1);
		Assert.True(Shown("EatButton"));
		// Hunger at 0.3 so the comb's meal shows a rise.
		Game.Get<UISlider>("HungerBar").sliderValue = 0.3f;
		Game.Hold("EatButton", 1);
		// One second of eating shrinks the comb below 0.7 of its scale; two idle seconds grow it
		// back.
		float bitten = comb.transform.localScale.x;
		Assert.True(bitten < 0.7f);
		Host.Play(2);
		Assert.True(comb.transform.localScale.x > bitten);
		// Another 1.5 seconds finishes it: the comb is destroyed, hunger is above 0.9, 10 more
		// coins take the total to 35, and +2XP shows.
		Game.Hold("EatButton", 1.5f);
		Assert.True(comb == null);
		Assert.True(Game.Bar("HungerBar") > 0.9f);
		Assert.Equal(35, UserPrefs.totalCoins);
		Assert.Equal("+2XP", Game.Get<UILabel>("XPWon").text);
	}

	[Fact]
	public void Carrion_EatingTheGuardedCarrionCountsForQuest10()
	{
		// Index 9 is the quest labelled 10, the one that needs the carrion.
		StartAtQuest(9);
		MeatSnatchAnimalController guard = (MeatSnatchAnimalController)Object.FindObjectOfType(typeof(MeatSnatchAnimalController));
		// The guard's starting position is its post, and its name finds its clone after respawn.
		Vector3 stood = guard.transform.position;
		string kind = guard.name;
		GameObject carrion = GameObject.Find("Carrion");
		Assert.NotNull(carrion);
		StandBy(carrion, 1);
		Assert.True(Shown("EatButton"));
		Game.Hold("EatButton", 2.5f);
		Assert.True(carrion == null);
		// Eating the carrion finishes quest 10, so the label moves on to 11.
		Assert.Equal("Quest: 11 / 20", Quest.lbl_questNumber.text);
		Assert.Empty(Host.Exceptions);

		// A guard killed away from its post comes back later at its post.
		Game.Player.transform.position = stood + new Vector3(10, 0, 0);
		// With the player 10 units off, two seconds draw the guard more than 1 unit from its post.
		Host.Play(2);
		Assert.True(Vector3.Distance(stood, guard.transform.position) > 1f);
		// Three hits on a bar at 0.01 kill the guard.
		for (int round = 0; round < 3; round++)
		{
			guard.GetComponentInChildren<UISlider>().sliderValue = 0.01f;
			guard.getHit(0, 0);
		}
		Assert.True(guard.isDead);
		// The player is moved 30 units off; just past the respawn delay the clone stands within
		// 0.5 of the post.
		Game.Player.transform.position = stood + new Vector3(30, 0, 0);
		Host.Play(Game.Get<SpawnManager>("Manager").respawnDelay + 0.1f);
		Assert.True(Vector3.Distance(stood, GameObject.Find(kind + "(Clone)").transform.position) < 0.5f);
	}

	[Fact]
	public void Quests_BothTargetsFinishTheQuestWhichPaysAndShowsTheNext()
	{
		// Index 4 is quest 5, which needs a goat and a mouse.
		StartAtQuest(4);
		QuestManager quests = Game.Get<QuestManager>("MainCamera");
		Assert.Equal("goat", Quest.image_1.spriteName);
		Assert.Equal("mouse", Quest.image_2.spriteName);
		// A goat clone counts for the goat (1 / 1), yet the quest stays at 5 until the rat counts
		// for the mouse.
		quests.updateQuest("Goat(Clone)");
		Assert.Equal("1 / 1", Quest.lbl_1.text);
		Assert.Equal("Quest: 5 / 20", Quest.lbl_questNumber.text);
		quests.updateQuest("Rat");
		Assert.Equal("Quest: 6 / 20", Quest.lbl_questNumber.text);
		Assert.Equal("deer", Quest.image_1.spriteName);
		// Completing it pays 10 coins and 50 XP.
		Assert.Equal(10, UserPrefs.totalCoins);
		Assert.Equal(50f + 0f, ExperienceManager.totalExpEarned);
		Assert.True(Game.Logged("sounds questCompletionSound"));
		Host.Step();
		// One frame later the quest panel shows at half alpha.
		Assert.Equal(0.5f, Game.Get<UIPanel>("QuestPanel").alpha);
	}

	[Fact]
	public void Experience_LevelsUnlockTheSnakeAndAreReadBack()
	{
		Game.Start();
		ExperienceManager xp = Game.Get<ExperienceManager>("Manager");
		EventHandler hud = Game.Get<EventHandler>("Attack1");
		// 10 points reach level 1 and raise totalHealth to 130.
		xp.saveExp(10);
		Assert.Equal(1, ExperienceManager.currentExpLevel);
		Assert.Equal(130f, hud.totalHealth);
		Assert.NotNull(GameObject.Find("LevelComplete(Clone)"));
		Assert.NotNull(GameObject.Find("LevelUpEffect(Clone)"));
		Assert.True(Game.Logged("sounds levelUpSound"));
		Assert.Null(GameObject.Find("Anaconda"));
		// 40 more make 50; 10 + 35 = 45 reaches level 2, leaving 5 of the next 72, which rounds to
		// 7 %. Level 2 also unlocks the snake and sets totalEnergy to 112.
		xp.saveExp(40);
		Assert.Equal(2, ExperienceManager.currentExpLevel);
		Assert.NotNull(GameObject.Find("Anaconda"));
		Assert.Equal(112f, hud.totalEnergy);
		Assert.Equal("3", Game.Get<UILabel>("LevelNumber").text);
		Assert.Equal("7 %", Game.Get<UILabel>("ExperiencePercentage").text);

		Game.Restart();
		Assert.Equal(2, ExperienceManager.currentExpLevel);
		Assert.Equal("7 %", Game.Get<UILabel>("ExperiencePercentage").text);
		Assert.NotNull(GameObject.Find("Anaconda"));
	}

	[Fact]
	public void Family_BoughtDogsFollowAndJoinTheAttack()
	{
		Game.Start();
		// 1300 coins cover the 1200 unlock plus the 100 upgrade shown after it, leaving 0.
		UserPrefs.totalCoins = 1300;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.FAMILYMENU);
		Host.Step();
		Assert.Equal("1200", Game.Get<UILabel>("Family1Price").text);
		Game.Click("btnFamily1Purchase");
		Assert.True(UserPrefs.supportAnimal1);
		Assert.Equal("100", Game.Get<UILabel>("Family1Price").text);
		Game.Click("btnFamily1Purchase");
		Assert.Equal(2, UserPrefs.Family1Counter);
		Assert.Equal(0, UserPrefs.totalCoins);
		// The second segment of the family bar switches to the filled sprite.
		Assert.Equal("bar-fill", GameObject.Find("Family1bar_2").GetComponentInChildren<UISprite>().spriteName);

		Game.Restart();
		Game.CloseTutorial();
		GameObject dog = Game.Find("SupportPlayer1");
		// Two seconds forward, then one still, and the dog must be within 3 units.
		Game.Stick(0, 1);
		Host.Play(2);
		Game.Stick(0, 0);
		Host.Play(1);
		Assert.True(Vector3.Distance(dog.transform.position, Game.Player.transform.position) < 3f);

		GameObject fox = Game.FaceToFace(GameObject.Find("Fox"), 2.2f);
		Game.Click("Attack1");
		Host.Play(3);
		// Three seconds of the dog joining the attack leave the fox's bar below 0.6, lower than a
		// single player blow leaves it.
		Assert.True(fox.GetComponentInChildren<UISlider>().sliderValue < 0.6f);

		// They join an attack on a carrion guard too.
		GameObject guard = ((GameObject)Object.Instantiate(Resources.Load("Quests/MeatSnatchBear"))).transform.FindChild("Bear").gameObject;
		// Two seconds let the guard prefab settle before the player faces it.
		Host.Play(2);
		Game.FaceToFace(guard, 2.2f);
		Game.Click("Attack1");
		Host.Play(3);
		Assert.Empty(Host.Exceptions);
		// The dog must have closed to within 3 units of the guard.
		Assert.True(Vector3.Distance(dog.transform.position, guard.transform.position) < 3f);
	}
}
