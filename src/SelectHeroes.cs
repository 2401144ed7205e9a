using UnityEngine;

/// <summary>A hero button of the hero-choice panel; type is the hero's index in arrSelectHeroes.</summary>
public class SelectHeroes : MonoBehaviour {

	public int type;

	public void ClickMe () {
		GameObject.FindGameObjectWithTag("Manager").GetComponent<SelectMapController>().selectHeroes(type);
	}
}
