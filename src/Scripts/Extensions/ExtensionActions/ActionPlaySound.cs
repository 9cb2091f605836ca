using UnityEngine;

public class ActionPlaySound : IAction {

	protected AudioManager audioManager;
	public AudioClip sound;

	public GameObject gameObjectOnSound;
	public Vector3 positionSound;
	public bool usePositionSound;
	
	public float volume = 1;

	void Start(){
		// Looked up once here. Act looks it up again if it is still missing.
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();	
	}

	/// <summary>
	/// Plays the assigned AudioClip
	/// </summary>
	public override void Act(GameObject agent){

		// Just in case we don't have a reference to the audio manager, we search by tag it and assign it
		if(audioManager == null){
			audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();	
		}
		
		if(sound != null){

			// Position priority: gameObjectOnSound first, then positionSound when usePositionSound
			// is set, otherwise this object's position.
			if(gameObjectOnSound != null){// game object position
				audioManager.PlayFXAtPoint(sound, gameObjectOnSound.transform.position, volume);	
			}else if(usePositionSound){ // vector3 position
				audioManager.PlayFXAtPoint(sound, positionSound, volume);				
			}else{ // Fallback, this object position
				audioManager.PlayFXAtPoint(sound, transform.position, volume);	
			}
		}else{
			// Only logs. No sound is played without a clip.
			Debug.Log("Sound it's not assigned");
		}
	}
}
