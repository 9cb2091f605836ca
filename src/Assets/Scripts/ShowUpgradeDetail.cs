/*
 * Fills an upgrade detail panel, once per frame, from whichever UIUpgradeButton the UI camera last
 * hit. Name and description are used as UILocalize keys when their labels carry that component,
 * and as plain text otherwise. The cost label and its sprite show only when the button has
 * troopUpgradeInfo.
 */
using UnityEngine;

public class ShowUpgradeDetail : MonoBehaviour {
    public UILabel descriptionLabel;
    public UILabel nameLabel;
    public UILabel costLabel;
    public UISprite costSprite;
    protected UILocalize descriptionLocalize;
    protected UILocalize nameLocalize;

    /// <summary>
    /// The UILocalize lookups are refreshed on each enable, and the cost elements start hidden
    /// until a button with an upgrade cost is hit.
    /// </summary>
    private void OnEnable() {
        if( descriptionLabel != null ) {
            descriptionLocalize = descriptionLabel.GetComponent<UILocalize>();
        }
        if( nameLabel != null ) {
            nameLocalize = nameLabel.GetComponent<UILocalize>();
        }
        costLabel.gameObject.SetActive(false);
        costSprite.gameObject.SetActive(false);
    }

    private void Update() {
        // If the last hit has no collider, or isn't an upgrade button with troop info, the panel
        // keeps what it last showed rather than clearing.
        if( UICamera.lastHit.collider == null ) {
            return;
        }
        UIUpgradeButton upgradeButton = UICamera.lastHit.collider.gameObject.GetComponent<UIUpgradeButton>();
        if( upgradeButton == null ) {
            return;
        }
        TroopInfo troopInfo = upgradeButton.troopInfo;
        if( troopInfo == null ) {
            return;
        }
        if( nameLocalize != null ) {
            // The key is set before Localize so that the call looks up the new troop's text.
            nameLocalize.key = troopInfo.name;
            nameLocalize.Localize();
        } else if( nameLabel != null ) {
            nameLabel.text = troopInfo.name;
        }
        if( descriptionLocalize != null ) {
            descriptionLocalize.key = troopInfo.description;
            descriptionLocalize.Localize();
        } else if( descriptionLabel != null ) {
            descriptionLabel.text = troopInfo.description;
        }
        if( upgradeButton.troopUpgradeInfo != null ) {
            costLabel.gameObject.SetActive(true);
            costSprite.gameObject.SetActive(true);
            costLabel.text = upgradeButton.troopUpgradeInfo.cost.ToString();
        } else {
            costLabel.gameObject.SetActive(false);
            costSprite.gameObject.SetActive(false);
        }
    }

}
