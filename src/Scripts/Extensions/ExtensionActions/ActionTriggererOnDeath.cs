/*
 * Runs an action on this object when the watched Damageable reports its death; the property setter
 * moves the death subscription from the old damageable to the new one.
 */
using UnityEngine;

public class ActionTriggererOnDeath : MonoBehaviour {
	
	public Damageable mDamageable;
	public IAction action;
	
	/// <summary>
	/// Gets or sets the damageable.
	/// </summary>
	/// <value>The damageable component</value>
	public Damageable damageable{
		get{
			return mDamageable;	
		}
		set{
			if(mDamageable != null){
				mDamageable.listeners -= OnEntityDeath;
			}
			
			mDamageable = value;
			
			if(mDamageable != null){
				mDamageable.listeners += OnEntityDeath;
			}
		}
	}
	
	void Start(){
		// Assigning the property to itself runs the setter, which subscribes to the damageable set
		// in the inspector.
		damageable = damageable;
	}

	void OnDestroy(){
		// Assigning null unsubscribes, so later deaths no longer call this component.
		damageable = null;
	}
	
	void OnEntityDeath(Damageable damaged){
		if(damaged == mDamageable && action != null){
			action.Act(gameObject);
		}
	}
}
