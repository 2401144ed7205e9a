/*
 * Runs the level-select screen. It shows the easy or hard map, fills an info panel for a clicked
 * level or for a random boss or endless map, lets the player pick up to five heroes, and loads the
 * GamePlay or Upgrade scene. Its static fields hold the mode flags, the boss and endless pick, the
 * hero selection, the chosen and unlocked levels and the hard stars; they keep their values across
 * scene loads, and Stage reads them. Awake saves, sets up the map and hero slots, and awards
 * missions before Start offers tutorials. The tutorial callbacks chain SelectLevel,
 * nextSelectHeroes, the hero click and PlayGame in that order.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class SelectMapController : MonoBehaviour {

	public GameObject _selectHeroes;
	public GameObject _Mission;
	public GameObject _inforMap;
	public tk2dSprite _switchBtn;

	public GameObject MapEasy;
	public GameObject MapHard;

	/// <summary>
	/// Static, so the chosen mode survives a scene reload. Stage reads isHard to pick which unlock
	/// limit and star array apply.
	/// </summary>
	public static bool isHard = false;
	public static bool isEndless = false;
	public static bool isBoss = false;

	/// <summary>
	/// Hold the random picks made in OpenBoss (0 to 5) and OpenEndless (0 to 3).
	/// </summary>
	public static int bossType;
	public static int endlessType;

	public GameObject SlotMachine;
	public GameObject GiftPopUp;
	public GameObject SHOP;
	public GameObject btnFirstPur;
	public GameObject firstPurchase;
	public GameObject activeMission;

	public tk2dTextMesh txtGold;
	public tk2dTextMesh txtGem;
	public tk2dTextMesh txtGoldMain;
	public tk2dTextMesh txtGemMain;

	/// <summary>
	/// An entry is 1 for a picked hero and 0 otherwise. selectHeroes keeps at most five 1s, and
	/// entry i is drawn with icon arrNameIconHeroes[i-1].
	/// </summary>
	public static int[] arrSelectHeroes = new int[14]; //tinh trang he thong chon va khong chon
	public static int[] arrStarHard = new int[61]; // so sao cua che do che do hard o 60 level
	/// <summary>
	/// lastSelect is the entry cleared when a sixth hero is picked. levelSelected comes from the
	/// clicked Stage in SelectLevel.
	/// </summary>
	public static int lastSelect, levelSelected; // vi tri can chon, level trinh do cao nhat danh duoc khi chon che do hard
	/// <summary>
	/// Stage enables a button when its level is at or below these values; Awake raises a 0 to 1.
	/// </summary>
	public static int levelUnlock = 0,levelUnlockHard=0; // so lv gioi han chap nhan tren che do hard

	/// <summary>
	/// Runs in parallel with arrNameHeroes and arrHeroesIcon: a hero ID read from the map data at
	/// index i maps to the name and the icon at the same index.
	/// </summary>
	private string[] arrIDHeroes = new string[]{"40011","40021","40031",
		"40041","40051","40061","40071","40081","40091","40111","40112"};
	public GameObject[] arrMapIcon;

	public tk2dTextMesh txtDesMap;
	public tk2dTextMesh txtNameMap;
	public tk2dTextMesh txtNameHero;
	public tk2dTextMesh txtNameHeroBand;
	public tk2dTextMesh txtTypeGame;
	private string[] arrNameHeroes = new string[]{"Yurnero","Traxex",
		"Earthshaker","Mirana","Lina",
		"Medusa","Windrunner","Pandaren",
		"NeverMore","Tiny","Enchantress"};
	public GameObject btnQuestion;


	public GameObject[] arrHeroesIcon;
	private string[] arrNameIconHeroes = new string[]{"UI_Battle_BigSkill__jiansheng","UI_Battle_BigSkill__xiaohei",
		"UI_Battle_BigSkill__xiongmao","UI_Battle_BigSkill__shenniu",
		"UI_Battle_BigSkill__baihu","UI_Battle_BigSkill__huonv",
		"UI_Battle_BigSkill__meidusha","UI_Battle_BigSkill__fengxing",
		"UI_Battle_BigSkill__nvm","UI_Battle_BigSkill__tiny",
		"UI_Battle_BigSkill__tiny","UI_Battle_BigSkill__enchantress"};
	public GameObject[] _arrHeroesSelected;
	public tk2dSprite _bgMap;
	public tk2dUIItem UIItemTut1;
	public tk2dUIItem UIItemTut2;
	public SelectHeroes UIItemTut3;
	public tk2dUIItem UIItemTut4;
	public tk2dUIItem UIItemTut9;
	public tk2dUIItem UIItemTut12; 

	private static Action fp;
	void Awake () 
	{
		isBoss = false;
		// Saves only when an object tagged Save exists, so the screen still opens without one.
		if(GameObject.FindGameObjectWithTag("Save")!=null)
			GameObject.FindGameObjectWithTag("Save").GetComponent<SaveLocalGame>().saveGame();
		AudioController.PlayMusic("MenuBG");

		if (isHard) {
			_switchBtn.SetSprite("UI_Button_qiehuanjingying");
			
			MapEasy.SetActive(false);
			MapHard.SetActive(true);
		} else {
			_switchBtn.SetSprite("UI_Button_qiehuanputong");
			
			
			MapEasy.SetActive(true);
			MapHard.SetActive(false);
		}
		// A stored 0 counts as no progress, so level 1 is opened in both modes.
		if (levelUnlock == 0)
			levelUnlock = 1;
		if (levelUnlockHard == 0)
			levelUnlockHard = 1;
		
		if (isHard) 
		{
			_switchBtn.SetSprite("UI_Button_qiehuanjingying");
			isHard = true;
			
			MapEasy.SetActive(false);
			MapHard.SetActive(true);
		} 
		else 
		{
			_switchBtn.SetSprite("UI_Button_qiehuanputong");
			isHard = false;
		
			MapEasy.SetActive(true);
			MapHard.SetActive(false);
		}
		// Redraws the hero slots from the static selection kept since the last visit.
		HeroesSelect();

		// Missions must be marked before CheckHasMission reads them, so a mission earned just now
		// lights the indicator on this visit.
		CheckLevelComplete();
		CheckHasMission();

		// The screen starts in normal-level mode until OpenBoss or OpenEndless sets a flag.
		isEndless = false;
	}

	void Start(){
		// Tutorial 0 runs SelectLevel on its item, tutorial 9 runs Upgrade and tutorial 12 runs
		// SelectLevel on its item.
		TutorialManager.Instance.GetTutorialByIndex(0).Show(OnTutorial0, UIItemTut1.transform.position, new Vector2(320, 320));
		TutorialManager.Instance.GetTutorialByIndex(9).Show(Upgrade, UIItemTut9.transform.position, new Vector2(320, 320));
		TutorialManager.Instance.GetTutorialByIndex(12).Show(OnTutorial12, UIItemTut12.transform.position, new Vector2(320, 320));
	}
	
	void OnTutorial0()
	{   
		SelectLevel(UIItemTut1);
	}

	void OnTutorial1()
	{
		nextSelectHeroes();
	}
	
	void OnTutorial2()
	{
		// Simulates the hero click the tutorial points at, then chains tutorial 3 onto the play
		// item.
		UIItemTut3.ClickMe();
		TutorialManager.Instance.GetTutorialByIndex(3).Show(OnTutorial3, UIItemTut4.transform.position, new Vector2(400, 200));
	}
	
	void OnTutorial3()
	{
		PlayGame();
	}

	void OnTutorial12()
	{
		SelectLevel(UIItemTut12);
	}
	void Update()
	{
		// The labels are rewritten every frame, so gold or gems changed anywhere (slot machine,
		// purchase reward) show without a refresh call.
		txtGoldMain.text = SaveLocalGame._goldGame+"";
		txtGemMain.text = SaveLocalGame._gemGame+"";
		
		txtGem.text = SaveLocalGame._gemGame+"";
		txtGold.text = SaveLocalGame._goldGame+"";
		
		if (SaveLocalGame.isPurCom) 
		{
			btnFirstPur.SetActive(false);
		}
		// With both panels hidden, the back key asks to quit; otherwise it only closes the panels.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (!_selectHeroes.activeSelf && !_inforMap.activeSelf) {
				NativeDialogManager.ShowConfirmDialog (
					"Confirm",
					"Are you exit game?",
					() => {
					Application.Quit();
					
				});
			} else {
				
				closePanels();
			}
		}
	}
	void OpenPopUpGift(tk2dUIItem item)
	{
		item.gameObject.SetActive(false);
		GiftPopUp.SetActive(true);
	}
	void CheckHasMission()
	{
		// Shows the mission indicator when at least one entry equals 1, the value
		// CheckLevelComplete writes for an earned mission.
		int count = 0;
		for (int i = 0; i < SaveLocalGame.arrMissionComplete.Length; i++) 
		{
			if(SaveLocalGame.arrMissionComplete[i]==1)			
			{
				count++;
			}
		}
		if (count == 0) {
			activeMission.SetActive(false);
		} else {
			activeMission.SetActive(true);
		}
	}

	void OpenSlotMachine()
	{
		AudioController.Play("ButtonCommon");
		SlotMachine.SetActive(true);
	}

	void OpenFirstPurchase()
	{
		AudioController.Play("ButtonCommon");
		firstPurchase.SetActive(true);
	}


	void CloseFirstPurchase(){
		AudioController.Play("ButtonCommon");
		firstPurchase.SetActive(false);
	}

	void GetFirstPurchase(){
		AudioController.Play("ButtonCommon");
		// With the purchase flag set, this grants the one-off reward and sets isPurCom, so Update
		// keeps the button hidden from then on. The tower entry 6 rises only while it is below 6.
		// Without the flag, the shop opens instead.
		if (SaveLocalGame.isPur) {
			firstPurchase.SetActive(false);
			btnFirstPur.SetActive(false);
			SaveLocalGame.isPurCom = true;
			
			SaveLocalGame._goldGame += 20000;
			SaveLocalGame._gemGame +=10;
			if (SaveLocalGame.arrTowerLevel[6] < 6)
			{
				SaveLocalGame.arrTowerLevel[6] += 1;
			}
			SaveLocalGame.issda=true;
		}else
		{
			SHOP.SetActive(true);
			firstPurchase.SetActive(false);
		}
	}
	void openRateApp(){
		UniRate.Instance.RateIfNetworkAvailable();
	}
	void openFanpage(){
		AudioController.Play("ButtonCommon");
		OpenFacebookPage();
	}
	void OpenFacebookPage(){
		// Opens the app URL first. The web URL is opened as well when at most one second of level
		// time has passed since that call.
		float startTime = Time.timeSinceLevelLoad;
		Application.OpenURL("fb://profile/100000000000000");
		if (Time.timeSinceLevelLoad - startTime <= 1f) {
			Application.OpenURL("https://www.facebook.com/examplegamepage");
		}
	}
	void OpenShop(){
		AudioController.Play("ButtonCommon");
		SHOP.SetActive(true); 
	}
	void OpenBoss(){

		// Boss mode needs levelUnlock of 41 or more. Otherwise a message appears, in Vietnamese
		// when the system language is Vietnamese.
		if (levelUnlock > 40) {
			AudioController.Play("ButtonCommon");
			btnQuestion.SetActive(true);
			// The int Random.Range excludes its upper bound, so bossType is 0 to 5, one value for
			// each case.
			bossType = UnityEngine.Random.Range (0, 6);
			MapLevel mapLevel = new MapLevel ();
			switch (bossType) {
			case 0:
				CSVReader.getInforMap ("400101", mapLevel);
				break;
			case 1:
				CSVReader.getInforMap ("300101", mapLevel);
				break;
			case 2:
				CSVReader.getInforMap ("300301", mapLevel);
				break;
			case 3:
				CSVReader.getInforMap ("300501", mapLevel);
				break;
			case 4:
				CSVReader.getInforMap ("300701", mapLevel);
				break;
			case 5:
				CSVReader.getInforMap ("300901", mapLevel);
				break;
			}
			txtDesMap.text = XMLReader.GetContentText (mapLevel.desMap);
			txtNameMap.text = XMLReader.GetContentText (mapLevel.textMap);
			
			// Only hero icon 8 is shown, and its name fills the hero label.
			for (int i = 0; i < arrHeroesIcon.Length; i++) {
				if (i == 8) {
					arrHeroesIcon [i].SetActive (true);
				} else {
					arrHeroesIcon [i].SetActive (false);
				}
			}
			
			txtNameHero.text = arrNameHeroes [8];
			_selectHeroes.SetActive (false);
			_inforMap.SetActive (true);
			txtTypeGame.text = "Time count down";
			_selectHeroes.SetActive (false);
			_inforMap.SetActive (true);
			// The two mode flags are set so that at most one of them is true.
			isBoss = true;
			isEndless = false;
		} else {
			if (Application.systemLanguage == SystemLanguage.Vietnamese) {
				NativeDialogManager.ShowMessageDialog ("Boss", "Vượt qua 40 Level để mở chế độ chơi này!");
			} else {
				NativeDialogManager.ShowMessageDialog ("Boss", "Pass Level 40 is unlock Boss mode!");
			}			
		}
	}
	void OpenEndless(){
		// The same flow as OpenBoss, but it needs levelUnlock of 31 or more and has four cases.
		// endlessType 1 and 2 load the same map ID.
		if (levelUnlock > 30) {
			AudioController.Play ("ButtonCommon");
			btnQuestion.SetActive (true);
			endlessType = UnityEngine.Random.Range (0, 4);
			MapLevel mapLevel = new MapLevel ();
			switch (endlessType) {
			case 0:
				CSVReader.getInforMap ("200101", mapLevel);
				break;
			case 1:
				
				CSVReader.getInforMap ("200102", mapLevel);
				break;
			case 2:
				
				CSVReader.getInforMap ("200102", mapLevel);
				break;
			case 3:
				
				CSVReader.getInforMap ("200103", mapLevel);
				break;
			}
			txtDesMap.text = XMLReader.GetContentText (mapLevel.desMap);
			txtNameMap.text = XMLReader.GetContentText (mapLevel.textMap);
			
			for (int i = 0; i < arrHeroesIcon.Length; i++) {
				if (i == 8) {
					arrHeroesIcon [i].SetActive (true);
				} else {
					arrHeroesIcon [i].SetActive (false);
				}
			}
			
			txtNameHero.text = arrNameHeroes [8];
			_selectHeroes.SetActive (false);
			_inforMap.SetActive (true);
			txtTypeGame.text = "Endless";
			_selectHeroes.SetActive (false);
			_inforMap.SetActive (true);
			isBoss = false;
			isEndless = true;
		} else {
			if (Application.systemLanguage == SystemLanguage.Vietnamese) {
				NativeDialogManager.ShowMessageDialog ("Endless", "Vượt qua 30 Level để mở chế độ chơi này!");
			} else {
				NativeDialogManager.ShowMessageDialog ("Endless", "Pass Level 30 is unlock Endless mode!");
			}		
		}
	}
	void CheckLevelComplete()
	{
		// Each check moves a mission only from 0 to 1, so a mission already holding another value
		// keeps it. Example: 10 easy levels with stars give count1 = 10, which passes > 0 and > 9
		// and sets missions 0 and 1.
		int count1 = 0;
		for (int i = 0; i < SaveLocalGame.arrStarEasy.Length; i++) {
			if(SaveLocalGame.arrStarEasy[i]>0)
				count1++;
		}
		if (count1 > 0 && SaveLocalGame.arrMissionComplete [0] == 0)
			SaveLocalGame.arrMissionComplete [0] = 1;
		if (count1 > 9 && SaveLocalGame.arrMissionComplete [1] == 0)
			SaveLocalGame.arrMissionComplete [1] = 1;
		if (count1 > 29 && SaveLocalGame.arrMissionComplete [2] == 0)
			SaveLocalGame.arrMissionComplete [2] = 1;
		if (count1 > 59 && SaveLocalGame.arrMissionComplete [3] == 0)
			SaveLocalGame.arrMissionComplete [3] = 1;
		int count2 = 0;
		// The hard star counts come from this class's static array, which Stage resets to 0 for
		// locked hard levels.
		for (int i = 0; i < arrStarHard.Length; i++) {
			if(arrStarHard[i]>0)
				count2++;
		}
		if (count2 > 0 && SaveLocalGame.arrMissionComplete [4] == 0)
			SaveLocalGame.arrMissionComplete [4] = 1;
		if (count2 > 9 && SaveLocalGame.arrMissionComplete [5] == 0)
			SaveLocalGame.arrMissionComplete [5] = 1;
		if (count2 > 29 && SaveLocalGame.arrMissionComplete [6] == 0)
			SaveLocalGame.arrMissionComplete [6] = 1;
		if (count2 > 59 && SaveLocalGame.arrMissionComplete [7] == 0)
			SaveLocalGame.arrMissionComplete [7] = 1;
		
		// The number of entries in arrEndlessMission sets missions 8 (at least 1) and 9 (at least
		// 5).
		int count3 = SaveLocalGame.arrEndlessMission.Count;
		
		if (count3 > 0 && SaveLocalGame.arrMissionComplete [8] == 0)
			SaveLocalGame.arrMissionComplete [8] = 1;
		if (count3 > 4 && SaveLocalGame.arrMissionComplete [9] == 0)
			SaveLocalGame.arrMissionComplete [9] = 1;
		// count4 counts towers with a nonzero level. Missions 12, 13 and 14 need at least 3, 5 and
		// 8 such towers.
		int count4 = 0;
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] != 0)
				count4++;
		}
		if (count4 > 2 && SaveLocalGame.arrMissionComplete [12] == 0)
			SaveLocalGame.arrMissionComplete [12] = 1;
		if (count4 > 4 && SaveLocalGame.arrMissionComplete [13] == 0)
			SaveLocalGame.arrMissionComplete [13] = 1;
		if (count4 > 7 && SaveLocalGame.arrMissionComplete [14] == 0)
			SaveLocalGame.arrMissionComplete [14] = 1;
		// The remaining counts use level thresholds. Any tower above 1 sets mission 15, above 2
		// sets 16, above 5 sets 17, three towers above 2 set 18 and seven towers above 5 set 19.
		int count5 = 0;
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] > 1)
				count5++;
		}
		if (count5>0 && SaveLocalGame.arrMissionComplete [15] == 0)
			SaveLocalGame.arrMissionComplete [15] = 1;
		int count6 = 0;
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] > 2)
				count6++;
		}
		if (count6 > 0 && SaveLocalGame.arrMissionComplete [16] == 0)
			SaveLocalGame.arrMissionComplete [16] = 1;
		int count7 = 0;
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] > 5)
				count7++;
		}
		if (count7 > 0 && SaveLocalGame.arrMissionComplete [17] == 0)
			SaveLocalGame.arrMissionComplete [17] = 1;
		int count8 = 0;
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] > 2)
				count8++;
		}
		if (count8 > 2 && SaveLocalGame.arrMissionComplete [18] == 0)
			SaveLocalGame.arrMissionComplete [18] = 1;
		int count9 = 0;
		for (int i = 0; i < SaveLocalGame.arrTowerLevel.Length; i++) {
			if(SaveLocalGame.arrTowerLevel[i] > 5)
				count9++;
		}
		if (count9 > 6 && SaveLocalGame.arrMissionComplete [19] == 0)
			SaveLocalGame.arrMissionComplete [19] = 1;
	}
	#region Function
	public void SwitchMap()
	{
		AudioController.Play("ButtonCommon");
		// Stage picks up the new flag in its next Update and redraws its buttons for the other
		// mode.
		if (!isHard) 
		{
			_switchBtn.SetSprite("UI_Button_qiehuanjingying");
			isHard = true;
			
			MapEasy.SetActive(false);
			MapHard.SetActive(true);
		} 
		else 
		{
			_switchBtn.SetSprite("UI_Button_qiehuanputong");
			isHard = false;
		
			MapEasy.SetActive(true);
			MapHard.SetActive(false);
		}
	}

	public void CloseMission()
	{
		AudioController.Play("ButtonCommon");
		_Mission.SetActive(false);
		// Rechecks after closing, so the indicator matches the current mission states.
		CheckHasMission();
		
	}
	public void OpenMission()
	{
		AudioController.Play("ButtonCommon");
		_Mission.SetActive(true);
	}
	//ham chuyen qua form Select
	public void nextSelectHeroes()
	{
		AudioController.Play("ButtonTouchOn");
		_selectHeroes.SetActive (true);
		_inforMap.SetActive (false);

		// Tutorial 2 points at the hero item and tutorial 14 at the play item.
		TutorialManager.Instance.GetTutorialByIndex(2).Show(OnTutorial2, UIItemTut3.transform.position, new Vector2(320, 320));
		TutorialManager.Instance.GetTutorialByIndex(14).Show(OnTutorial3, UIItemTut4.transform.position, new Vector2(400, 200));
	}
	//ham tat 2 UI thong tin trong man hinh
	public void closePanels()
	{
		AudioController.Play("ButtonTouchOn");
		_selectHeroes.SetActive (false);
		_inforMap.SetActive (false);
	}
	
	//ham chon heroes
	public void selectHeroes(int type)
	{
		AudioController.Play("ButtonCommon");
		// A new pick is added while fewer than five are picked. A sixth pick replaces the entry in
		// lastSelect, and clicking a picked hero clears it without changing lastSelect. Example:
		// heroes 1 to 5 are picked and lastSelect is 5; picking 7 clears 5, sets 7, and lastSelect
		// becomes 7.
		int count = 0;
		for (int i = 0; i < arrSelectHeroes.Length; i++) {
			if(arrSelectHeroes[i]==1)
			{
				count++;
			}
		}
		if (arrSelectHeroes [type] == 0) {
			if (count < 5) {
				arrSelectHeroes [type] = 1;
				lastSelect = type;
				
			} else {
				
				arrSelectHeroes [lastSelect] = 0;
				arrSelectHeroes [type] = 1;
				lastSelect = type;
			}
		} else {
			arrSelectHeroes [type] = 0;
		}
		// Picked entries fill the slots from 0 in index order. Each unpicked entry hides the slot
		// at the current fill position, so the slots after the last pick end up hidden.
		int count2 = 0;
		for (int i = 0; i < arrSelectHeroes.Length; i++) {
			if(arrSelectHeroes[i]==1 && count2 < 5)
			{
				_arrHeroesSelected[count2].SetActive(true);				
				_arrHeroesSelected[count2].GetComponent<tk2dSprite>().SetSprite(arrNameIconHeroes[i-1]);
				count2++;
			}else
			{
				if(count2 < 5)
					_arrHeroesSelected[count2].SetActive(false);		
			}
		}
	}
	
	/// <summary>
	/// The same slot redraw as in selectHeroes, without changing the selection; Awake calls it.
	/// </summary>
	private void HeroesSelect() {
		AudioController.Play("ButtonCommon");
		int count2 = 0;
		for (int i = 0; i < arrSelectHeroes.Length; i++) {
			if(arrSelectHeroes[i]==1 && count2 < 5)
			{
				_arrHeroesSelected[count2].SetActive(true);				
				_arrHeroesSelected[count2].GetComponent<tk2dSprite>().SetSprite(arrNameIconHeroes[i-1]);
				count2++;
			}else
			{
				if(count2 < 5)
					_arrHeroesSelected[count2].SetActive(false);		
			}
		}
	}
	//ham chon level tren man hinh
	private void SelectLevel (tk2dUIItem uiItem)
	{
		AudioController.Play("ButtonCommon");

		// Clears both mode flags, so a normal level picked after a boss or endless preview is not
		// played in that mode.
		isBoss = false;
		isEndless = false;
		btnQuestion.SetActive (false);
		// Without a Stage component, the last levelSelected is used again.
		if (uiItem.gameObject.GetComponent<Stage>() != null) {
			levelSelected = uiItem.gameObject.GetComponent<Stage>().level;
		}
		// Builds the map ID from the level: level 7 becomes "07" and then "100701", and level 15
		// gives "101501".
		string levelSelect = string.Empty;
		if (levelSelected < 10) {
			levelSelect = "0"+levelSelected;
		}else
		{
			levelSelect = ""+levelSelected;
		}
		MapLevel mapLevel = new MapLevel ();
		CSVReader.getInforMap ("10"+levelSelect+"01", mapLevel);
		txtDesMap.text = XMLReader.GetContentText (mapLevel.desMap);
		txtNameMap.text = XMLReader.GetContentText (mapLevel.textMap);


		_selectHeroes.SetActive (false);
		_inforMap.SetActive (true);
		// Type "0" is shown as standard; any other type is shown as a countdown.
		if(mapLevel.Type=="0"){
			txtTypeGame.text = "Standard";
		}else{
			txtTypeGame.text = "Time count down";
		}

		//chan nguyen to
		if (mapLevel.heroesBand != string.Empty) {
				
			// When the banned ID matches no known hero, the banned-hero label keeps its earlier
			// text.
			for (int i = 0; i < arrIDHeroes.Length; i++) {
				if (mapLevel.heroesBand == arrIDHeroes [i]) 
				{
					txtNameHeroBand.text = arrNameHeroes [i];
				}
			}
		} else {
			txtNameHeroBand.text = string.Empty;
		}
		for (int i = 0; i < arrIDHeroes.Length; i++) {
			if(mapLevel.heroesIcon == arrIDHeroes[i])
			{
				txtNameHero.text = arrNameHeroes[i];
				arrHeroesIcon[i].SetActive(true);
			}else
			{
				arrHeroesIcon[i].SetActive(false);
			}
		}
		// Map icon i belongs to level i + 1, so level 7 shows icon 6 and hides all the others.
		for (int i = 0; i < arrMapIcon.Length; i++) {
			if(i==levelSelected-1)
			{
				arrMapIcon[i].SetActive(true);
			}else
			{
				arrMapIcon[i].SetActive(false);
			}
		}
		// The background cycles every 30 levels. A level outside 1 to 60 keeps the previous
		// sprite.
		if (levelSelected > 0 && levelSelected < 11) {
			_bgMap.SetSprite("Map_Ground_forrest");
		}else if (levelSelected > 10 && levelSelected < 21) {
			_bgMap.SetSprite("Map_Ground_02");
		}else if (levelSelected > 20 && levelSelected < 31) {
			_bgMap.SetSprite("Map_Ground_03");
		}
		else if (levelSelected > 30 && levelSelected < 41) {
			_bgMap.SetSprite("Map_Ground_forrest");
		}else if (levelSelected > 40 && levelSelected < 51) {
			_bgMap.SetSprite("Map_Ground_02");
		}else if (levelSelected > 50 && levelSelected < 61) {
			_bgMap.SetSprite("Map_Ground_03");
		}


		// Tutorial 1 and tutorial 13 both point at the second item and lead to the hero panel.
		TutorialManager.Instance.GetTutorialByIndex(1).Show(OnTutorial1, UIItemTut2.transform.position, new Vector2(400, 200));
		TutorialManager.Instance.GetTutorialByIndex(13).Show(nextSelectHeroes, UIItemTut2.transform.position, new Vector2(400, 200));
	}
	
	public void PlayGame ()
	{
		// The scene loads only when at least one hero is picked. The static selection and level
		// fields carry the choice into GamePlay.
		int count = 0;
		for (int i = 0; i < arrSelectHeroes.Length; i++) {
			if(arrSelectHeroes[i]==1)
			{
				count++;
			}
		}
		if (count > 0) {
			AudioController.Play("ButtonCommon");
			Application.LoadLevel ("GamePlay");
		} else {
			if (Application.systemLanguage == SystemLanguage.Vietnamese) {
				NativeDialogManager.ShowMessageDialog ("Chọn tướng", "Chọn ít nhất một vị tướng để bắt đầu");
			} else {
				NativeDialogManager.ShowMessageDialog ("Select Heroes", "Select your heroes to Start");
			}
		}
	}
	public void Upgrade ()
	{
		AudioController.Play("ButtonCommon");
		// Sets SettingGame.typeOpenShop to 1 before the load, so the Upgrade scene can read it.
		SettingGame.typeOpenShop = 1;
		Application.LoadLevel("Upgrade");
	}
	#endregion
}
