/*
 * Shows the game-over panel once per scene load, freezes play and offers a retry or a return to
 * level select. Show picks the failure message, and both buttons restore Time.timeScale before
 * they leave the scene.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {
    public GameObject menu;
    public tk2dButton levelSelectButton;
    public tk2dButton reTryButton;
    public tk2dSprite tip;
	public bool isShow;
    // Use this for initialization
    void Start()
    {
        transform.localScale = new Vector3(0, 0, 0);

        reTryButton.ButtonPressedEvent += OnRetry;
        levelSelectButton.ButtonPressedEvent += OnLevelSelect;


    }
    void OnLevelSelect(tk2dButton evt)
    {
        Time.timeScale = 1;
        SceneCtrl.LoadPage("LevelSelect");
    }
    void OnRetry(tk2dButton evt)
    {
        GameData.isStop = false;
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void Show(int i)
    {
		// isShow is never cleared here, so repeated failures in one run only trigger the analytics
		// event, the ad and the sound once.
		if(isShow)return;
		GoogleAnalytics.Client.SendEventHit ("Levels", GameData.nowLevel.ToString (), "Failed", 0);
		Instantiate(Resources.Load("housead"));
		AdmobAd.Instance ().Init ("ADMOB_INTERSTITIAL_AD_UNIT_ID");
		AdmobAd.Instance ().LoadInterstitialAd ();
		
        SoundEffect.PlayEffect("ps_Lose", 1f, 1f, 0ul);
        GameData.isStop = true;
        GameObject.Find("GamePlane").GetComponent<plane>().Stop();
        // Values other than 1, 2 or 3 leave the tip sprite unchanged.
        if (i == 1)
        {
            tip.SetSprite("t_go1");
        }
        if (i == 2)
        {
            tip.SetSprite("t_go2");
        }
        if (i == 3)
        {
            tip.SetSprite("t_go3");
        }
        transform.localScale = new Vector3(1, 1, 1);
        menu.transform.localScale = new Vector3(0, 0, 0);
        // The pop-in tween ignores time scale because timeScale is set to 0 right after, which
        // would otherwise freeze it.
        iTween.ScaleTo(menu, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5, "easeType", iTween.EaseType.easeOutQuint, "ignoretimescale", true));
        Time.timeScale = 0;
        isShow = true;
    }
}
