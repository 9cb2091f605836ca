/*
 * Checks the A* path search over AIGraphNode graphs and how an Attacker takes, strikes and drops
 * its targets. A six-node grid is built from bare GameObjects and registered on a Graph component.
 * AIAstar.CalculatePath and Troop.CalculatePathTo are then asked for routes while node B is
 * unlinked, disabled or made costly. In the attack test, a scripted AttackerDelegate hands out
 * queued targets and records deaths, so the Attacker's choices and its weapon's rate can be
 * followed call by call.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

public class AITests
{
	/// <summary>
	/// Scripted target source: SelectTarget dequeues the next queued target and returns null once
	/// the queue is empty. OnEntityDead appends each reported death, so the test can compare their
	/// order.
	/// </summary>
	class TestDelegate : AttackerDelegate
	{
		public Queue<Damageable> targets = new Queue<Damageable>();
		public List<Damageable> dead = new List<Damageable>();
		public Damageable SelectTarget() { return targets.Count > 0 ? targets.Dequeue() : null; }
		public void OnEntityDead(Damageable target) { dead.Add(target); }
	}

	static AIGraphNode Node(string name, float x, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0f, z);
		return go.AddComponent<AIGraphNode>();
	}

	// D - E - F
	// |       |
	// A - B - C   (B left out as an obstacle, disabled, or made costly)
	static AIGraphNode[] Graph(bool withB)
	{
		// A, B and C lie on z = 0 at x = 0, 10 and 20, with D, E and F above them at z = 10. The
		// links run one way only, from A towards C.
		AIGraphNode a = Node("A", 0, 0), b = Node("B", 10, 0), c = Node("C", 20, 0);
		AIGraphNode d = Node("D", 0, 10), e = Node("E", 10, 10), f = Node("F", 20, 10);
		// Without B, A's sole link is D, which leaves A-D-E-F-C: four steps of 10, length 40. With
		// B, A-B-C is only 20 long.
		a.neighbours = withB ? new[] { b, d } : new[] { d };
		b.neighbours = new[] { c };
		d.neighbours = new[] { e };
		e.neighbours = new[] { f };
		f.neighbours = new[] { c };
		// The global:: prefix is needed because, inside this class, the name Graph refers to this
		// helper method, which hides the Graph type.
		new GameObject("Graph").AddComponent<global::Graph>().nodes = new[] { a, b, c, d, e, f };
		return new[] { a, b, c, d, e, f };
	}

	static List<Vector3> Path(AIGraphNode[] n, out int heuristic)
	{
		int counter;
		return AIAstar.CalculatePath(n[0], n[2], null, out heuristic, out counter);
	}

	static List<Vector3> Positions(params AIGraphNode[] nodes)
	{
		List<Vector3> positions = new List<Vector3>();
		foreach (AIGraphNode node in nodes) positions.Add(node.position);
		return positions;
	}

	[Fact]
	public void AstarGoesRoundObstaclesDisabledAndCostlyNodes()
	{
		NewWorld();
		AIGraphNode[] n = Graph(false);
		int heuristic;
		List<Vector3> round = Positions(n[3], n[4], n[5], n[2]);
		Assert.Equal(round, Path(n, out heuristic));
		Assert.Equal(0, heuristic);

		NewWorld();
		n = Graph(true);
		Assert.Equal(Positions(n[1], n[2]), Path(n, out heuristic));
		// Each change to B is undone right after its check, so the next case starts from the plain
		// graph with A-B-C open.
		n[1].enabled = false;
		Assert.Equal(Positions(n[3], n[4], n[5], n[2]), Path(n, out heuristic));
		n[1].enabled = true;
		n[1].costFactor *= 10f;
		Assert.Equal(Positions(n[3], n[4], n[5], n[2]), Path(n, out heuristic));
		n[1].costFactor /= 10f;

		// the troop's path as Troop.CalculatePathTo builds it: node B dropped on the straight line
		Troop troop = new GameObject("troop").AddComponent<Troop>();
		troop.transform.position = new Vector3(0f, 0f, -1f);
		bool isValid;
		List<Vector3> path = troop.CalculatePathTo(new Vector3(20f, 0f, -1f), out isValid);
		Assert.True(isValid);
		Assert.Equal(new List<Vector3> { n[0].position, n[2].position, new Vector3(20f, 0f, -1f) }, path);
		Assert.Equal(Positions(n[0], n[1]), global::Graph.OptimizePath(Positions(n[0]), n[1].position)); // a single point, then the target

		// unreachable goal: partial path to the reached node nearest to it, not valid
		n[1].enabled = false;
		n[5].enabled = false;
		path = troop.CalculatePathTo(new Vector3(20f, 0f, -1f), out isValid);
		Assert.False(isValid);
		// With B and F disabled, C cannot be reached. Of the nodes reached, E at (10, 10) is
		// nearest the goal (20, 0, -1): about 14.9 away, against 20.0 for A and 22.8 for D. So the
		// partial path stops at E.
		Assert.Equal(Positions(n[3], n[4]), path);
	}

	[Fact]
	public void AttackerChoosesHitsAndDropsDeadTarget()
	{
		NewWorld();
		AddAudioManager();

		Damageable first = new GameObject("first").AddComponent<Damageable>();
		Damageable second = new GameObject("second").AddComponent<Damageable>();
		first.health = 6f;

		GameObject troop = new GameObject("troop");
		Damage damage = troop.AddComponent<Damage>();
		damage.amount = 4f;
		damage.armyType = ArmyType.BadBoys;
		Weapon weapon = troop.AddComponent<Weapon>();
		weapon.damages = new[] { damage };
		weapon.audioWeapon = new AudioClip[0];
		weapon.rate = 1f;
		Attacker attacker = troop.AddComponent<Attacker>();
		attacker.weapon = weapon;
		TestDelegate choice = new TestDelegate();
		choice.targets.Enqueue(first);
		choice.targets.Enqueue(second);
		attacker.attackerDelegate = choice;

		// The first Attack takes first from the delegate and strikes at once: 6 health less a
		// 4-point blow leaves 2.
		attacker.Attack();
		Assert.Equal(first, attacker.target);
		Assert.Equal(2f, first.health);
		attacker.Attack();
		Assert.Equal(2f, first.health); // the weapon's rate holds the second blow
		// After 1.1 s, longer than the weapon's rate of 1, the next blow lands and 2 - 4 kills
		// first. The Attacker then clears its target and reports the death to the delegate.
		Host.Run(1.1f);
		attacker.Attack();
		Assert.True(first.isDead);
		Assert.Null(attacker.target);
		Assert.Equal(new List<Damageable> { first }, choice.dead);

		Host.Run(1.1f);
		attacker.Attack();
		Assert.Equal(second, attacker.target);
		Assert.Equal(96f, second.health);
	}
}
