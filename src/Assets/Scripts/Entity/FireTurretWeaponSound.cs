/*
 * Plays the audio source through the audio manager's toggle while the range detector holds any
 * target, and stops it when the list is empty.
 */
using UnityEngine;

public class FireTurretWeaponSound : MonoBehaviour {
	
	public AudioSource audioSource;
	
	public AreaRangeDetector areaRangeDetector;
	
	protected AudioManager audioManager;
	
	void Start () {
		// Needs an object tagged AudioManager in the scene.
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	
	void Update()
	{
		if (areaRangeDetector.targets.Count > 0) {
			if (!audioSource.isPlaying) {
				audioManager.TogglePlayAudioSource(audioSource);
			}
		} else if (audioSource.isPlaying) {
			audioManager.TogglePlayAudioSource(audioSource);
		}
	}
}
