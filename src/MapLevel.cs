/// <summary>One row of the map table: the game type ("0" standard) and the keys of its texts.</summary>
public class MapLevel {
	public string Type;
	public string desMap;
	public string textMap;
	public string heroesBand;
	public string heroesIcon;
}
