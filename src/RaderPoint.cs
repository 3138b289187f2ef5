/*
 * Draws a mission target as a blinking marker on the radar. Its position is the target's offset
 * from the plane on the ground plane, scaled down and held within a fixed radius, and the marker
 * hides once the target is over. InitPoint must run before the first Update, because it supplies
 * the sprite and the target.
 */
using UnityEngine;

public class RaderPoint : MonoBehaviour {
    tk2dSprite sprite;
    int alphaDir = 1;
    GameObject worldObj;
    public string type = "stop";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Alpha moves by 2 per second and reverses at 1 and at 0, so each fade takes about half a
        // second.
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a + Time.deltaTime * 2 * alphaDir);
        if (sprite.color.a >= 1 && alphaDir == 1)
        {
            alphaDir = -1;
        }
        if (sprite.color.a <= 0 && alphaDir == -1)
        {
            alphaDir = 1;
        }
        Vector3 nowPos = new Vector3(0, 0, -10);
        // World x and z offsets from the plane become radar x and y at 1/20 scale.
        nowPos.x = (worldObj.transform.position.x - GameObject.Find("GamePlane").transform.position.x) / 20;
        nowPos.y = (worldObj.transform.position.z - GameObject.Find("GamePlane").transform.position.z) / 20;
        transform.localPosition = nowPos;
        float len = Vector2.Distance(new Vector2(0, 0), new Vector2(nowPos.x, nowPos.y));
        // Markers beyond radius 50 are pulled back onto the rim: a 2000-unit offset gives len 100,
        // t = 0.5, so the marker sits at 50.
        if (len > 50)
        {
            Vector2 p = Vector2.Lerp(new Vector2(0, 0), new Vector2(nowPos.x, nowPos.y),50f / len);
            transform.localPosition = new Vector3(p.x, p.y, -10);
        }
        if (worldObj.GetComponent<GameMissonTarget>().isOver)
            this.gameObject.active = false;
	}
    public void InitPoint(GameObject nobj, string ntype)
    {
        type = ntype;
        worldObj = nobj;
        // The colour and sprite depend on the type: StopPoint is red and turned to match the
        // target's heading, FlyPoint is red and FirePoint green, both using the stop-point sprite.
        sprite = this.gameObject.GetComponent<tk2dSprite>();
        if (type == "StopPoint")
        {
            sprite.color = new Color(1, 0, 0, 1);
            this.transform.localRotation = Quaternion.Euler(0, 0, -nobj.transform.rotation.eulerAngles.y);
        }
        if (type == "FlyPoint")
        {
            sprite.SetSprite("t_stoppoint");
            sprite.color = Color.red;
        }
        if (type == "FirePoint")
        {
            sprite.SetSprite("t_stoppoint");
            sprite.color = Color.green;
        }
    }
}
