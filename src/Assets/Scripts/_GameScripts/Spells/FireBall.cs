/*
 * Plays a fireball explosion: a sound at its position, every listed particle system, a shake of
 * the UI root, and an optional splat on the active terrain. It then starts a scale tween, and the
 * tween's end destroys the object; without a tween the object is destroyed at once. While the
 * object exists, Update calls the area weapon's Attack on the first target its range detector
 * holds, every frame.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    public Texture2D splatTexture;
    public TweenScale scaleTween;

    public AreaWeapon areaWeapon;

    public ParticleSystem[] particleSystems;

    protected AudioManager audioManager;
    public AudioClip explosionSound;

    public float shakeIntensity = 1.5f;
    public float shakeDuration = 2f;

    // Use this for initialization
    void Awake()
    {
        // The tween stays off until Play enables it, so the scale animation does not run on spawn.
        if (scaleTween != null)
        {
            scaleTween.enabled = false;
        }
    }

    public void Play()
    {
        if (explosionSound != null)
        {
            GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>().PlayFXAtPoint(explosionSound, transform.position, 1f);

        }
        //Recorremos cada particleSystem y reproducimos
        for (int i = 0; i < particleSystems.Length; ++i)
        {
            particleSystems[i].Play();
        }

        //Agitamos en la interfaz
        GameObject uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
        if (uiRoot != null)
        {
            Shake shake = uiRoot.GetComponent<Shake>();
            if (shake == null)
            {
                // The Shake is added the first time only, and later explosions reuse and restart
                // it.
                shake = uiRoot.AddComponent<Shake>();
            }
            //No importa cuánto dure la sacudida porque es una explosión que tiene un tiempo de vida limitado
            shake.intensity = shakeIntensity;
            shake.seconds = shakeDuration;
            shake.StartShake();
        }

        if (splatTexture != null)
        {
            // The splat is skipped when the active terrain has no TerrainSplatter.
            TerrainSplatter splatter = Terrain.activeTerrain.GetComponent<TerrainSplatter>();
            if (splatter != null)
            {
                splatter.ApplySplat(transform.position, splatTexture, 1f);
            }
        }

        if (scaleTween != null)
        {
            scaleTween.enabled = true;
            scaleTween.Play(true);
            // When the tween finishes, it sends OnAnimationEnd to this object, which destroys the
            // fireball.
            scaleTween.eventReceiver = gameObject;
            scaleTween.callWhenFinished = "OnAnimationEnd";
        }
        else
        {
            Destroy(gameObject);
        }

    }

    void Update()
    {
        // Only the first detected target is attacked, once per frame.
        if (areaWeapon.rangeDetector.targets.Count > 0)
        {
            areaWeapon.Attack(areaWeapon.rangeDetector.targets[0]);
        }
    }

    void OnAnimationEnd()
    {
        Destroy(gameObject);
    }
}
