/*
 * When enabled after a regular level, sets the Animator's Star integer to the stored star count of
 * the selected level, taken from the hard or easy array. nextStarAnim plays the star sound.
 */
using UnityEngine;
public class WinStars : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        if(!SelectMapController.isBoss && !SelectMapController.isEndless)
        {
            if (SelectMapController.isHard)
            {
                // levelSelected is one-based, so level 1 reads index 0. Boss and endless runs
                // leave Star unset.
                GetComponent<Animator>().SetInteger("Star", SelectMapController.arrStarHard[SelectMapController.levelSelected  - 1]);

            }
            else
            {
                GetComponent<Animator>().SetInteger("Star", SaveLocalGame.arrStarEasy[SelectMapController.levelSelected  - 1]);
            }
        }
    }
    public void nextStarAnim()
    {
        AudioController.Play("Star");
    }
}
