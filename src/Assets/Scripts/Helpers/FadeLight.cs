using UnityEngine;

/// <summary>
/// Fades the light's intensity to finalIntensity over timeToFade seconds;
/// a new finalIntensity starts a new fade from the current intensity
/// </summary>
public class FadeLight : MonoBehaviour {
	public Light lightToFade;
	public float timeToFade = 1f;
	public float finalIntensity;

	protected float startIntensity;
	protected float fadingTo = float.NaN;
	protected float elapsed;

	void Update() {
		if (lightToFade == null) {
			return;
		}
		if (fadingTo != finalIntensity) {
			fadingTo = finalIntensity;
			startIntensity = lightToFade.intensity;
			elapsed = 0f;
		}
		elapsed += Time.deltaTime;
		float t = timeToFade > 0f ? Mathf.Min(1f, elapsed / timeToFade) : 1f;
		lightToFade.intensity = Mathf.Lerp(startIntensity, finalIntensity, t);
	}
}
