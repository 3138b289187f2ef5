using UnityEngine;

public class blackbgctrl : MonoBehaviour
{
    public tk2dButton mainbutton;
	// Use this for initialization
	void Start ()
	{
        mainbutton.ButtonPressedEvent += OnMain;
	}
    void OnMain(tk2dButton evt)
    {
        // Set before the scene change so the value is in place when GameStart loads.
        SceneCtrl.fristPageName = "GameStart";
        LoadingCtrl.ChangeScene("GameStart");
    }
	// Update is called once per frame
	void Update ()
	{
	
	}
	}
