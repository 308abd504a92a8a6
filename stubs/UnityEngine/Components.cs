// Stand-in for Unity's built-in components (Unity can't run here): colliders as spheres, a flat
// ground, animator clips with events, and a speaker that prints what it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// Each collider is a sphere of this radius round its object's position.
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider
	{
		// The ground is flat and everything stands on it.
		public bool isGrounded { get { return true; } }

		public void Move(Vector3 motion) { transform.position = transform.position + motion; }

		public void SimpleMove(Vector3 speed) { Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime); }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class ParticleSystem : Component
	{
		// How long the effect lives, set by the host.
		public float duration = 1f;
		public bool enableEmission = true;
		[NonSerialized] float startTime = -1f;

		public bool IsAlive()
		{
			if (startTime < 0) startTime = Time.time;
			return Time.time - startTime < duration;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// The speaker: each sound it plays is a printed line.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			Speak("plays", clip);
		}

		public void Stop() { playing = false; }

		public void PlayOneShot(AudioClip sound) { Speak("sounds", sound); }

		void Speak(string verb, AudioClip sound)
		{
			if (!mute) Host.Print("[speaker] " + name + " " + verb + " " + (sound == null ? "nothing" : sound.name));
		}
	}

	public class Animator : Behaviour
	{
		class Clip
		{
			public string parameter;
			public float length;
			public bool loop;
			public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
		}

		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();
		[NonSerialized] List<Clip> clips = new List<Clip>();
		[NonSerialized] Dictionary<Clip, float> playing = new Dictionary<Clip, float>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

		// Host surface: a clip that plays while the bool parameter is true, sending each event (a
		// method name) to the object's scripts when the clip passes its time.
		public void AddClip(string boolParameter, float length, bool loop, params object[] timesAndEvents)
		{
			Clip clip = new Clip { parameter = boolParameter, length = length, loop = loop };
			for (int i = 0; i + 1 < timesAndEvents.Length; i += 2)
				clip.events.Add(new KeyValuePair<float, string>(Convert.ToSingle(timesAndEvents[i]), (string)timesAndEvents[i + 1]));
			clips.Add(clip);
		}

		internal void CopyFrom(Animator source)
		{
			bools = new Dictionary<string, bool>(source.bools);
			floats = new Dictionary<string, float>(source.floats);
			clips = source.clips;
		}

		internal void Advance(float deltaTime)
		{
			foreach (Clip clip in clips)
			{
				if (!GetBool(clip.parameter))
				{
					playing.Remove(clip);
					continue;
				}
				float from;
				bool started = playing.TryGetValue(clip, out from);
				if (!started) from = -1e-6f;
				float to = from + deltaTime;
				if (!clip.loop && from >= clip.length) continue;
				Fire(clip, from, Math.Min(to, clip.length));
				if (clip.loop && to >= clip.length)
				{
					to -= clip.length;
					Fire(clip, -1e-6f, to);
				}
				playing[clip] = to;
				if (destroyed || !enabled) return;
			}
		}

		void Fire(Clip clip, float from, float to)
		{
			foreach (KeyValuePair<float, string> e in clip.events)
				if (e.Key > from && e.Key <= to && !Host.Send(gameObject, e.Value, null))
					Debug.LogError("AnimationEvent '" + e.Value + "' has no receiver!");
		}
	}
}
