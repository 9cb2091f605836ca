/*
 * Keeps a torch sound playing only while the attack range detector has a target, toggling it
 * through the scene's AudioManager.
 */
using UnityEngine;

public class GoblinTorchSound : MonoBehaviour {
    public AttackRangeDetector attackRangeDetector;
    public AudioSource audioSource;
    protected AudioManager audioManager;

	// Use this for initialization
	void Start () {
        // Requires an object tagged AudioManager.
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	
	// Update is called once per frame
	void Update () {
        if (attackRangeDetector.target != null) {
            // Toggling only when the playback state and target presence disagree keeps later
            // frames from flipping it back.
            if (!audioSource.isPlaying) {
                audioManager.TogglePlayAudioSource(audioSource);
            }
        } else {
            if (audioSource.isPlaying) {
                audioManager.TogglePlayAudioSource(audioSource);
            }
        }
	}
}
