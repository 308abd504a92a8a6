// Stand-in for Unity's static services (Unity can't run here): time, the console, resources,
// scenes, touch input, the screen and sphere physics. The host (Host.cs) drives them.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	public static class Resources
	{
		// The prefab that the host registered under this path, else a blank placeholder (missing art).
		public static Object Load(string path) { return Host.LoadAsset(path); }

		public static void UnloadUnusedAssets() { }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name) { Host.pendingScene = name; }

		public static void Quit() { Host.quit = true; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Host.Colliders().FindAll(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
		}

		// A ray skips the sphere that holds its origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = distance;
			foreach (Collider c in Host.Colliders())
			{
				Vector3 toCentre = c.transform.position - origin;
				if (toCentre.magnitude <= c.radius) continue;
				float along = Vector3.Dot(toCentre, d);
				float miss2 = Vector3.Dot(toCentre, toCentre) - along * along;
				if (along < 0 || miss2 > c.radius * c.radius) continue;
				float t = along - (float)System.Math.Sqrt(c.radius * c.radius - miss2);
				if (t <= nearest)
				{
					nearest = t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction { }
}

namespace UnityEngine.UI
{
	// Unity's uGUI namespace; the scripts import it and use none of it.
	internal static class Namespace { }
}
