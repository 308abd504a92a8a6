// The example host: loads the gameplay scene and plays it from commands typed one a line, printing
// what the scripts log, what the speakers play, and on `show` what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// NGUI's event camera, the host's part: a tap or a press reaches a widget only while it is active and
// its collider, if it has one, is enabled; a release reaches the pressed widget while it is active.
public static class EventCamera
{
	/// <summary>
	/// Click and Press go through Hit, so a widget with a disabled collider counts as absent and
	/// the call returns false. Release looks the widget up by name alone, so a press can still be
	/// ended on a widget whose collider was turned off meanwhile.
	/// </summary>
	public static bool Click(string name) { return Deliver(Hit(name), "OnClick", null); }
	public static bool Press(string name) { return Deliver(Hit(name), "OnPress", true); }
	public static bool Release(string name) { return Deliver(GameObject.Find(name), "OnPress", false); }

	/// <summary>
	/// GameObject.Find returns only active objects, so an inactive widget yields null here; an
	/// object with no collider at all still counts as hit.
	/// </summary>
	static GameObject Hit(string name)
	{
		GameObject widget = GameObject.Find(name);
		Collider c = widget == null ? null : widget.GetComponent<Collider>();
		return c == null || c.enabled ? widget : null;
	}

	/// <summary>
	/// Returns true whenever the widget exists, whether or not any script on it handles the
	/// message, because DontRequireReceiver keeps SendMessage from complaining when nothing
	/// receives it.
	/// </summary>
	static bool Deliver(GameObject widget, string message, object value)
	{
		if (widget == null) return false;
		widget.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

public static class Program
{
	const string Usage = "commands: wait SECONDS | stick X Y | click NAME | press NAME | release NAME | touch PHASE X Y | state NAME | show";

	public static void Main()
	{
		Host.Reset(1);
		// The scene's builder and prefabs have to be registered before LoadScene looks the scene
		// up by Scene.Name.
		Scene.Register();
		Host.LoadScene(Scene.Name);
		Host.Step();
		string line;
		// The quit request is checked before each read, so the loop ends either at end of input or
		// once the host reports a quit, without reading another line.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without an echo, so a command
			// script can carry its own remarks.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try
			{
				// A missing word raises IndexOutOfRangeException, an unparsable number
				// FormatException, and an unknown enum name ArgumentException; each of these
				// prints the usage and the loop goes on, while any other exception ends the
				// program.
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine(Usage);
			}
		}
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse with a dot whatever the machine's locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Run(string[] words)
	{
		// All words after the command, joined by single spaces, so a name with a space such as
		// "Main Camera" survives the split; "state" reads its enum name from here too.
		string name = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
		case "wait":
			Host.Play(Number(words[1]));
			break;
		case "stick":
			GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>().position = new Vector2(Number(words[1]), Number(words[2]));
			break;
		case "click":
		case "press":
		case "release":
			// After any of the three, the host steps once even when nothing was delivered, so a
			// press and its release are always a step apart.
			bool delivered = words[0] == "click" ? EventCamera.Click(name) : words[0] == "press" ? EventCamera.Press(name) : EventCamera.Release(name);
			if (!delivered) Console.WriteLine(name + " is not on the screen");
			Host.Step();
			break;
		case "touch":
			// The phase name is matched ignoring case, so "touch began 100 200" and "touch Began
			// 100 200" are the same command.
			Host.SetTouch((TouchPhase)Enum.Parse(typeof(TouchPhase), words[1], true), Number(words[2]), Number(words[3]));
			Host.Step();
			break;
		case "state":
			SingeltonBase<GameManager>.Instance.ChangeState((GameManager.GameState)Enum.Parse(typeof(GameManager.GameState), name, true));
			Host.Step();
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine(Usage);
			break;
		}
	}

	static string Value(string tag)
	{
		GameObject go = GameObject.FindWithTag(tag);
		// Prints "-" when no active object has the tag; otherwise the slider value to two
		// decimals, so 0.5 prints as "0.50".
		return go == null ? "-" : go.GetComponent<UISlider>().sliderValue.ToString("F2", CultureInfo.InvariantCulture);
	}

	static bool Visible(Transform t)
	{
		// Walks from the transform up through every ancestor; any UIPanel with alpha at or below
		// zero hides it, so a CoinsWon label stays hidden while the panel that Scene builds above
		// it keeps alpha 0.
		for (; t != null; t = t.parent)
			if (t.GetComponent<UIPanel>() != null && t.GetComponent<UIPanel>().alpha <= 0) return false;
		return true;
	}

	static void Show()
	{
		Console.WriteLine("| Coins " + UserPrefs.totalCoins + " | animals left to unlock " + Text("LevelNumber") + " | XP " + Text("ExperiencePercentage"));
		Console.WriteLine("| health " + Value("HealthBar") + " | energy " + Value("EnergyBar") + " | hunger " + Value("HungerBar")
			+ " | XP bar " + Value("ExperienceBar") + " | run " + (GameObject.FindWithTag("RunToggle").GetComponent<UICheckbox>().isChecked ? "on" : "off"));
		foreach (string button in new[] { "EatButton", "DigBtn" })
		{
			GameObject go = GameObject.Find(button);
			// A button counts as shown only when it is active, its collider is enabled, and no
			// panel above it has faded out.
			if (go != null && go.GetComponent<Collider>().enabled && Visible(go.transform))
				Console.WriteLine("| " + button + " shown, progress " + Value(button == "EatButton" ? "EatProgressBar" : "DigProgressBar"));
		}
		foreach (string popup in new[] { "CoinsWon", "XPWon" })
			if (GameObject.Find(popup) != null && Visible(GameObject.Find(popup).transform)) Console.WriteLine("| popup " + Text(popup));
		LevelTimer timer = GameObject.FindWithTag("Thumb").GetComponent<LevelTimer>();
		Console.WriteLine("| time left " + timer.timeLeft.ToString("F0", CultureInfo.InvariantCulture) + " s");
		QuestUIListener quest = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();
		Console.WriteLine("| " + quest.lbl_questNumber.text + " | " + quest.lbl_reward.text.Replace("\n", " | "));
		UIFilledSprite[] images = { quest.image_1, quest.image_2, quest.image_3 };
		UILabel[] labels = { quest.lbl_1, quest.lbl_2, quest.lbl_3 };
		for (int i = 0; i < 3; i++)
			if (Visible(labels[i].transform)) Console.WriteLine("|   " + images[i].spriteName + " " + labels[i].text);
		if (Visible(quest.lbl_specialQuest.transform)) Console.WriteLine("|   " + quest.lbl_specialQuest.text);
		// These are reported just for being active, since Find and FindWithTag only return active
		// objects.
		foreach (GameObject go in new[] { GameObject.Find("NextQuest"), GameObject.Find("Callout"), GameObject.FindWithTag("SwipeUI"), GameObject.Find("MainMenu") })
			if (go != null) Console.WriteLine("| " + go.name + " shown");
		foreach (string menu in new[] { "Tutorial", "EvolveMenu", "FamilyMenu", "LevelThankyou", "RewardMenu" })
		{
			GameObject root = GameObject.FindWithTag(menu);
			if (root == null) continue;
			Console.WriteLine("| " + menu + ":");
			// Only labels whose objects are active in the hierarchy are listed; Under walks the
			// whole subtree below the menu root.
			foreach (UILabel label in Under(root.transform).Select(t => t.GetComponent<UILabel>()).Where(l => l != null && l.gameObject.activeInHierarchy))
				Console.WriteLine("|   " + label.name + ": " + label.text);
			foreach (string bar in new[] { "Attack", "Energy", "Health", "Family1", "Family2" })
			{
				// Counts children named like "Attackbar_3" whose first sprite below them reads
				// "bar-fill"; the line is printed only when the menu has bars with that prefix, so
				// EvolveMenu reports Attack, Energy and Health, and FamilyMenu Family1 and
				// Family2.
				int filled = Under(root.transform).Count(t => t.name.StartsWith(bar + "bar_") && t.GetComponentInChildren<UISprite>() != null && t.GetComponentInChildren<UISprite>().spriteName == "bar-fill");
				if (Under(root.transform).Any(t => t.name.StartsWith(bar + "bar_"))) Console.WriteLine("|   " + bar + " bars filled: " + filled + " / 10");
			}
		}
		Transform player = GameObject.FindWithTag("Player").transform;
		Console.WriteLine("| player at " + player.position + " heading " + player.eulerAngles.y.ToString("F0", CultureInfo.InvariantCulture));
		foreach (string tag in new[] { "Type1Animal", "Type2Animal", "Type3Animal", "DeadAnimal", "Burrow", "HoneyComb" })
			foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
			{
				float distance = Vector3.Distance(go.transform.position, player.position);
				// Objects farther than 30 units from the player are left out.
				if (distance > 30) continue;
				// Rotating the offset by minus the player's yaw puts it in the player's frame, z
				// forward and x right: at yaw 90, an animal 5 units along world +z comes out at
				// local x -5, z 0, printed as "ahead left" because zero counts as ahead.
				Vector3 local = Quaternion.Euler(0, -player.eulerAngles.y, 0) * (go.transform.position - player.position);
				// The first slider among the children, which for an animal is the health bar that
				// Scene.Body builds.
				UISlider health = go.GetComponentInChildren<UISlider>();
				Console.WriteLine("|   " + go.name + " " + distance.ToString("F1", CultureInfo.InvariantCulture) + " away, " + (local.z >= 0 ? "ahead" : "behind")
					+ (local.x >= 0 ? " right" : " left") + (health == null ? "" : ", health " + health.sliderValue.ToString("F2", CultureInfo.InvariantCulture))
					+ (IsDead(go) ? ", dead" : ""));
			}
	}

	static string Text(string nameOrTag)
	{
		// The tag is tried first, then the name: "LevelNumber" is found by its tag, "CoinsWon"
		// only by its name.
		GameObject go = GameObject.FindWithTag(nameOrTag) ?? GameObject.Find(nameOrTag);
		return go == null ? "-" : go.GetComponent<UILabel>().text;
	}

	static bool IsDead(GameObject go)
	{
		// The three controller types are tried in order; an object with none of them, such as a
		// burrow, is never reported dead.
		return go.GetComponent<Type1NPCAnimalController>() != null ? go.GetComponent<Type1NPCAnimalController>().isDead
			: go.GetComponent<Type2NPCAnimalController>() != null ? go.GetComponent<Type2NPCAnimalController>().isDead
			: go.GetComponent<Type3NPCAnimalController>() != null && go.GetComponent<Type3NPCAnimalController>().isDead;
	}

	static System.Collections.Generic.IEnumerable<Transform> Under(Transform root)
	{
		// Depth-first, parents before their children, without the root itself; the walk is lazy,
		// so each Count or Any in Show walks the tree again.
		foreach (Transform child in root)
		{
			yield return child;
			foreach (Transform t in Under(child)) yield return t;
		}
	}
}
