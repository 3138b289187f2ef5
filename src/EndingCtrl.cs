using UnityEngine;

public class EndingCtrl : MonoBehaviour {
	public tk2dButton backbutton;
	public AudioSource music;
	// Use this for initialization
	void Start () {
		backbutton.ButtonPressedEvent += OnBack;
		if(GameData.isMusicOn){
			music.Play();
		}else{
			music.Stop();
		}
	}
	
	void OnBack(tk2dButton evt){
		LoadingCtrl.ChangeScene("GameStart");
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}
