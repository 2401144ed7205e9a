/*
 * Runs the title menu. It plays menu music and grants a one-time first-open reward of gold, gems
 * and a tower level entry, recorded under a PlayerPrefs key. On the first touch it loads the
 * SelectLevel scene and drops its touch handler.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{

    public GameObject touchTxt;

    bool isStart;
    
    void Start () 
    {
        isStart = true;
        AudioController.PlayMusic("MenuBG");

        // The key is written right after the grant, so the reward is given only on a launch where
        // the key is absent.
        if (!PlayerPrefs.HasKey("_reward_premium_first_open"))
        {
            SaveLocalGame._goldGame += 10000;
            SaveLocalGame._gemGame += 10;
            SaveLocalGame.arrTowerLevel[7] = 1;
            PlayerPrefs.SetString("_reward_premium_first_open", "first_open");
        }

        DOTween.Init();

    }
    void ChangeScale(Vector3 value)
    {
        transform.localScale = value;
    }
    void OnEnable()
    {
        EasyTouch.On_TouchStart += TouchMenu;
    }
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= TouchMenu;
    }

    void TouchMenu(Gesture gesture)
    {
        if (isStart)
        {
            Application.LoadLevel("SelectLevel");
            AudioController.PlayMusic("ButtonTouchOn");
            // Removing the handler here means later touches no longer reach TouchMenu, so the
            // level load is not started again.
            EasyTouch.On_TouchStart -= TouchMenu;
        }
    }
}
