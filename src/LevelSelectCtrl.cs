/*
 * Runs a horizontally scrolling level-select screen whose pages are children of one container,
 * `page`, which is slid so that the chosen entry of `pages` sits centred. `current` is moved by
 * the arrow buttons (OnLeft, OnRight) or by a drag that TouchDeal handles and ActiveNearestPage
 * snaps. Each change re-tweens the container under the shared tween name "movepage" and updates
 * the dot indicator through SetPagePoint. Update hides the arrows at either end and accepts drags
 * only while this screen is the one SceneCtrl has placed at the origin.
 */
using UnityEngine;

public class LevelSelectCtrl : MonoBehaviour {

    public GameObject page;
    public GameObject[] pages;
    /// <summary>
    /// Static, so the starting page index outlives this instance; Start copies it into `current`.
    /// </summary>
    public static int firstpage=0;
    public int current;
    float delayTime;
    /// <summary>
    /// isTouch lasts from press to release; oldPosition and oldx hold the container position and
    /// pointer world x captured at the press.
    /// </summary>
    bool isTouch;
    Vector3 oldPosition;
    float oldx;
    public bool isMoving;
    public Camera camre;
    public tk2dButton backbutton;
    public tk2dTextMesh hasStarstext;

    public tk2dButton leftButton;
    public tk2dButton rightButton;
    public SetPagePoint points;
	void Start () {
        current = firstpage;
        if (GameObject.Find("MainPageCtrl") != null)
             camre = GameObject.Find("MainPageCtrl").camera;
        else
            Debug.Log("haven't MainPageCtrl");
        backbutton.ButtonPressedEvent += this.OnBack;
        leftButton.ButtonPressedEvent += this.OnLeft;
        rightButton.ButtonPressedEvent += this.OnRight;
        hasStarstext.text= PlayerPrefs.GetInt("allstars")+"/60";
        // The container moves to the negative of the page's local x, so if pages[2] sits at local
        // x 1600 the container ends at x -1600 and that page is centred.
        iTween.MoveTo(page, iTween.Hash("time", 1, "name", "movepage", "x", -pages[current].transform.localPosition.x));
        points.SetThePagePoint(current);
	}

    private void OnRight(tk2dButton evt)
    { 
        // The index stays within 0..pages.Length-1; a press at the last page does nothing.
        if (current < pages.Length-1)
        {
            current += 1;
            iTween.MoveTo(page, iTween.Hash("time", 1, "name", "movepage", "x", -pages[current].transform.localPosition.x));
            points.SetThePagePoint(current);
        }
    }
    private void OnLeft(tk2dButton evt)
    {
        if (current >0)
        {
            current -= 1;
            iTween.MoveTo(page, iTween.Hash("time", 1, "name", "movepage", "x", -pages[current].transform.localPosition.x));
            points.SetThePagePoint(current);
        }
    }
    private void OnBack(tk2dButton evt)
    {
        SceneCtrl.StartChangePage("GameStart", SceneCtrl.down, iTween.EaseType.linear, 0.5f);
    }
    void Update()
    {
        // The arrows are hidden by scaling them to zero at the first and last page rather than by
        // deactivating them.
        if (current == 0)
            leftButton.gameObject.transform.localScale = new Vector3(0,0,0);
        else
            leftButton.gameObject.transform.localScale = new Vector3(1, 1, 1);
        if (current == (pages.Length - 1))
            rightButton.gameObject.transform.localScale = new Vector3(0, 0, 0);
        else
            rightButton.gameObject.transform.localScale = new Vector3(1, 1, 1);
        // Holds the container on the y = 0 line whatever a tween or drag did to its y.
        if (page.transform.localPosition.y!=0)
            page.transform.localPosition = new Vector3(page.transform.localPosition.x, 0, page.transform.localPosition.z);
        // SceneCtrl.ChangePage slides the active page to world y 0 and parks the others elsewhere,
        // so only the visible screen reacts to the pointer.
        if (this.transform.position.y == 0)
        {
            TouchDeal();
        }
    }
    /// <summary>
    /// Picks the page whose world x is closest to 0, keeping the earlier page on a tie, makes it
    /// current and tweens the container to centre it.
    /// </summary>
    void ActiveNearestPage()
    {
        GameObject nearestPage=null;
        int i=0;
        foreach(GameObject obj in pages)
        {
            if (i == 0)
            { 
                nearestPage = obj;
                current = 0;
            }
            else if (Mathf.Abs(nearestPage.transform.position.x) > Mathf.Abs(obj.transform.position.x))
            {
                nearestPage = obj;
                current = i;
            }
            i++;
        }
        if (nearestPage != null)
        {
            delayTime = 0.5f;
            iTween.MoveTo(page, iTween.Hash("time", 1, "name", "movepage", "islocal", true, "x", -nearestPage.transform.localPosition.x));
        }
        points.SetThePagePoint(current);
    }
    void TouchDeal()
    {
        if (Input.GetMouseButtonDown(0))
        { 
            isTouch = true;
            oldPosition = page.transform.position;
            oldx = camre.ScreenToWorldPoint(Input.mousePosition).x;
            // Stops any running snap or arrow tween so it doesn't fight the drag.
            iTween.StopByName(page, "movepage");
        }
        if (isTouch)
        {
            float  lengthx= -oldx+camre.ScreenToWorldPoint(Input.mousePosition).x;
            // A press counts as a drag only after the pointer has moved more than 10 world units.
            // Below that the container stays put.
            if (Mathf.Abs(lengthx) > 10)
                isMoving = true;
            if (isMoving)
            {
                // The container follows the pointer: its x at the press plus the pointer's world-x
                // change since then.
                page.transform.position = new Vector3(oldPosition.x-oldx+camre.ScreenToWorldPoint(Input.mousePosition).x, oldPosition.y, oldPosition.z);
                // Dragging past either end is clamped: page 0 can't go right of local x 0, and
                // page 3 can't go left of local x -2400.
                if (current == 0)
                {
                    if (page.transform.localPosition.x > 0)
                    {
                        page.transform.localPosition = new Vector3(0, 0, 0);
                    }
                }
                if (current == 3)
                {
                    if (page.transform.localPosition.x < -2400)
                    {
                        page.transform.localPosition = new Vector3(-2400, 0, 0);
                    }
                }
            }
        }
        // On release, dragging stops and the container snaps to whichever page is now nearest the
        // centre.
        if (Input.GetMouseButtonUp(0))
        {
            isTouch = false;
            isMoving = false;
                delayTime = 0.2f;
                ActiveNearestPage();
        }
    }
}
