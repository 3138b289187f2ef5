/*
 * Manages menu pages inside one scene. Start clones each page prefab, parks the clones out of view
 * at y 10000 and brings the starting page to the origin. ChangePage slides the current page out
 * and a named page in from a chosen side, and takes no further requests until a delayed callback
 * parks the old page and reopens it.
 */
using UnityEngine;

public class SceneCtrl : MonoBehaviour {
    public static string left="left";
    public static string right = "right";
    public static string up = "up";
    public static string down = "down";
    public GameObject[] list;
    public GameObject nowPage;
    public GameObject oldPage;
    public AudioSource music;
    public bool changeOver=true;
    public static string fristPageName = "GameStart";
	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
        for (int i = 0; i < list.Length; i++)
        {
            GameObject clone = (GameObject)Instantiate(list[i]);
            // The clone keeps the prefab's name because pages are looked up later with
            // GameObject.Find by that name.
            clone.name = list[i].name;
            clone.transform.position = new Vector3(0, 10000, 0);
            iTween.Init(clone);
        }
        if (GameObject.Find(fristPageName))
        { 
            nowPage = GameObject.Find(fristPageName);
            nowPage.transform.position= new Vector3(0, 0, 0);
        }
        else
            Debug.Log("this page no extis");
	}
    /// <summary>
    /// This records which page should open first, then goes through the loading scene to the
    /// "GameStart" scene, whose Start shows that page.
    /// </summary>
    public static void LoadPage(string fristPage)
    {
        fristPageName = fristPage;
        LoadingCtrl.ChangeScene("GameStart");
    }
	// Update is called once per frame
	void Update () {
	
	}
    public void ChangePage(string page, string type, iTween.EaseType easetype=iTween.EaseType.linear, float time = 0.5f)
    {
        if (changeOver == false)
            return;
        // This relies on UnityEngine.Object's bool conversion, so a page that isn't in the scene
        // is reported and skipped.
        if (GameObject.Find(page) == false)
        {
            Debug.Log("page no instantiate");
            return;
        }
        GameObject newPage=GameObject.Find(page);
        iTween.Init(newPage);
        // The new page starts off-screen on the named side, 800 units in x or 480 in y, and the
        // current page leaves toward the opposite side. For any other type string only the new
        // page moves.
        if (type == "up")
        {

            newPage.transform.position = new Vector3(0, 480, 0);
            iTween.MoveTo(nowPage, iTween.Hash("position", new Vector3(0, -480, 0), "time", time, "easeType", easetype));
        }
        else if (type == "down")
        {
            newPage.transform.position = new Vector3(0, -480, 0);
            iTween.MoveTo(nowPage, iTween.Hash("position", new Vector3(0, 480, 0), "time", time, "easeType", easetype));

        }
        else if (type == "left")
        {
            newPage.transform.position = new Vector3(-800, 0, 0);
            iTween.MoveTo(nowPage, iTween.Hash("position", new Vector3(800, 0,0), "time", time, "easeType", easetype));
        }
        else if (type == "right")
        {
            newPage.transform.position = new Vector3(800, 0, 0);
            iTween.MoveTo(nowPage, iTween.Hash("position", new Vector3(-800, 0, 0), "time", time, "easeType", easetype));
        }
        iTween.MoveTo(newPage, iTween.Hash("position", new Vector3(0, 0, 0), "time", time, "easeType", easetype));
        // A zero-length tween on this object, delayed by the slide time, acts as a timer that
        // calls ChangeIsOver when the slide ends.
        iTween.MoveTo(gameObject, iTween.Hash("delay",time,"time",0,"oncomplete","ChangeIsOver"));
        oldPage = nowPage;
        nowPage = newPage;
        changeOver = false;
    }
    void ChangeIsOver()
    {
        oldPage.transform.position = new Vector3(0, 10000, 0);
        changeOver = true;
    }
    public static void StartChangePage(string page, string type, iTween.EaseType easetype=iTween.EaseType.linear, float time = 0.5f)
    {
        if (GameObject.Find("MainPageCtrl"))
        {
            GameObject.Find("MainPageCtrl").GetComponent<SceneCtrl>().ChangePage(page, type, easetype, time);
        }
        else
        {
            Debug.Log("can't find  MainPageCtrl");
        }
    }
}
