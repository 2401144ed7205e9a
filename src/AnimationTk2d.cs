/*
 * Tweens a tk2dSprite's scale from startScale to endScale over timeScale seconds, repeating when
 * loop is set, otherwise running once while the object is destroyed after that same time.
 */
using UnityEngine;

public class AnimationTk2d : MonoBehaviour {
    public Vector3 startScale;
    public Vector3 endScale;
    public float timeScale;
    private Vector3 localScale;
    public bool loop;
    public typeAnim localType;

    public enum typeAnim {
        scale,
        rotate
    }

    // Start is called before the first frame update
    void Start() {
        if(!loop) {
            // The delay equals the tween length, so a one-shot object is destroyed as its tween
            // finishes.
            GameObject.Destroy(gameObject, timeScale);
        }
        localScale = gameObject.GetComponent<tk2dSprite>().scale;
        if (localType == typeAnim.scale) {
            if(loop) {
                // Clamp looping restarts each cycle from startScale.
                LeanTween.value(gameObject, ChangeScale, startScale, endScale, timeScale).setLoopClamp();
            }
            else {
                LeanTween.value(gameObject, ChangeScale, startScale, endScale, timeScale);
            }
            
        }
    }

    private void ChangeScale(Vector3 value) {
        gameObject.GetComponent<tk2dSprite>().scale = value;
    }
}
