using UnityEngine;

public class Traps : MonoBehaviour
{
    public GameObject[] traps;

    void Start()
    {
        Damageable damageable = gameObject.GetComponent<Damageable>();
        // Each time the listeners fire, another set of traps spawns here.
        damageable.listeners += Activate;
    }

    //Activar la trampa de hielo en la posición del castillo al ser atacado
    public void Activate (Damageable damageable)
    {
        foreach (GameObject trap in traps)
        {
            GameObject trapInstance = GameObjectUtils.Instantiate(trap, false, null);
            trapInstance.transform.position = gameObject.transform.position;
        }
    }

    //Desactivar la trampa de hielo cuando se destruye la bandera
    public void Desactivate()
    {
        // After this, Activate is no longer subscribed, so the cleared array is never walked.
        traps = null;
        Damageable damageable = gameObject.GetComponent<Damageable>();
        damageable.listeners -= Activate;
    }
}
