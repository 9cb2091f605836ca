/*
 * Base unit component that links movement agent, attacker, health, weapon and cost. As its
 * attacker's delegate it targets whatever attackTarget holds, and after a kill it clears that
 * target and selects again. CalculatePathTo turns a destination into waypoints by running A*
 * between the AI graph nodes nearest the troop and the goal. It then optimizes the path and
 * reports whether the goal was reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class Troop : MonoBehaviour, AttackerDelegate  {
	public TypeTroop typeTroop;
	public string sprite;
	
	public float constructionTime = 0.5f;
	
	public KinematicAgent movementAgent;
	public Attacker attacker;
	public Damageable damageable;
	
	public int idGroup;
	public AttackingGroup attackingGroup;
	
	protected GameObject attackTarget;
	
	public AttackRangeDetector attackRangeDetector;
	public Weapon weapon;

    public EntityCost entityCost;
	
	Damageable AttackerDelegate.SelectTarget () {
		if (attackTarget != null) {
			return attackTarget.GetComponent<Damageable>();
        }
        return null;
    }
	
	void AttackerDelegate.OnEntityDead (Damageable targetDead) {
		// Only the current target is cleared; reselection goes through the interface, so a
		// subclass's SelectTarget applies.
		if (attackTarget == targetDead.gameObject) {
			attackTarget = null;
		}
		Damageable enemyDamageable = ((AttackerDelegate)this).SelectTarget();
		if (enemyDamageable != null) attackTarget = enemyDamageable.gameObject;
	}
	
	protected virtual void Start() {
		if (attacker != null) {	
			attacker.attackerDelegate = this;
		}
	}

    public List<Vector3> CalculatePathTo(Vector3 position, out bool isValid) {
        return CalculatePathTo(position, Graph.NodeClosestToPosition(position), out isValid);
    }

    public List<Vector3> CalculatePathTo(Vector3 position, AIGraphNode closestNodeToPosition, out bool isValid) {
        AIGraphNode closestNodeToTroop = Graph.NodeClosestToPosition(transform.position);
        // With no node near either end, the path is a straight two-point line and counts as valid.
        if (closestNodeToTroop == null || closestNodeToPosition == null) {
            isValid = true;
            List<Vector3> fakePath = new List<Vector3>();
            fakePath.Add(transform.position);
            fakePath.Add(position);
            return fakePath;
        }
        int heuristic;
        int heuristicCounter = -1;
        
        List<Vector3> path = AIAstar.CalculatePath(closestNodeToTroop,
                        closestNodeToPosition, null, out heuristic, out heuristicCounter);
        // A heuristic of 0 or less is treated as reaching the goal: the path gets the troop
        // position and its node at the front and the exact destination at the end. Otherwise the
        // destination becomes the last node A* reached.
        if (heuristic <= 0) {
            path.Insert(0, closestNodeToTroop.position);
            path.Insert(0, transform.position);
            path.Insert(path.Count, position);
        } else {
            path.Insert(0, transform.position);
            position = path[path.Count - 1];
        }

        if (path.Count > 0) {
          	path = Graph.OptimizePath(path, position);
          	// Drops the first waypoint of the optimized path.
          	path.RemoveAt(0);
        } else {
            path = new List<Vector3>();
        }

        // Valid when the heuristic is 0 or less, or exactly 1 with a heuristic counter of 0.
        isValid = heuristic <= 0 || (heuristic == 1 && heuristicCounter == 0);
        return path;
    }

}
