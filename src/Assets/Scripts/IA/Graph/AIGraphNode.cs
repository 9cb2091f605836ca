using UnityEngine;

/// <summary>
/// A way point of the level's path graph. neighbours are its links, walkable both ways
/// (a link listed on either node is enough). A disabled node is not walked through;
/// costFactor multiplies the cost of stepping onto the node.
/// </summary>
public class AIGraphNode : MonoBehaviour {
	public AIGraphNode[] neighbours = new AIGraphNode[0];
	public float costFactor = 1f;

	public Vector3 position {
		get {
			return transform.position;
		}
	}

	public static AIGraphNode FindClosestNodeToPoint(Vector3 point) {
		return Graph.NodeClosestToPosition(point);
	}
}
