/*
 * Listens to a weapon's damage events and pays money and energy each time the damage dealt to
 * matching enemies reaches amountDamage. A banner is shown for each resource amount that is not
 * zero.
 */
using UnityEngine;

public class LootResources : MonoBehaviour {
	protected float damageDealt;
	
	public float amountDamage = 15f;
	
	public float amountEnergy;
	public float amountMoney = 1f;
	
	public Color colorBanner = Color.white;
	public Color colorBannerForEnergy = new Color(0f, 0.89f, 0.52f, 1f);
	
	public EnemyType targetEnemyType;
	
	public Weapon weapon;
	protected Damageable actualTarget;
	protected UIMoneyBannerManager bannerManager;
	protected ResourceManager resourceManager;
	
	void Start() {
		bannerManager = UIMoneyBannerManager.getUIMoneyBannerManager();
		resourceManager = ResourceManager.GetResourceManager();
		
		weapon.listeners += OnTargetDamaged;
	}
	
	void OnTargetDamaged(Damageable damageable, float amount) {
		if (damageable == null)
			return;
		
		
		// Any type other than Any requires the damaged object to carry an Enemy component.
		if (targetEnemyType == EnemyType.Any || damageable.GetComponent<Enemy>().type == targetEnemyType) {
			damageDealt += amount;
			if (damageDealt >= amountDamage) {
				// Overflow carries over: hits of 12 and 10 against 15 pay once and keep 7; a
				// single 40 pays once and leaves 25 for the next hit.
				damageDealt = damageDealt - amountDamage;
				resourceManager.ChangeResources(amountMoney, amountEnergy);
	
				if (amountMoney != 0)
					bannerManager.Show(this.transform.position, amountMoney, colorBanner, false);
				
				if (amountEnergy != 0)
					bannerManager.Show(this.transform.position, amountEnergy, colorBannerForEnergy, true);
			}
		}
	}
}
