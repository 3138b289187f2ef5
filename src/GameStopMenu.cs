/*
 * Pause menu: Show freezes time and slides the panel in, and Hide scales it away and restores
 * time. Every button sets timeScale back to 1 first, because a scene load or a resume would
 * otherwise stay frozen.
 */
using UnityEngine;

public class GameStopMenu : MonoBehaviour {
    public tk2dButton continueButton;
    public tk2dButton retryButton;
    public tk2dButton settingButton;
    public tk2dButton levelButton;
    public GameObject menu;
    // Use this for initialization
    void Start()
    {
        // Hiding first leaves the menu invisible and time running at scene start, and it also
        // re-enables the main camera's AudioListener.
        Hide();
        continueButton.ButtonPressedEvent += OnContinue;
        retryButton.ButtonPressedEvent += OnRetry;
        settingButton.ButtonPressedEvent += OnSetting;
        levelButton.ButtonPressedEvent += OnLevelSelect;

    }
    void OnLevelSelect(tk2dButton evt)
    {
        Time.timeScale = 1;
        SceneCtrl.LoadPage("LevelSelect");
    }
    void OnSetting(tk2dButton evt)
    {

        Time.timeScale = 1;
        SceneCtrl.LoadPage("GameSetting");
    }
    void OnRetry(tk2dButton evt)
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
    }
    void OnContinue(tk2dButton evt)
    {
        Time.timeScale = 1;
        GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().OnMenu(null);
    }
    // Update is called once per frame
    void Update()
    {

    }
	public void Hide()
	{
		transform.localScale = new Vector3(0, 0, 0);
		Time.timeScale = 1;
		Camera.main.GetComponent<AudioListener>().enabled = true; 
	}
    public void Show()
    {
        Time.timeScale = 0;
        transform.localScale = new Vector3(1, 1, 1);
        // The panel starts 400 units above and eases down to y 0, with ignoretimescale so it moves
        // while timeScale is 0.
        menu.transform.localPosition = new Vector3(0, 400, menu.transform.localPosition.z);
        iTween.MoveTo(menu, iTween.Hash("y", 0, "time", 0.5, "islocal", true, "easeType", iTween.EaseType.easeOutQuint, "ignoretimescale", true));
    }
}
