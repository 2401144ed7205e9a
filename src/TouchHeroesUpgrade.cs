/*
 * Plays a random Spine animation on a hero when it is tapped. OnMouseDown calls ChangeSkin, which
 * plays a button sound, picks a random animation name from the row selected by index, resets the
 * skeleton to its setup pose and loops that animation on track 0.
 */
using UnityEngine;
using System;

public class TouchHeroesUpgrade : MonoBehaviour {
	
	public int index;

	//name animantion
	string[][] arrNameAnim = new string[][]{new string[]{ "Dung im" ,"lose", "Attack1", "smile"},
		new string[]{ "dung im" ,"attack1", "attack 2"},
		new string[]{ "dung im" ,"attack 1", "attack 2"},
		new string[]{ "dung im" ,"attack", "win"},
		new string[]{ "dung im" ,"lose", "attack 2", "attack 1", "win"},
		new string[]{ "dung im" ,"attack", "lose", "attack2", "win"},
		new string[]{ "dung im" ,"attack", "lose", "until", "win"},
		new string[]{ "dung im" ,"attack", "lose", "ulti", "win"},
		new string[]{ "dung im" ,"attack", "lose", "ulti", "win"},
		new string[]{ "tini_dung im" ,"tini_attack", "tini_ulti_1", "tini_win"},
		new string[]{ "enchantress_dung im" ,"enchantress_attack", "enchantress_ulti", "enchantress_win"}
	};
	SkeletonAnimation anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<SkeletonAnimation>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeSkin()
	{
		AudioController.Play("ButtonTouchOn");
		// Random.Range with integer bounds excludes the upper bound, so a row of 4 names yields a
		// value from 0 to 3.
		var animIndex = UnityEngine.Random.Range(0, arrNameAnim[index].Length);
		for (int i = 0; i < arrNameAnim[index].Length; i++) {
			GetComponent<SkeletonAnimation>().skeleton.SetToSetupPose();
			GetComponent<SkeletonAnimation>().state.SetAnimation(0, arrNameAnim[index][animIndex], true);
		}
	}

	void OnMouseDown()
	{
		ChangeSkin ();
	}
}
