/*
 * Loads each CSV table from Resources the first time any of its rows is asked for, and caches it
 * by table name, keyed on each row's first cell. The getters then read fixed columns of one row
 * into a monster, tower or map. Numbers are parsed with the invariant culture, and a tower's stats
 * are truncated to whole numbers.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads the game's tables from CSV text assets under Resources (monster, hero, map), one row per id
/// after a header line.
/// </summary>
public static class CSVReader {

	static Dictionary<string, Dictionary<string, string[]>> tables = new Dictionary<string, Dictionary<string, string[]>>();

	static string[] Row (string table, string id) {
		Dictionary<string, string[]> rows;
		if (!tables.TryGetValue(table, out rows)) {
			rows = new Dictionary<string, string[]>();
			string[] lines = ((TextAsset)Resources.Load(table)).text.Split('\n');
			for (int i = 1; i < lines.Length; i++) {
				string[] cells = lines[i].Trim().Split(',');
				if (cells.Length > 1)
					rows[cells[0]] = cells;
			}
			tables[table] = rows;
		}
		string[] row;
		rows.TryGetValue(id, out row);
		return row;
	}

	static float Number (string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>The monster's prefab action name; an unknown id has none.</summary>
	public static string getMonterAction (string id) {
		string[] row = Row("monster", id);
		return row == null ? string.Empty : row[1];
	}

	public static void getMonter (string id, Enemy enemy) {
		string[] row = Row("monster", id);
		enemy.hp = Number(row[2]);
		enemy.speed = Number(row[3]);
		enemy.mushroom = Number(row[4]);
		enemy.gold = Number(row[5]);
		enemy.damage = Number(row[6]);
		enemy.resistance = Number(row[7]);
	}

	public static string getPriceHero (string id) {
		return Row("hero", id)[1];
	}

	public static void getHero (string id, Tower tower) {
		string[] row = Row("hero", id);
		tower.atkPower = (int)Number(row[2]);
		tower.normalAtk = (int)Number(row[3]);
		tower.atkRange = (int)Number(row[4]);
		tower.AtkPerLevel = Number(row[5]);
		tower.SkillPerLevel = Number(row[6]);
		tower.RangePerLevel = Number(row[7]);
	}

	public static void getInforMap (string id, MapLevel map) {
		string[] row = Row("map", id);
		map.Type = row[1];
		map.desMap = row[2];
		map.textMap = row[3];
		map.heroesBand = row[4];
		map.heroesIcon = row[5];
	}
}
