/*
 * Star gate for a group of levels: it shows the stars required and hides the lock once the
 * player's saved total reaches them.
 */
using UnityEngine;

public class LevelK : MonoBehaviour {
    public GameObject levelklock;
    public int id;
    public tk2dTextMesh needstarstext;

    // Use this for initialization
    void Start()
    {
        needstarstext.text = string.Empty + GameData.levelkstar[id];
        needstarstext.Commit();
        // A missing "allstars" key reads as 0, so only groups that need 0 stars start unlocked.
        if(PlayerPrefs.GetInt("allstars")>=GameData.levelkstar[id]){
            Debug.Log(PlayerPrefs.GetInt("allstars"));
            Debug.Log(GameData.levelkstar[id]);
            Debug.Log(id);
            levelklock.transform.localScale = new Vector3(0, 0, 0);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
