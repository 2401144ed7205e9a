/*
 * Each frame copies the gameplay manager's health into this text mesh. The first time health reads
 * zero, it resets the tower skeleton two parents up and plays its "lose 2" animation once.
 */
using UnityEngine;

public class HealthUI : MonoBehaviour {
    public bool isDie = false;
    public SkeletonAnimation tower;
	// Use this for initialization
	void Start () {
        tower = transform.parent.parent.gameObject.GetComponent<SkeletonAnimation>();
	}
	
	// Update is called once per frame
	void Update () {
        if (!isDie)
        {
            GetComponent<tk2dTextMesh>().text = GameObject.FindGameObjectWithTag("Manager").GetComponent<GamePlayManager>().health + string.Empty;
            if (GameObject.FindGameObjectWithTag("Manager").GetComponent<GamePlayManager>().health == 0)
            {
                // Set first so later frames skip the text update and never restart the animation.
                isDie = true;
                tower.skeleton.SetBonesToSetupPose();
                tower.state.ClearTrack(0);
                tower.Reset();
                tower.state.SetAnimation(0, "lose 2", false);
            }
        }
        
	}
}
