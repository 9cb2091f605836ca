using UnityEngine;

public class ActionFadeLight : IAction {
	// light to fade
	public Light lightToFade;

	// when fade ends, this will be the final intensity of the light to fade
	public float finalLightIntensity;
	
	// if this is set to true, when light to fade starts, then
	// the initial intensity of the light will be the target
	public bool useInitialIntensityAsTargetIntensity;

	// time to fade the light, in seconds, normalized
	public float timeToFade = 1f;
	
	// Temp
	protected float currentTime;
	
	/// <summary>
	/// Runs on every enable, so the tag lookup happens again and the captured intensity is whatever
	/// the light has at that moment.
	/// </summary>
	void OnEnable () {
		// Camera and light not assigned
		if(lightToFade == null){
			GameObject lightGO = GameObject.FindGameObjectWithTag("MainLight");
			if(lightGO != null){
				lightToFade = lightGO.light;
			}
		}
		
		// use current light intensity as target intensity
		if(useInitialIntensityAsTargetIntensity && lightToFade != null)
			finalLightIntensity = lightToFade.intensity;
	}
	
	public override void Act(GameObject agent){
		
		if(lightToFade != null){
			
			// An existing FadeLight is reused, so repeated calls retarget one fader instead of
			// stacking several faders on the light.
			FadeLight fadeLight = lightToFade.gameObject.GetComponent<FadeLight>();
			
			if(fadeLight == null){
				fadeLight = lightToFade.gameObject.AddComponent<FadeLight>();
			}
			
			fadeLight.lightToFade = lightToFade;
			fadeLight.timeToFade = timeToFade;
			fadeLight.finalIntensity = finalLightIntensity;
		}
	}
}
