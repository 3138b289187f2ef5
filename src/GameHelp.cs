/*
 * Runs the help screen as a horizontal carousel of pages under one container object, page. The
 * arrow buttons step current and tween the container so the chosen page sits at x 0. Dragging
 * moves the container directly, and on release it snaps to the page nearest the centre. Update
 * keeps the arrows, the page indicator and the container height in line with current every frame.
 */
using UnityEngine;

public class GameHelp : MonoBehaviour {
    public tk2dSprite title;
	public GameObject page;
		
	public GameObject[] pages;

	public int current;

	float delayTime;

	void Start(){
		leftButton.ButtonPressedEvent+=OnLeft;
		rightButton.ButtonPressedEvent+=OnRight; 
		backButton.ButtonPressedEvent+=OnBack; 
		playButton.ButtonPressedEvent+=OnPlay; 
		// camre turns mouse positions into world x for dragging, so an object named MainPageCtrl
		// with a camera must exist.
		camre=GameObject.Find("MainPageCtrl").camera;
    }
    void OnPlay(tk2dButton evt)
    {
        SceneCtrl.StartChangePage("LevelSelect", SceneCtrl.down, iTween.EaseType.easeInExpo, 0.5f);
    }
	void OnBack(tk2dButton evt)
	{
		SceneCtrl.StartChangePage("GameStart",SceneCtrl.up,iTween.EaseType.easeInExpo,0.5f);
	}

	public void Reset()
	{
		iTween.StopByName(page,"movepage");
		page.transform.localPosition=new Vector3(0,-20,0);
		current=0;
	}

	void Update(){
		points.SetThePagePoint(current);
		if(current==0){
			leftButton.gameObject.transform.localScale=new Vector3(0,0,0);
		}else{
			leftButton.gameObject.transform.localScale=new Vector3(1,1,1);
		}
		// Arrows are hidden by zero scale; for example, with 4 pages the right arrow vanishes when
		// current reaches 3.
		if(current==pages.Length-1){
			rightButton.gameObject.transform.localScale=new Vector3(0,0,0);
		}else{
			rightButton.gameObject.transform.localScale=new Vector3(1,1,1);
		}
		if(page.transform.localPosition.y!=0){
			page.transform.localPosition=new Vector3(page.transform.localPosition.x,-20,page.transform.localPosition.z); 
		}
		// Dragging only responds while this screen sits at world y 0, which is when it is the page
		// in view.
		if(transform.position.y==0)
		TouchDeal();
	}
    public tk2dButton leftButton;
    void OnRight(tk2dButton evt)
    {
        if (current < pages.Length - 1)
        {
            current++;
			// The container moves to the negative of the page's local x, so a page placed at 640
			// is centred by moving the container to -640.
			iTween.MoveTo(page,iTween.Hash("time",1,"name","movepage","x",-pages[current].transform.localPosition.x));
        }
    }
    public tk2dButton rightButton;
    public tk2dButton backButton;
    public tk2dButton playButton;
    public SetPagePoint points;
    void OnLeft(tk2dButton evt)
    {
        if (current > 0)
        {
            current--;
			iTween.MoveTo(page,iTween.Hash("time",1,"name","movepage","x",-pages[current].transform.localPosition.x));
        }

    }
	
	void ActiveNearestPage()
	{
		GameObject nearestPage=null;
		int i=0;
		// Picks the page whose world x is closest to 0, and the earlier page wins a tie; pages at
		// world x -300, 20 and 340 give index 1.
		foreach(GameObject one in pages){
			if(i==0){
				nearestPage=one;
				current =0;
			}
			else if(Mathf.Abs(nearestPage.transform.position.x)>Mathf.Abs(one.transform.position.x)){
				nearestPage=one;
				current=i;
			}
			i++;
		}
		if(nearestPage!=null)
		{
			delayTime=0.5f;
			iTween.MoveTo(page,iTween.Hash("time",1,"name","movepage","islocal",true,"x",-nearestPage.transform.localPosition.x));
		}
	}
	public bool isMoving;
	bool isTouch;
	Vector3 oldPosition;
	float oldx;
	public Camera camre;
	void TouchDeal()
	{
		
        if (Input.GetMouseButtonDown(0))
		{
			isTouch=true;
			oldPosition=page.transform.position;
			oldx=camre.ScreenToWorldPoint(Input.mousePosition).x;
			iTween.StopByName(page,"movepage");
		}
		if(isTouch)
		{
			
			float lengthx=-oldx+camre.ScreenToWorldPoint(Input.mousePosition).x;
			// A pointer movement of 10 world units or less counts as a tap, so the carousel stays
			// still and button presses are not turned into drags.
			if(Mathf.Abs(lengthx)>10){
				isMoving=true;
			}
			if(isMoving)
			page.transform.position=new Vector3(oldPosition.x-oldx+camre.ScreenToWorldPoint(Input.mousePosition).x,oldPosition.y,oldPosition.z);
		}
		if(Input.GetMouseButtonUp(0)){
			
			isTouch=false;
			isMoving=false;
			
			delayTime=0.2f;
			ActiveNearestPage();
		}
	}
}
