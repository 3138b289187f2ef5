/*
 * Runs the level-complete screen. Show stops play, turns the mission time into zero to three
 * stars, saves the best star count and unlocks the next level, then animates the panel in. Menu,
 * stars and title start at zero scale and pop in on timed iTween scales. Zero-length MoveTo tweens
 * fire callbacks that play matching sounds. Retry works only after the last callback sets
 * isShowOver.
 */
using UnityEngine;

public class WinMenu : MonoBehaviour
{
    public GameObject[] stars;
    public GameObject menu;
    public tk2dButton nextLevelButton;
    public tk2dButton retryButton;
    public tk2dButton levelSelectButton;

    public GameObject title;

    int winlevel;
    bool isShow;
    bool isShowOver;
    // Use this for initialization
    void Start()
    {
        hide();
        retryButton.ButtonPressedEvent += OnRetry;
        levelSelectButton.ButtonPressedEvent += OnLevelSelect;
        nextLevelButton.ButtonPressedEvent += OnNextLevel;
    }
    void OnNextLevel(tk2dButton evt)
    {
        // After level 20 there is no next level: the level select page opens.
        if (GameData.nowLevel + 1 ==21)
        {
            SceneCtrl.LoadPage("LevelSelect");
        }
        // At levels 6, 11 and 16, a player whose stored allstars total is at most that page's
        // levelkstar entry goes to level select on page 1, 2 or 3 instead. Example: after level 5,
        // allstars 10 against levelkstar[1] 12 opens page 1.
        if (GameData.nowLevel + 1 == 6 && PlayerPrefs.GetInt("allstars",0) <= GameData.levelkstar[1])
        {
            SceneCtrl.LoadPage("LevelSelect");
            LevelSelectCtrl.firstpage = 1;
        }
        else
        if (GameData.nowLevel + 1 == 11 && PlayerPrefs.GetInt("allstars", 0) <= GameData.levelkstar[2])
        {
            SceneCtrl.LoadPage("LevelSelect");
            LevelSelectCtrl.firstpage = 2;
        }
        else
        if (GameData.nowLevel + 1 == 16 && PlayerPrefs.GetInt("allstars", 0) <= GameData.levelkstar[3])
        {
            SceneCtrl.LoadPage("LevelSelect");
            LevelSelectCtrl.firstpage = 3;
        }
        else
        if(GameData.nowLevel<20)
        {
            // Any other level below 20 increments nowLevel and loads the Level2 scene through the
            // loading screen.
            GameData.nowLevel++;
            LoadingCtrl.ChangeScene("Level2");
        }

    }
    void OnLevelSelect(tk2dButton evt)
    {
        SceneCtrl.LoadPage("LevelSelect");
    }
    void OnRetry(tk2dButton evt)
    {
        // Ignored until Play4 has run; isStop is cleared before the reload so the restarted level
        // is not paused.
        if (isShowOver)
        {
            GameData.isStop = false;
            Application.LoadLevel(Application.loadedLevelName);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void hide()
    {
        transform.localScale = new Vector3(0, 0, 0);
    }
    public void Show()
    {
        if (isShow)
        {
            return;
        }
        GoogleAnalytics.Client.SendEventHit("Levels", GameData.nowLevel.ToString(), "Completed", 20);

        Instantiate(Resources.Load("housead"));
        AdmobAd.Instance().Init("ca-app-pub-0000000000000000/0000000000");
        AdmobAd.Instance().LoadInterstitialAd();

        GameData.isStop = true;
        GameObject.Find("GamePlane").GetComponent<plane>().Stop();
        MissionCtrl missionCtrl = GameObject.Find("a_Mission").GetComponent<MissionCtrl>();
        // Stars come from comparing MissionCtrl.time with its jin, yin and tong values, highest
        // first: with jin 60, yin 40 and tong 20, a time of 45 gives 2 stars and 10 gives 0.
        if (missionCtrl.time >= missionCtrl.jin)
        {
            winlevel = 3;
        }
        else if (missionCtrl.time >= missionCtrl.yin)
        {
            winlevel = 2;
        }
        else if (missionCtrl.time >= missionCtrl.tong)
        {
            winlevel = 1;
        }
        else
            winlevel = 0;
        

        // Only a better result overwrites the per-level key, e.g. levelstars3 stays 3 after a
        // later 2-star run. Below level 20, the next level's key is also set to mark it unlocked.
        if (PlayerPrefs.GetInt("levelstars"+GameData.nowLevel, 0) < winlevel)
        {
            PlayerPrefs.SetInt("levelstars" + GameData.nowLevel, winlevel);
        }

        if (GameData.nowLevel < 20)
        {
            PlayerPrefs.SetInt("level" + (GameData.nowLevel + 1), 1);

        }
        GameData.SaveData();
        transform.localScale = new Vector3(1, 1, 1);
        menu.transform.localScale = new Vector3(0, 0, 0);
        
        // Stars start flat at y scale 0 and the title at zero, so the tweens below can grow them.
        stars[0].transform.localScale  = new Vector3(1, 0, 1);
        stars[1].transform.localScale = new Vector3(1, 0, 1);
        stars[2].transform.localScale = new Vector3(1, 0, 1);
        title.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(menu, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f
            , "easeType", iTween.EaseType.easeOutBack));
        if (winlevel > 0)
        {
            iTween.ScaleTo(stars[0], iTween.Hash("delay",0.5,"scale", new Vector3(1f, 1f, 1f), "time", 0.3f
            , "easeType", iTween.EaseType.easeOutBack));

            // A zero-time move tween acts as a timer: after the delay its oncomplete calls Play1
            // on this object, in step with star one's pop.
            iTween.MoveTo(gameObject, iTween.Hash("delay", 0.5,"time", 0, "oncomplete", "Play1"));
        }
        if (winlevel > 1)
        {
            iTween.ScaleTo(stars[1], iTween.Hash("delay",1, "scale", new Vector3(1f, 1f, 1f), "time", 0.3f
            , "easeType", iTween.EaseType.easeOutBack));
            iTween.MoveTo(gameObject, iTween.Hash("delay",1, "time", 0, "oncomplete", "Play2"));
        }
        if (winlevel > 2)
        {
            iTween.ScaleTo(stars[2], iTween.Hash("delay",1.5, "scale", new Vector3(1f, 1f, 1f), "time", 0.3f
            , "easeType", iTween.EaseType.easeOutBack));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 1.5, "time", 0, "oncomplete", "Play3"));
        }

        // The title snaps to 4x at 1.8 s and shrinks back by 2.05 s, while the shake and Play4
        // start at 1.9 s.
        iTween.ScaleTo(title, iTween.Hash("scale", new Vector3(4f, 4f, 4f), "delay", 1.8f, "time", 0f));
        iTween.ScaleTo(title, iTween.Hash("scale", new Vector3(1, 1, 1), "delay", 1.85f, "time", 0.2f));
        iTween.ShakePosition(menu, iTween.Hash("x", 10, "y", 10, "delay", 1.9f, "time", 0.8f));
        iTween.MoveTo(gameObject,iTween.Hash("delay",1.9f, "time",0,"oncomplete","Play4"));
        isShow = true;
        
    }
    void Play1()
    {
        SoundEffect.PlayEffect("ps_Star");
    }
    void Play2()
    {
        SoundEffect.PlayEffect("ps_Star", 1,1.2f);
    }
    void Play3()
    {
        SoundEffect.PlayEffect("ps_Star", 1, 1.6f);
    }
    void Play4()
    {
        SoundEffect.PlayEffect("ps_HitWindow");
        isShowOver = true;
    }
}
