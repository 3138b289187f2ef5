/*
 * Holds game-wide static settings and state. Awake loads the music and sound switches from
 * PlayerPrefs, and SaveData writes them back together with a star total.
 */
using UnityEngine;


public class GameData : MonoBehaviour {
	public static bool isMusicOn = true;
	public static bool isSoundOn = true;

	public static bool isStop = false;
	public static int nowLevel = 1;
	public static int[] levelkstar = new int[4];
	// Use this for initialization
	void Awake () {
		LoadData();
	}
	
	void Start () {
	}
	void Update () {
	}
	public static void LoadData(){
		// Every load stores 1 under the key level1.
		PlayerPrefs.SetInt("level"+1,1);
		// Flags are stored as bool.ToString() text, so only the exact string True counts as on,
		// and a missing key defaults to on.
		string music = PlayerPrefs.GetString("GameMusic","True");
		string sound = PlayerPrefs.GetString("GameSound","True");
		if(music=="True"){
			isMusicOn = true;
		}else{
			isMusicOn = false;
		}
		if(sound=="True"){
			isSoundOn = true;
		}else{
			isSoundOn = false;
		}
	}
	
	public static void SaveData(){
		print(isMusicOn.ToString());
		PlayerPrefs.SetString("GameMusic",isMusicOn.ToString());
		PlayerPrefs.SetString("GameSound",isSoundOn.ToString());
		int sum =0;
		// Sums levelstars1 through levelstars20 into allstars, with missing keys counting as 0.
		for(int i=1;i<21;i++){
			sum+=PlayerPrefs.GetInt("levelstars"+i,0);
		}
		PlayerPrefs.SetInt("allstars",sum);
	}
}
