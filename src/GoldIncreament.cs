using UnityEngine;

/// <summary>The popup a dying enemy leaves: shows the gold it paid, then goes.</summary>
public class GoldIncreament : MonoBehaviour {

	public int gold;

	void Start () {
		GetComponent<tk2dTextMesh>().text = "+" + gold;
		Destroy(gameObject, 1f);
	}
}
