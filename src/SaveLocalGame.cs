using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's progress in statics that every scene reads, on the object tagged Save that is
/// kept across scenes. saveGame writes it to PlayerPrefs (when the level map opens and when the
/// application quits) and Awake reads it back, so progress survives a restart.
/// </summary>
public class SaveLocalGame : MonoBehaviour {

	public static SaveLocalGame instance;

	public static int _goldGame;
	public static int _gemGame;
	/// <summary>Hero level per upgrade type: 0 locked, 1..6.</summary>
	public static int[] arrTowerLevel = new int[11];
	/// <summary>Stars per easy level, indexed level-1.</summary>
	public static int[] arrStarEasy = new int[60];
	public static int[] arrMissionComplete = new int[20];
	public static List<int> arrEndlessMission = new List<int>();
	public static List<string> arrContentMission = new List<string>();
	/// <summary>1 marks a tutorial step done.</summary>
	public static int[] Tutorials = new int[15];
	public static bool isPur;
	public static bool isPurCom;
	public static bool issda;

	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);

		_goldGame = PlayerPrefs.GetInt("goldGame", _goldGame);
		_gemGame = PlayerPrefs.GetInt("gemGame", _gemGame);
		LoadArray("arrTowerLevel", arrTowerLevel);
		LoadArray("arrStarEasy", arrStarEasy);
		LoadArray("arrStarHard", SelectMapController.arrStarHard);
		LoadArray("arrMissionComplete", arrMissionComplete);
		LoadArray("Tutorials", Tutorials);
		if (PlayerPrefs.HasKey("arrEndlessMission")) {
			arrEndlessMission = new List<int>();
			foreach (string value in PlayerPrefs.GetString("arrEndlessMission").Split(',')) {
				if (value != string.Empty)
					arrEndlessMission.Add(int.Parse(value));
			}
		}
		isPur = PlayerPrefs.GetInt("isPur", isPur ? 1 : 0) == 1;
		isPurCom = PlayerPrefs.GetInt("isPurCom", isPurCom ? 1 : 0) == 1;
		issda = PlayerPrefs.GetInt("issda", issda ? 1 : 0) == 1;
		SelectMapController.levelUnlock = PlayerPrefs.GetInt("levelUnlock", SelectMapController.levelUnlock);
		SelectMapController.levelUnlockHard = PlayerPrefs.GetInt("levelUnlockHard", SelectMapController.levelUnlockHard);
	}

	public void saveGame () {
		PlayerPrefs.SetInt("goldGame", _goldGame);
		PlayerPrefs.SetInt("gemGame", _gemGame);
		PlayerPrefs.SetString("arrTowerLevel", string.Join(",", arrTowerLevel));
		PlayerPrefs.SetString("arrStarEasy", string.Join(",", arrStarEasy));
		PlayerPrefs.SetString("arrStarHard", string.Join(",", SelectMapController.arrStarHard));
		PlayerPrefs.SetString("arrMissionComplete", string.Join(",", arrMissionComplete));
		PlayerPrefs.SetString("arrEndlessMission", string.Join(",", arrEndlessMission));
		PlayerPrefs.SetInt("isPur", isPur ? 1 : 0);
		PlayerPrefs.SetInt("isPurCom", isPurCom ? 1 : 0);
		PlayerPrefs.SetInt("issda", issda ? 1 : 0);
		PlayerPrefs.SetInt("levelUnlock", SelectMapController.levelUnlock);
		PlayerPrefs.SetInt("levelUnlockHard", SelectMapController.levelUnlockHard);
		SaveTutorial();
	}

	// Progress made after the level map saved is kept when the application quits.
	void OnApplicationQuit () {
		saveGame();
	}

	public void SaveTutorial () {
		PlayerPrefs.SetString("Tutorials", string.Join(",", Tutorials));
	}

	// Reads back a list that saveGame wrote; a missing key keeps the array as it is.
	void LoadArray (string key, int[] array) {
		string[] values = PlayerPrefs.GetString(key).Split(',');
		for (int i = 0; i < array.Length && i < values.Length; i++) {
			int value;
			if (int.TryParse(values[i], out value))
				array[i] = value;
		}
	}
}
