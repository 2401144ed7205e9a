using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's state on the object tagged Manager: lives, money, the map being played and the
/// enemies alive. Each battle starts from clean statics. It also shows the battle's tutorial steps 4
/// to 8; BaseTutorial keeps them in order.
/// </summary>
public class GamePlayManager : MonoBehaviour {

	public int health = 20;
	/// <summary>The round's remaining time, in seconds.</summary>
	public float timeLeft;
	public MapLevel map;
	public TowerManager towerManager;

	public static int golds;
	public static bool isGameOver;
	public static bool isWin;
	public static bool isStop;
	public static bool timeIncrease;
	public static int countIndexEnless;
	public static int coutBoss;
	public static int countMonsters;
	public static List<GameObject> arrEnemies = new List<GameObject>();

	static readonly string[] bossMaps = { "400101", "300101", "300301", "300501", "300701", "300901" };
	static readonly string[] endlessMaps = { "200101", "200102", "200102", "200103" };

	void Awake () {
		golds = 600;
		isGameOver = false;
		isWin = false;
		isStop = false;
		timeIncrease = false;
		countIndexEnless = 0;
		coutBoss = 0;
		countMonsters = 0;
		arrEnemies = new List<GameObject>();

		// The map of the mode being played, by the id the map screen read for it: OpenBoss's and
		// OpenEndless's by their type, else SelectLevel's, where level 7 gives "100701".
		string levelSelect = SelectMapController.levelSelected < 10 ? "0" + SelectMapController.levelSelected : "" + SelectMapController.levelSelected;
		string id = "10" + levelSelect + "01";
		if (SelectMapController.isBoss)
			id = bossMaps[SelectMapController.bossType];
		else if (SelectMapController.isEndless)
			id = endlessMaps[SelectMapController.endlessType];
		map = new MapLevel();
		CSVReader.getInforMap(id, map);
	}

	void Update () {
		TutorialManager.Instance.GetTutorialByIndex(4).Show(null, Vector3.zero, new Vector2(400, 200));
		TutorialManager.Instance.GetTutorialByIndex(5).Show(towerManager.OnTutorial5, towerManager.UIItemTut5.transform.position, new Vector2(200, 200));
		// Step 6 points at the first tower bought, so it waits for BuyTower1.
		if (towerManager.TowerTutorial != null) {
			TutorialManager.Instance.GetTutorialByIndex(6).Show(towerManager.OnTutorial6, towerManager.TowerTutorial.transform.position, new Vector2(200, 200));
		}
		TutorialManager.Instance.GetTutorialByIndex(8).Show(null, Vector3.zero, new Vector2(400, 200));
	}

	/// <summary>Called after a leak has taken a life: the hit is heard, and no lives left ends the game.</summary>
	public void Damage () {
		AudioController.Play("Damage");
		if (health <= 0) {
			isGameOver = true;
		}
	}

	/// <summary>A kill adds a second to the round.</summary>
	public void IncreaseTime () {
		timeLeft += 1f;
	}
}
