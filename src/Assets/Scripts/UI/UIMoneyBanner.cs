/*
 * A floating gain label. Enabling it aims its spring a fixed height above its spot with a small
 * random sideways drift, sets its colour, restarts the fade and starts a timer. When the timer
 * ends the banner turns itself off and resets its positions, so the manager can reuse it.
 */
using System.Collections;
using UnityEngine;

public class UIMoneyBanner : MonoBehaviour 
{
    public float seconds = 0;
    public float moneyEarned = 0;
    public UILabel labelMoney;
    public SpringPosition springPosition;
    public Color color;
    public bool isMana = false;
    
    public float yOffset = 25;
    public float randomRange = 5;

    void OnEnable() {
        // The target x lands within randomRange on either side, so x 100 with range 5 gives 95 to
        // 105.
        this.springPosition.target.x = this.transform.localPosition.x + 
            Random.Range(-this.randomRange, this.randomRange);
        this.springPosition.target.y  = this.transform.localPosition.y + this.yOffset;
        this.springPosition.target.z = this.transform.localPosition.z;
        this.springPosition.worldSpace = false;

        this.springPosition.enabled = true;
        this.labelMoney.color = this.color;
        this.labelMoney.MakePixelPerfect();
        
        TweenAlpha tweenAlpha = this.GetComponentInChildren<TweenAlpha>();
        if(tweenAlpha != null) {
            tweenAlpha.enabled = true;
            tweenAlpha.Reset();
        }
        
        StartCoroutine(WaitToHideBanner());
    }
    
    public IEnumerator WaitToHideBanner() {
        // The text is built when the coroutine starts, so the values must be written before the
        // banner is enabled.
        labelMoney.text = (isMana ? "_MANA_ " : "_COINS_ ")  + string.Format("{0:0}", moneyEarned);
        
        yield return new WaitForSeconds(seconds);
        
        this.springPosition.enabled = false;
        this.gameObject.SetActive(false);
        this.gameObject.transform.localPosition = Vector3.zero;
        this.labelMoney.gameObject.transform.localPosition = Vector3.zero;
        springPosition.target.x = 0;
    }
}
