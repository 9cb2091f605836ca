/*
 * Keeps a list of troops that attack the same Enemy and gives each one a slot value ordered around
 * that target. The ordering is measured from an initial troop. Troops join through AddTroop or
 * JoinWithGroup, and leave through RemoveTroop or when their Damageable reports death. ResetGroup
 * rebuilds every slot from current positions. AssignAttackIndexToTroop then shifts the slot of the
 * member nearest a given troop and adds that shift to groupWeight. Each member's attackingGroup
 * points back here, and the group destroys its own component when its list becomes empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AttackingGroup : MonoBehaviour
{
    public Enemy groupTarget;

    /// <summary>
    /// Running sum of the slot shifts made by AssignAttackIndexToTroop; ResetGroup sets it back to
    /// 0.
    /// </summary>
    public int groupWeight;
    protected Troop mInitialTroop;
    /// <summary>
    /// The setter moves a death subscription from the old initial troop to the new one. Together
    /// with the one AddTroop makes, the initial troop holds two subscriptions. RemoveTroop drops
    /// one directly and the other by clearing this property.
    /// </summary>
    public Troop initialTroop
    {
        get
        {
            return mInitialTroop;
        }
        set
        {
            if (mInitialTroop != null)
            {
                mInitialTroop.damageable.listeners -= OnEntityDead;
            }
            mInitialTroop = value;
            if (mInitialTroop != null)
            {
                mInitialTroop.damageable.listeners += OnEntityDead;
            }
        }
    }
    /// <summary>
    /// Pairs each member with its slot value; after ResetGroup the values run 0, 1, 2 in sorted
    /// order around the target.
    /// </summary>
    public List<Pair<Troop, int> > troopsToValues = new List<Pair<Troop, int> >();

    public bool IsEmptySlotClockwiseFromTroop(Troop troop)
    {
        if (troop != null)
        {
            foreach (Pair<Troop, int> pair in troopsToValues)
            {
                if (pair.First == troop)
                {
                    // True only when the troop's slot exceeds groupWeight. For example, slot 3
                    // with weight 1 gives 2 > 0, so the result is true. A troop that is not a
                    // member, or is null, gives false.
                    return pair.Second - groupWeight > 0 ? true : false;
                }
            }
        }
        return false;
    }

    public void RemoveTroop(Troop troop)
    {
        if (troop == null)
        {
            return;
        }

        Pair<Troop, int> troopToRemove = null;

        foreach (Pair<Troop, int> pair in troopsToValues)
        {
            if (pair.First == troop)
            {
                troopToRemove = pair;
                break;
            }
        }

        if (troopToRemove == null)
        {
            return;
        }

        troopsToValues.Remove(troopToRemove);
        troop.attackingGroup = null;
        troop.damageable.listeners -= OnEntityDead;
        if (troop == initialTroop)
        {
            initialTroop = null;
        }

        // Destroy takes effect at the end of the frame, so ResetGroup still runs below; with an
        // empty list it returns at its first check.
        if (troopsToValues.Count == 0)
        {
            Destroy(this);
        }

        ResetGroup();
    }

    public void JoinWithGroup(AttackingGroup otherGroup)
    {
        // Only groups with the same target merge.
        if (otherGroup == null || otherGroup.troopsToValues == null || otherGroup.troopsToValues.Count == 0 || otherGroup.groupTarget != groupTarget)
        {
            return;
        }
        
        // The list is copied because each AddTroop calls RemoveTroop on otherGroup, which shrinks
        // the list being read.
        foreach (Pair<Troop, int> pair in otherGroup.troopsToValues.ToArray())
        {
            AddTroop(pair.First);
        }

        Destroy(otherGroup);
        ResetGroup();
    }

    //Asigna los índices de ataque para cada tropa, ordenadas por su posición en el sentido de las agujas del reloj
    public void ResetGroup()
    {
        // Every slot and groupWeight are cleared first, so stale values never survive a rebuild.
        if (troopsToValues.Count == 0)
        {
            return;
        }
        foreach (Pair<Troop, int> pair in troopsToValues)
        {
            pair.Second = 0;
        }
        groupWeight = 0;
        // If the initial troop has left, the first remaining member becomes the reference point
        // for ordering.
        if (initialTroop == null)
        {
            initialTroop = troopsToValues[0].First;
        }
        
        //El centro del movimiento es el objetivo de todos los miembros que están en el grupo
        Pair<Troop, int>[] troopsAndValuesArray = new Pair<Troop, int>[troopsToValues.Count];
        float[] distancesToCenterArray = new float[troopsToValues.Count];

        // Without a target, all slots stay at 0 and no ordering is done.
        if (groupTarget == null)
        {
            return;
        }

        int j = 0;
        Vector3 centerPosition = groupTarget.transform.position;
        Vector3 initialTroopPosition = initialTroop.transform.position;
        foreach (Pair<Troop, int> pair in troopsToValues)
        {
            Troop troop = pair.First;
            pair.Second = 0;
            troopsAndValuesArray[j] = pair;
            // Each sort key is the distance from the initial troop, multiplied by the integer that
            // AngleDir gives for the troop's side of the line through the target and the initial
            // troop. Troops on opposite sides therefore sort apart, and the initial troop itself
            // gets key 0.
            distancesToCenterArray[j] = Vector3.Distance(initialTroopPosition, troop.transform.position);
            // Multiply distance by which side of the diameter it's on 
            // Base direction is up as most of the movement depends on the target
            distancesToCenterArray[j] *= (int)AngleDirection.AngleDir(initialTroopPosition - centerPosition, troop.transform.position - centerPosition, initialTroop.transform.up);
            j++;
        }

        // Sorts the pairs in step with their keys, in ascending order.
        Array.Sort(distancesToCenterArray, troopsAndValuesArray);

        // The first pair keeps the 0 set above. For example, keys -2, 0 and 5 give slots 0, 1 and
        // 2.
        j = 1;
        for (; j < troopsAndValuesArray.Length; j++)
        {
            troopsAndValuesArray[j].Second = j;
        }
    }

    public void AddTroop(Troop troop)
    {
        if (troop == null || troop.attackingGroup == this)
        {
            return;
        }

        if (troop.attackingGroup != null)
        {
            troop.attackingGroup.RemoveTroop(troop);
        }

        troop.attackingGroup = this;
        troop.damageable.listeners += OnEntityDead;
        troopsToValues.Add(new Pair<Troop, int>(troop, 0));

        if (troopsToValues.Count == 1)
        {
            initialTroop = troop;
        }
    }

    /// <summary>
    /// Finds the member nearest to troop and adds AngleDir's integer for troop's side to that
    /// member's slot and to groupWeight. For example, if the nearest slot is 2 and the side value
    /// is 1, the slot becomes 3 and groupWeight grows by 1. An empty group only zeroes groupWeight.
    /// </summary>
    public void AssignAttackIndexToTroop(Troop troop)
    {
        if (troop == null)
        {
            return;
        }

        if (troopsToValues.Count == 0)
        {
            groupWeight = 0;
            return;
        }

        Pair<Troop, int> closestTroop = null;
        float minDistance = float.MaxValue;
        foreach (Pair<Troop, int> pair in troopsToValues)
        {
            float dist = Vector3.Distance(troop.transform.position, pair.First.transform.position);
            if (dist < minDistance)
            {
                closestTroop = pair;
                minDistance = dist;
            }
        }

        if (groupTarget == null)
        {
            return;
        }

        Vector3 target = groupTarget.transform.position;
        int index = closestTroop.Second + (int)AngleDirection.AngleDir(initialTroop.transform.position - target, troop.transform.position - target, initialTroop.transform.up);
        closestTroop.Second = index;
        groupWeight += index;
    }

    /**
     * Método al que se llama cuando una entidad del juego es destruida
     */
    protected void OnEntityDead(Damageable entity)
    {
        // Expects the Damageable to sit on a child of the Troop's object; a missing Troop gives
        // null, which RemoveTroop ignores.
        Troop troop = entity.transform.parent.GetComponent<Troop>();
        RemoveTroop(troop);
    }
}
