/*
 * Holds one static integer, speedEnemy1, which starts at 1; Start and Update do nothing.
 */
using UnityEngine;

public class SettingVariable : MonoBehaviour {

	public static int speedEnemy1 = 1;
	
	void Start () {
	
	}
	

	void Update () {
	
	}
}
