/*
 * Sets hasArrived on the seek-path steering of every troop listed in the SetAttackPoint on the
 * scene touch manager; nothing happens when that component is absent.
 */
using System.Collections.Generic;

public class ActionStopSelectedTroops : IAction {

    public override void Act(UnityEngine.GameObject agent) {

        SetAttackPoint setAttackPoint = SceneTouchManager.instance.GetComponent<SetAttackPoint>();
        if (setAttackPoint == null)
            return;
        
        List<Troop> troops = setAttackPoint.troops;
        
        for (int i = 0; i < troops.Count; i++) {
            SteeringSeekPath seekPath = troops[i].GetComponentInChildren<SteeringSeekPath>();
            seekPath.hasArrived = true;
        }
    }
}
