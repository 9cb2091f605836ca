using UnityEngine;

/// <summary>
/// The IAction interface serves the programmer and the designer to reuse effects,
/// animations, sounds, etc multiple times through several behaviours.
/// 
/// For example, if you want to create a AI system, you can use this interface,
/// because it will provide you several features and options for modeling the behaviour.
/// </summary>
public class IAction : MonoBehaviour {
	
	/// <summary>
	/// Base action that does nothing by default; subclasses override it. Some triggerers pass a
	/// null agent.
	/// </summary>
	public virtual void Act(GameObject agent){}
}
