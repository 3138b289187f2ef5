/*
 * Moves a projectile along its forward axis each frame and removes it after destoryTime seconds;
 * on its first trigger contact it plays a hit sound, spawns hitEffect and destroys itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public GameObject hitEffect;
	public float speed= 10;
	public float destoryTime = 3f;
	// Use this for initialization
	void Start () {
		Invoke("Destroy",destoryTime);
		// InEnter switches the collider on 0.3 s after spawn, so contacts made while it is still
		// off never reach OnTriggerEnter.
		Invoke("InEnter",0.3f);
	}
	
	void InEnter(){
		collider.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.position += this.transform.forward * speed * Time.deltaTime;
	}
	void Destroy(){
		Destroy(gameObject);
	}
	void OnTriggerEnter(Collider other) {
		SoundEffect.PlayEffect3D("ps_hit",this.transform.position);
		Instantiate(hitEffect,this.transform.position,Quaternion.Euler(0f,0f,0f));
		Destroy(gameObject);
	}
}
