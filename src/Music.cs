using UnityEngine;

public class Music : MonoBehaviour {
    public AudioSource music;
	// Use this for initialization
	void Start () {
        // Music starts only when enabled. Nothing here stops it later.
        if (GameData.isMusicOn)
            music.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
