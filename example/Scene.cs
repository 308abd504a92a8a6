// The host's part, in Unity's place: builds the gameplay scene "Test1 HB" in code (Unity scenes are
// not written) and registers the prefabs that the scripts load from Resources.
using System;
using System.Linq;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// The same name registers the scene and loads it in Program.Main.
	/// </summary>
	public const string Name = "Test1 HB";

	// Where PlayerPosition puts the player, and the way it faces.
	public static readonly Vector3 Spawn = new Vector3(180.2753f, -0.02388844f, -25.36519f);
	static readonly Quaternion facing = Quaternion.Euler(0, 160, 0);

	// Indexed by PreyBO.animalID.
	static readonly string[] Kinds = { "Lion", "Lioness", "Bear", "Zebra", "Buffalo", "Fox", "Anaconda", "Deer", "WildCat", "Wolf", "Hare", "Rat", "Rhino", "Elephant", "Stag", "Sheep", "Goat" };
	/// <summary>
	/// Kinds in this list get the Type1 controller and tag, three health rounds and the heavier
	/// attack clip; those in type3 get no attack clip; every other kind is Type2.
	/// </summary>
	static readonly string[] type1 = { "Lion", "Lioness", "Bear", "Zebra", "Buffalo", "Rhino", "Elephant" };
	static readonly string[] type3 = { "Hare", "Rat", "Sheep" };

	/// <summary>A point so far ahead of the spawn point and so far to its right.</summary>
	public static Vector3 Spot(float ahead, float right) { return Spawn + facing * new Vector3(right, 0, ahead); }

	public static void Register()
	{
		Host.RegisterScene(Name, 2, Build);
		// Each iteration captures its own kind, so each factory builds its own animal; the paths
		// match those that Build loads into SpawnManager.
		foreach (string kind in Kinds) Host.RegisterPrefab("Animals/" + kind, () => Animal(kind));
		Host.RegisterPrefab("Quests/MeatSnatchLion", () => MeatSnatch("Lion"));
		Host.RegisterPrefab("Quests/MeatSnatchBear", () => MeatSnatch("Bear"));
		Host.RegisterPrefab("SupportAnimal/SupportDog1", () => Dog(1));
		Host.RegisterPrefab("SupportAnimal/SupportDog2", () => Dog(2));
		Host.RegisterPrefab("SubMenus/EvolveMenu", EvolveMenu);
		Host.RegisterPrefab("SubMenus/FamilyMenu", FamilyMenu);
		Host.RegisterPrefab("SubMenus/LevelThankyou", Thankyou);
		Host.RegisterPrefab("SubMenus/RewardMenu", RewardMenu);
		Host.RegisterPrefab("SubMenus/LevelComplete", () => Make("LevelComplete", "Untagged", null, typeof(UIPanel), typeof(LevelCompleteFade)));
		Host.RegisterPrefab("Single Joystick", () => Make("Single Joystick", "Single Joystick", null));
		foreach (string path in new[] { "BloodSplat", "Effects/LevelUpEffect", "Effects/DigEffect", "Effects/WaterSplashEffect", "Effects/UpgradeEffect", "Effects/StinkSpray", "VenomEffect" })
			Host.RegisterPrefab(path, () => Make(path.Substring(path.LastIndexOf('/') + 1), "Untagged", null, typeof(ParticleSystem), typeof(DestroyParticles)));
	}

	/// <summary>
	/// With a parent, the object is moved onto the parent's origin; without one it keeps the
	/// default world position. The components are added in the order given.
	/// </summary>
	static GameObject Make(string name, string tag, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null)
		{
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
		}
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

	static UILabel Label(string name, Transform parent, string text = "") { UILabel l = Get<UILabel>(Make(name, "Untagged", parent, typeof(UILabel))); l.text = text; return l; }

	/// <summary>
	/// The BoxCollider added after the scripts is what EventCamera.Hit checks, so disabling it
	/// takes a button off the screen for clicks and presses.
	/// </summary>
	static GameObject Button(string name, Transform parent, params Type[] scripts)
	{
		GameObject go = Make(name, "Untagged", parent, scripts);
		go.AddComponent(typeof(BoxCollider));
		return go;
	}

	/// <summary>
	/// faceSpawn turns the object toward the spawn point, otherwise away from it; dropping y keeps
	/// it upright. The Fox at Spot(12, 0) faces back toward the player, the others look outward.
	/// </summary>
	static GameObject Place(GameObject go, Vector3 position, bool faceSpawn)
	{
		go.transform.position = position;
		Vector3 look = faceSpawn ? Spawn - position : position - Spawn;
		go.transform.rotation = Quaternion.LookRotation(new Vector3(look.x, 0, look.z));
		return go;
	}

	static void Build()
	{
		// The managers come first: the experience manager reads the saved quest that the others use.
		GameObject manager = Make("Manager", "Manager", null, typeof(ExperienceManager), typeof(HealthManager), typeof(SpawnManager), typeof(AnimalUnlockManger));
		// The array follows Kinds, so its index matches PreyBO.animalID as SpawnManager expects;
		// Register must have run, or Resources.Load finds nothing.
		Get<SpawnManager>(manager).animalPrefabs = Kinds.Select(k => (GameObject)Resources.Load("Animals/" + k)).ToArray();

		Make("GameManager", "Untagged", null, typeof(GameManager));
		Make("GAManager", "Untagged", null, typeof(GAManager));
		Make("DayNightManager", "DayNightManager", null, typeof(DayNightController));
		SoundManager sound = Get<SoundManager>(Make("SoundManager", "Untagged", null, typeof(AudioSource), typeof(SoundManager)));
		// Each public AudioClip field on SoundManager gets a clip named after the field, so the
		// sound scripts find none of them null.
		foreach (var field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip))) field.SetValue(sound, new AudioClip(field.Name));
		sound.gamePlayEffectsSource = Get<AudioSource>(Make("Effects", "Untagged", sound.transform, typeof(AudioSource)));
		sound.vehicleEngineSoundSource = Get<AudioSource>(Make("Engine", "Untagged", sound.transform, typeof(AudioSource)));
		sound.rainthunderSoundSource = Get<AudioSource>(Make("RainThunder", "Untagged", sound.transform, typeof(AudioSource)));
		SubMenuManager subMenus = Get<SubMenuManager>(Make("SubMenuManager", "Untagged", null, typeof(SubMenuManager)));
		// The background and the main menu start inactive; MenuManager.StartMenu activates
		// mainMenu, after which Show lists MainMenu.
		subMenus.background = Make("Background", "Untagged", subMenus.transform);
		subMenus.background.SetActive(false);
		MenuManager menus = Get<MenuManager>(Make("MenuManager", "Untagged", null, typeof(MenuManager)));
		menus.mainMenu = Make("MainMenu", "Untagged", menus.transform);
		menus.mainMenu.SetActive(false);

		BuildHud();
		BuildPlayer();

		GameObject camera = Make("Main Camera", "MainCamera", null, typeof(QuestManager), typeof(CameraRotationController));
		// Spot(-6, 0) is six units behind the spawn point along its facing, and three more are
		// added upward.
		camera.transform.position = Spot(-6, 0) + new Vector3(0, 3, 0);
		QuestManager quests = Get<QuestManager>(camera);
		quests.questText = Label("QuestText", camera.transform);
		// The carrion spots lie ahead-right, ahead-left and behind-right of the spawn point, where
		// a meat snatch quest can place its group.
		quests.snatchQuestSpawnLocArr = new[] { Make("CarrionSpot1", "Untagged", null), Make("CarrionSpot2", "Untagged", null), Make("CarrionSpot3", "Untagged", null) };
		quests.snatchQuestSpawnLocArr[0].transform.position = Spot(18, 10);
		quests.snatchQuestSpawnLocArr[1].transform.position = Spot(18, -10);
		quests.snatchQuestSpawnLocArr[2].transform.position = Spot(-18, 6);
		quests.meatSnatchLion = (GameObject)Resources.Load("Quests/MeatSnatchLion");
		quests.meatSnatchBear = (GameObject)Resources.Load("Quests/MeatSnatchBear");

		// The "Joystick" tag is what Program's stick command finds.
		Make("Joystick", "Joystick", null, typeof(EasyMobileJoystick));
		Make("JoystickSpawner", "Untagged", null, typeof(JoyStickInsantiate));
		BuildQuestPanel();
		BuildTutorial();
		BuildWorld(manager);
	}

	static void BuildHud()
	{
		// Each bar is tagged with its own name, so Program.Value reads it by that tag.
		foreach (string bar in new[] { "ExperienceBar", "EnergyBar", "HungerBar", "HealthBar", "EatProgressBar", "DigProgressBar" })
			Make(bar, bar, null, typeof(UISlider));
		Label("LevelNumber", null).tag = "LevelNumber";
		Label("ExperiencePercentage", null).tag = "ExperiencePercentage";
		Make("UpdateCoins", "Untagged", null, typeof(UILabel), typeof(UpdateCoins));
		Button("RunToggle", null, typeof(UICheckbox)).tag = "RunToggle";
		Make("StinkBombEnable", "StinkBombEnable", null);
		Make("Hud", "Hud", null, typeof(HideHud));
		Make("HealthPanel", "HealthPanel", null, typeof(UIPanel));
		Make("BloodyScreen", "Untagged", null, typeof(GUITexture));
		Make("Thumb", "Thumb", null, typeof(LevelTimer));
		foreach (string popup in new[] { "CoinsWon", "XPWon" })
		{
			GameObject panel = Make(popup + "Panel", "Untagged", null, typeof(UIPanel));
			// Alpha 0 keeps the popup label hidden for Program.Visible until its panel is faded
			// in.
			Get<UIPanel>(panel).alpha = 0;
			Label(popup, panel.transform);
		}
		GameObject eatPanel = Make("EatButtonPanel", "EatButtonPanel", null, typeof(UIPanel));
		GameObject digPanel = Make("DigButtonPanel", "DigButtonPanel", null, typeof(UIPanel));
		// The "Attack" tag names this button for the scripts that look it up.
		Button("Attack1", null, typeof(EventHandler)).tag = "Attack";
		// Hidden until the player stands at a burrow.
		Button("DigBtn", digPanel.transform, typeof(BurrowsHandler)).GetComponent<Collider>().enabled = false;
		// The Eat and Reset buttons' handlers only take their OnPress and OnClick, which reach a
		// disabled script, and use nothing that Start sets; Attack1's handler alone runs the HUD.
		Button("EatButton", eatPanel.transform, typeof(EventHandler)).GetComponent<EventHandler>().enabled = false;
		// This button carries PauseResume, whose pauseGame stops game time by setting
		// Time.timeScale to 0.
		Button("ResetButton", null, typeof(EventHandler), typeof(PauseResume)).GetComponent<EventHandler>().enabled = false;
	}

	static void BuildPlayer()
	{
		GameObject player = Make("Player", "Player", null, typeof(PlayerController), typeof(PlayerPosition), typeof(Animator), typeof(Rigidbody), typeof(Collider));
		player.transform.position = Spawn;
		Collider body = Get<Collider>(player);
		// A trigger rather than a solid body, with a 1.5 reach for touching burrows, water and
		// other triggers.
		body.isTrigger = true;
		body.radius = 1.5f;
		Animator anim = Get<Animator>(player);
		foreach (string attack in new[] { "IsAttack1", "IsAttack2", "IsAttack3" }) anim.AddClip(attack, 1f, false, 0.5f, "deliverAttack");
		anim.AddClip("IsEat", 2f, false, 0.3f, "eatAnimal", 2f, "isEatFalse");
		anim.AddClip("IsDig", 2f, false, 0.3f, "dustEffectOnDig", 1f, "digAnimal", 2f, "isDigFalse");
		// The two SupportPosition points sit 1.2 to either side of the player and 1.5 behind.
		Make("SupportPosition1", "SupportPosition", player.transform).transform.localPosition = new Vector3(-1.2f, 0, -1.5f);
		Make("SupportPosition2", "SupportPosition", player.transform).transform.localPosition = new Vector3(1.2f, 0, -1.5f);
		Make("SprayPosition", "SprayPosition", player.transform);
		Make("EmptyBody", "Untagged", player.transform);
	}

	static void BuildQuestPanel()
	{
		GameObject go = Make("QuestPanel", "QuestPanel", null, typeof(UIPanel), typeof(QuestUIListener), typeof(QuestPanelCalloutController));
		QuestUIListener ui = Get<QuestUIListener>(go);
		UIPanel[] panels = new UIPanel[3];
		UIFilledSprite[] images = new UIFilledSprite[3];
		UILabel[] labels = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			// Each quest row is a panel holding an image and a label; Show prints a row only while
			// its label is visible.
			panels[i] = Get<UIPanel>(Make("Panel" + (i + 1), "Untagged", go.transform, typeof(UIPanel)));
			images[i] = Get<UIFilledSprite>(Make("Image" + (i + 1), "Untagged", panels[i].transform, typeof(UIFilledSprite)));
			labels[i] = Label("Label" + (i + 1), panels[i].transform);
		}
		ui.panel_1 = panels[0]; ui.panel_2 = panels[1]; ui.panel_3 = panels[2];
		ui.image_1 = images[0]; ui.image_2 = images[1]; ui.image_3 = images[2];
		ui.lbl_1 = labels[0]; ui.lbl_2 = labels[1]; ui.lbl_3 = labels[2];
		ui.lbl_reward = Label("Reward", go.transform);
		ui.lbl_questNumber = Label("QuestNumber", go.transform);
		ui.panel_specialQuest = Get<UIPanel>(Make("SpecialQuest", "Untagged", go.transform, typeof(UIPanel)));
		// At alpha 0 the special quest label stays hidden until the panel is raised.
		ui.panel_specialQuest.alpha = 0;
		ui.lbl_specialQuest = Label("SpecialQuestLabel", ui.panel_specialQuest.transform);
		ui.panel_nextQuest = Make("NextQuest", "Untagged", go.transform);
		ui.lbl_nextQuest = Label("NextQuestLabel", ui.panel_nextQuest.transform, "Next quest");
		// The next-quest label is made first and the panel deactivated afterwards, so Show does
		// not list NextQuest until something activates it.
		ui.panel_nextQuest.SetActive(false);
		QuestPanelCalloutController callout = Get<QuestPanelCalloutController>(go);
		callout.callout = Make("Callout", "Untagged", go.transform);
		// Inactive until QuestPanelCalloutController.showCallout turns it on.
		callout.callout.SetActive(false);
	}

	static void BuildTutorial()
	{
		GameObject tutorial = Make("Tutorial", "Tutorial", null);
		UILabel challenge = Label("ChallengeText", tutorial.transform);
		// The close button also carries CancelTutorial, which brings up the swipe hint once it has
		// been given one.
		Button("CloseBtn", tutorial.transform, typeof(TotorialListener), typeof(CancelTutorial));
		Button("AcceptBtn", tutorial.transform, typeof(TotorialListener));
		Button("RejectBtn", tutorial.transform, typeof(TotorialListener));
		// Runs after all three buttons exist, since FindChild looks each one up by name; all three
		// listeners share the one ChallengeText label.
		foreach (TotorialListener l in new[] { "CloseBtn", "AcceptBtn", "RejectBtn" }.Select(n => Get<TotorialListener>(tutorial.transform.FindChild(n).gameObject)))
			l.challengeText = challenge;
		// The swipe hint is active from the start, so Show lists SwipeUI until it is removed.
		Button("SwipeUI", null, typeof(DestroySwipeUI)).tag = "SwipeUI";
	}

	static void BuildWorld(GameObject manager)
	{
		Place(Animal("Fox"), Spot(12, 0), true);
		Place(Animal("Hare"), Spot(2, 22), false);
		Place(Animal("Deer"), Spot(-24, 2), false);
		Place(Animal("Goat"), Spot(22, 22), false);
		Place(Animal("Rat"), Spot(-18, 18), false);
		Place(Animal("Sheep"), Spot(-18, -18), false);
		Place(Animal("WildCat"), Spot(26, -14), false);
		Place(Animal("Wolf"), Spot(0, -28), false);
		Place(Animal("Stag"), Spot(-32, 10), false);
		Place(Animal("Stag"), Spot(-32, 14), false);
		Place(Animal("Lioness"), Spot(44, 0), false);
		Place(Animal("Bear"), Spot(38, 30), false);
		Place(Animal("Zebra"), Spot(34, -34), false);
		Place(Animal("Buffalo"), Spot(-40, -30), false);
		Place(Animal("Buffalo"), Spot(-44, -30), false);
		AnimalUnlockManger unlock = Get<AnimalUnlockManger>(manager);
		unlock.lion = Place(Animal("Lion"), Spot(50, 20), false);
		unlock.snake = Place(Animal("Anaconda"), Spot(20, -30), false);
		unlock.rhino = Place(Animal("Rhino"), Spot(-50, 0), false);
		unlock.elephant = Place(Animal("Elephant"), Spot(0, 50), false);
		// The locked animals are placed and then deactivated; AnimalUnlockManger.Start reactivates
		// those the saved unlock flags name.
		foreach (GameObject locked in new[] { unlock.lion, unlock.snake, unlock.rhino, unlock.elephant }) locked.SetActive(false);

		// Two burrows for digging; the highlight circle marks the first of them.
		Trigger("Burrow", "Burrow", Spot(5, 6), 1f, typeof(BurrowsHandler));
		Trigger("Burrow", "Burrow", Spot(-8, 10), 1f, typeof(BurrowsHandler));
		Make("HighlightCircle", "Untagged", null, typeof(MeshRenderer), typeof(HighlightCircleController)).transform.position = Spot(5, 6);
		GameObject hive = Trigger("BeeHive", "HoneyComb", Spot(6, -6), 1f, typeof(HoneyCombController));
		Make("BeeSwarm", "Untagged", hive.transform, typeof(ParticleSystem), typeof(BeeSwarmEffect));
		Trigger("HoneyComb", "HoneyComb", Spot(-6, -4), 1f, typeof(HoneyCombController));
		Trigger("Water", "Water", Spot(-12, -10), 3f);
		// Trees and the rock get solid colliders; the burrows, hives and water stay triggers.
		Trigger("Tree", "Tree", Spot(20, 5), 1f).GetComponent<Collider>().isTrigger = false;
		Trigger("Tree", "Tree", Spot(-15, 4), 1f).GetComponent<Collider>().isTrigger = false;
		Trigger("Rock", "Rock", Spot(10, -20), 1.5f).GetComponent<Collider>().isTrigger = false;
	}

	static GameObject Trigger(string name, string tag, Vector3 position, float radius, params Type[] scripts)
	{
		GameObject go = Make(name, tag, null, scripts);
		go.transform.position = position;
		// The collider is added after the scripts, and its radius sets how near something must
		// come to touch the object.
		Collider c = (Collider)go.AddComponent(typeof(Collider));
		c.isTrigger = true;
		c.radius = radius;
		return go;
	}

	/// <summary>An animal of the kind, with its controller, animator clips, body and health bar.</summary>
	static GameObject Animal(string kind)
	{
		// For example, "Fox" is in neither list, so it gets the Type2 controller, the
		// "Type2Animal" tag, a one-round health bar and the deliverAttackType2 clip, while "Hare"
		// is Type3 and gets no attack clip.
		bool isType1 = type1.Contains(kind), isType3 = type3.Contains(kind);
		Type controller = isType1 ? typeof(Type1NPCAnimalController) : isType3 ? typeof(Type3NPCAnimalController) : typeof(Type2NPCAnimalController);
		GameObject go = Body(kind, isType1 ? "Type1Animal" : isType3 ? "Type3Animal" : "Type2Animal", controller, isType1);
		Animator anim = Get<Animator>(go);
		if (isType1) anim.AddClip("IsAttack", 1.5f, true, 0.8f, "deliverAttackType1");
		else if (kind == "Anaconda") anim.AddClip("IsAttack", 1.2f, true, 0.5f, "instantiateVenomEffect", 0.6f, "deliverAttackType2");
		else if (!isType3) anim.AddClip("IsAttack", 1.2f, true, 0.6f, "deliverAttackType2");
		// Only the Anaconda gets a SpitPos child.
		if (kind == "Anaconda") Make("SpitPos", "Untagged", go.transform);
		return go;
	}

	static GameObject Body(string name, string tag, Type controller, bool threeRounds)
	{
		GameObject go = Make(name, tag, null, controller, typeof(Animator), typeof(CharacterController));
		Get<CharacterController>(go).radius = 1.2f;
		// The health bar child carries the UISlider that Program.Show reads; the three Health
		// sprites are added only for animals with three health rounds.
		GameObject bar = Make(name + "HealthBar", "Untagged", go.transform, typeof(UISlider), typeof(UIPanel));
		if (threeRounds)
			for (int i = 1; i <= 3; i++) Make("Health" + i, "Untagged", bar.transform, typeof(UISprite));
		return go;
	}

	// Carrion with a lion or a bear guarding it.
	static GameObject MeatSnatch(string guard)
	{
		GameObject group = Make("MeatSnatch" + guard, "Untagged", null);
		// The carrion is tagged "DeadAnimal", so Show lists it within 30 units of the player; the
		// guard stands 3 units along the group's x axis.
		GameObject carrion = Make("Carrion", "DeadAnimal", group.transform, typeof(CarrionController), typeof(Collider));
		Get<Collider>(carrion).radius = 1.2f;
		// The guard carries the Type1 tag and three health rounds but MeatSnatchAnimalController,
		// whose attack clip also calls endAttackType1.
		GameObject snatcher = Body(guard, "Type1Animal", typeof(MeatSnatchAnimalController), true);
		snatcher.transform.parent = group.transform;
		snatcher.transform.localPosition = new Vector3(3, 0, 0);
		Get<Animator>(snatcher).AddClip("IsAttack", 1.5f, true, 0.8f, "deliverAttackType1", 1.4f, "endAttackType1");
		return group;
	}

	static GameObject Dog(int number)
	{
		// The tags SupportPlayer1 and SupportPlayer2 tell the two dogs apart.
		GameObject go = Make("SupportDog" + number, "SupportPlayer" + number, null, typeof(SupportController), typeof(Animator));
		Animator anim = Get<Animator>(go);
		anim.AddClip("IsAttack1", 1f, false, 0.5f, "deliverAttack");
		anim.AddClip("IsAttack2", 1f, false, 0.5f, "deliverAttack");
		return go;
	}

	static GameObject Bars(string prefix, Transform parent)
	{
		for (int i = 1; i <= 10; i++)
			Get<UISprite>(Make("Fill", "Untagged", Make(prefix + "bar_" + i, "Untagged", parent).transform, typeof(UISprite))).spriteName = "bar-empty";
		return parent.gameObject;
	}

	static GameObject EvolveMenu()
	{
		GameObject menu = Make("EvolveMenu", "EvolveMenu", null);
		UILabel coins = Label("Coins", menu.transform), health = Label("HealthPrice", menu.transform);
		UILabel attack = Label("AttackPrice", menu.transform), energy = Label("EnergyPrice", menu.transform);
		foreach (string name in new[] { "btnAttacKPurchase", "btnEnergyPurchase", "btnHealthPurchase", "btnBack" })
		{
			// The four buttons share one listener type and the same price and coin labels, so only
			// the button's name tells them apart; each gets a Background child.
			EvolveMenuListener l = Get<EvolveMenuListener>(Button(name, menu.transform, typeof(EvolveMenuListener)));
			Make("Background", "Untagged", l.transform);
			l.Coins = coins; l.healthLabel = health; l.AttackLabel = attack; l.EnergyLabel = energy;
		}
		foreach (string prefix in new[] { "Attack", "Energy", "Health" }) Bars(prefix, menu.transform);
		return menu;
	}

	static GameObject FamilyMenu()
	{
		GameObject menu = Make("FamilyMenu", "FamilyMenu", null);
		UILabel coins = Label("Coins", menu.transform);
		UILabel price1 = Label("Family1Price", menu.transform), price2 = Label("Family2Price", menu.transform);
		UILabel unlock1 = Label("Family1Unlock", menu.transform, "Unlock"), unlock2 = Label("Family2Unlock", menu.transform, "Unlock");
		UILabel about1 = Label("Family1Description", menu.transform, "Strength"), about2 = Label("Family2Description", menu.transform, "Strength");
		GameObject bars1 = Bars("Family1", Make("Family1Bars", "Untagged", menu.transform).transform);
		GameObject bars2 = Bars("Family2", Make("Family2Bars", "Untagged", menu.transform).transform);
		// As in the evolve menu, the three buttons share every label and both bar groups, so only
		// the button name tells the listeners apart.
		foreach (string name in new[] { "btnFamily1Purchase", "btnFamily2Purchase", "btnBack" })
		{
			FamilyMenuListener l = Get<FamilyMenuListener>(Button(name, menu.transform, typeof(FamilyMenuListener)));
			Make("Background", "Untagged", l.transform);
			l.Coins = coins; l.family1PriceLabel = price1; l.family2PriceLabel = price2;
			l.family1UnlockLabel = unlock1; l.family2UnlockLabel = unlock2;
			l.family1LabelDescription = about1; l.family2LabelDescription = about2;
			l.family1Bars = bars1; l.family2Bars = bars2;
		}
		return menu;
	}

	static GameObject RewardMenu()
	{
		GameObject popup = Make("RewardMenu", "RewardMenu", null);
		Button("btnOk", popup.transform, typeof(LevelRewardMenu));
		return popup;
	}

	static GameObject Thankyou()
	{
		GameObject popup = Make("LevelThankyou", "LevelThankyou", null);
		// The OK button's listener writes the coin reward to the CoinsReward label made here.
		Get<LevelThankyouListener>(Button("btnOk", popup.transform, typeof(LevelThankyouListener))).CoinsReward = Label("CoinsReward", popup.transform);
		return popup;
	}
}
