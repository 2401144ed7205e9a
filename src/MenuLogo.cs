using UnityEngine;
using Spine;
public class MenuLogo : MonoBehaviour {
    void OnEnable()
    {
        // Added on each enable, as OnDisable removes it.
        GetComponent<SkeletonAnimation>().state.Complete += CompleteSkill;
    }
    void OnDisable()
    {
        GetComponent<SkeletonAnimation>().state.Complete -= CompleteSkill;
    }
    private void CompleteSkill(Spine.AnimationState state, int trackIndex, int count)
    {
        // Switches the logo to the looping "run 2" animation when the state's string equals "run
        // 1".
        if (state.ToString() == "run 1")
        {
            GetComponent<SkeletonAnimation>().state.SetAnimation(0, "run 2", true);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}

}
