// Stands in for NGUI 2's UILocalize: puts the text of `key` from Localization on the UILabel of
// its object, on Start, on every later OnEnable and whenever the language changes (OnLocalize).
// With no key, the label's own text is taken as the key.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	bool mStarted = false;

	void Start()
	{
		mStarted = true;
		Localize();
	}

	void OnEnable()
	{
		if (mStarted) Localize();
	}

	void OnLocalize(Localization loc)
	{
		Localize();
	}

	public void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		if (string.IsNullOrEmpty(key)) key = label.text;
		label.text = string.IsNullOrEmpty(key) ? "" : Localization.Localize(key);
	}
}
