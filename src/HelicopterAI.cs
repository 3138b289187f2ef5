/*
 * Drives an enemy helicopter by a state machine that sets steering and thrust fields, which
 * FixedUpdate then turns into rotation and forces. In flyToTarget it flies toward a target from
 * MissionCtrl and switches to attactTarget once within 300 units. In attactTarget it strafes
 * sideways and fires until the target's GameMissonTarget is over, then takes a new target. Bullet
 * hits lower hp and may switch it to attactPlane, which fires at the player for attactTime seconds
 * before returning to missions. Touching anything other than a Bullet or Detect collider destroys
 * it.
 */
using UnityEngine;

public class HelicopterAI : MonoBehaviour {
    public enum HelicopterAIState
    {
        fly,
        flyToTarget,
        attactTarget,
        attactPlane,
        dead
    }
    public Transform airscrew;
    public int hp = 10;
    public float angleSpeed = 20;
    public HelicopterAIState state;
    public int ydir;
    public int xdir;
    public int zdir;
    public int angleDir;
    float headangle;
    float flySpeed;
    public Transform target;
    public float scale = 1;
    public CarHpCtrl bar;
    int maxhp = 10;
    public GameObject deadEffect;
    public float attactChance = 0.1f;
    public Weapon weapon;
    public float attactTime = 10;
    public float pattactTime;
    public AudioSource moto;
    // Use this for initialization
    void Start()
    {
        // The hp set in the inspector becomes the maximum used for the health bar and the attack
        // threshold.
        maxhp = hp;
        flySpeed = Random.Range(250, 350);
        if (GameData.isSoundOn)
        {
            moto.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        airscrew.Rotate(0, 3000.0f * Time.deltaTime, 0);
        if (GameData.isStop)
        {
            moto.volume = 0;
        }
        else
        {
            moto.volume = 1;
        }

    }
    void FixedUpdate()
    {

        Vector3 rotation = transform.eulerAngles;
        rotation.z = 0;
        // headangle is updated after this lerp, so a change in zdir tilts the nose only from the
        // next physics step; it reaches 10 degrees while flying forward.
        rotation.x = Mathf.LerpAngle(rotation.x, headangle, 5.0f * Time.deltaTime);
        if (zdir == 1)
        {
            headangle = 10;
        }
        else
        {
            headangle = 0;
        }
        if (angleDir != 0)
            rotation.y += angleDir * angleSpeed * Time.deltaTime;
        transform.eulerAngles = rotation;
        // Vertical and sideways forces come from ydir and xdir, each in -1..1 times 100. Forward
        // thrust uses the facing direction flattened to the horizontal, so the nose tilt does not
        // push the craft up or down.
        rigidbody.AddForce(0, 100 * ydir, 0);
        rigidbody.AddForce(transform.right * 100 * xdir);
        if (zdir != 0)
        {
            Vector3 faceto = transform.forward;
            faceto.y = 0;
            rigidbody.AddForce(faceto.normalized * flySpeed * zdir);
        }
        // The state checks are separate ifs, not else-ifs, so a switch to attactTarget made here
        // is also handled later in the same step, which then sets zdir to 0 and xdir to 1.
        if (state == HelicopterAIState.flyToTarget )
        {
            if(weapon.isShot)
            {
                weapon.EndShot();
            }
            if (target)
            {
                Vector3 localTarget = transform.InverseTransformPoint(target.position);
                float range = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(target.position.x, target.position.z));
                if (range < 300)
                {
                    state = HelicopterAIState.attactTarget;
                    zdir = 0;
                }
                // Steering has a dead zone: it turns only while the target's sideways local offset
                // exceeds range times scale. With scale 0.2 and range 500, an offset of 150 turns
                // right and an offset of 80 holds heading.
                if (localTarget.x > range * scale)
                {
                    angleDir = 1;
                }
                else
                    if (localTarget.x < -range * scale)
                    {
                        angleDir = -1;
                    }
                    else
                    {
                        angleDir = 0;
                    }
                
                    
                    zdir = 1;
            
            }
            else
            {
                // With no target, it asks MissionCtrl for a new one and points the weapon at it;
                // this needs an object named a_Mission.
                target = GameObject.Find("a_Mission").GetComponent<MissionCtrl>().GetNewOne().transform;
                weapon.target = target;
            }
        }
        if (state == HelicopterAIState.attactTarget)
        {
            if (!weapon.isShot)
            {
                weapon.StartShot();
            }
            if (target)
            {
                Vector3 localTarget = transform.InverseTransformPoint(target.position);
                float range = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(target.position.x, target.position.z));
                if (localTarget.x > range * scale)
                {
                    angleDir = 1;
                }
                else
                    if (localTarget.x < -range * scale)
                    {
                        angleDir = -1;
                    }
                    else
                    {
                        angleDir = 0;
                    }
                // The target is expected to carry GameMissonTarget, which sets isOver when the
                // target is destroyed or completed.
                if (target.GetComponent<GameMissonTarget>().isOver)
                {
                    state = HelicopterAIState.flyToTarget;
                    target = GameObject.Find("a_Mission").GetComponent<MissionCtrl>().GetNewOne().transform;
                    weapon.target = target;
                }
                xdir = 1;
                zdir = 0;
            }
        }
        if (state == HelicopterAIState.attactPlane)
        {
            // The player is retargeted every step, and the attack timer restarts whenever the
            // weapon is not already firing.
            target = GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().gamePlane.transform;
            weapon.target = target;
            if (!weapon.isShot)
            {
                weapon.StartShot();
                pattactTime = attactTime;
            }
            if (target)
            {
                pattactTime -= Time.deltaTime;
                Vector3 localTarget = transform.InverseTransformPoint(target.position);
                float range = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(target.position.x, target.position.z));
                if (localTarget.x > range * scale)
                {
                    angleDir = 1;
                }
                else
                    if (localTarget.x < -range * scale)
                    {
                        angleDir = -1;
                    }
                    else
                    {
                        angleDir = 0;
                    }
                if (xdir == 0)
                    xdir = 1;
                // Random.Range with integers gives 0..99, so the strafe direction flips with a 10
                // percent chance each physics step.
                if (Random.Range(0, 100) < 10)
                {
                    xdir = -xdir;
                }
                zdir = 0;
                if (pattactTime < 0)
                {
					state = HelicopterAIState.flyToTarget;
					target = GameObject.Find("a_Mission").GetComponent<MissionCtrl>().GetNewOne().transform;
					weapon.target = target;
                }
            }
        }


    }
    void OnTriggerEnter(Collider other)
    {
        if (LayerMask.LayerToName(other.gameObject.layer) == "Bullet")
        {
            hp--;
            bar.SetHp((float)hp / maxhp);
            // With maxhp 10, the second hit leaves 0.8, which is not below the threshold, so the
            // player can first be attacked after the third hit, at 0.7.
            if ((float)hp / maxhp < 0.8f)
            {
                if (Random.Range(0f,1f) <= attactChance)
                {
					if(state !=  HelicopterAIState.attactPlane)
					{
						state =HelicopterAIState.attactPlane;
						pattactTime = attactTime;
					}
                }
            }
        }
        if ((LayerMask.LayerToName(other.gameObject.layer) != "Bullet" && LayerMask.LayerToName(other.gameObject.layer) != "Detect"))
        {
            hp = 0;
        }
        if (hp <= 0)
        {
            transform.localScale = Vector3.zero;
            GetComponent<GameMissonTarget>().isOver = true;
            weapon.EndShot();
            state = HelicopterAIState.dead;
            // The collider is disabled so no further triggers reach this object after death.
            collider.enabled=false;
            SoundEffect.PlayEffect3D("ps_Explo", transform.position);
			GameObject.Instantiate(deadEffect,transform.position,Quaternion.Euler(0,0,0));
            moto.Stop();
        }
    }
}
