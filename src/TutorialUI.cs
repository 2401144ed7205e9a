/*
 * Shows one tutorial dialog. SetPosition puts the finger and mask on a world point, scales the
 * mask to the highlighted size, and stores the tutorial and callback. OnClick then hides the
 * tutorial before running the callback.
 */
using UnityEngine;
using System;
public class TutorialUI : MonoBehaviour {

    [SerializeField]
    private Transform mask;
    [SerializeField]
    private Transform finger;

    private BaseTutorial m_tutorial;

    private Action m_action;

    public void SetPosition(BaseTutorial tutorial, Action action, Vector3 position, Vector2 size) {
        m_tutorial = tutorial;
        m_action = action;

        finger.position = new Vector3(position.x, position.y);
        mask.position = new Vector3(position.x, position.y);

        mask.localScale = new Vector3(size.x, size.y, 1);

        // Local z goes back to 0 so both sit at their parent's depth, not at the world z of 0 set
        // above.
        finger.localPosition = new Vector3(finger.localPosition.x, finger.localPosition.y, 0);
        mask.localPosition = new Vector3(mask.localPosition.x, mask.localPosition.y, 0);
        mask.gameObject.layer = LayerMask.NameToLayer("Tutorial");
    }

    public void OnClick() {
        if(m_tutorial != null) {
            m_tutorial.Hide();
        }
        if(m_action != null) {
            m_action();
        }
    }
}
