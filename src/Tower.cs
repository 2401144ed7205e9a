using System.Globalization;
using UnityEngine;

/// <summary>
/// A hero tower on the battle map. Its stats come from the hero table by the id of its type and
/// level, arrHeroes[type][currentSkin]; it sells for half of what was spent on it.
/// </summary>
public class Tower : MonoBehaviour {

	public int type;
	public int currentSkin;
	public int firstPrice;
	public int sellPrice;
	public int atkPower;
	public int normalAtk;
	public int atkRange;
	public float AtkPerLevel;
	public float SkillPerLevel;
	public float RangePerLevel;

	public string[][] arrHeroes = {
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

	void Start () {
		CSVReader.getHero(arrHeroes[type][currentSkin], this);
		sellPrice = firstPrice / 2;
	}

	public void UpgradeTower () {
		currentSkin++;
		CSVReader.getHero(arrHeroes[type][currentSkin], this);
		// Half of what the upgrade charged: TowerManager prices type 10's upgrade from row 8.
		string charged = type != 10 ? arrHeroes[type][currentSkin] : arrHeroes[8][0];
		sellPrice += (int)float.Parse(CSVReader.getPriceHero(charged), CultureInfo.InvariantCulture) / 2;
	}

	public void DestroyThis () {
		Destroy(gameObject);
	}
}
