using UnityEngine;

// The names equal the language tables (Resources/English.txt, Resources/Spanish.txt).
public enum Languages {
	/// <summary>
	/// The order matches the flag sprite list in SettingsMenu.
	/// </summary>
	English,
	Spanish
}
