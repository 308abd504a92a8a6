// Replacement for the iTween animation plug-in (not available here): MoveTo glides an object to a
// position over a time, turning it to a look target; a new MoveTo on the object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable args;
	private Vector3 start;
	private Quaternion startRotation;
	private float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? (iTween)target.AddComponent(typeof(iTween));
		tween.args = args;
		tween.elapsed = 0f;
		tween.start = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.startRotation = target.transform.rotation;
	}

	private bool isLocal { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	private float Seconds(string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	private static Vector3 Point(object value)
	{
		return value is Transform ? ((Transform)value).position : (Vector3)value;
	}

	void Update()
	{
		if (args == null) return;
		elapsed += Time.deltaTime;
		float time = Seconds("time", 1f);
		float k = time > 0f ? Mathf.Clamp(elapsed / time, 0f, 1f) : 1f;
		Vector3 end = Point(args["position"]);
		// Moves in a straight line at even speed; real iTween eases with easeOutExpo unless an
		// easetype is given, and this stub ignores easetype, delay, speed and oncomplete.
		Vector3 now = start + (end - start) * k;
		if (isLocal) transform.localPosition = now;
		else transform.position = now;
		if (args.ContainsKey("looktarget"))
		{
			Vector3 look = Point(args["looktarget"]) - transform.position;
			float lookTime = Seconds("looktime", time);
			transform.rotation = Quaternion.Slerp(startRotation, Quaternion.LookRotation(look), lookTime > 0f ? elapsed / lookTime : 1f);
		}
		if (k >= 1f) args = null;
	}
}
