using UnityEngine;

public class LoadingCtrl : MonoBehaviour {
    public tk2dTiledSprite lights;
    public static string sceneName;
	// Use this for initialization
	void Start () {
        Application.LoadLevel(sceneName);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Stored statically because this object is replaced when "Loading" loads. That scene's Start
    /// then loads the name.
    /// </summary>
    public static void ChangeScene(string name)
    {
        sceneName = name;
        Application.LoadLevel("Loading");
    }
}
