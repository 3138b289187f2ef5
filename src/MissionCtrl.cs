/*
 * Drives one mission: a list of ordered targets (missionList) and a list of houses to defend, each
 * shown on the radar as a blinking RaderPoint. Update sums the houses' hp into a health bar ratio
 * and counts finished targets to decide a win. It also opens the game-over menu with a code when
 * the base falls, the plane is destroyed, time runs out or the plane's state is "landmiss".
 * ActivateNextPoint and ActivateHousePoint share the nowMissionID cursor, so Start and ResetMisson
 * rewind it before walking either list. GetNewOne hands out a random house that is still standing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MissionCtrl : MonoBehaviour {

    public ArrayList missonSave=new ArrayList();
    /// <summary>
    /// A single cursor serves both lists. Each activate call advances it by one, so it must be set
    /// to -1 before a list is walked from its start.
    /// </summary>
    public int nowMissionID = -1;
    public bool missionOver = true;
    public GameMissonTarget[] missionList;
    public List<GameMissonTarget> houses;
    public float time = 100;
    public int jin = 1000;
    public int yin = 100;
    public int tong=10;
    FlyUICtrl ui;
    public ArrayList missionRadarPoint = new ArrayList();
    public GameMissonTarget nowTarget;
    public int kills;
    float oldtime;
    public float hastime = 0;
    public int maxBaseHp;
    public int baseHp;
	void Awake () {
        this.gameObject.name = "a_Mission";
	}
	
	void Start () {
        ui = GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>();
        nowMissionID = -1;
        // Each call moves the cursor on by one, so this loop gives every mission target a radar
        // point at start.
        for (int i = 0; i < missionList.Length; i++)
        {
            ActivateNextPoint();
        }
        nowMissionID = -1;
        for (int i = 0; i < houses.Count; i++)
        {
            ActivateHousePoint();
        }
        // Ends at 0 so Update's missionList[nowMissionID] lookup has a valid index.
        nowMissionID = 0;

        for (int i = 0; i < houses.Count; i++)
        {
           // maxBaseHp is the houses' starting total; Update divides the current total by it for
           // the health bar.
           maxBaseHp+= houses[i].GetComponent<House>().hp;
        }
        oldtime = time;
	}
    void Update()
    {
        hastime += Time.deltaTime;
        // A finished step leaves missionOver true, and this then activates the next target on the
        // following frame. Activating sets missionOver false again, so at most one target is added
        // per frame.
        if (missionOver && nowMissionID + 1 < missionList.Length)
        {
            ActivateNextPoint();
        }
        kills = 0;
        for (int i = 0; i < missionList.Length; i++)
        {
            if (missionList[i].isOver)
                kills++;
        }
        // The win fires only when every target in missionList is over and the game-over menu isn't
        // already showing. ShowWin is delayed by one second.
        if (kills == missionList.Length && ui.gameoverMenu.isShow == false)
        {
            missionOver = true;
            this.Invoke("ShowWin", 1);
        }
        baseHp = 0;
        for (int i =0; i < houses.Count; i++)
        {
            baseHp += houses[i].GetComponent<House>().hp;
        }
        // The health bar gets a 0..1 ratio; e.g. houses starting at 50 and 50 and now at 30 and 20
        // give 50 / 100 = 0.5.
        GameObject.Find("GamePlane").GetComponent<plane>().uiCamera.SetBaseHp(baseHp / (maxBaseHp * 1f));
        // This needs missionList to be non-empty and nowMissionID to be a valid index into it.
        if ((missionList[nowMissionID].targetName == "FlyPoint") && missionList[nowMissionID].isOver==false)
        {
            missionList[nowMissionID].renderer.material.color=new Color(1,1,0,1);
        }
        // Game-over codes passed to Show: 1 when the houses' hp is gone or the destroyed plane's
        // deatroyTime has run down, 3 when time reaches 0, and 2 when the plane's state is
        // "landmiss".
        if (baseHp <= 0)
        {
            ui.gameoverMenu.Show(1);
        }
        if (GameObject.Find("GamePlane").GetComponent<plane>().state=="destroy"&&GameObject.Find("GamePlane").GetComponent<plane>().deatroyTime<=0)
        {
            ui.gameoverMenu.Show(1);
        }
        if (time <= 0)
        {
            ui.gameoverMenu.Show(3);
        }
        if (GameObject.Find("GamePlane").GetComponent<plane>().state=="landmiss")
        {
            ui.gameoverMenu.Show(2);
        }
    }
    /// <summary>
    /// Returns a random house not yet over. Random.Range with int arguments excludes its upper
    /// bound, so every index 0..Count-1 can be chosen. When all houses are over, this controller's
    /// own object is returned instead.
    /// </summary>
    public GameObject GetNewOne()
    {
        List<GameMissonTarget> list = new List<GameMissonTarget>();
        for (int i = 0; i < houses.Count; i++)
        {
            if (houses[i].isOver == false)
                list.Add(houses[i]);
        }
        if (list.Count == 0)
            return gameObject;
         return list[Random.Range(0,list.Count)].gameObject;
    }
    public void SetAllStop()
    {
        for (int i = 0; i < missionList.Length; i++)
        {
            missionList[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Restores the start time and rewinds to before the first target with missionOver true, so
    /// Update reactivates from index 0. It also destroys the radar points, makes the house points
    /// again and resets the plane.
    /// </summary>
    public void ResetMisson()
    {
        time = oldtime;
        nowMissionID = -1;
        missionOver = true;
        GameMissonTarget.pitch = 1;
        for (int i = 0; i < missionList.Length; i++)
        {
            missionList[i].Reset();
        }
        //删除地图上雷达的点
        foreach (RaderPoint p in missionRadarPoint)
        {
            Destroy(p.gameObject);
        }
        missionRadarPoint.Clear();
        for (int i = 0; i < houses.Count; i++)
        {
            ActivateHousePoint();
        }
        nowMissionID = -1;
        missionOver = true;

        GameObject.Find("GamePlane").GetComponent<plane>().Reset();
    }
    /// <summary>
    /// It resets the radar's rotation, then creates a radar marker for the next house and parents
    /// it under the radar at z -10. It also marks that house as the current target and sets
    /// missionOver false; nothing happens once the cursor is at the last house.
    /// </summary>
    void ActivateHousePoint()
    {
        ui.ragder.transform.localRotation = Quaternion.Euler(0, 0, 0);
        if (houses.Count > nowMissionID + 1)
        {
            nowMissionID++;
            GameObject point = Instantiate(Resources.Load("GamePrafeb/targetPoint")) as GameObject;
            point.GetComponent<RaderPoint>().InitPoint(houses[nowMissionID].gameObject, houses[nowMissionID].targetName);
            houses[nowMissionID].isNow = true;
            nowTarget = houses[nowMissionID];
            point.transform.parent = ui.ragder.transform;
            point.transform.localPosition = new Vector3(0, 0, -10);
            missionRadarPoint.Add(point.GetComponent<RaderPoint>());
            missionOver = false;
        }
    }
    void ShowWin()
    {
        ui.winMenu.Show();
    }
    void ActivateNextPoint()
    {
        ui.ragder.transform.localRotation = Quaternion.Euler(0, 0, 0);
        // With 3 targets and the cursor at 2, 3 > 3 fails, so a finished list adds no further
        // points.
        if (missionList.Length > nowMissionID + 1)
        {
            nowMissionID++;
            GameObject point = Instantiate(Resources.Load("GamePrafeb/targetPoint")) as GameObject;
            point.GetComponent<RaderPoint>().InitPoint(missionList[nowMissionID].gameObject, missionList[nowMissionID].targetName);
            missionList[nowMissionID].isNow = true;
            nowTarget = missionList[nowMissionID];
            point.transform.parent = ui.ragder.transform;
            point.transform.localPosition = new Vector3(0, 0, -10);
            missionRadarPoint.Add(point.GetComponent<RaderPoint>());
            missionOver = false;
            if (missionList[nowMissionID].targetName == "FlyPoint")
            {
                missionList[nowMissionID].renderer.material.color = new Color(1, 1, 0, 1);
            }
        }
    }
}
