/*
 * Animates a troop icon from a start position to a slot button: it loads the icon by type, finds
 * the admin troops panel by tag and tweens to troopButtons[slotNumber].
 */
using UnityEngine;

public class UITroopConstructIndicator : MonoBehaviour {

    public TweenPosition tweenPosition;    
    public TroopSlot troopSlot;

	void OnEnable () {
	}

    public void GoToSlot( TypeTroop troopType, Vector3 startPosition, int slotNumber ) {
        troopSlot.LoadTroopByType( troopType );
        transform.position = startPosition;
        tweenPosition.from = startPosition;
        AdminTroopsPanel adminTroopsPanel = GameObject.FindGameObjectWithTag( "UIAdminTroops" ).GetComponent<AdminTroopsPanel>();
        tweenPosition.to = adminTroopsPanel.troopButtons[ slotNumber ].transform.position;
        Debug.DrawLine(startPosition, tweenPosition.to, Color.red, 3);
        tweenPosition.Reset();
        tweenPosition.Play(true);
    }
}
