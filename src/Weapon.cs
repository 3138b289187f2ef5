/*
 * Fires the plane's guns and rockets from the muzzle transforms in gunList. StartShot repeats Shot
 * every 0.1 seconds with the gun sound until EndShot cancels both. Each Shot spawns one bullet and
 * one muzzle flash per gun, jittered up to 2 units on each axis and aimed at target when set.
 * RocketShot launches one rocket from a random muzzle, homing on the first entry in intarget's
 * list.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	/// <summary>
	/// 飞机的枪口操作脚本
	/// </summary>
	
	public Transform[] gunList;
	public GameObject bullet;
	public GameObject rocket;
	public bool isShot = false;
	
	public GameObject fireEffect;
	public GameObject shotEffect;
	public Transform target;
	public InTarget intarget;
	public AudioSource shotsound;
	
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
        // The F key fires a rocket on press and calls EndShot on release; both run before the
        // isStop check, so they still act while the game is stopped.
        if (Input.GetKeyDown(KeyCode.F))
        {
            RocketShot();
        }
        if (Input.GetKeyUp(KeyCode.F))
        {
            EndShot();
        }
		// Pausing mutes the gun sound instead of stopping it, so it keeps playing silently and is
		// heard again when volume returns to 1.
		if (GameData.isStop) {
			shotsound.volume = 0;
			return;
		}
		else
		{
			shotsound.volume = 1;
		}

	}
	
	public void RocketShot ()
	{
		// No rocket is launched while intarget is unset; with an empty target list, the rocket
		// still spawns but gets no target.
		if (intarget) {
			
			int gunIndex = Random.Range (0, gunList.Length);
			GameObject rocketObject = (GameObject)Instantiate (rocket, gunList [gunIndex].position, gunList [gunIndex].rotation);
			
			
			Instantiate (shotEffect, gunList [gunIndex].position, gunList [gunIndex].rotation);
			if (intarget.targets.Count > 0) {
				
				rocketObject.GetComponent<Rocket>().target =intarget.targets [0].transform;	
			}
			
		}
	}
	
	public void StartShot ()
	{
		isShot = true;
		InvokeRepeating ("Shot", 0f, 0.1f);
		if (shotsound) {
			if(GameData.isSoundOn)
				shotsound.Play ();
		}
	}
	public void EndShot ()
	{
		isShot = false;
		CancelInvoke ("Shot");	
		if (shotsound) {
			shotsound.Stop ();
		}
	}
	
	void  Shot ()
	{
		
		
		Vector3 localPos = target ? transform.InverseTransformPoint (target.position) : Vector3.zero;
		// No volley while the target is behind the plane or more than 50 units to either side in
		// local space. Without a target the guns fire straight ahead.
		if (localPos.z<0) {
			
			return;	
		}
		if (Mathf.Abs (localPos.x) > 50) {
			return;
		}
		
			
		for(int i =0 ;i<gunList.Length;i++)
		{
			
			Vector3 spawnPos = gunList [i].position;
			spawnPos += new Vector3(Random.Range(-2.0f,2.0f),Random.Range(-2.0f,2.0f),Random.Range(-2.0f,2.0f));
			GameObject bulletObject = (GameObject)Instantiate (bullet, spawnPos, gunList [i].rotation);
			
			
			GameObject effect = (GameObject)Instantiate (fireEffect, spawnPos, gunList [i].rotation);
			if (target) {
				bulletObject.transform.LookAt(target);
			}
			// Flashes are parented to the weapon so they move with the plane; bullets are left
			// free.
			effect.transform.parent = transform;
		
		}
		
		
	}
}
