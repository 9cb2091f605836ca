using UnityEngine;

/// <summary>
/// Loading screen: loads the scene that ActionLoadScene stored in PlayerPrefs "level".
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	void Start()
	{
		// The stored scene must be in the build settings to load by name.
		Application.LoadLevel(PlayerPrefs.GetString("level"));
	}
}
