using UnityEngine;

public class ribodyTest : MonoBehaviour {
	public float upf= 20f;
	public float ff = 21f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.UpArrow))
        {
       }

    }
    void FixedUpdate()
    {
        rigidbody.AddForce(transform.forward * ff);
        rigidbody.AddForce(Vector3.up * upf);
        Debug.Log(rigidbody.velocity.magnitude);
    }
}
