/*
 * Handles taps during play: picking a target, opening the buy menu on a build spot, and opening
 * the upgrade panel on a tower. Taps share state through posBuy, isBuy, m_UpgradePanelIsEnabled
 * and the static _target, so a tap while a menu is open mostly closes it. The BuyTower methods
 * charge gold and spawn a prefab relative to posBuy, so OnSimpleTap or OnTutorial5 must set posBuy
 * first. Each frame, Update moves the target icon onto _target or away to x -1000.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class TowerManager : MonoBehaviour {
	
	/// <summary>
	/// True while the buy menu is open over posBuy. It is static, so it is reset in Awake for each
	/// new instance.
	/// </summary>
	public static bool isBuy;
	private GameObject posBuy;
	public GameObject buyLabel;
	public GameObject[] towers;
	public GameObject updatePanel;
	private GameObject towerPick;

	/// <summary>
	/// Number of non-zero entries in the selected-heroes array, counted in Awake and passed to
	/// TowerLabel.VisibleLabel as the label type.
	/// </summary>
	private int countHeroes;
	/// <summary>
	/// Static and shared by every TowerManager. Taps on Props or Enemy set it, a tap on BG clears
	/// it, and Update follows it with the icon.
	/// </summary>
	public static GameObject _target;
	public static bool isTarget;
	public GameObject _targetIcon;
	public tk2dSpriteCollectionData _collectionFix;
	private UpgradePanel upgradePanelScript;

    /// <summary>
    /// True while the upgrade panel is shown. UpgradePanel.HideShow clears it after an upgrade or
    /// sale.
    /// </summary>
    public bool m_UpgradePanelIsEnabled = false;

    public GameObject UIItemTut5;
    /// <summary>
    /// The first tower bought through BuyTower1, used by OnTutorial6.
    /// </summary>
    public Tower TowerTutorial;

    void Awake()
	{
		countHeroes = 0;
		for(int i=0; i< SelectMapController.arrSelectHeroes.Length;i++)
		{
			if(SelectMapController.arrSelectHeroes[i]!=0)
			{
				countHeroes++;
			}
		}
		isBuy = false;

	}
	void Start()
	{
		// The panel gets a reference back so that its HideShow can clear m_UpgradePanelIsEnabled.
		updatePanel.GetComponent<UpgradePanel>().TowerManager = this;
		upgradePanelScript = updatePanel.GetComponent<UpgradePanel>();
        // Looked up by name in the scene; OnTutorial5 treats it as the build spot.
        UIItemTut5 = GameObject.Find("build_tutorial_4");
    }
	void OnEnable()
	{
		EasyTouch.On_SimpleTap += OnSimpleTap;
	}
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= OnSimpleTap;
	}
	/// <summary>
	/// Props and Enemy taps only set the target when neither menu is open, while a BG tap clears it
	/// whatever is open. With a picked object, an open buy menu is closed first; otherwise a Build
	/// tap opens it. A Tower tap then opens the upgrade panel, and any other hit hides it. A tap on
	/// nothing closes both menus.
	/// </summary>
	private void OnSimpleTap(Gesture gesture){
		if(gesture.pickedObject!=null&&gesture.pickedObject.CompareTag("Props")&&!m_UpgradePanelIsEnabled&&!isBuy)
		{
			// kiem tra target
			isTarget = true;
			_target = gesture.pickedObject;
            
		}
		if(gesture.pickedObject!=null&&gesture.pickedObject.CompareTag("Enemy")&&!m_UpgradePanelIsEnabled&&!isBuy)
		{
			isTarget = true;
			_target = gesture.pickedObject;
		}
		if(gesture.pickedObject != null && gesture.pickedObject.CompareTag("BG"))
		{
			_target = null;
			AudioController.Play("Targert");
		}
		if(gesture.pickedObject!=null)
		{
			// Closing the buy menu hides the spot highlight and parks the label at x -1800. isBuy
			// is cleared before the Tower check below, so the same tap on a tower can still open
			// the upgrade panel.
			if(isBuy)
			{
				posBuy.GetComponent<MeshRenderer>().enabled = false;
				buyLabel.transform.position = new Vector3(-1800,0,1);
				isBuy = false;
			}else if(gesture.pickedObject.CompareTag("Build")&&!m_UpgradePanelIsEnabled)
			{
				AudioController.Play("ButtonTouchOn");
                posBuy = gesture.pickedObject;
				// Build spots without a tk2dSprite only have their renderer enabled. Spots with
				// one are switched to the build-target sprite from _collectionFix first.
				if(gesture.pickedObject.GetComponent<tk2dSprite>()!= null) 
				{
					gesture.pickedObject.GetComponent<tk2dSprite>().Collection = _collectionFix;
					gesture.pickedObject.GetComponent<tk2dSprite>().SetSprite("ui_build_target");
				}
				gesture.pickedObject.GetComponent<MeshRenderer>().enabled = true;
				isBuy = true;
				
				// countHeroes is used as the label type, so the label at index countHeroes - 1 is
				// shown.
				buyLabel.GetComponent<TowerLabel>().VisibleLabel(posBuy.transform.position,countHeroes);
			}
			if(gesture.pickedObject.CompareTag("Tower")&&!isBuy&&!m_UpgradePanelIsEnabled)
			{
				towerPick = gesture.pickedObject;
                
                AudioController.Play("ButtonTouchOn");
                Tower towerPickScript = towerPick.GetComponent<Tower>();
				// A currentSkin below 2 still offers an upgrade. Its price comes from the CSV for
				// the next skin of the tower's type, or from arrHeroes[8][0] when type is 10. At 2
				// or more the panel shows max. The panel sprite is scaled to atkRange/150, so a
				// range of 300 draws it at scale 2.
				if(towerPickScript.currentSkin<2)
				{
					updatePanel.GetComponent<tk2dSprite>().scale = new Vector3(towerPickScript.atkRange/150f,towerPickScript.atkRange/150f,towerPickScript.atkRange/150f);
					if(towerPickScript.type!=10){
						upgradePanelScript.priceUpgrade = float.Parse(CSVReader.getPriceHero(towerPickScript.arrHeroes[towerPickScript.type][towerPickScript.currentSkin+1]));
						upgradePanelScript.priceSell = towerPickScript.sellPrice;
						upgradePanelScript.isMax = false;
					}else
					{
						upgradePanelScript.priceUpgrade = float.Parse(CSVReader.getPriceHero(towerPickScript.arrHeroes[8][0]));
						upgradePanelScript.priceSell = towerPickScript.sellPrice;
						upgradePanelScript.isMax = false;
					}
				}else {
					upgradePanelScript.priceSell = towerPickScript.sellPrice;
					updatePanel.GetComponent<tk2dSprite>().scale = new Vector3(towerPickScript.atkRange/150f,towerPickScript.atkRange/150f,towerPickScript.atkRange/150f);
					upgradePanelScript.isMax = true;
				}
				
				updatePanel.transform.position = towerPick.transform.position;
				
				upgradePanelScript.target = towerPick;
				upgradePanelScript.isShow = true;
			    m_UpgradePanelIsEnabled = true;
            }else
			{
				upgradePanelScript.isShow = false;
				updatePanel.transform.position = new Vector3(-1800f,100,0);

                m_UpgradePanelIsEnabled = false;
            }

			
		}else
		{
			// A tap on empty space closes whichever menus are open.
			if(isBuy)
			{
				posBuy.GetComponent<MeshRenderer>().enabled = false;
				buyLabel.transform.position = new Vector3(-1800,0,1);
				isBuy = false;

			}
			if(m_UpgradePanelIsEnabled)
			{
                m_UpgradePanelIsEnabled = false;
                upgradePanelScript.isShow = false;
				updatePanel.transform.position = new Vector3(-1800,100,0);
			}
			
		}
	}
	/// <summary>
	/// Gold is spent only when it covers the prefab's firstPrice, and nothing happens otherwise.
	/// The tower spawns 20 below posBuy, with z raised by that y over 250: a spot at y 270 spawns
	/// at y 250 with z up by 1. Only the label moves away; isBuy and the highlight stay until the
	/// next tap runs the close branch in OnSimpleTap.
	/// </summary>
	public void BuyTower1()
	{
		if(towers[0].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GameObject towerClone = Instantiate(towers[0], new Vector3(posBuy.transform.position.x,posBuy.transform.position.y -20,towers[0].transform.position.z + (posBuy.transform.position.y -20)/250),towers[0].transform.rotation);
			GamePlayManager.golds -= towers[0].GetComponent<Tower>().firstPrice;
			buyLabel.transform.position = new Vector3(-1800,0,1);

            // Only the first tower bought here is recorded for OnTutorial6.
            if (TowerTutorial == null)
            {
                TowerTutorial = towerClone.GetComponent<Tower>();
            }



        }
	}

	/// <summary>
	/// Same as BuyTower1 but with towers[1] and a 30-unit drop, and no tutorial tower is recorded.
	/// </summary>
	public void BuyTower2()
	{
		if(towers[1].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GamePlayManager.golds -= towers[1].GetComponent<Tower>().firstPrice;
			Instantiate(towers[1],new Vector3(posBuy.transform.position.x,posBuy.transform.position.y -30,towers[1].transform.position.z + (posBuy.transform.position.y -30)/250),towers[1].transform.rotation);
			buyLabel.transform.position = new Vector3(-1800,0,1);
		}
		
	}
	public void BuyTower3()
	{
		if(towers[2].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GamePlayManager.golds -= towers[2].GetComponent<Tower>().firstPrice;
			Instantiate(towers[2],new Vector3(posBuy.transform.position.x,posBuy.transform.position.y -30,towers[2].transform.position.z + (posBuy.transform.position.y -30)/250),towers[2].transform.rotation);
			buyLabel.transform.position = new Vector3(-1800,0,1);
		}
	}
	public void BuyTower4()
	{
		if(towers[3].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GamePlayManager.golds -= towers[3].GetComponent<Tower>().firstPrice;
			// This prefab drops only 13 units, so its z offset is computed from y - 13.
			Instantiate(towers[3],new Vector3(posBuy.transform.position.x,posBuy.transform.position.y -13,towers[3].transform.position.z + (posBuy.transform.position.y -13)/250),towers[3].transform.rotation);
			buyLabel.transform.position = new Vector3(-1800,0,1);
            

        }
	}
	public void BuyTower5()
	{
		if(towers[4].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GamePlayManager.golds -= towers[4].GetComponent<Tower>().firstPrice;
			Instantiate(towers[4],new Vector3(posBuy.transform.position.x,posBuy.transform.position.y -30,towers[4].transform.position.z + (posBuy.transform.position.y -30)/250),towers[4].transform.rotation);
			buyLabel.transform.position = new Vector3(-1800,0,1);
		}
	}
	public void BuyTower6()
	{
		if(towers[5].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GamePlayManager.golds -= towers[5].GetComponent<Tower>().firstPrice;
			Instantiate(towers[5],new Vector3(posBuy.transform.position.x,posBuy.transform.position.y -2,towers[5].transform.position.z + (posBuy.transform.position.y -2)/250),towers[5].transform.rotation);
			buyLabel.transform.position = new Vector3(-1800,0,1);

		}
		
	}
	public void BuyTower7()
	{
		if(towers[6].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GamePlayManager.golds -= towers[6].GetComponent<Tower>().firstPrice;
			Instantiate(towers[6],new Vector3(posBuy.transform.position.x,posBuy.transform.position.y -32,towers[6].transform.position.z + (posBuy.transform.position.y -32)/250),towers[6].transform.rotation);
			buyLabel.transform.position = new Vector3(-1800,0,1);
		}
	}
	public void BuyTower8()
	{
		if(towers[7].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GamePlayManager.golds -= towers[7].GetComponent<Tower>().firstPrice;
			Instantiate(towers[7],new Vector3(posBuy.transform.position.x,posBuy.transform.position.y -30,towers[7].transform.position.z + (posBuy.transform.position.y -30)/250),towers[7].transform.rotation);
			buyLabel.transform.position = new Vector3(-1800,0,1);
		}
	}
	public void BuyTower9()
	{
		if(towers[8].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GamePlayManager.golds -= towers[8].GetComponent<Tower>().firstPrice;
			Instantiate(towers[8],new Vector3(posBuy.transform.position.x,posBuy.transform.position.y -22,towers[8].transform.position.z + (posBuy.transform.position.y -22)/250),towers[8].transform.rotation);
			buyLabel.transform.position = new Vector3(-1800,0,1);
		}
	}
	/// <summary>
	/// BuyTower11 uses towers[9] and BuyTower12 uses towers[10], both with a 22-unit drop.
	/// </summary>
	public void BuyTower11()
	{
		if(towers[9].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GamePlayManager.golds -=towers[9].GetComponent<Tower>().firstPrice;
			Instantiate(towers[9],new Vector3(posBuy.transform.position.x,posBuy.transform.position.y -22,towers[9].transform.position.z + (posBuy.transform.position.y -22)/250),towers[9].transform.rotation);
			buyLabel.transform.position = new Vector3(-1800,0,1);
		}		
	}
	public void BuyTower12()
	{
		if(towers[10].GetComponent<Tower>().firstPrice <= GamePlayManager.golds)
		{
			AudioController.Play("HeroBuild");
			GamePlayManager.golds -= towers[10].GetComponent<Tower>().firstPrice;
			Instantiate(towers[10],new Vector3(posBuy.transform.position.x,posBuy.transform.position.y-22,towers[10].transform.position.z + (posBuy.transform.position.y -22)/250),towers[10].transform.rotation);
			buyLabel.transform.position = new Vector3(-1800,0,1);
        }
    }
    /// <summary>
    /// Opens the buy menu on the build_tutorial_4 object as a Build tap would, skipping the tag and
    /// panel checks. It sets posBuy for the BuyTower call that follows.
    /// </summary>
    public void OnTutorial5()
    {
        AudioController.Play("ButtonTouchOn");
        posBuy = UIItemTut5;
        if (UIItemTut5.GetComponent<tk2dSprite>() != null)
        {
            UIItemTut5.GetComponent<tk2dSprite>().Collection = _collectionFix;
            UIItemTut5.GetComponent<tk2dSprite>().SetSprite("ui_build_target");
        }
        UIItemTut5.GetComponent<MeshRenderer>().enabled = true;
        isBuy = true;

        buyLabel.GetComponent<TowerLabel>().VisibleLabel(posBuy.transform.position, countHeroes);
    }

    /// <summary>
    /// Opens the upgrade panel on TowerTutorial as a Tower tap would, then shows tutorial step 7,
    /// passing the Upgrade method and the upgrade button's position. TowerTutorial must already be
    /// set by BuyTower1.
    /// </summary>
    public void OnTutorial6()
    {
        AudioController.Play("ButtonTouchOn");
        towerPick = TowerTutorial.gameObject;
        if (towerPick.GetComponent<Tower>().currentSkin < 2)
        {
            updatePanel.GetComponent<tk2dSprite>().scale = new Vector3(towerPick.GetComponent<Tower>().atkRange / 150f, towerPick.GetComponent<Tower>().atkRange / 150f, towerPick.GetComponent<Tower>().atkRange / 150f);
            if (towerPick.GetComponent<Tower>().type != 10)
            {
                upgradePanelScript.priceUpgrade = float.Parse(CSVReader.getPriceHero(towerPick.GetComponent<Tower>().arrHeroes[towerPick.GetComponent<Tower>().type][towerPick.GetComponent<Tower>().currentSkin + 1]));
                upgradePanelScript.priceSell = towerPick.GetComponent<Tower>().sellPrice;
                upgradePanelScript.isMax = false;
            }
            else
            {
                upgradePanelScript.priceUpgrade = float.Parse(CSVReader.getPriceHero(towerPick.GetComponent<Tower>().arrHeroes[8][0]));
                upgradePanelScript.priceSell = towerPick.GetComponent<Tower>().sellPrice;
                upgradePanelScript.isMax = false;
            }
        }
        else
        {
            upgradePanelScript.priceSell = towerPick.GetComponent<Tower>().sellPrice;
            updatePanel.GetComponent<tk2dSprite>().scale = new Vector3(towerPick.GetComponent<Tower>().atkRange / 150f, towerPick.GetComponent<Tower>().atkRange / 150f, towerPick.GetComponent<Tower>().atkRange / 150f);
            updatePanel.GetComponent<UpgradePanel>().isMax = true;
        }

        updatePanel.transform.position = towerPick.transform.position;

        upgradePanelScript.target = towerPick;
        upgradePanelScript.isShow = true;
        m_UpgradePanelIsEnabled = true;
        // Because Upgrade is handed to the tutorial, the panel's target and prices must be filled
        // in above before this line runs.
        TutorialManager.Instance.GetTutorialByIndex(7).Show(upgradePanelScript.Upgrade, upgradePanelScript.btnUpgrade.transform.position, new Vector2(200, 200));
    }

    /// <summary>
    /// The icon is repositioned every frame, so it follows a moving target and leaves as soon as
    /// _target becomes null.
    /// </summary>
    void Update () {
		if(_target!= null)
		{
			_targetIcon.transform.position = _target.transform.position;
		}else 	{
			_targetIcon.transform.position = new Vector3(-1000,0,0);
		}
		
	}
}
