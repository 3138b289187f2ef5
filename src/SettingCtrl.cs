/*
 * Runs the settings page: Start wires three buttons that toggle the music and sound flags in
 * GameData and return to the GameStart page. Each toggle flips its flag and calls
 * GameData.SaveData so the choice persists.
 */
using UnityEngine;

public class SettingCtrl : MonoBehaviour
{
	public tk2dButton backbutton;
	public tk2dButton soundbutton;
	public tk2dButton musicbutton;

	// Use this for initialization
	void Start () {
		musicbutton.ButtonPressedEvent +=OnMusic;
		soundbutton.ButtonPressedEvent +=OnSound;
		backbutton.ButtonPressedEvent +=OnBack;
	}
	void OnBack(tk2dButton evt)
	{
		SceneCtrl.StartChangePage("GameStart",SceneCtrl.left,iTween.EaseType.linear,0.5f);
	}
	void OnMusic(tk2dButton evt)
	{
		if(GameData.isMusicOn)
		{
			GameData.isMusicOn = false;
			// The music toggle also stops or restarts the AudioSource on a scene object named
			// Music; when there is none, only the flag changes and a debug line is logged.
			if(GameObject.Find("Music"))
			{
				GameObject.Find("Music").audio.Stop();
			}
			else
			{
				Debug.Log("haven't Music");
			}
		}
		else
		{
			GameData.isMusicOn = true;
			if(GameObject.Find("Music"))
			{
				GameObject.Find("Music").audio.Play();
			}
			else
			{
				Debug.Log("haven't Music");
			}
		}
		GameData.SaveData();
	}
	void OnSound(tk2dButton evt)
	{
		if(GameData.isSoundOn)
		{
			GameData.isSoundOn = false;
		}
		else
		{
			GameData.isSoundOn = true;
		}
		GameData.SaveData();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
