/*
 * Moves an object, this one by default, to the next queued location on each Act; each location is
 * used once, and an empty queue does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionTeleportToLocation : IAction {
    public GameObject objectToTeleport;
    public List<Transform> locationPlaces = new List<Transform>();

    private void OnEnable() {
        if( objectToTeleport == null) {
            objectToTeleport = gameObject;
        }
    }

    public override void Act (GameObject agent) {
        if(locationPlaces.Count == 0) {
            return;
        }

        objectToTeleport.transform.position = locationPlaces[0].position;
        locationPlaces.RemoveAt(0);
    }
}
