/*
 * Draws the upgrade/sell panel that TowerManager fills in. Each frame it refreshes the price
 * texts, picks the upgrade button sprite from isMax and current gold, and moves the buttons so
 * they stay on screen. Upgrade and Sell move the panel away at once, apply the gold change to
 * target, and clear the shown flags 0.2 seconds later.
 */
using UnityEngine;
using Spine.Unity;

public class UpgradePanel : MonoBehaviour {

    public GameObject btnUpgrade;
    public GameObject btnSell;
    public tk2dTextMesh priceUpgradeTxt;
    public tk2dTextMesh priceSellTxt;

    public float priceUpgrade;
    public float priceSell;
    public bool isShow;
    public GameObject target;
    public bool isMax;

    public TowerManager TowerManager;

	void Start () {
        isShow = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (isMax)
        {
            priceUpgradeTxt.text = string.Empty;
            priceSellTxt.text = priceSell + string.Empty;
            // At max, the upgrade button's collider is turned off so it cannot be pressed.
            btnUpgrade.GetComponent<tk2dSprite>().SetSprite("ui_build_max");
            btnUpgrade.GetComponent<BoxCollider2D>().enabled = false;
        }else
        {
            btnUpgrade.GetComponent<BoxCollider2D>().enabled = true;
            priceUpgradeTxt.text = priceUpgrade + string.Empty;
            priceSellTxt.text = priceSell + string.Empty;

            // Only the button sprite depends on gold here; Upgrade checks the price again when
            // pressed.
            if (GamePlayManager.golds >= (int)priceUpgrade)
            {
                btnUpgrade.GetComponent<tk2dSprite>().SetSprite("ui_build_lvlupbutton");
            }
            else
            {
                btnUpgrade.GetComponent<tk2dSprite>().SetSprite("ui_build_lvlupcannot");
            }
        }

        // Below y -170 the sell button sits right of the panel instead of below it, and above y
        // 170 the upgrade button sits left instead of above.
        if (transform.position.y <-170)
        {
            btnSell.transform.localPosition = new Vector3(105f, 0.0f, -25.9f);
        }else
        {
            btnSell.transform.localPosition = new Vector3(0f, -103, -25.9f);
        }

        if (transform.position.y > 170)
        {
            btnUpgrade.transform.localPosition = new Vector3(-105f, 0.0f, -18.2f);
        }
        else
        {
            btnUpgrade.transform.localPosition = new Vector3(0f, 103, -18.2f);
        }

    }
    public void Upgrade(){
        transform.position = new Vector3(-1800, 100, 0);
        // When gold falls short, a plain click plays and nothing else changes.
        if (priceUpgrade <= GamePlayManager.golds)
        {
            AudioController.Play("HeroUp");
            GamePlayManager.golds -=(int) priceUpgrade;
            target.GetComponent<Tower>().UpgradeTower();
        }else
        {
            AudioController.Play("ButtonCommon");
        }
        // HideShow runs after 0.2 seconds and clears both isShow and
        // TowerManager.m_UpgradePanelIsEnabled, so TowerManager must be set before this runs.
        Invoke("HideShow", 0.2f);

    }
    private void HideShow()
    {

        isShow = false;
        TowerManager.m_UpgradePanelIsEnabled = false;
    }
    public void Sell()
    {
        transform.position = new Vector3(-1800, 100, 0);
        AudioController.Play("HeroSell");
        // Selling always refunds priceSell, truncated to int, before the tower is destroyed.
        GamePlayManager.golds += (int)priceSell;
        target.GetComponent<Tower>().DestroyThis();
        Invoke("HideShow", 0.2f);

    }
}
