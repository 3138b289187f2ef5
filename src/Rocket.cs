/*
 * Flies a rocket forward at 400 units per second, turning toward its target if it has one. It
 * explodes on its first trigger contact or after destoryTime seconds, whichever comes first.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {
    public Transform target;
    public float destoryTime = 3;
    public GameObject hitEffect;
	// Use this for initialization
	void Start () {
        Invoke("Destroy", destoryTime);
        // The collider is switched on only after 0.3 s, so the rocket can't trigger on anything in
        // that first moment.
        Invoke("InEnter", 0.3f);
        SoundEffect.PlayEffect("ps_rocket",1,1,0);
	}
    void InEnter()
    {
        collider.enabled = true;
    }
    void Destroy()
    {
        Instantiate(hitEffect, transform.position, Quaternion.Euler(0, 0, 0));
        SoundEffect.PlayEffect("ps_Explo",1,1,0);
        Destroy(gameObject);
    }
	// Update is called once per frame
	void Update () {
        if (target)
        {
            transform.LookAt(target);
        }
        transform.Translate(0, 0,400* Time.deltaTime);
	}
    void OnTriggerEnter(Collider other)
    {
        if (LayerMask.LayerToName(other.gameObject.layer) == "AI")
        {
            // Hitting anything on the "AI" layer sets that helicopter's hp to 0; other hits just
            // explode.
            other.gameObject.GetComponent<HelicopterAI>().hp = 0;
        }
        Instantiate(hitEffect, transform.position, Quaternion.Euler(0, 0, 0));
        SoundEffect.PlayEffect("ps_Explo",1,1,0);
        Destroy(gameObject);
    }

}
