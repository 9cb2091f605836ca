/*
 * Keeps a set of graph nodes disabled until the bridge is lowered. It then enables them, plays the
 * dust effects and destroys the blocking objects.
 */
using UnityEngine;

public class Bridge : MonoBehaviour 
{
    public AIGraphNode[] nodesToActivate;
    public GameObject[] objectsToRemove;
    public ParticleSystem[] dustParticles;

	void Start () 
    {
        foreach (AIGraphNode node in nodesToActivate)
        {
            // Disabled at start so nothing routes across before OnBridgeLowered.
            node.enabled = false;
        }
	}

    void OnBridgeLowered()
    {
        foreach (AIGraphNode node in nodesToActivate)
        {
            node.enabled = true;
        }
        foreach (ParticleSystem dustParticle in dustParticles)
        {
            dustParticle.Play();
        }
        for (int i = 0; i < objectsToRemove.Length; i++)
        {
            Destroy(objectsToRemove[i].gameObject);
        }
    }
}
