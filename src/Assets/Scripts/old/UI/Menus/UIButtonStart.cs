/*
 * On click, loads the scene named Tutorial.
 */
using UnityEngine;

public class UIButtonStart : MonoBehaviour 
{	
	void OnClick()
	{
		Application.LoadLevel("Tutorial");
	}
}
