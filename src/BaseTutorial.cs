using UnityEngine;
using DG.Tweening;
using System;
using DG.Tweening.Plugins.Options;

public class BaseTutorial {
    protected int m_index;
    protected TutorialManager m_manager;
    protected TutorialUI m_TutorialUI;

    /// <summary>
    /// Flag used to check whether tutorial is currently visible.
    /// </summary>
	protected bool IsVisible { get; private set; }

    public BaseTutorial(TutorialManager manager, int index) {
        m_index = index;
        m_manager = manager;
        IsVisible = false;
    }

    public int Index {
        get { return m_index; }
    }

    /// <summary>
    /// Flag used to check whether tutorial has been completed already.
    /// </summary>
    public bool IsComplete { 
        get {
            // Only a stored 1 counts as complete; any other value is treated as not done.
            return SaveLocalGame.Tutorials[m_index] == 1;
        }
    }

    // For skipping tutorial.
    public void ForceComplete() {
        // This only records completion; it does not touch the overlay, camera mask or time scale.
        SaveLocalGame.Tutorials[m_index] = 1;
        SaveLocalGame.instance.SaveTutorial();
    }

    /// <summary>
    /// Used to show a UI dialog of this tutorial.
    /// </summary>
    /// <param name="action">Action used when comfirmed.</param>
    /// <param name="position">Center position.</param>
    /// <param name="size">Size.</param>
	public virtual void Show(Action action, Vector3 position, Vector2 size) {
        // Steps show strictly in order. Step 0 needs only itself unfinished; any later step also
        // needs the previous step stored as 1. IsVisible stops a second overlay spawning for this
        // instance.
        if (m_index == 0) {
            if (SaveLocalGame.Tutorials[m_index] == 0 && !IsVisible) {
                ShowUI(action, position, size);
            }
        }
        else if (SaveLocalGame.Tutorials[m_index] == 0 && SaveLocalGame.Tutorials[m_index - 1] == 1 && !IsVisible) {
            ShowUI(action, position, size);
        }
    }

    /// <summary>
    /// Used to hide a tutorial UI dialog. This can be extended further for other features.
    /// </summary>
	public virtual void Hide() {
        // Completion is saved before teardown. The raycast mask of -1 reopens every layer and time
        // scale 1 resumes the game paused in ShowUI.
        SaveLocalGame.Tutorials[m_index] = 1;
        SaveLocalGame.instance.SaveTutorial();
        m_manager.tk2DUICamera.AssignRaycastLayerMask(-1);
        if(m_TutorialUI.gameObject != null) {
            UnityEngine.Object.Destroy(m_TutorialUI.gameObject);
        }
        Time.timeScale = 1.0f;
    }

    protected void ShowUI(Action action, Vector3 position, Vector2 size) {
        IsVisible = true;
        m_manager.tk2DUICamera = Camera.main.GetComponent<tk2dUICamera>();
        // Input is limited to the "Tutorial" layer, so only the overlay's mask can be clicked
        // while a step is up.
        m_manager.tk2DUICamera.AssignRaycastLayerMask(LayerMask.GetMask("Tutorial"));
        GameObject objToSpawn = null;
        GameObject objGame = null;
        // The index picks the prefab and its z depth. Only indices 0 to 14 are handled here.
        if (m_index == 0 || m_index == 1 || m_index == 2 || m_index == 3 || m_index == 9 || m_index == 12 || m_index == 13 || m_index == 14) {
            objToSpawn = (GameObject)Resources.Load("UITutorial3D");
            objGame = UnityEngine.Object.Instantiate(objToSpawn);
            objGame.transform.position = new Vector3(0, 0, -400);
        }
        else if (m_index == 4 || m_index == 5 || m_index == 6 || m_index == 7 || m_index == 8) {
            objToSpawn = (GameObject)Resources.Load("UITutorial2D");
            objGame = UnityEngine.Object.Instantiate(objToSpawn);
            objGame.transform.position = new Vector3(0, 0, -100);
        }
        else if (m_index == 10 || m_index == 11) {
            objToSpawn = (GameObject)Resources.Load("UITutorial2D");
            objGame = UnityEngine.Object.Instantiate(objToSpawn);
            objGame.transform.position = new Vector3(0, 0, -9);
        }
        m_TutorialUI = objGame.GetComponent<TutorialUI>();
        m_TutorialUI.SetPosition(this, action, position, size);
        // This pauses the game until Hide restores the time scale.
        Time.timeScale = 0.0f;
    }
}
