/*
 * Sends a named message to a receiver object, or to this object when none is set, optionally with
 * an object argument and optionally broadcast to its children as well; a missing handler does not
 * raise an error.
 */
using UnityEngine;

public class ActionCallMethod : IAction {
	public GameObject eventReceiver;
	public string message;
	public GameObject objectParameter;
	
	public bool broadcastMessage;

	/// <summary>
	/// The agent argument plays no part; the receiver comes only from eventReceiver or this object.
	/// </summary>
	public override void Act(GameObject agent){
		GameObject ev = eventReceiver;

		// if not event receiver specified, defaults to this object
		if(eventReceiver == null)
			ev = gameObject;
		
		if(objectParameter != null){
			if(broadcastMessage){
				ev.BroadcastMessage(message, objectParameter, SendMessageOptions.DontRequireReceiver);
			}else{
				ev.SendMessage(message, objectParameter, SendMessageOptions.DontRequireReceiver);
			}
		}else{
			if(broadcastMessage){
				ev.BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
			}else{
				ev.SendMessage(message, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void SetEventReceiver(GameObject eventReceiver_){
		eventReceiver = eventReceiver_;
	}
}
