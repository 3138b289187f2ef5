/*
 * Main menu controller that wires each button to a page change, the settings panel toggle,
 * quitting, or the music and sound switches. The on/off state lives in GameData, and the buttons
 * show it by their alpha: 1 when on, 0.3 when off. Each toggle flips the flag, updates the tint
 * and saves the data, so the choice holds across sessions.
 */
using UnityEngine;

public class GameStartMenuCtrl : MonoBehaviour {
    public tk2dButton startButton;
    public tk2dButton settingButton;
    public tk2dButton helpButton;
    public tk2dButton exitButton;
    public tk2dButton moregamenbutton;
    public tk2dButton soundbutton;
    public tk2dButton musicbutton;

    bool isShowSetting;
    // Use this for initialization
    void Start()
    {
        startButton.ButtonPressedEvent += OnStart;
        settingButton.ButtonPressedEvent += OnSetting;
        helpButton.ButtonPressedEvent += OnHelp;
        moregamenbutton.ButtonPressedEvent += OnMore;
        exitButton.ButtonPressedEvent += OnExit;
        musicbutton.ButtonPressedEvent += OnMusic;
        soundbutton.ButtonPressedEvent += OnSound;

        // The tint is set from the saved flags at start, so the buttons match settings made in an
        // earlier session.
        if (GameData.isMusicOn)
        {
            musicbutton.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1, 1, 1);
        }
        else
        {
            musicbutton.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.3f);
        }

        if (GameData.isSoundOn)
        {
            soundbutton.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1, 1, 1);

        }
        else
        {
            soundbutton.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.3f);
        }
    }
    void OnExit(tk2dButton evt)
    {
        Application.Quit();
    }
    void OnMore(tk2dButton evt)
    {

    }
    void OnHelp(tk2dButton evt)
    {
        SceneCtrl.StartChangePage("Help", SceneCtrl.down, iTween.EaseType.easeInExpo, 0.5f);
		// Resetting sends the help screen back to its first page, so it never opens mid-carousel
		// from a previous visit.
		GameObject.Find("Help").GetComponent<GameHelp>().	Reset();
    }
    void OnSetting(tk2dButton evt)
    {
        // isShowSetting only tracks presses made here, so the panel's real visibility and this
        // flag can differ if something else shows or hides it.
        if (!isShowSetting)
        {
            UITweenCtrl.SingTon().Show("Setting");
            isShowSetting = true;
        }
        else
        {
            UITweenCtrl.SingTon().Hide("Setting");
            isShowSetting = false;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnStart(tk2dButton evt)
    {
        SceneCtrl.StartChangePage("LevelSelect", SceneCtrl.up, iTween.EaseType.easeInExpo, 0.5f);
    }

    void OnMusic(tk2dButton evt)
    {
        if (GameData.isMusicOn)
        {
            musicbutton.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.3f);

            GameData.isMusicOn = false;
			// A missing Music object only logs a message; the flag is still flipped and saved.
			if (GameObject.Find ("Music")) {
				GameObject.Find ("Music").GetComponent<AudioSource> ().Stop ();
			}
			else{
				Debug.Log("haven't Music");
			}
        }
        else
        {

            musicbutton.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
            GameData.isMusicOn = true;
			if (GameObject.Find ("Music")) {
				GameObject.Find ("Music").GetComponent<AudioSource> ().Play ();
			}
			else{
				Debug.Log("haven't Music");
			}
        }
        GameData.SaveData();
    }
    void OnSound(tk2dButton evt)
    {
        if (GameData.isSoundOn)
        {
            soundbutton.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.3f);
            GameData.isSoundOn = false;
        }
        else
        {

            soundbutton.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
            GameData.isSoundOn = true;
        }
        // Sound has no player to stop here; other code reads GameData.isSoundOn before it plays
        // sounds.
        GameData.SaveData();
    }
}
