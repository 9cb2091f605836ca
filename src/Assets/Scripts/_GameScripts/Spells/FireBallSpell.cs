/*
 * Drops a meteor onto a point. ThrowTo places it initialHeight units back along fallingDirection,
 * plays a sound, starts a UI shake and activates the object. Update then moves it each frame until
 * it touches a terrain collider or goes to y -1 or below. Explode then plays the attached
 * FireBall, unparents it and destroys the meteor.
 */
using UnityEngine;

public class FireBallSpell : MonoBehaviour
{
    public float speed = 0.02f;

    public float initialHeight = 10f;

    public Vector3 fallingDirection = Vector3.down;

    public FireBall fireBall;

    protected AudioManager audioManager;
    public AudioClip meteorSound;

    public float shakeIntensity = 0.1f;
    public float shakeDuration = -1f;
    
    void OnTriggerEnter(Collider other)
    {
        if (other is TerrainCollider)
        {
            Explode();
        }
    }

    void Explode()
    {
        fireBall.Play();
        // Unparenting keeps the fireball alive when this object is destroyed on the next line.
        fireBall.transform.parent = null;
        Destroy(gameObject);
    }

    public void ThrowTo(Vector3 position)
    {
        if (meteorSound != null)
        {
            audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
            audioManager.PlayFXAtPoint(meteorSound, position, 1f);
        }
        // For example, target (5, 0, 5) with the default down direction and a height of 10 starts
        // the meteor at (5, 10, 5).
        transform.position = position - fallingDirection * initialHeight;
        enabled = true;

        GameObject uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
        if (uiRoot != null)
        {
            Shake shake = uiRoot.GetComponent<Shake>();
            if (shake == null)
            {
                shake = uiRoot.AddComponent<Shake>();
            }
            //Cuidado: Como es un efecto desde lo alto, tiene que terminar a la vez que la bola de fuego
            shake.intensity = shakeIntensity;
            shake.seconds = shakeDuration;
            shake.StartShake();
        }
        gameObject.SetActive(true);
    }

    void Update()
    {
        // Translate works in local space by default, so the fall direction follows the object's
        // rotation; it moves speed units per second.
        transform.Translate(fallingDirection * speed * Time.deltaTime);
        if (transform.position.y <= -1f)
        {
            Explode();
        }
    }
}
