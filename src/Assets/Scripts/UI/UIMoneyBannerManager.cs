/*
 * Pools money banners. Awake creates numInstances inactive banners and publishes itself through a
 * static getter. Show takes the first inactive banner and grows the pool when all are active.
 * Configuring writes position, amount and colour before activating, because the banner reads them
 * when it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMoneyBannerManager : MonoBehaviour
{
    public List<GameObject> moneyBanners = new List<GameObject>();
    public GameObject prefabMoneyBanner;
    public int numInstances = 0;
    public float startingYOffset = 40f;
    /// <summary>
    /// Holds the last instance that ran Awake; it stays null until one has.
    /// </summary>
    private static UIMoneyBannerManager uiMoneyBannerManager;
    
    public static UIMoneyBannerManager getUIMoneyBannerManager() { return uiMoneyBannerManager; }
    
    void Awake() {
        uiMoneyBannerManager = this;
        for (int i = 0; i < this.numInstances; i++) {
            this.moneyBanners.Add(GameObjectUtils.Instantiate(this.prefabMoneyBanner, false, this.transform));
            this.moneyBanners[i].SetActive(false);
        }
    }

    public void Show(Vector3 pos, float money, Color color, bool isMana) {
        GameObject moneyBannerObj = null;
        int i;
        for (i = 0; i < this.moneyBanners.Count; i++) {
            moneyBannerObj = this.moneyBanners[i];
            if (!moneyBannerObj.activeSelf)
                break;
        }
        // The loop reached the end without finding an inactive banner, so a new one is created and
        // kept for later reuse.
        if (i >= this.moneyBanners.Count) {
            // Create new object because all are being used
            moneyBannerObj = GameObjectUtils.Instantiate(this.prefabMoneyBanner, false, this.transform);
            this.moneyBanners.Add(moneyBannerObj);
        }

        if (moneyBannerObj != null) {
            this.ConfigureMoneyBanner(moneyBannerObj.GetComponent<UIMoneyBanner>(), pos, money, color, isMana);
        }
    }
    
    protected void ConfigureMoneyBanner(UIMoneyBanner moneyBanner, Vector3 pos, float money, Color color, bool isMana) {
        if (moneyBanner == null)
            return;
        
        moneyBanner.transform.position = pos;
        // The offset is added in local space after the world position is set, so it moves the
        // banner 40 units up in the parent's frame.
        moneyBanner.transform.localPosition += Vector3.up * this.startingYOffset;
        moneyBanner.transform.localScale = Vector3.one;
        
        moneyBanner.moneyEarned = money;
        moneyBanner.color = color;
        moneyBanner.isMana = isMana;
        
        moneyBanner.gameObject.SetActive(true);
    }
    
}
