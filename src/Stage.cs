/*
 * Each level button checks itself every frame against SelectMapController's static state. It
 * enables its collider and sets an open or locked sprite from the current mode's unlock level,
 * shows as many star children as its stored star count, and moves the object named effectSelectMap
 * under itself when it is the highest unlocked level.
 */
using UnityEngine;

public class Stage : MonoBehaviour {

	public int level;
	public bool isBoss;
	public GameObject Stars;

	void Start () {
		CheckMap ();
	}

	void Update () {
		CheckMap ();
	}
	void CheckMap()
	{
		if (!SelectMapController.isHard) {
			if (level <= SelectMapController.levelUnlock) {
				// Boss buttons keep their own sprite, and only the collider changes.
				if (!isBoss && !SelectMapController.isHard) {
					gameObject.GetComponent<tk2dSprite> ().SetSprite ("UI_Button_putongguanka");
				}
				gameObject.GetComponent<BoxCollider> ().enabled = true;
			} else {
				// A locked level has its stars reset to 0, so the star loop below shows none.
				// level starts at 1, so its array entry is level - 1.
				SaveLocalGame.arrStarEasy[level-1]=0;
				if (!isBoss && !SelectMapController.isHard) {
					gameObject.GetComponent<tk2dSprite> ().SetSprite ("UI_Button_putongguankahuitai");
				}
				gameObject.GetComponent<BoxCollider> ().enabled = false;
			}
		} else {
			if (level <= SelectMapController.levelUnlockHard) {
				if (!isBoss) {
					gameObject.GetComponent<tk2dSprite> ().SetSprite ("UI_Button_jingyingguanka");
				}
				gameObject.GetComponent<BoxCollider> ().enabled = true;
			} else {
				SelectMapController.arrStarHard[level-1]=0;
				if (!isBoss) {
					gameObject.GetComponent<tk2dSprite> ().SetSprite ("UI_Button_jingyingguankahuitai");
				}
				gameObject.GetComponent<BoxCollider> ().enabled = false;
			}
		}
		// Child i is shown when i is below the star count, so a count of 2 shows children 0 and 1.
		for (int i = 0; i < Stars.transform.childCount; i++) 
		{
			if(SelectMapController.isHard)
			{
				if(i < SelectMapController.arrStarHard[(level - 1)])
				{
					Stars.transform.GetChild(i).gameObject.SetActive(true);
				}else
				{
					Stars.transform.GetChild(i).gameObject.SetActive(false);
				}
			}else
			{
				if(i < SaveLocalGame.arrStarEasy[(level - 1)])
				{
					Stars.transform.GetChild(i).gameObject.SetActive(true);
				}else
				{
					Stars.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		if (SelectMapController.isHard) {
			// The marker is placed 40 units below the highest unlocked button of the current mode.
			if (level == SelectMapController.levelUnlockHard) {
				GameObject.Find ("effectSelectMap").transform.position = new Vector3 (transform.position.x, transform.position.y - 40f, transform.position.z);
			}
		} else {
			if (level == SelectMapController.levelUnlock) {
				GameObject.Find ("effectSelectMap").transform.position = new Vector3 (transform.position.x, transform.position.y - 40f, transform.position.z);
			}
		}
	}
}
