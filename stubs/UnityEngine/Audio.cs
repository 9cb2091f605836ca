// Stands in for the Unity engine's audio: AudioClip (a length), AudioSource whose isPlaying turns false once the clip's
// length has passed in real time (audio ignores timeScale), PlayClipAtPoint (a one-shot object destroyed after the
// clip), AudioListener. No sound is made.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.length = (float)lengthSamples / frequency;
			return c;
		}
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[NonSerialized] bool mPlaying;
		[NonSerialized] double mStart;
		[NonSerialized] double mPausedAt = -1;

		public bool isPlaying
		{
			get
			{
				if (!mPlaying || mPausedAt >= 0) return false;
				if (clip == null) { mPlaying = false; return false; }
				if (loop) return true;
				if (Time.mRealtime - mStart >= clip.length) mPlaying = false;
				return mPlaying;
			}
		}

		public void Play()
		{
			if (mPlaying && mPausedAt >= 0) mStart += Time.mRealtime - mPausedAt;
			else mStart = Time.mRealtime;
			mPausedAt = -1;
			mPlaying = clip != null;
		}
		public void Stop() { mPlaying = false; mPausedAt = -1; }
		public void Pause() { if (mPlaying && mPausedAt < 0) mPausedAt = Time.mRealtime; }

		// as Unity: a "One shot audio" object that goes after the clip (its length times timeScale in game time)
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip;
			s.volume = volume;
			s.Play();
			Object.Destroy(go, clip.length * Mathf.Max(Time.timeScale, 0.01f));
		}
	}
}
