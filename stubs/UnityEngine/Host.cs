// Stand-in for Unity's player loop (Unity can't run here), and the small host surface that the
// example and the tests use in Unity's place: register scenes and prefabs, load a scene, play
// frames, set touches and the screen, read what was printed, and reset everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Timer
		{
			public MonoBehaviour target;
			public string method;
			public IEnumerator routine;
			public float at;
			public int afterFrame;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static bool buildingAsset, quit;
		internal static string pendingScene;
		static Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
		static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
		static List<Timer> timers = new List<Timer>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();
		static Dictionary<string, List<MethodInfo>> methods = new Dictionary<string, List<MethodInfo>>();

		/// <summary>Seconds a frame lasts before Time.timeScale.</summary>
		public static float FrameStep = 0.02f;
		/// <summary>Every line printed by Debug and the speakers, in order.</summary>
		public static List<string> Log = new List<string>();
		/// <summary>The exceptions that scripts threw; as in Unity, each is logged and the frame goes on.</summary>
		public static List<string> Exceptions = new List<string>();
		/// <summary>Whether printed lines also go to the console.</summary>
		public static bool Echo = true;
		static int Frame;
		/// <summary>True once a script called Application.Quit.</summary>
		public static bool QuitRequested { get { return quit; } }

		public static void Reset(int seed)
		{
			foreach (GameObject go in scene.ToArray()) Mark(go);
			scene.Clear();
			scenes.Clear();
			prefabs.Clear();
			assets.Clear();
			timers.Clear();
			destroys.Clear();
			contacts.Clear();
			Log.Clear();
			Exceptions.Clear();
			Input.touches.Clear();
			Random.source = new System.Random(seed);
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Screen.width = 1280;
			Screen.height = 720;
			Application.loadedLevel = 0;
			pendingScene = null;
			quit = false;
			Frame = 0;
		}

		public static void RegisterScene(string name, int index, Action build) { scenes[name] = new KeyValuePair<int, Action>(index, build); }

		/// <summary>A prefab that Resources.Load gives under this path; built once, outside the scene.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }

		public static void LoadScene(string name)
		{
			KeyValuePair<int, Action> entry;
			if (!scenes.TryGetValue(name, out entry))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad && (go.hideFlags & HideFlags.DontSave) == 0) DestroyNow(go);
			Application.loadedLevel = entry.Key;
			entry.Value();
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>One finger on the screen from the next frame on; it begins, moves or lifts.</summary>
		public static void SetTouch(TouchPhase phase, float x, float y)
		{
			Input.touches.Clear();
			Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
		}

		public static void Play(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameStep); i > 0 && !quit; i--) Step();
		}

		public static void Step()
		{
			Frame++;
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Behaviours(false))
			{
				if (mb.started || !Runs(mb)) continue;
				mb.started = true;
				Call(mb, "Start", null);
			}
			// FixedUpdate runs exactly once per frame with the frame's deltaTime; Unity runs it
			// zero or more times per frame on its own fixed step, and Time.deltaTime inside it
			// reads that step.
			Lifecycle("FixedUpdate");
			// Overlaps raise trigger messages even when neither object has a Rigidbody, which
			// Unity requires before it sends any trigger message.
			Triggers();
			Lifecycle("Update");
			Timers();
			foreach (GameObject go in Live())
			{
				Animator a = go.GetComponent<Animator>();
				if (a != null && a.enabled) a.Advance(Time.deltaTime);
			}
			Lifecycle("LateUpdate");
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			for (int i = Input.touches.Count - 1; i >= 0; i--)
			{
				Touch t = Input.touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) Input.touches.RemoveAt(i);
				else Input.touches[i] = new Touch { position = t.position, phase = TouchPhase.Stationary };
			}
		}

		public static void Print(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		internal static List<GameObject> Live() { return scene.FindAll(go => !go.destroyed && go.activeInHierarchy); }

		internal static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Live())
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).enabled && !c.destroyed) list.Add((Collider)c);
			return list;
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				foreach (Component c in go.components)
					if (c is MonoBehaviour && (!started || ((MonoBehaviour)c).started)) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

		static void Lifecycle(string message)
		{
			foreach (MonoBehaviour mb in Behaviours(true))
				if (Runs(mb)) Call(mb, message, null);
		}

		static void Triggers()
		{
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
						&& Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> pair in now)
			{
				if (!contacts.Contains(pair)) Touching(pair, "OnTriggerEnter");
				Touching(pair, "OnTriggerStay");
			}
			foreach (KeyValuePair<Collider, Collider> pair in contacts)
				if (!now.Contains(pair) && all.Contains(pair.Key) && all.Contains(pair.Value)) Touching(pair, "OnTriggerExit");
			contacts = now;
		}

		static void Touching(KeyValuePair<Collider, Collider> pair, string message)
		{
			if (!pair.Key.destroyed && !pair.Value.destroyed) Send(pair.Key.gameObject, message, pair.Value);
			if (!pair.Key.destroyed && !pair.Value.destroyed) Send(pair.Value.gameObject, message, pair.Key);
		}

		static void Timers()
		{
			foreach (Timer t in timers.FindAll(t => t.at <= Time.time && t.afterFrame < Frame))
			{
				timers.Remove(t);
				if (t.target.destroyed) continue;
				if (t.routine != null)
				{
					if (t.target.gameObject.activeInHierarchy) Resume(t);
				}
				else if (!Call(t.target, t.method, null))
					Debug.LogError("Trying to Invoke method: " + t.target.GetType().Name + "." + t.method + " couldn't be called.");
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float seconds)
		{
			timers.Add(new Timer { target = target, method = method, at = Time.time + seconds, afterFrame = Frame });
		}

		internal static Coroutine AddCoroutine(MonoBehaviour target, IEnumerator routine)
		{
			Resume(new Timer { target = target, routine = routine });
			return new Coroutine();
		}

		static void Resume(Timer t)
		{
			try
			{
				if (!t.routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Report(e);
				return;
			}
			// Only WaitForSeconds delays the routine; any other yielded value, including the
			// Coroutine that StartCoroutine returns, resumes it on the next frame, whereas Unity
			// waits for a yielded Coroutine to finish.
			WaitForSeconds wait = t.routine.Current as WaitForSeconds;
			t.at = Time.time + (wait == null ? 0f : wait.seconds);
			t.afterFrame = Frame;
			timers.Add(t);
		}

		// Messages are found by name, private ones too, with no or one argument.
		internal static bool Send(GameObject go, string message, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Call((MonoBehaviour)c, message, value)) received = true;
			return received;
		}

		static bool Call(MonoBehaviour mb, string message, object value)
		{
			string key = mb.GetType().FullName + ":" + message;
			List<MethodInfo> found;
			if (!methods.TryGetValue(key, out found))
			{
				found = new List<MethodInfo>();
				for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == message && m.GetParameters().Length <= 1) found.Add(m);
				methods[key] = found;
			}
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && value != null && !p[0].ParameterType.IsInstanceOfType(value)) continue;
				object[] args = p.Length == 0 ? null : new object[] { value ?? (p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null) };
				try
				{
					m.Invoke(mb, args);
				}
				catch (TargetInvocationException e)
				{
					Report(e.InnerException);
				}
				return true;
			}
			return false;
		}

		static void Report(Exception e)
		{
			string trace = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Exceptions.Add(e.GetType().Name + ": " + e.Message + " " + trace);
			Print(e.GetType().Name + ": " + e.Message + "\n  " + trace);
		}

		internal static void AwakeAll(GameObject go)
		{
			if (go.isAsset || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.awoken || mb.destroyed) continue;
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			foreach (Transform child in go.transform) AwakeAll(child.gameObject);
		}

		internal static void QueueDestroy(Object obj, float seconds) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + seconds)); }

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			Component component = obj as Component;
			if (component != null && !(component is Transform))
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = obj as GameObject ?? component.gameObject;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			Mark(go);
		}

		static void Mark(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform) Mark(child.gameObject);
			scene.Remove(go);
		}

		internal static Object LoadAsset(string path)
		{
			GameObject asset;
			if (assets.TryGetValue(path, out asset)) return asset;
			bool building = buildingAsset;
			buildingAsset = true;
			Func<GameObject> build;
			// A path with no registered prefab gives a new empty object named after the path's
			// last part, where Unity's Resources.Load gives null.
			asset = prefabs.TryGetValue(path, out build) ? build() : new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			buildingAsset = building;
			return assets[path] = asset;
		}

		// Clones a hierarchy: fields copied, references inside it pointing at the clones.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool building = buildingAsset;
			buildingAsset = true;
			GameObject copy = CopyTree(source, map);
			buildingAsset = building;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
			if (!building) Enter(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, hideFlags = source.hideFlags };
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform)
			{
				Transform t = CopyTree(child.gameObject, map).transform;
				t.parentTransform = go.transform;
				go.transform.children.Add(t);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), map));
			if (from is Animator) ((Animator)to).CopyFrom((Animator)from);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) return mapped;
			Array array = value as Array;
			if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		static void Enter(GameObject go)
		{
			go.isAsset = false;
			scene.Add(go);
			foreach (Transform child in go.transform) Enter(child.gameObject);
			if (go.transform.parent == null) AwakeAll(go);
		}
	}
}
