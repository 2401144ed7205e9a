/*
 * Drives a hero upgrade screen: tables indexed by hero type hold names, lore, IDs, sounds, skill
 * icons and per-level prices. GetInforHero turns the chosen type, its saved level in SaveLocalGame
 * and the stats CSVReader loads into localTower into text, bar clips, stars and a price icon.
 * Start and SelectHero set typeLocal, show only the matching hero object and refresh the panel.
 * UpgradeTower spends gold or gems, or hands off to ShopController, and then refreshes. Update
 * rewrites three prices and the currency totals every frame, and a saved level of 0 means the hero
 * is still locked.
 */
using System;
using UnityEngine;

public class UpgradeManager : MonoBehaviour {
	public GameObject[] arrHeroes;
	public GameObject[] arrStars;
	/// <summary>
	/// txtCurent, txtUpgrade and clipUpgrade each have three slots, filled in GetInforHero as
	/// attack power, normal attack and range in that order.
	/// </summary>
	public tk2dTextMesh[] txtCurent;
	public tk2dTextMesh[] txtUpgrade;
	public tk2dClippedSprite[] clipUpgrade;
	/// <summary>
	/// Slot i gets sprite arrHeroesSkill[type][i], so this array must not have more than three
	/// entries.
	/// </summary>
	public tk2dSprite[] txtSkill;
	public tk2dSprite iconPrice;
	public tk2dTextMesh txtPrice;
	public GameObject btnMax;
	public GameObject btnUpgrade;

	public tk2dTextMesh txtPriceMoney;
	public tk2dTextMesh txtTotalGold;
	public tk2dTextMesh txtTotalGem;
	public tk2dTextMesh txtTotalName1;
	public tk2dTextMesh txtTotalName2;
	public tk2dTextMesh txtTotalLore;
	public GameObject Shop;
	/// <summary>
	/// arrName1, arrName2 and arrLore are indexed by hero type, the same index used for arrHeroes
	/// and every table below.
	/// </summary>
	string[] arrName1 = {"Priestess of the Moon", "Juggernaut", "Pandaren Brewmaster", "Drow Ranger",
		"Earthshaker", "Windrunner", "Gorgon", "Slayer", "Shadow Fiend", "Stone Giant", "Enchantress"
	};
	string[] arrName2 = { "Mirana Nightshade", "Yurnero", "Mangix", "Traxex", "Raigor Stonehoof", "Alleria",
		"Medusa", "Lina Inverse", "Nevermore", "Tiny", "Aiushtha"
	};
	string[] arrLore = {
		"Princess Mirana is a skilled huntress, hitting enemies with well timed Arrows and calling upon " +
		"powerful Starstorms that strikes every opponent near her; cloaking her allies in a lunar shroud to " +
		"escape certain death or pull off a surprise attack.",
		"Yurnero the feared Juggernaut attacks with a flurry of blades, spinning into enemies with Blade " +
		"Fury and slicing his foes with a fierce Omnislash.",
		"Drunk and aggressive, Mangix the Brewmaster smashes the ground with Thunder Clap, intoxicates his " +
		"enemies (while fighting intoxicated himself) and splits into three elements with unique abilities" +
		" during his Primal Split.",
		"Traxex the Drow Ranger is a fierce archer, slowing targets with Frost Arrows and silencing dangerous ones" +
		" in a gust of icy wind, while striking them for colossal damage.",
		"A real force of nature, Raigor Stonehoof delivers seismic Fissures that stun and isolate his foes. Never " +
		"outgunned when outnumbered, Raigor's Echo Slam is known to obliterate legions of attackers at once.",
		"Lyralei the Windranger is fast and devastating, a master of arrows and quick on her feet, and like the wind " +
		"itself she is both impossible to catch and to escape.",
		"Knowing that the only true beauty is power, the hideous Gorgon Medusa uses her mana pool as a shield, steals " +
		"mana with her snakes and turns enemies into stone with a mere glance, then destroys all of her assailants at once.",
		"Cocky and volatile, Lina calls upon powerful flames to incinerate, scorches the earth with mighty pillars of " +
		"fire, and blasts foes to ashes with torrid bolts of energy.",
		"Nevermore the Shadow Fiend is a ranged agility Hero possessing abilities that inflict superb burst damage from varying" +
		" distances. Whether near or far, Shadow Fiend is able to release incredible offensive power, both physical and magical." +
		" Shadow Fiend's true power comes from the souls he takes, thus, he is more dangerous every time he kills.",
		"Tiny the Stone Giant is a melee strength hero with powerful ganking and killing potential. Although he starts off " +
		"vulnerable in lane with his pitiful mana pool and almost non-existent armor, with a few levels, he gets " +
		"considerably stronger. ",
		"Aiushtha the Enchantress is a ranged intelligence hero who uses her abilities to push through lanes and gank " +
		"with relative ease. Enchantress works well as a jungler in the early game, as it maximizes the effectiveness of " +
		"her Enchant and Untouchable abilities."
	};
	
	/// <summary>
	/// Only the first ID of each row is read here; it is passed to CSVReader.getHero to load the
	/// hero's base stats.
	/// </summary>
	public string[][] arrHeroesID = {
		new string[]{"40041", "40042", "40043"},
		new string[]{"40011", "40012", "40013"},
		new string[]{"40081", "40082", "40083"},
		new string[]{"40021", "40022", "40023"},
		new string[]{"40031", "40032", "40034"},
		new string[]{"40071", "40072", "40073"},
		new string[]{"40061", "40062", "40063"},
		new string[]{"40051", "40052", "40053"},
		new string[]{"40091", "40092", "40093"},
		new string[]{"40111", "40112", "40113"},
		new string[]{"40121", "40122", "40123"}
	};

	/// <summary>
	/// Two clips per hero; the integer Random.Range(0, 2) picks index 0 or 1.
	/// </summary>
	public string[][] arrHeroesSounds = {
		new string[]{"Baihu1", "Baihu2"},
		new string[]{"Jiangsheng1", "Jiangsheng2"},
		new string[]{"Xiongmao1", "Xiongmao2"},
		new string[]{"Xiaohei1", "Xiaohei2"},
		new string[]{"Shenniu1", "Shenniu2"},
		new string[]{"Fengxing1", "Fengxing2"},
		new string[]{"Meidusha1", "Meidusha2"},
		new string[]{"Huonv1", "Huonv2"},
		new string[]{"NVM1", "NVM2"},
		new string[]{"Tiny1", "Tiny2"},
		new string[]{"Enchantress1", "Enchantress2"}
	};
	public string[][] arrHeroesSkill = {
		new string[]{"UI_Icon_jineng_baihu_01", "UI_Icon_jineng_baihu_02", "UI_Icon_jineng_baihu_03"},
		new string[]{"UI_Icon_jineng_jiansheng_01", "UI_Icon_jineng_jiansheng_02", "UI_Icon_jineng_jiansheng_03"},
		new string[]{"UI_Icon_jineng_xiongmao_01", "UI_Icon_jineng_xiongmao_02", "UI_Icon_jineng_xiongmao_03"},
		new string[]{"UI_Icon_jineng_xiaohei_01", "UI_Icon_jineng_xiaohei_02", "UI_Icon_jineng_xiaohei_03"},
		new string[]{"UI_Icon_jineng_shenniu_01", "UI_Icon_jineng_shenniu_02", "UI_Icon_jineng_shenniu_03"},
		new string[]{"UI_Icon_jineng_fengxing_01", "UI_Icon_jineng_fengxing_02", "UI_Icon_jineng_fengxing_03"},
		new string[]{"UI_Icon_jineng_meidusha_01", "UI_Icon_jineng_meidusha_02", "UI_Icon_jineng_meidusha_03"},
		new string[]{"UI_Icon_jineng_huonv_01", "UI_Icon_jineng_huonv_02", "UI_Icon_jineng_huonv_03"},
		new string[]{"UI_Icon_jineng_nvm_01", "UI_Icon_jineng_nvm_02", "UI_Icon_jineng_nvm_04"},
		new string[]{"UI_Icon_jineng_tiny_01", "UI_Icon_jineng_tiny_02", "UI_Icon_jineng_tiny_03"},
		new string[]{"UI_Icon_jineng_enchantress_01", "UI_Icon_jineng_enchantress_02", "UI_Icon_jineng_enchantress_03"},
		
	};
	
	/// <summary>
	/// Selected hero type; Start replaces this default with SettingGame.typeOpenShop.
	/// </summary>
	int typeLocal = 1;
	/// <summary>
	/// The column index equals the hero's saved level: column 0 is the unlock price, 1 to 5 the
	/// next upgrades, and 6 the "max" label shown at level 6. UpgradeTower pays numeric prices
	/// above 1000 in gold and the rest in gems; "$" entries go through ShopController, and Update
	/// rewrites column 0 of rows 5, 7 and 10 every frame.
	/// </summary>
	public string[][] arrPriceHeroes = {
		new string[]{"50000", "15000", "35000", "10", "20", "50", "max"},
		new string[]{"50000", "10000", "30000", "15", "30", "60", "max"},
		new string[]{"60000", "30000", "70000", "15", "20", "50", "max"},
		new string[]{"50000", "20000", "50000", "20", "40", "70", "max"},
		new string[]{"60000", "25000", "70000", "25", "50", "130", "max"},
		new string[]{"3.99$", "25000", "60000", "20", "50", "70", "max"},
		new string[]{"60000", "25000", "65000", "15", "30", "60", "max"},
		new string[]{"3.99$", "25000", "65000", "25", "50", "80", "max"},
		new string[]{"100000", "50000", "150000", "35", "70", "150", "max"},
		new string[]{"75000", "40000", "100000", "25", "60", "130", "max"},
		new string[]{"3.99$", "30000", "75000", "35", "70", "120", "max"}
	};
	/// <summary>
	/// Reused for every hero; GetInforHero passes it to CSVReader.getHero and then reads its base
	/// stats and per-level gains.
	/// </summary>
	Tower localTower = new Tower();

	public tk2dUIItem UIItemTut10;
	public tk2dUIItem UIItemTut11;

	void Start() {
		AudioController.Play("Menu");
		typeLocal = SettingGame.typeOpenShop;
		// Only the hero matching typeLocal stays active and the rest are hidden, so one model
		// shows at a time.
		for(int i = 0; i < arrHeroes.Length; i++) {
			if(typeLocal == i) {
				GetInforHero(i);
				AudioController.Play(arrHeroesSounds[i][UnityEngine.Random.Range(0, 2)]);
				arrHeroes[i].SetActive(true);
				arrHeroes[i].GetComponent<TouchHeroesUpgrade>().ChangeSkin();

			} else {
				arrHeroes[i].SetActive(false);
			}
		}

		// Tutorial 10 calls OnTutorial10 when it finishes.
		TutorialManager.Instance.GetTutorialByIndex(10).Show(OnTutorial10, UIItemTut10.transform.position, new Vector2(400, 250));
	}

	void OnTutorial10() {
        AudioController.Play("ButtonCommon");
		// Raises the selected hero's level by one without charging, then refreshes so the new
		// level shows.
		SaveLocalGame.arrTowerLevel[typeLocal]++;
		GetInforHero(typeLocal);

		// btnBack is the callback, so finishing tutorial 11 returns to the SelectLevel scene.
		TutorialManager.Instance.GetTutorialByIndex(11).Show(btnBack, UIItemTut11.transform.position, new Vector2(300, 300));
	}

	void Update() {
		// Runs every frame so the three store-priced heroes carry ShopController's current
		// strings; txtPrice only picks a change up the next time GetInforHero runs.
		arrPriceHeroes[7][0] = ShopController.buy_linaPR + string.Empty;
		arrPriceHeroes[5][0] = ShopController.buy_winPR + string.Empty;
        arrPriceHeroes[10][0] = ShopController.buy_encPR + string.Empty;

		txtTotalGold.text = SaveLocalGame._goldGame + string.Empty;
		txtTotalGem.text = SaveLocalGame._gemGame + string.Empty;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("SelectLevel");
        }
	}
	public void OpenShop() {
		Shop.SetActive(true);
	}
	public void GetInforHero(int type) {
		txtTotalName1.text = arrName1[type];
		txtTotalName2.text = arrName2[type];
		txtTotalLore.text = arrLore[type];
		for(int i = 0; i < txtSkill.Length; i++) {
			txtSkill[i].SetSprite(arrHeroesSkill[type][i]);
		}
		
		CSVReader.getHero(arrHeroesID[type][0], localTower);
		// curVal is the level minus one: -1 for a locked hero, 0 for level 1.
		int curVal = SaveLocalGame.arrTowerLevel[type] - 1;
		// A locked hero shows base stats and bars clipped at x = -1, and because curVal + 1 is 0
		// every gain reads "(+0)".
		if(curVal == -1) {
			txtCurent[0].text = localTower.atkPower + string.Empty;
			txtCurent[1].text = localTower.normalAtk + string.Empty;
			txtCurent[2].text = localTower.atkRange + string.Empty;
			
			clipUpgrade[0].ClipRect = new Rect(-1f, 0, 1, 1);
			clipUpgrade[1].ClipRect = new Rect(-1f, 0, 1, 1);
			clipUpgrade[2].ClipRect = new Rect(-1f, 0, 1, 1);
			txtUpgrade[0].text = "(+" + Mathf.RoundToInt((curVal + 1) * localTower.AtkPerLevel) + ")";
			txtUpgrade[1].text = "(+" + Mathf.RoundToInt((curVal + 1) * localTower.SkillPerLevel) + ")";
			txtUpgrade[2].text = "(+" + Mathf.RoundToInt((curVal + 1) * localTower.RangePerLevel) + ")";
		}
		else {
			// Each stat adds its per-level gain times curVal, rounded: base 200 with AtkPerLevel
			// 15.2 at level 3 (curVal 2) gives 200 + 30 = 230.
			txtCurent[0].text = (localTower.atkPower + Mathf.RoundToInt(curVal * localTower.AtkPerLevel)) + string.Empty;
			txtCurent[1].text = (localTower.normalAtk + Mathf.RoundToInt(curVal * localTower.SkillPerLevel)) + string.Empty;
			txtCurent[2].text = (localTower.atkRange + Mathf.RoundToInt(curVal * localTower.RangePerLevel)) + string.Empty;
			
			// The clip starts at -1 and moves right by the stat divided by 1000 (range by 500), so
			// a stat of 230 gives x = -0.77.
			clipUpgrade[0].ClipRect = new Rect(-1f + (localTower.atkPower + Mathf.RoundToInt(curVal * localTower.AtkPerLevel)) / 1000f, 0, 1, 1);
			clipUpgrade[1].ClipRect = new Rect(-1f + (localTower.normalAtk + Mathf.RoundToInt(curVal * localTower.SkillPerLevel)) / 1000f, 0, 1, 1);
			clipUpgrade[2].ClipRect = new Rect(-1f + (localTower.atkRange + Mathf.RoundToInt(curVal * localTower.RangePerLevel)) / 500f, 0, 1, 1);
			// Shows the total bonus at the next level rather than the step: with 15.2 and curVal
			// 2, round(3 * 15.2) = 46.
			txtUpgrade[0].text = "(+" + Mathf.RoundToInt((curVal + 1) * localTower.AtkPerLevel) + ")";
			txtUpgrade[1].text = "(+" + Mathf.RoundToInt((curVal + 1) * localTower.SkillPerLevel) + ")";
			txtUpgrade[2].text = "(+" + Mathf.RoundToInt((curVal + 1) * localTower.RangePerLevel) + ")";
		}

		// The max button shows while the level is 5 or less and is hidden at 6.
		if(SaveLocalGame.arrTowerLevel[type] > 5) {
			btnMax.SetActive(false);
		}
		else {
			btnMax.SetActive(true);
		}
		if(curVal == -1) {
			btnUpgrade.GetComponentInChildren<tk2dTextMesh>().text = "Unlock";
		}
		else {
			btnUpgrade.GetComponentInChildren<tk2dTextMesh>().text =  "Upgrade";
		}
		
		// curVal + 1 is the saved level, so this reads that level's price column, "max" at level
		// 6.
		txtPrice.text = arrPriceHeroes[type][curVal + 1];
		// Each hero type reads its own ShopController field for the buy-max price text.
		switch(type) {
		case 0:
			txtPriceMoney.text = ShopController.max_priPR;
			break;
		case 1:
			txtPriceMoney.text = ShopController.max_yurPR;
			break;
		case 2:
			txtPriceMoney.text = ShopController.max_panPR;
			break;
		case 3:
			txtPriceMoney.text = ShopController.max_droPR;
			break;
		case 4:
			txtPriceMoney.text = ShopController.max_earPR;
			break;
		case 5:
			txtPriceMoney.text = ShopController.max_winPR;
			break;
		case 6:
			txtPriceMoney.text = ShopController.max_gorPR;
			break;
		case 7:
			txtPriceMoney.text = ShopController.max_slaPR;
			break;
		case 8:
			txtPriceMoney.text = ShopController.max_NVMPR;
			break;
		case 9:
			txtPriceMoney.text = ShopController.max_TinyPR;
			break;
        case 10:
            txtPriceMoney.text = ShopController.max_encPR;
            break;
		}

		// A "$" price, or a non-numeric one below level 6, gets the RMB sprite; numbers under 1000
		// get the first coin sprite and the rest the second. At level 6 the icon is left as it
		// was. The level check reads typeLocal, which equals type for every call in this class.
		if(!(arrPriceHeroes[type][curVal + 1] + string.Empty).Contains("$")) {
			if(SaveLocalGame.arrTowerLevel[typeLocal] < 6) {
				int tempGem = 0;
				if(int.TryParse(arrPriceHeroes[type][curVal + 1], out tempGem)) {
					if(tempGem < 1000) {
						iconPrice.SetSprite("UI_Common__hunshi");
					}
					else {
						iconPrice.SetSprite("UI_Common_zuanshi");
					}
				}
				else {
					iconPrice.SetSprite("UI_Common_RMB");
				}
			}
		}
		else {
			iconPrice.SetSprite("UI_Common_RMB");
		}

		// Lights one star per level: level 3 turns on stars 0 to 2 and hides the rest.
		for(int j = 0; j < arrStars.Length; j++) {
			if(j < (curVal + 1)) {
				arrStars[j].SetActive(true);
			} else {
				arrStars[j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Takes the hero type from the tapped button's BtnHeroesUpgrade, then shows that hero the same
	/// way Start does.
	/// </summary>
	public void SelectHero(tk2dUIItem item) {
		AudioController.Play("ButtonTouchOn");
		typeLocal = item.gameObject.GetComponent<BtnHeroesUpgrade>().type;
		for(int i = 0; i < arrHeroes.Length; i++) {
			if(typeLocal == i) {
				GetInforHero(i);
				AudioController.Play(arrHeroesSounds[i][UnityEngine.Random.Range(0, 2)]);
				arrHeroes[i].SetActive(true);
				arrHeroes[i].GetComponent<TouchHeroesUpgrade>().ChangeSkin();
			} else {
				arrHeroes[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Indexes the price table by the current level, so level 1 reads column 1. On success the
	/// level rises by one, and lacking funds opens the Shop. Non-numeric or "$" prices start a
	/// ShopController purchase for types 5, 7 and 10 only, without changing the level here. At
	/// level 6 nothing happens but the refresh.
	/// </summary>
	public void UpgradeTower() {
		AudioController.Play("ButtonCommon");
		if(SaveLocalGame.arrTowerLevel[typeLocal] < 6) {
			if(!(arrPriceHeroes[typeLocal][SaveLocalGame.arrTowerLevel[typeLocal]] + string.Empty).Contains("$")) {
				int tempGem = 0;
				if(int.TryParse(arrPriceHeroes[typeLocal][SaveLocalGame.arrTowerLevel[typeLocal]], out tempGem)) {
					if(tempGem > 1000) {
						// For row 1 at level 1 the price 10000 is above 1000 and is taken from
						// gold; at level 3 the price 15 goes to the gem branch.
						if(int.Parse(arrPriceHeroes[typeLocal][SaveLocalGame.arrTowerLevel[typeLocal]]) <= SaveLocalGame._goldGame) {
							SaveLocalGame._goldGame -= int.Parse(arrPriceHeroes[typeLocal][SaveLocalGame.arrTowerLevel[typeLocal]]);
							SaveLocalGame.arrTowerLevel[typeLocal] += 1;
						}
						else {
                            OpenShop();
						}
					}
					else {
						if(int.Parse(arrPriceHeroes[typeLocal][SaveLocalGame.arrTowerLevel[typeLocal]]) <= SaveLocalGame._gemGame) {
							SaveLocalGame._gemGame -= int.Parse(arrPriceHeroes[typeLocal][SaveLocalGame.arrTowerLevel[typeLocal]]);
							SaveLocalGame.arrTowerLevel[typeLocal] += 1;
						}
						else {
                            OpenShop();
						}
					}
				}
				else {
					if(typeLocal == 7) {
						ShopController.BuyLina();
					}
					if(typeLocal == 5){
						ShopController.BuyWind();
					}
					if (typeLocal == 10)
					{
						ShopController.BuyEnc();
					}
				}
			}
			else {
				if(typeLocal == 7) {
					ShopController.BuyLina();
				}
				if(typeLocal == 5){
					ShopController.BuyWind();
				}
                if (typeLocal == 10)
                {
                    ShopController.BuyEnc();
                }
			}
		}
		// The refresh runs on every path so the panel matches the saved level and totals.
		GetInforHero(typeLocal);
	}
	public void BuyMax() {
		// The purchase is handed to ShopController with the selected hero type.
		ShopController.BuyMax(typeLocal);
    }

    public void btnBack()
    {
        AudioController.Play("ButtonCommon");
        // Leaves the upgrade screen for the SelectLevel scene, the same target as the Escape key
        // in Update.
        Application.LoadLevel("SelectLevel");
    }
}
