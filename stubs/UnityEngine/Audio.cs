// Stands in for the Unity engine's audio: AudioClip (a length), AudioSource whose isPlaying turns false once the clip's
// length has passed in real time (audio ignores timeScale), PlayClipAtPoint (a one-shot object destroyed after the
// clip), AudioListener. No sound is made.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get { return (int)(length * frequency); } }
		public int frequency = 44100;
		public int channels = 1;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.channels = channels;
			c.frequency = frequency;
			c.length = (float)lengthSamples / frequency;
			return c;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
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
				if ((Time.mRealtime - mStart) * Math.Abs(pitch) >= clip.length) mPlaying = false;
				return mPlaying;
			}
		}
		public float time
		{
			get
			{
				if (!mPlaying || clip == null) return 0f;
				double t = ((mPausedAt >= 0 ? mPausedAt : Time.mRealtime) - mStart) * Math.Abs(pitch);
				return (float)(loop && clip.length > 0f ? t % clip.length : Math.Min(t, clip.length));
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
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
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
