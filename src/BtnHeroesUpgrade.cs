using UnityEngine;

/// <summary>
/// Only holds an inspector value; Start and Update do nothing.
/// </summary>
public class BtnHeroesUpgrade : MonoBehaviour {

	/// <summary>
	/// Nothing in this class reads this value.
	/// </summary>
	public int type;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
