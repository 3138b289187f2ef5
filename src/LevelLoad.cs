using UnityEngine;

public class LevelLoad : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Object.Instantiate(Resources.Load("Level"+GameData.nowLevel));
	}
}
