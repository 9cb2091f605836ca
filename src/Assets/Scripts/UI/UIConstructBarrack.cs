/*
 * Holds a construct-barrack object and its parent slot menu; clicking it does nothing.
 */
using UnityEngine;

public class UIConstructBarrack : MonoBehaviour {	
    public GameObject ConstructBarrack;
    public UIBarrackSlotMenu parentBarrackSlotMenu;
	
    void OnClick() {
		
    }
}
