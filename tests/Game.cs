using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time, each from a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene as the game starts, and plays it as a player would.</summary>
public static class Game
{
	static string prefsFile;

	/// <summary>A first start: no saved progress.</summary>
	public static void Start()
	{
		prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Restart();
	}

	/// <summary>The game started again, reading what the last run saved.</summary>
	public static void Restart()
	{
		Host.Reset(1);
		Host.Echo = false;
		Assembly game = typeof(GameManager).Assembly;
		foreach (Type t in game.GetTypes())
		{
			Clear(t);
			if (t.BaseType != null && t.BaseType.IsGenericType) Clear(t.BaseType);
		}
		PreviewLabs.PlayerPrefs.FilePath = prefsFile;
		foreach (Type t in game.GetTypes())
			if (t != typeof(PreviewLabs.PlayerPrefs) && !t.ContainsGenericParameters && t.TypeInitializer != null) Initialize(t);
		Scene.Register();
		Host.LoadScene(Scene.Name);
		Host.Step();
	}

	// Runs a type's static initializer again, as a new run of the game would.
	static void Initialize(Type t)
	{
		DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
		ILGenerator il = rerun.GetILGenerator();
		il.Emit(OpCodes.Call, t.TypeInitializer);
		il.Emit(OpCodes.Ret);
		rerun.Invoke(null, null);
	}

	static void Clear(Type t)
	{
		if (t.ContainsGenericParameters) return;
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
	}

	public static GameObject Find(string nameOrTag) { return GameObject.FindWithTag(nameOrTag) ?? GameObject.Find(nameOrTag); }
	public static T Get<T>(string nameOrTag) where T : Component { return Find(nameOrTag).GetComponent<T>(); }
	public static float Bar(string tag) { return Get<UISlider>(tag).sliderValue; }
	public static GameObject Player { get { return Find("Player"); } }

	public static void Click(string name) { Assert.True(EventCamera.Click(name), name + " is not on the screen"); Host.Step(); }
	/// <summary>A finger held on a widget for so long, then lifted.</summary>
	public static void Hold(string name, float seconds)
	{
		Assert.True(EventCamera.Press(name), name + " is not on the screen");
		Host.Play(seconds);
		EventCamera.Release(name);
		Host.Step();
	}

	public static void Stick(float x, float y) { Get<EasyMobileJoystick>("Joystick").position = new Vector2(x, y); }

	public static void CloseTutorial() { Click("CloseBtn"); }

	public static string Text(string name) { return Get<UILabel>(name).text; }
	public static GameManager Manager { get { return SingeltonBase<GameManager>.Instance; } }
	public static QuestUIListener Quest { get { return Get<QuestUIListener>("QuestPanel"); } }

	/// <summary>A state that the menu screens outside this code would set, and one frame.</summary>
	public static void Open(GameManager.GameState state)
	{
		Manager.ChangeState(state);
		Host.Step();
	}

	/// <summary>A saved game at this quest, started again.</summary>
	public static void StartAtQuest(int quest)
	{
		Start();
		PreviewLabs.PlayerPrefs.SetInt("currentQuest", quest);
		PreviewLabs.PlayerPrefs.Flush();
		Restart();
	}

	/// <summary>Puts an animal of the scene right in front of the player, facing it.</summary>
	public static GameObject FaceToFace(GameObject animal, float distance)
	{
		Transform p = Player.transform;
		animal.transform.position = p.position + p.forward * distance;
		animal.transform.rotation = p.rotation * Quaternion.Euler(0, 180, 0);
		return animal;
	}

	public static bool Logged(string text) { return Host.Log.Exists(line => line.Contains(text)); }
}
