/*
 * Flags whether colliders on layers other than 11 are touching, and whether any of them was not a
 * Bullet.
 */
using UnityEngine;

public class HitDetect : MonoBehaviour {
    public bool ishit;
    public bool isdanger;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
		if(other.gameObject.layer!=11)
		{
        ishit = true;
        if (LayerMask.LayerToName(other.gameObject.layer) != "Bullet")
        {
            isdanger = true;
        }
		}
    }
    void OnTriggerExit(Collider other)
    {
		// One exit clears ishit even if another collider is still inside, and isdanger is never
		// cleared in this class.
		if(other.gameObject.layer!=11)
        ishit = false;
    }
}
