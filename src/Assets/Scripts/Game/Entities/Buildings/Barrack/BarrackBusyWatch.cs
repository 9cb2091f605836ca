/*
 * Mirrors the barrack's isBusy flag onto a busy icon each frame. It removes itself at start when
 * either reference is missing.
 */
using UnityEngine;

public class BarrackBusyWatch : MonoBehaviour 
{
    public Barrack barrack;
    public GameObject busyIconObject;

	// Use this for initialization
	void Start () 
    {
        if (barrack == null)
        {
            barrack = GetComponent<Barrack>();
        }
        if (barrack == null || busyIconObject == null)
        {
            enabled = false;
            Destroy(this);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // SetActive is called only when the icon's state differs from the flag.
        if (barrack.isBusy && !busyIconObject.activeInHierarchy)
        {
            busyIconObject.SetActive(true);
        }
        else if (!barrack.isBusy && busyIconObject.activeInHierarchy)
        {
            busyIconObject.SetActive(false);
        }
	}
}
