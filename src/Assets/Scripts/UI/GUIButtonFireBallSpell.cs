using UnityEngine;

public class GUIButtonFireBallSpell : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
    }
	
    // Update is called once per frame
    void Update () {
		
    }
}
