using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A* over the AIGraphNodes. The path holds the positions of the nodes after start up to the goal.
/// heuristic: 0 when the goal was reached; else the path goes to the reached node nearest to the goal
/// and heuristic is how many links that node still is from the goal (1 = next to it).
/// heuristicCounter: how many nodes were still open when the search ended.
/// </summary>
public static class AIAstar {

	public static List<Vector3> CalculatePath(AIGraphNode start, AIGraphNode goal, List<AIGraphNode> nodesToAvoid, out int heuristic, out int heuristicCounter) {
		Dictionary<AIGraphNode, List<AIGraphNode>> links = Links();
		Dictionary<AIGraphNode, float> cost = new Dictionary<AIGraphNode, float>();
		Dictionary<AIGraphNode, AIGraphNode> cameFrom = new Dictionary<AIGraphNode, AIGraphNode>();
		List<AIGraphNode> open = new List<AIGraphNode>();
		List<AIGraphNode> closed = new List<AIGraphNode>();
		cost[start] = 0f;
		open.Add(start);
		AIGraphNode best = start;

		while (open.Count > 0) {
			AIGraphNode current = open[0];
			foreach (AIGraphNode node in open) {
				if (cost[node] + Vector3.Distance(node.position, goal.position) < cost[current] + Vector3.Distance(current.position, goal.position)) {
					current = node;
				}
			}
			if (Vector3.Distance(current.position, goal.position) < Vector3.Distance(best.position, goal.position)) {
				best = current;
			}
			if (current == goal) {
				best = goal;
				break;
			}
			open.Remove(current);
			closed.Add(current);
			foreach (AIGraphNode next in Neighbours(links, current)) {
				if (!next.enabled || closed.Contains(next) || (nodesToAvoid != null && nodesToAvoid.Contains(next))) continue;
				float nextCost = cost[current] + Vector3.Distance(current.position, next.position) * next.costFactor;
				if (!cost.ContainsKey(next) || nextCost < cost[next]) {
					cost[next] = nextCost;
					cameFrom[next] = current;
					if (!open.Contains(next)) open.Add(next);
				}
			}
		}

		heuristicCounter = open.Count;
		heuristic = best == goal ? 0 : LinksBetween(links, best, goal);

		List<Vector3> path = new List<Vector3>();
		for (AIGraphNode node = best; node != start; node = cameFrom[node]) {
			path.Insert(0, node.position);
		}
		return path;
	}

	// the links of every node both ways: a link listed on either node counts
	static Dictionary<AIGraphNode, List<AIGraphNode>> Links() {
		Dictionary<AIGraphNode, List<AIGraphNode>> links = new Dictionary<AIGraphNode, List<AIGraphNode>>();
		Graph graph = Graph.GetGraph();
		if (graph == null) return links;
		foreach (AIGraphNode node in graph.nodes) {
			if (node == null || node.neighbours == null) continue;
			foreach (AIGraphNode other in node.neighbours) {
				if (other == null) continue;
				AddLink(links, node, other);
				AddLink(links, other, node);
			}
		}
		return links;
	}

	static void AddLink(Dictionary<AIGraphNode, List<AIGraphNode>> links, AIGraphNode from, AIGraphNode to) {
		if (!links.ContainsKey(from)) links[from] = new List<AIGraphNode>();
		if (!links[from].Contains(to)) links[from].Add(to);
	}

	static List<AIGraphNode> Neighbours(Dictionary<AIGraphNode, List<AIGraphNode>> links, AIGraphNode node) {
		List<AIGraphNode> neighbours = links.ContainsKey(node) ? new List<AIGraphNode>(links[node]) : new List<AIGraphNode>();
		if (node.neighbours != null) {
			foreach (AIGraphNode other in node.neighbours) {
				if (other != null && !neighbours.Contains(other)) neighbours.Add(other);
			}
		}
		return neighbours;
	}

	// links from one node to another whatever their state (breadth first); a large number when unconnected
	static int LinksBetween(Dictionary<AIGraphNode, List<AIGraphNode>> links, AIGraphNode from, AIGraphNode to) {
		List<AIGraphNode> visited = new List<AIGraphNode>();
		List<AIGraphNode> ring = new List<AIGraphNode>();
		ring.Add(from);
		visited.Add(from);
		for (int hops = 1; ring.Count > 0; hops++) {
			List<AIGraphNode> nextRing = new List<AIGraphNode>();
			foreach (AIGraphNode node in ring) {
				foreach (AIGraphNode next in Neighbours(links, node)) {
					if (next == to) return hops;
					if (!visited.Contains(next)) {
						visited.Add(next);
						nextRing.Add(next);
					}
				}
			}
			ring = nextRing;
		}
		return int.MaxValue;
	}
}
