using UnityEngine;

public class SkyChange : MonoBehaviour
{
    public Material sky;
	// Use this for initialization
	void Awake ()
	{
        // Set in Awake so the skybox is already replaced before any Start runs.
        RenderSettings.skybox = sky;
	}
	
}
