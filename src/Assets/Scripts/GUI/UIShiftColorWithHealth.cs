/*
 * Each frame, and in the editor too, tints a sprite from fromColor at full health toward toColor
 * at zero; without a damageable it takes the first one under the root.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIShiftColorWithHealth : MonoBehaviour
{
    public UISprite spriteToChange;
    public Color fromColor;
    public Color toColor;
    public Damageable damageable;

    void Start()
    {
        if(damageable == null)
        {
            damageable = transform.root.GetComponentInChildren<Damageable>();
        }
    }

	// Update is called once per frame
	void Update()
    {
        // e.g. 25 of 100 health gives 0.75.
        float lerpValue = 1 - damageable.health / damageable.initialHealth;
        spriteToChange.color = Color.Lerp(fromColor, toColor, lerpValue);
    }
}
