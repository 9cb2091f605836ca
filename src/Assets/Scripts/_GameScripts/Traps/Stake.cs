using UnityEngine;

/// <summary>
/// A stake moved up and down by one position tween.
/// </summary>
public class Stake : MonoBehaviour 
{
    public TweenPosition throwTween;

	// Use this for initialization
	void Start () 
    {
        if (throwTween != null)
        {
            throwTween.enabled = false;
        }
	}

    /**
     * Lanza la estaca hacia arriba. Se puede indicar la duración del lanzamiento
     */
    public void Throw(float throwDuration)
    {
        // Throw and Recover share one duration, so the last call sets it.
        throwTween.duration = throwDuration;
        throwTween.Play(true);
    }

    /**
     * Retira la estaca otra vez abajo. El tiempo en le que lo retira puede ser superior
     */
    public void Recover(float secondsToRecover)
    {
        throwTween.duration = secondsToRecover;
        throwTween.Play(false);
    }
}
