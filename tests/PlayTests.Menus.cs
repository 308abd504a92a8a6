/*
 * Play-through tests for the menus, store, sound, touch and small scene behaviours. Every test
 * begins with Game.Start, so it gets a fresh scene and an empty prefs file. A test drives the game
 * through Game helpers (Open, Click) and direct calls on the GameManager singleton, and sets
 * static flags in UserPrefs or Constants itself. It then advances frames with Host.Step or
 * Host.Play and checks labels, tagged objects, static state, the Host log and the analytics events
 * in GA.Events. Host.Log.Clear comes before any step whose log line matters, so Game.Logged cannot
 * match an earlier line.
 */
using PreviewLabs;
using UnityEngine;
using Xunit;

public partial class PlayTests
{
	static GameManager Manager { get { return Game.Manager; } }
	/// <summary>
	/// The music source is the AudioSource on the SoundManager singleton; its clip name and mute
	/// flag show which track and mute state the game chose.
	/// </summary>
	static AudioSource Music { get { return SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>(); } }

	[Fact]
	public void Evolve_UpgradesGetDearerAndShortOfCoinsGoToTheStore()
	{
		Game.Start();
		// Set after Game.Start, because its restart clears static fields and runs the static
		// initializers again.
		UserPrefs.totalCoins = 1200;
		Game.Open(GameManager.GameState.EVOLVEMENU);
		// Worked path: 1200 coins pay 500 and leave 700, and the next price shows 550; paying that
		// leaves 150, and the third price, 650, is more than is left.
		Assert.Equal("500", Game.Text("AttackPrice"));
		Game.Click("btnAttacKPurchase");
		Assert.Equal(700, UserPrefs.totalCoins);
		Assert.Equal("550", Game.Text("AttackPrice"));
		Assert.Equal("700", Game.Text("Coins"));
		Assert.Equal("bar-fill", GameObject.Find("Attackbar_2").GetComponentInChildren<UISprite>().spriteName);
		Game.Click("btnAttacKPurchase");
		Assert.Equal(150, UserPrefs.totalCoins);
		Assert.Equal(3, UserPrefs.AttackBarCounter);
		Assert.Equal("650", Game.Text("AttackPrice"));

		// With 150 coins against a 650 price, the purchase is expected to fail, log a store
		// failure event and leave both coins and the bar counter unchanged.
		Game.Click("btnAttacKPurchase");
		Assert.Contains("design Store:IAP:Fail:99", GA.Events);
		Assert.Equal(150, UserPrefs.totalCoins);
		Assert.Equal(3, UserPrefs.AttackBarCounter);
	}

	[Fact]
	public void Store_AnswersUnpaidAndAPaidAnswerAddsCoinsAndStopsAds()
	{
		Game.Start();
		Manager.PurchasePackage("com.brilaro.wilddog.coins8000");
		// The step lets the unpaid answer arrive before the checks, so no coins are added and no
		// thank-you screen opens.
		Host.Step();
		Assert.True(Game.Logged("com.brilaro.wilddog.coins8000: not paid"));
		Assert.Contains("design Store:IAP:Fail:199", GA.Events);
		Assert.Equal(0, UserPrefs.totalCoins);
		Assert.Null(GameObject.FindWithTag("LevelThankyou"));

		// The evolve menu is opened first so that its Coins and reward labels are on screen to
		// show the new total.
		Game.Open(GameManager.GameState.EVOLVEMENU);
		// A paid answer, which only a test may give.
		Manager.PurchaseProductResult("com.brilaro.wilddog.coins2500", true);
		Host.Step();
		Assert.Equal(2500, UserPrefs.totalCoins);
		Assert.Equal("2500", Game.Text("Coins"));
		Assert.Equal("2500 Coins", Game.Text("CoinsReward"));
		Assert.True(UserPrefs.isIgnoreAds);
		Assert.Contains("business Store:IAP:Success: 99 USD", GA.Events);
	}

	[Fact]
	public void Sound_MutesUnmutesAndMusicFollowsTheState()
	{
		Game.Start();
		Manager.ChangeState(GameManager.SoundState.MUTESOUND);
		// Cleared after muting, so the check below sees only what the attack sound request logs.
		Host.Log.Clear();
		Manager.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
		Assert.False(Game.Logged("attackSound"));
		Manager.ChangeState(GameManager.SoundState.UNMUTESOUND);
		Manager.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
		Assert.True(Game.Logged("Effects sounds attackSound"));
		Manager.ChangeState(GameManager.SoundState.MUTEMUSIC);
		Assert.True(Music.mute);
		Manager.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
		Assert.False(Music.mute);

		// Closing the tutorial enters play, which is expected to use the gameplay track; the
		// evolve menu and a click sound then switch to the menu track.
		Game.CloseTutorial();
		Assert.Equal("gamePlayBGSound", Music.clip.name);
		Manager.ChangeState(GameManager.GameState.EVOLVEMENU);
		Manager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		Assert.Equal("menuBGSound", Music.clip.name);
		Assert.True(Music.isPlaying);

		// An animal that comes into view calls, a respawned one too.
		Host.Log.Clear();
		// A buffalo placed 20 units to the player's side is expected to log its call within a
		// tenth of a second.
		Object.Instantiate(Resources.Load("Animals/Buffalo"), Game.Player.transform.position + new Vector3(20, 0, 0), Quaternion.identity);
		Host.Play(0.1f);
		Assert.True(Game.Logged("buffaloSound"));
	}

	[Fact]
	public void StatesAndMenus_OpenTheirMenusAndClosingReturnsToTheMainMenu()
	{
		Game.Start();
		Game.Open(GameManager.GameState.PAUSED);
		Assert.Null(GameObject.FindWithTag("EvolveMenu"));
		Game.Open(GameManager.GameState.EVOLVEMENU);
		Assert.NotNull(GameObject.FindWithTag("EvolveMenu"));
		// Cleared so that the ad line checked below can only come from the back click.
		Host.Log.Clear();
		Game.Click("btnBack");
		Assert.Null(GameObject.FindWithTag("EvolveMenu"));
		Assert.Equal(GameManager.GameState.MAINMENU, Manager.GetCurrentGameState());
		Assert.NotNull(GameObject.Find("MainMenu"));
		Assert.True(Game.Logged("[ads] an ad shows"));

		Game.Open(GameManager.GameState.FAMILYMENU);
		Game.Click("btnBack");
		Assert.Null(GameObject.FindWithTag("FamilyMenu"));
		Assert.Equal(GameManager.GameState.MAINMENU, Manager.GetCurrentGameState());
		Game.Open(GameManager.GameState.REWARDMENU);
		Assert.NotNull(GameObject.FindWithTag("RewardMenu"));
		// Each door state is expected to set its own flag in UserPrefs.
		Game.Open(GameManager.GameState.DOOROPENED);
		Game.Open(GameManager.GameState.DOORCLOSED);
		Assert.True(UserPrefs.openDoor && UserPrefs.closeDoor);
	}

	[Fact]
	public void Tutorial_AcceptRejectAndCloseLeadingToTheQuestPanel()
	{
		Game.Start();
		Assert.Equal("Complete this levele in 70 seconds without any fault to earn bonus points.", Game.Text("ChallengeText"));
		Game.Click("AcceptBtn");
		Assert.True(Constants.ChallengeState);
		// Read one step after accepting, the timer should sit just under 70 seconds.
		Assert.InRange(Game.Get<LevelTimer>("Thumb").timeLeft, 69.9f, 70f);
		Assert.Null(GameObject.FindWithTag("Tutorial"));
		Assert.Equal(GameManager.GameState.GAMEPLAY, Manager.GetCurrentGameState());

		Game.Restart();
		// Restart clears and reruns static state, so the flag is set afterwards to show Reject
		// turning it off.
		Constants.ChallengeState = true;
		Game.Click("RejectBtn");
		Assert.False(Constants.ChallengeState);
		Assert.True(Game.Logged("Challenge Rejected"));

		Game.Restart();
		Game.Click("CloseBtn");
		Assert.Null(GameObject.FindWithTag("SwipeUI"));
		// After closing, the swipe hint is gone at first and is expected back within two seconds
		// of play, so that it can be clicked.
		Host.Play(2);
		Game.Click("SwipeUI");
		Assert.NotNull(GameObject.Find("Callout"));
		Assert.Null(GameObject.FindWithTag("SwipeUI"));
	}

	[Fact]
	public void Pause_TheResetButtonStopsTimeAndAsksToLeave()
	{
		Game.Start();
		Game.CloseTutorial();
		// The reset button is expected to pause with a timeScale of 0, so the Play below leaves
		// the level timer unchanged.
		Game.Click("ResetButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GameManager.GameState.LEVELEXIT, Manager.GetCurrentGameState());
		float left = Game.Get<LevelTimer>("Thumb").timeLeft;
		Host.Play(1);
		Assert.Equal(left, Game.Get<LevelTimer>("Thumb").timeLeft);
	}

	[Fact]
	public void Touch_DragTurnsTheCameraAndATouchBringsUpTheJoystick()
	{
		Game.Start();
		Game.CloseTutorial();
		Transform camera = Game.Find("MainCamera").transform;
		Host.SetTouch(TouchPhase.Began, 640, 400);
		Host.Step();
		// The joystick is expected to appear at the touch point, in screen units with z at 0.
		Assert.Equal(new Vector3(640, 400, 0), GameObject.Find("Single Joystick(Clone)").transform.position);
		// A 100-pixel drag to the right is expected to turn the camera's yaw by about 14 degrees.
		Host.SetTouch(TouchPhase.Moved, 740, 400);
		Host.Step();
		Assert.InRange(camera.eulerAngles.y, 14f, 14.2f);
		Host.SetTouch(TouchPhase.Ended, 740, 400);
		Host.Step();
		Assert.Null(GameObject.Find("Single Joystick(Clone)"));

		// A drag that starts at the screen's edge leaves the camera.
		Host.SetTouch(TouchPhase.Began, 100, 400);
		Host.Step();
		// This 200-pixel drag starts near the edge, so the yaw should stay where the first drag
		// left it.
		Host.SetTouch(TouchPhase.Moved, 300, 400);
		Host.Step();
		Assert.InRange(camera.eulerAngles.y, 14f, 14.2f);

		// A scene without a joystick turns its camera too.
		Host.RegisterScene("Menu", 1, () => new GameObject("Menu Camera").AddComponent(typeof(CameraRotationController)));
		Host.LoadScene("Menu");
		Host.Step();
		Host.SetTouch(TouchPhase.Began, 640, 400);
		Host.Step();
		Host.SetTouch(TouchPhase.Moved, 740, 400);
		Host.Step();
		Assert.InRange(GameObject.Find("Menu Camera").transform.eulerAngles.y, 14f, 14.2f);
	}

	[Fact]
	public void AnimalSelectionCamera_GlidesToTheNextPlaceAndRemembersIt()
	{
		Game.Start();
		GameObject camera = new GameObject("SelectionCamera");
		LionSelectionCamera selection = (LionSelectionCamera)camera.AddComponent(typeof(LionSelectionCamera));
		// Three places lie 10 units apart on x, each with a lion spot 5 units further on z, so the
		// camera should end up facing +z.
		selection.positions = new Transform[3];
		selection.lionPositions = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			selection.positions[i] = new GameObject("Place" + i).transform;
			selection.positions[i].position = new Vector3(10 * i, 0, 0);
			selection.lionPositions[i] = new GameObject("Lion" + i).transform;
			selection.lionPositions[i].position = new Vector3(10 * i, 0, 5);
		}
		new GameObject("Store") { tag = "Store" };
		new GameObject("VehicleMenu") { tag = "vehicleMenuPanel" };
		Host.Step();
		// MoveNext is expected to save the next index and send buttonActivation, which nothing
		// here receives, so a no-receiver line is logged.
		camera.SendMessage("MoveNext");
		Assert.Equal(1, UserPrefs.currentVehicle);
		Assert.True(Game.Logged("SendMessage buttonActivation has no receiver!"));
		// After five seconds the camera should be past 3 and at most 10 on x, moving towards or
		// sitting at place 1.
		Host.Play(5);
		Assert.InRange(camera.transform.position.x, 3f, 10f);
		Assert.True(camera.transform.forward.z > 0.1f);
		// Two steps back from index 1 are expected to stop at 0 and not go below it.
		camera.SendMessage("MoveBack");
		camera.SendMessage("MoveBack");
		Assert.Equal(0, UserPrefs.currentVehicle);
	}

	[Fact]
	public void HudEffects_PopupsRiseAndFadeAndLowHealthWarns()
	{
		Game.Start();
		Game.CloseTutorial();
		EventHandler hud = Game.Get<EventHandler>("Attack1");
		Transform popup = GameObject.Find("CoinsWon").transform;
		// The popup starts at full alpha and fades to about half within 0.5 s as it rises. After
		// 3.5 s in all it is hidden and back at y 0.
		hud.SetExtraScore("+50$");
		Assert.Equal(1f, Game.Get<UIPanel>("CoinsWonPanel").alpha);
		Host.Play(0.5f);
		Assert.InRange(Game.Get<UILabel>("CoinsWon").alpha, 0.4f, 0.6f);
		Assert.True(popup.localPosition.y > 0.03f);
		Host.Play(3);
		Assert.Equal(0f, Game.Get<UIPanel>("CoinsWonPanel").alpha);
		Assert.Equal(0f, popup.localPosition.y, 3);

		// Health 11 with the bar at 0.1 should set the health panel to half alpha, sound a warning
		// and flash the blood overlay above alpha 1; the overlay fades below 0.1 within a second.
		hud.playerUpdatedHealth = 11;
		Game.Get<UISlider>("HealthBar").sliderValue = 0.1f;
		Host.Step();
		Assert.Equal(0.5f, Game.Get<UIPanel>("HealthPanel").alpha);
		Assert.True(Game.Logged("sounds healthDownSound"));
		Assert.True(Game.Get<GUITexture>("BloodyScreen").color.a > 1f);
		Host.Play(1);
		Assert.True(Game.Get<GUITexture>("BloodyScreen").color.a < 0.1f);
	}

	[Fact]
	public void SmallBehaviours_LabelsFadesAndOkButtons()
	{
		Game.Start();
		UserPrefs.totalCoins = 75;
		GameObject coins = new GameObject("Coins");
		coins.AddComponent(typeof(UILabel));
		coins.AddComponent(typeof(UpdateCoins));
		GameObject loading = new GameObject("Loading");
		LoadingMenuAdLabel ad = (LoadingMenuAdLabel)loading.AddComponent(typeof(LoadingMenuAdLabel));
		ad.AdText = (UILabel)loading.AddComponent(typeof(UILabel));
		ad.labelBG = new GameObject("AdBackground");
		// The level-complete screen is expected to fade in from near 0 to full alpha within 1.1
		// seconds.
		GameObject fade = (GameObject)Object.Instantiate(Resources.Load("SubMenus/LevelComplete"));
		Host.Step();
		Assert.Equal("75", coins.GetComponent<UILabel>().text);
		Assert.Equal("Any Purchase will remove ads", ad.AdText.text);
		Assert.True(fade.GetComponent<UIPanel>().alpha < 0.1f);
		Host.Play(1.1f);
		Assert.Equal(1f, fade.GetComponent<UIPanel>().alpha);

		Game.Open(GameManager.GameState.THANKYOU);
		Assert.NotNull(GameObject.Find("Background"));
		// On the thank-you screen btnOk closes it; on the reward menu it also asks the host to
		// quit.
		Game.Click("btnOk");
		Assert.Null(GameObject.FindWithTag("LevelThankyou"));
		Game.Open(GameManager.GameState.REWARDMENU);
		Game.Click("btnOk");
		Assert.Null(GameObject.FindWithTag("RewardMenu"));
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void SmallBehaviours_NearThePlayerCleanUpAndHiding()
	{
		Game.Start();
		Host.Step();
		Assert.True(Game.Get<MeshRenderer>("HighlightCircle").enabled);
		Transform bees = GameObject.Find("BeeSwarm").transform;
		// The rotation is saved so that the next frame can show the swarm turning.
		Quaternion turned = bees.rotation;
		Host.Step();
		Assert.True(Game.Get<ParticleSystem>("BeeSwarm").enableEmission);
		Assert.NotEqual(turned.y, bees.rotation.y);
		// Moving the player 40 units away is expected to hide the circle and stop the bees.
		Game.Player.transform.position = Scene.Spot(-40, 0);
		Host.Step();
		Assert.False(Game.Get<MeshRenderer>("HighlightCircle").enabled);
		Assert.False(Game.Get<ParticleSystem>("BeeSwarm").enableEmission);

		GameObject blood = (GameObject)Object.Instantiate(Resources.Load("BloodSplat"), Vector3.zero, Quaternion.identity);
		GameObject effect = new GameObject("Effect");
		effect.AddComponent(typeof(DestroyPaticles));
		effect.SendMessage("DestroyEffect");
		// Both the blood splat and the effect should survive 0.9 s and be gone by 1.1 s.
		Host.Play(0.9f);
		Assert.True(blood != null && effect != null);
		Host.Play(0.2f);
		Assert.True(blood == null && effect == null);

		GameObject target = new GameObject("Deer") { tag = "eat" };
		// The target is (3, 0, 4) from the player, with length 5, so the logged direction is (0.6,
		// 0.0, 0.8), one decimal per Vector3.ToString.
		target.transform.position = Game.Player.transform.position + new Vector3(3, 0, 4);
		new GameObject("Direction").AddComponent(typeof(TargetDirection));
		Host.Step();
		Assert.True(Game.Logged("The angle between lion and deer = (0.6, 0.0, 0.8)"));

		Game.Find("Hud").SendMessage("hidehud");
		Assert.Null(Game.Find("Hud"));
	}

	[Fact]
	public void Services_AnalyticsSignInCoinsAndRestore()
	{
		Game.Start();
		Assert.Contains("design GameLaunch::Splash", GA.Events);
		Manager.ShowLeaderBoard();
		Manager.GoogleSignIn();
		Manager.ShowAchievements();
		Manager.SubmitScore(3, 120);
		Manager.SubmitAchievement();
		// The five calls, made while not signed in, are expected to log five not-signed-in lines
		// in all.
		Assert.Equal(5, Host.Log.FindAll(l => l.Contains("[sign-in] not signed in")).Count);
		Manager.Restore();
		Assert.True(Game.Logged("[store] nothing to restore"));

		Manager.AddCoins(50);
		Constants.ChallengeState = true;
		Manager.AddCoins(50);
		// Worked total: 50, then 150 for the second 50 while the challenge is on, minus 30, gives
		// 170, and the saved prefs should hold the same value.
		Manager.SubtractCoins(30);
		Assert.Equal(170, UserPrefs.totalCoins);
		Assert.Equal(170, PlayerPrefs.GetInt("totalCoins"));

		// With the Amazon build flag set, the analytics manager is expected to send neither design
		// nor error events.
		UserPrefs.isAmazonBuild = true;
		int sent = GA.Events.Count;
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Amazon");
		SingeltonBase<GAManager>.Instance.LogErrorEvent(GA_Error.SeverityType.error, "Amazon");
		Assert.Equal(sent, GA.Events.Count);
	}

	[Fact]
	public void DayAndNight_MenusAtNightPlayTheNightTrack()
	{
		Game.Start();
		DayNightController sky = Game.Get<DayNightController>("DayNightManager");
		Assert.Equal(DayNightController.Phase.DAY, sky.currentPhase);
		// With a 5-second phase, 5.1 seconds of play reach night, and one more phase of play
		// brings day back.
		sky.phaseDuration = 5;
		Host.Play(5.1f);
		Assert.Equal(DayNightController.Phase.NIGHT, sky.currentPhase);
		Game.CloseTutorial();
		// At night, the main menu together with a click sound is expected to choose the night
		// track.
		Manager.ChangeState(GameManager.GameState.MAINMENU);
		Manager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		Assert.Equal("nightBGSound", Music.clip.name);
		Host.Play(sky.phaseDuration);
		Assert.Equal(DayNightController.Phase.DAY, sky.currentPhase);
	}
}
