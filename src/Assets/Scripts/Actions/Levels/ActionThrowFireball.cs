/*
 * Arms a fireball spell. Act shows the poster and replaces SetAttackPoint.MoveTroopsToPoint in the
 * touch listeners with OnMouseDownOverPoint. On the next touch, if energy covers entityCost.cost,
 * the prefab is instantiated, thrown at the last NGUI hit point and the cost is deducted. Either
 * way the handler then unregisters and the button returns to its normal state, and isActive makes
 * sure MoveTroopsToPoint is restored only once.
 */
using UnityEngine;

/// <summary>
/// Throw fire ball.
/// Obtains a reference to the GameObject prefab fire ball and instantiates it
/// Changes the Resources
/// Throw the fire ball at a given position
/// </summary>
public class ActionThrowFireBall : IAction 
{
    protected SceneTouchManager stm;
    public GameObject fireBallPrefab;
    protected GameObject fireBallSpell;
    protected ResourceManager resourceManager;

	public UICancellableButton button;
    public EntityCost entityCost;
    protected SetAttackPoint setAttackPoint;
    protected bool isActive;

    public GameObject posterThrowSpell;

    void Start()
    {
        GameObject goManager = GameObject.FindGameObjectWithTag("SceneTouchManager");
        stm = goManager.GetComponent<SceneTouchManager>();
        setAttackPoint = goManager.GetComponent<SetAttackPoint>();
        resourceManager = ResourceManager.GetResourceManager();
    }

    /// <summary>
    /// Only stm and resourceManager are fetched again here; setAttackPoint is set once in Start.
    /// </summary>
    void OnEnable()
    {
        stm = GameObject.FindGameObjectWithTag("SceneTouchManager").GetComponent<SceneTouchManager>();
        resourceManager = ResourceManager.GetResourceManager();
    }

    public override void Act(GameObject agent)
    {
        RegisterEventFireBall(true);
    }

    void OnMouseDownOverPoint(GameObject go)
    {
        // With too little energy the spell is cancelled at no cost, for example energy 20 against
        // cost 30.
        if (resourceManager.energy < entityCost.cost)
        {
        	RegisterEventFireBall(false);
			button.ShowNormalState(true);
            return;
        }

        fireBallSpell = GameObjectUtils.Instantiate(fireBallPrefab, true, null);
        fireBallSpell.GetComponent<FireBallSpell>().ThrowTo(UICamera.lastHit.point);
        // The cost is truncated to int before it is negated, so 30.7 deducts 30.
        resourceManager.ChangeResources(0, -(int)entityCost.cost);
        RegisterEventFireBall(false);
        button.ShowNormalState(true);
    }

    public void RegisterEventFireBall(bool register)
    {
        posterThrowSpell.SetActive(register);
        UILabel mylabel = posterThrowSpell.GetComponentInChildren<UILabel>();
        if (mylabel != null)
        {
            mylabel.text = Localization.Localize("TIP_THROW_FIREBALL");
        }

		if (register)
		{
			// MoveTroopsToPoint is removed only if it is registered, and the else branch restores
			// it on the same condition.
			if (setAttackPoint.eventIsRegister)
				stm.touchListeners -= setAttackPoint.MoveTroopsToPoint;

			stm.touchListeners += OnMouseDownOverPoint;
			isActive = true;
		}
		else if(isActive)
		{
			stm.touchListeners -= OnMouseDownOverPoint;
			if(setAttackPoint.eventIsRegister)
				stm.touchListeners += setAttackPoint.MoveTroopsToPoint;
			isActive = false;
		}
    }
}
