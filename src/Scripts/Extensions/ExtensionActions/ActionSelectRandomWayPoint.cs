/*
 * Picks a random node from the scene's Graph, which is found at Start, and hands its position to
 * the linked path-target action.
 */
using UnityEngine;

public class ActionSelectRandomWayPoint : IAction {
	protected Graph graph;
	public ActionSetNewPathTarget actionSetTarget;
	
	void Start () {
		graph = FindObjectOfType(typeof(Graph)) as Graph;	
	}
	
	public override void Act(GameObject agent){
		
		if(graph == null || actionSetTarget == null || graph.nodes.Length == 0)
			return;
		
		// Integer Random.Range excludes its upper bound, so with 4 nodes the index is 0 to 3.
		AIGraphNode node = graph.nodes[ Random.Range(0, graph.nodes.Length) ];
		
		actionSetTarget.targetPosition = node.position;	
	}
}
