using UnityEngine;

/// <summary>
/// Holds the tutorial steps 0 to 14 of the scene it sits in; BaseTutorial shows and hides them.
/// </summary>
public class TutorialManager : MonoBehaviour {

	public static TutorialManager Instance;
	public tk2dUICamera tk2DUICamera;

	BaseTutorial[] tutorials = new BaseTutorial[15];

	void Awake () {
		Instance = this;
		for (int i = 0; i < tutorials.Length; i++) {
			tutorials[i] = new BaseTutorial(this, i);
		}
	}

	public BaseTutorial GetTutorialByIndex (int index) {
		return tutorials[index];
	}
}
