using UnityEngine;

public class ActionPlayAudioSource : IAction {
	public AudioSource audioSource;

	public bool stopInstead;

	public bool isMusic;
	
	protected AudioManager audioManager;
	
	void Start(){
		// Requires an object tagged AudioManager when this starts.
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();	
	}
	
	public override void Act(GameObject agent){
		if(audioSource == null)
			return;
		
		if(!isMusic){
			
			// Play audio source
			if(!stopInstead){
				
				// TogglePlayAudioSource flips the source's state. Checking isPlaying first makes
				// each branch one-way: play only when stopped, stop only when playing.
				if(!audioSource.isPlaying){
					audioManager.TogglePlayAudioSource( audioSource );
				}
			}else{ // stop audio source
				
				if(audioSource.isPlaying){
					audioManager.TogglePlayAudioSource( audioSource );
				}
			}
			
		}else{ // it's music
			// uses a special function that does not do cross-fading
			// for musics in the game
			if(stopInstead){
				audioManager.StopMusic();
			}else{
				// Music plays at this action's position, using the source's own volume.
				audioManager.PlayMusic( audioSource, transform.position, audioSource.volume );
			}
		}
	}
}
