// Stand-in for the Unity 4 engine: legacy Animation, AnimationCurve, audio, TextAsset (nothing plays; what would play is printed).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationState
	{
		public string name;
		public float length = 1f;
		public float speed = 1f;
		internal float start, end;

		public float time { get { return Mathf.Max(0f, Time.time - start); } }
	}

	// Clips have no data here: each named clip "plays" for a nominal second of game time.
	public sealed class Animation : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] readonly List<AnimationState> playing = new List<AnimationState>();

		public AnimationState this[string name] { get { return State(name); } }

		AnimationState State(string name)
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, end = float.NegativeInfinity };
			return s;
		}

		AnimationState Start(string name, float at)
		{
			AnimationState s = State(name);
			s.start = at;
			s.end = at + s.length;
			if (!playing.Contains(s)) playing.Add(s);
			Host.Log.WriteLine("Animation: " + name + " on " + go.name);
			return s;
		}

		public bool Play(string animation) { Stop(); Start(animation, Time.time); return true; }
		public void CrossFade(string animation) { Play(animation); }
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			float at = Time.time;
			if (queue == QueueMode.CompleteOthers)
				foreach (AnimationState s in playing) at = Mathf.Max(at, s.end);
			return Start(animation, at);
		}
		public bool IsPlaying(string name)
		{
			AnimationState s;
			return states.TryGetValue(name, out s) && playing.Contains(s) && s.start <= Time.time && Time.time < s.end;
		}
		public bool isPlaying { get { return playing.Exists(s => s.start <= Time.time && Time.time < s.end); } }
		public void Stop() { foreach (AnimationState s in playing) s.end = Time.time; playing.Clear(); }
		public void Stop(string name) { AnimationState s = State(name); s.end = Time.time; playing.Remove(s); }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	// Linear between keys, clamped at both ends; no keys gives 0.
	[Serializable]
	public sealed class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) { return Linear(timeStart, valueStart, timeEnd, valueEnd); }

		public int length { get { return keys.Length; } }

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	// Plays nothing: prints the clip that would be heard.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute, loop, playOnAwake = true;
		[NonSerialized] bool mPlaying;

		public bool isPlaying { get { return mPlaying; } }

		static void Print(AudioClip c, float vol) { Host.Log.WriteLine("Audio: play " + c.name); }

		public void Play()
		{
			mPlaying = clip != null;
			if (mPlaying && !mute && volume > 0f) Print(clip, volume);
		}
		public void Pause() { mPlaying = false; }
		public void Stop() { mPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null && !mute && volume * volumeScale > 0f) Print(clip, volume);
		}
	}

	public class TextAsset : Object
	{
		readonly string mText;
		readonly byte[] mBytes;

		internal TextAsset(string text, byte[] bytes, string name) { mText = text; mBytes = bytes; this.name = name; }
		public TextAsset() { mText = ""; mBytes = new byte[0]; }

		public string text { get { return mText; } }
		public byte[] bytes { get { return mBytes; } }
		public override string ToString() { return mText; }
	}
}
