using UnityEngine;

/// <summary>
/// Raises path cost on a node while armed, and feeds the first target in range to its Attacker.
/// </summary>
public class FireTrap : MonoBehaviour, AttackerDelegate
{
    public AreaRangeDetector rangeDetector;

    //Variables para disminuir la velocidad a los elementos si pasan por la zona donde se ha activado la trampa
    public AIGraphNode nodeToIncreaseCost;

    //Variable para desactivar la trampa de ataque
    public HitSwitch switchToDeactivateTrap;

    //Variable para disminuir la velocidad de los elementos que pasen por ahí
    public float pathCostFactor = 10f;
	
	// Use this for initialization
	void Start () 
    {
        if (nodeToIncreaseCost != null)
        {
            // Cost ×10 with the default factor.
            nodeToIncreaseCost.costFactor *= pathCostFactor;
        }
        if (switchToDeactivateTrap != null)
        {
            //triggerListeners es el evento al pulsar el switch
            switchToDeactivateTrap.triggerListeners += OnSwitchTriggered;
        }
	}

    void OnEnable()
    {
        Attacker attacker = GetComponent<Attacker>();
        
        if (attacker != null)
        {
            // Targets now come from SelectTarget.
            attacker.attackerDelegate = this;
        }
    }

    public void OnSwitchTriggered(HitSwitch triggeredSwitch, bool isOn)
    {
        if (nodeToIncreaseCost != null)
        {
            // Divides on every trigger; isOn is not read.
            nodeToIncreaseCost.costFactor /= pathCostFactor;
        }
    }

    public void OnEntityDead(Damageable target)
    {
    }

    public Damageable SelectTarget()
    {
        if (rangeDetector == null || rangeDetector.targets.Count == 0)
        {
            return null;
        }
        // Null when the first target has no Damageable.
        return rangeDetector.targets[0].GetComponent<Damageable>();
    }
}
