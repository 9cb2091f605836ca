using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's path graph: its nodes are the scene's AIGraphNodes (the ones set here,
/// or else the ones under this object)
/// </summary>
public class Graph : MonoBehaviour {
	public AIGraphNode[] nodes;

	protected static Graph instance;

	void Start() {
		CollectNodes();
	}

	void CollectNodes() {
		if (nodes == null || nodes.Length == 0) {
			// Skips inactive nodes and includes this object's own; never returns null.
			nodes = GetComponentsInChildren<AIGraphNode>();
		}
	}

	public static Graph GetGraph() {
		if (instance == null) {
			instance = FindObjectOfType(typeof(Graph)) as Graph;
		}
		if (instance != null) {
			// Collected on every lookup, so callers before Start still get the nodes.
			instance.CollectNodes();
		}
		return instance;
	}

	/// <summary>
	/// The node nearest to the position, disabled ones included; null without a graph
	/// </summary>
	public static AIGraphNode NodeClosestToPosition(Vector3 position) {
		Graph graph = GetGraph();
		if (graph == null) {
			return null;
		}
		AIGraphNode closest = null;
		float closestDistance = float.PositiveInfinity;
		foreach (AIGraphNode node in graph.nodes) {
			if (node == null) continue;
			float distance = (node.position - position).sqrMagnitude;
			// Strict <, so of equally near nodes the first listed wins.
			if (distance < closestDistance) {
				closestDistance = distance;
				closest = node;
			}
		}
		return closest;
	}

	/// <summary>
	/// Drops repeated points and the points in the middle of a straight stretch;
	/// keeps the first point first and ends on the target
	/// </summary>
	public static List<Vector3> OptimizePath(List<Vector3> path, Vector3 target) {
		List<Vector3> optimized = new List<Vector3>();
		// Throws on an empty path.
		optimized.Add(path[0]);
		for (int i = 1; i < path.Count; i++) {
			Vector3 last = optimized[optimized.Count - 1];
			// The last point becomes target: (0,0,0),(1,0,0),(2,0,0) to (2,0,0) gives
			// (0,0,0),(2,0,0).
			Vector3 point = i == path.Count - 1 ? target : path[i];
			// Points closer than 0.01 to the last kept one are dropped.
			if ((point - last).sqrMagnitude < 0.0001f) continue;
			if (optimized.Count >= 2) {
				Vector3 before = optimized[optimized.Count - 2];
				Vector3 a = (last - before).normalized;
				Vector3 b = (point - last).normalized;
				if ((a - b).sqrMagnitude < 0.0001f) {
					// Same direction: the stretch is extended instead of adding a corner.
					optimized[optimized.Count - 1] = point;
					continue;
				}
			}
			optimized.Add(point);
		}
		// A one-point path never enters the loop, so the target is added here.
		if (path.Count == 1 && (target - path[0]).sqrMagnitude >= 0.0001f) {
			optimized.Add(target);
		}
		return optimized;
	}
}
