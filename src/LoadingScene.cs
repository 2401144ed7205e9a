/*
 * Loads the Menu scene in the background with activation held back. Each frame it eases a clipped
 * sprite bar toward the load progress. Once loading reaches its held point and the bar is nearly
 * full, the scene is allowed to activate, once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour {

    public tk2dClippedSprite _bar;

    private AsyncOperation async;
    private bool isDone;
	// Use this for initialization
	void Start () {
        StartCoroutine(Loading());
	}
    IEnumerator Loading()
    {
        async = SceneManager.LoadSceneAsync("Menu");
        async.allowSceneActivation = false;
        yield return async;
    }

    // Update is called once per frame
    void Update () {
        ProgreesLoad();
    }
    void ProgreesLoad()
    {
        if (async != null)
        {
            // Unity stops progress at 0.9 while activation is held, so adding 0.1 maps that point
            // to 1 and the target clip x to 0. At progress 0.45 the target is -0.45.
            float progress = async.progress + 0.1f;
            // Lerp with t = deltaTime*2 moves the bar a fraction of the remaining distance each
            // frame, about 3% at 60 fps, so it eases in rather than jumping.
            float clipX = Mathf.Lerp(_bar.ClipRect.x, progress - 1f, Time.deltaTime * 2f);
            _bar.ClipRect = new Rect(clipX, 0f, 1f, 1f);

            if (async.progress >= 0.90f)
            {
                if (_bar.ClipRect.x >= -0.1f && isDone == false)
                {
                    // isDone stops later frames from setting activation again.
                    isDone = true;
                    async.allowSceneActivation = true;
                }
            }
        }
    }
}
