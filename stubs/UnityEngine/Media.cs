// Stand-in for the Unity 4 engine: legacy Animation, AnimationCurve, audio, TextAsset (nothing plays; what would play is printed).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueueMode { CompleteOthers = 0 }

	// Clips have no data here: each named clip "plays" for a nominal second of game time.
	public sealed class Animation : Behaviour
	{
		// Clips started or queued: name -> (start, end) in game time.
		[NonSerialized] readonly Dictionary<string, KeyValuePair<float, float>> playing = new Dictionary<string, KeyValuePair<float, float>>();

		void Start(string name, float at)
		{
			playing[name] = new KeyValuePair<float, float>(at, at + 1f);
			Host.Log.WriteLine("Animation: " + name + " on " + go.name);
		}

		public void CrossFade(string animation) { playing.Clear(); Start(animation, Time.time); }
		public void PlayQueued(string animation, QueueMode queue)
		{
			float at = Time.time;
			foreach (var s in playing.Values) at = Math.Max(at, s.Value);
			Start(animation, at);
		}
		public bool IsPlaying(string name)
		{
			KeyValuePair<float, float> s;
			return playing.TryGetValue(name, out s) && s.Key <= Time.time && Time.time < s.Value;
		}
	}

	// Linear between its two keys, clamped at both ends (a curve with no keys gives 0).
	[Serializable]
	public sealed class AnimationCurve
	{
		float t0, v0, t1, v1;

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve { t0 = timeStart, v0 = valueStart, t1 = timeEnd, v1 = valueEnd };
		}

		public float Evaluate(float time)
		{
			if (time <= t0) return v0;
			return time >= t1 ? v1 : v0 + (v1 - v0) * (time - t0) / (t1 - t0);
		}
	}

	public sealed class AudioClip : Object { }

	// Plays nothing: prints the clip that would be heard, and its pitch when not 1.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;

		public void Play() { PlayOneShot(clip); }
		public void Pause() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { if (clip != null && volume > 0f) Host.Log.WriteLine("Audio: play " + clip.name + (pitch != 1f ? " (pitch " + pitch.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")" : "")); }
	}

	public class TextAsset : Object
	{
		internal TextAsset(string text, string name) { this.text = text; this.name = name; }

		public string text { get; private set; }
	}
}
