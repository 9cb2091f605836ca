// Stands in for the Unity engine's legacy Animation: clips with a length and events, named states with speed and time,
// Play, CrossFade, isPlaying (a non-looping state ends after its length in scaled time). Nothing is animated, but a
// clip's events are sent to the animated object when its state's time passes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationState
	{
		internal bool playing;
		double mTime;
		double mStamp;	// Time.time when mTime was last folded
		float mSpeed = 1f;

		public AnimationClip clip;
		public WrapMode wrapMode;

		public float length { get { return clip != null ? clip.length : 0f; } }
		public float speed
		{
			get { return mSpeed; }
			set { Fold(); mSpeed = value; }
		}
		public float time
		{
			get { Fold(); return (float)mTime; }
			set { mTime = value; mStamp = Time.mTime; }
		}
		public bool enabled
		{
			get { return IsPlaying; }
			set { Fold(); playing = value; }
		}
		void Fold()
		{
			if (playing) mTime += (Time.mTime - mStamp) * mSpeed;
			mStamp = Time.mTime;
		}
		internal bool IsPlaying
		{
			get
			{
				if (!playing) return false;
				if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
				Fold();
				if (mSpeed >= 0f ? mTime >= length : mTime <= 0f) playing = false;
				return playing;
			}
		}
		// each event's function, sent to the object once its time is passed (once a loop for a looping state)
		List<int> sent = new List<int>();
		float last;
		internal void SendEvents(GameObject go)
		{
			float t = time;
			if (t < last) sent.Clear();
			last = t;
			for (int i = 0; clip != null && i < clip.events.Count; i++)
			{
				AnimationEvent e = clip.events[i];
				if (sent.Count <= i) sent.Add(0);
				int passes = t < e.time ? 0 : wrapMode == WrapMode.Loop ? 1 + (int)((t - e.time) / length) : 1;
				for (; sent[i] < passes; sent[i]++) go.SendMessage(e.functionName);
			}
		}
		// an already playing state is not rewound
		internal void Start()
		{
			if (IsPlaying) return;
			mStamp = Time.mTime;
			if (mSpeed < 0f && mTime <= 0f) mTime = length;
			else if (mSpeed >= 0f) mTime = 0;
			playing = true;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		[NonSerialized] Dictionary<string, AnimationState> mStates;
		List<AnimationClip> mClips = new List<AnimationClip>();
		List<string> mNames = new List<string>();

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (mStates == null)
				{
					mStates = new Dictionary<string, AnimationState>();
					if (clip != null) AddState(clip, clip.name);
					for (int i = 0; i < mClips.Count; i++) AddState(mClips[i], mNames[i]);
				}
				else if (clip != null) AddState(clip, clip.name);
				return mStates;
			}
		}
		void AddState(AnimationClip c, string name)
		{
			if (mStates.ContainsKey(name)) return;
			AnimationState s = new AnimationState();
			s.clip = c; s.wrapMode = c.wrapMode;
			mStates[name] = s;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			mClips.Add(clip);
			mNames.Add(newName);
			if (mStates != null) AddState(clip, newName);
		}
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				return States.TryGetValue(name, out s) ? s : null;
			}
		}
		public IEnumerator GetEnumerator() { return new List<AnimationState>(States.Values).GetEnumerator(); }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States.Values)
					if (s.IsPlaying) return true;
				return false;
			}
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in States.Values)
				if (o != s) o.playing = false;
			s.Start();
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }

		// called by the frame loop after Update
		internal void SendEvents()
		{
			foreach (AnimationState s in new List<AnimationState>(States.Values)) s.SendEvents(gameObject);
		}
	}
}
