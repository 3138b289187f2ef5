/*
 * Drives a player aircraft with a spinning tail rotor through a string state machine kept in
 * state: "flight", "landing", "destroying" and "destroy". Awake spawns the ground piece, the dust
 * and the fly UI camera, and records the start pose that Reset restores. Each Update reads the UI
 * bar (uiCamera.barState.y) and the joystick through CtrlDeal or LandingCtrl and turns them into
 * fallSpeed, flyYangleSpeed and dirVector. It then writes velocity and body tilt and checks wheel
 * contact, hits and water to change state. FixedUpdate applies yaw torque, or a sideways push
 * while Shot has set isUseGun.
 */
using UnityEngine;

public partial class plane : MonoBehaviour {
    /// <summary>
    /// Awake copies hp into maxhp, so the inspector value of hp sets both.
    /// </summary>
    public int hp=100;
    public int maxhp=100;
    public int rocket = 2;

    public CarHpCtrl hpbar;

    /// <summary>
    /// Spun around its Y axis while destroying; Reset zeroes its local rotation.
    /// </summary>
    public GameObject planebody;
    /// <summary>
    /// Receives the eased tilt Euler(bodyxangle, -bodyyangle, bodyzangle) every flight frame.
    /// </summary>
    public GameObject body;

    /// <summary>
    /// Tilt angles in degrees, each eased by Lerp toward a target set by input: x toward ±20 from
    /// pitch input, z toward ±40 from turn input, y toward ±10.
    /// </summary>
    public float bodyxangle = 0f;
    public float bodyzangle = 0f;
    public float bodyyangle = 0f;

    /// <summary>
    /// Per-frame input. x is the joystick's y (its sign picks pitch up or down). y is the turn
    /// value: -flyXangleSpeed × joystick x in flight, and plain -joystick x while landing.
    /// FixedUpdate turns y into torque or a sideways push.
    /// </summary>
    public Vector2 dirVector = new Vector2(0f, 0f);


    public Camera ThirdCamera;
    public GameObject planeExpEffect;
    public GameObject fireEffect;
    public GameObject waterEffect;
    public MPJoystick joy;
    public FlyEffect flyEffect;
    /// <summary>
    /// Compared by string literal everywhere; any value other than the four used here matches no
    /// branch, and the plane is then no longer driven.
    /// </summary>
    public string state = "flight";
    /// <summary>
    /// Set to 2 on touchdown, zeroed and then set to 1 when exploding, and counted down to 0 in
    /// "destroy"; Reset restores 1.
    /// </summary>
    public float deatroyTime = 1f;
    public string ts_19 = "仰角速度";
    /// <summary>
    /// In flight this is the forward speed: velocity is transform.forward times this value. It is
    /// ramped by flySpeedAccelerated per second and kept within ±flySpeedMax.
    /// </summary>
    public float flyYangleSpeed = 50f;
    public string ts_18 = "旋转X角速度";
    /// <summary>
    /// Scales joystick x into the turn value; e.g. joystick x 0.5 with 50 gives dirVector.y -25,
    /// which FixedUpdate applies as a torque of 25 about local Y.
    /// </summary>
    public float flyXangleSpeed = 50f;
    public string ts_22 = "旋转Z角速度";
    public float flyZangleSpeed = 50f;

    public string ts_0 = "飞行速度最大值";
    /// <summary>
    /// Caps flySpeed and flyYangleSpeed, divides the engine sound pitch, and is the flySpeed at
    /// which landing turns into take-off.
    /// </summary>
    public float flySpeedMax = 60f;

    public string ts_16 = "飞行速度最小值";
    public float flySpeedMin = 30f;
    
    public string ts_17 = "飞行加速度";
    public float flyASpeed = 10f;

    public string ts_10 = "起飞加速度";
    public float flySpeedAccelerated = 10f;



    public string ts_12= "着陆起飞最大速度(下降时的速度和起飞的速读)";
    public float landSpeedMax = 80f;

    public string ts_1 = "飞行速度(变量不用赋值)";
    /// <summary>
    /// Throttle value: it sets the engine pitch and triggers take-off, while flight velocity itself
    /// comes from flyYangleSpeed and fallSpeed.
    /// </summary>
    public float flySpeed = 60f;

    public string ts_2 = "降落速度(变量不用赋值)";


    public string ts_3 = "降落时前进速度(刚体速度)";
    /// <summary>
    /// Vertical speed written into rigidbody.velocity.y each flight frame; CtrlDeal keeps it
    /// between downSpeedMax and upSpeedMax.
    /// </summary>
    public float fallSpeed = 0f;
    public float landingSpeed = 100f;

    public string ts_4 = "降落加速度";
    public float fallAccelerated = 10f;

    public string ts_5 = "上升速度最大值";
    public float upSpeedMax = 10f;

    public string ts_6 = "下降速度最大值";
    public float downSpeedMax = -30f;

    public string ts13 = "陆地转向速度";
    public float landAngleSpeed = 10f;

    public string ts14 = "最大转角";
    public float maxAngle = 30f;

    /// <summary>
    /// Speed-scaled steering limit, maxAngle × (1 - speed / flySpeedMax); e.g. 30 × (1 - 30/60) =
    /// 15 degrees, falling to 0 at flySpeedMax.
    /// </summary>
    public float nowMaxAngle;

    public string ts15 = "碰撞盒列表";
    /// <summary>
    /// Triggers during flight; a crash turns them into solid colliders and Reset turns them back
    /// into triggers.
    /// </summary>
    public HitDetect[] hitBoxList;

    /// <summary>
    /// Scaled down to 0 above height 30 and back up to 1 below it.
    /// </summary>
    public GameObject[] wheelList;
    /// <summary>
    /// bw1/bw2 touching ground in flight starts a landing, while fw1/fw2 touching ground in flight
    /// is a crash. fw1/fw2 also take motor, brake and steering in LandingCtrl.
    /// </summary>
    public WheelCollider bw1;
    public WheelCollider bw2;
    public WheelCollider fw1;
    public WheelCollider fw2;

    public string ts_21 = "前进马达速度";
    public float fmoto = 15f;

    public string ts_23 = "后退马达速度";
    public float bmoto = 10f;

    /// <summary>
    /// Seconds left after take-off during which ground contact neither starts a landing nor counts
    /// as a crash.
    /// </summary>
    private float startFlyTime = 0f;




    public FallDetectCtrl fallDtectCube;
    public FlyUICtrl uiCamera;
    public AudioSource flySound;
    /// <summary>
    /// Found by name in Start. Update reads its height every frame, so the scene needs an object
    /// named Water.
    /// </summary>
    private GameObject water;

    /// <summary>
    /// Start pose and state captured in Awake and restored by Reset.
    /// </summary>
    private Vector3 oldRotation;
    private Vector3 oldScale;
    private Vector3 oldPosition;
    private string oldState;

    public GameObject dan;

    public GameObject deadEffect;
    public FireCube firecube;

	private int flypoinnumber =1;

	public Weapon gun;
	/// <summary>
	/// While true, pitch input moves the plane straight up or down instead of changing forward
	/// speed, and turn input pushes sideways instead of yawing.
	/// </summary>
	public bool isUseGun = false;

    void Awake()
    {

		// The scene must contain an object with this name, because tailRotor is used on the next
		// lines and spun in Update.
		tailRotor = GameObject.Find("commanche_propeller_small").transform;
        // The land and Dust Storm resources are placed at fixed heights 43 and 44 below the plane
        // and turned to its yaw.
        Instantiate(Resources.Load("land"), new Vector3(transform.position.x, 43f, transform.position.z), Quaternion.Euler(0, transform.eulerAngles.y, 0));
        tailRotor.localEulerAngles = Vector3.zero;
        dust =(GameObject)Instantiate(Resources.Load("Dust Storm"), new Vector3(transform.position.x, 44f, transform.position.z), Quaternion.Euler(0, transform.eulerAngles.y, 0));
		// The dust stays off until the throttle is raised while landing.
		dust.transform.FindChild("Dust Storm").GetComponent<ParticleEmitter>().emit =false;

        // Snapshot for Reset, taken before anything moves the plane.
        oldScale = transform.localScale;
        oldPosition = transform.position;
        oldRotation = transform.rotation.eulerAngles;
        oldState = state;

        gameObject.name = "GamePlane";
        // Moves the joystick to the plane's parent so it no longer follows the plane's transform.
        joy.gameObject.transform.parent = gameObject.transform.parent;
        joy.gameObject.transform.position = new Vector3(0.1f, 0.1f, 0);

        GameObject flyUICamera = (GameObject)Instantiate(Resources.Load("GamePrafeb/a_FlyUICamera"), new Vector3(0, -1000, 0), Quaternion.Euler(new Vector3(0, 0, 0)));
        flyUICamera.name = "a_FlyUICamera";
        // CtrlDeal and LandingCtrl read barState from this component every frame.
        uiCamera = flyUICamera.GetComponent<FlyUICtrl>();
        uiCamera.istest = false;
        // Clears the pause flag that makes Update return early.
        GameData.isStop = false;
		GameMissonTarget.pitch = 1;
        // All four wheels start braked at 1000; LandingCtrl changes the brakes of fw1 and fw2
        // only.
        bw1.brakeTorque = 1000;
        bw2.brakeTorque = 1000;
        fw1.brakeTorque = 1000;
        fw2.brakeTorque = 1000;

        maxhp = hp;
    }

    public void Reset()
    {

        // Puts back the camera parent that the destroying and water paths remove.
        ThirdCamera.gameObject.transform.parent = transform;
        flyYangleSpeed = 0f;
        bodyxangle = 0f;
        bodyzangle = 0f;
        rigidbody.constraints = RigidbodyConstraints.None;
        body.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        planebody.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        flySpeed = 0f;
        transform.localScale = oldScale;
        transform.position = oldPosition;
        transform.rotation = Quaternion.Euler(oldRotation);
        ThirdCamera.transform.position = transform.position;
        // As on the crash paths, ChangeView is called when the third camera's isfrist is set.
        if (ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist)
        {
            uiCamera.ChangeView();
        }
        state = oldState;


        deatroyTime = 1;
        // Hit boxes go back to triggers with their hit flag cleared, undoing
        // ChangeHitBoxToCollider.
        for (int i = 0; i < hitBoxList.Length; i++)
        {
            hitBoxList[i].ishit = false;
            hitBoxList[i].collider.isTrigger =true;
        }
        

        // Only the first object named frieingEffect is destroyed.
        if (GameObject.Find("frieingEffect"))
        {
            Destroy(GameObject.Find("frieingEffect"));
        }
        fallSpeed = 0;
        // Undoes the kinematic lock set by Stop, by the explosion or by sinking.
        rigidbody.isKinematic = false;
        planeExpEffect.GetComponent<ParticleSystem>().Clear();
    }
    void Start()
    {
	
        if (GameObject.Find("Water"))
        {
            water = GameObject.Find("Water");
        }

        // Puts the center of mass one unit below the transform origin.
        rigidbody.centerOfMass = new Vector3(0, -1f, 0);

        if(GameData.isSoundOn)
        {
            flySound.Play();
        }
    }

    /// <summary>
    /// Flight input. barState.y of 1 raises both fallSpeed and flySpeed, -1 lowers them, and 0
    /// eases fallSpeed back toward zero. Example: fallAccelerated 10 at deltaTime 0.02 changes
    /// fallSpeed by 0.2 per frame, so a climb from 0 to upSpeedMax 10 takes one second.
    /// </summary>
    void CtrlDeal()
    {
        if (uiCamera.barState.y == 1)
        {
            fallSpeed += Time.deltaTime * fallAccelerated;
            if (fallSpeed > upSpeedMax)
            {
                fallSpeed = upSpeedMax;
            }

            flySpeed += Time.deltaTime * flyASpeed;
            if (flySpeed > flySpeedMax)
            {
                flySpeed = flySpeedMax;
            }
        }

        if (uiCamera.barState.y == -1)
        {
            fallSpeed -= Time.deltaTime * fallAccelerated;
            if (fallSpeed < downSpeedMax)
            {
                fallSpeed = downSpeedMax;
            }

            flySpeed -= Time.deltaTime * flyASpeed;
            if (flySpeed < flySpeedMin)
            {
                flySpeed = flySpeedMin;
            }
        }
        // With no input fallSpeed steps toward zero and ends within one step of it rather than
        // exactly on it.
        if (uiCamera.barState.y == 0)
        {
            if (fallSpeed > 0)
            {
                fallSpeed -= Time.deltaTime * fallAccelerated;
            }
            if (fallSpeed < 0)
            {
                fallSpeed += Time.deltaTime * fallAccelerated;
            }
        }



        // Runs after Update has set this frame's velocity, so the new values act on the next
        // frame; FixedUpdate reads dirVector.y as torque.
        dirVector.y = -flyXangleSpeed * joy.position.x;
        dirVector.x = joy.position.y;
    }

    /// <summary>
    /// Ground control while landing, called from Update in that state only. Here barState.y of 1
    /// raises flySpeed without a cap, and Update turns it into take-off once it reaches
    /// flySpeedMax.
    /// </summary>
    void LandingCtrl()
    {
        if (uiCamera.barState.y == 1)
        {
            flySpeed += flyASpeed * Time.deltaTime;
        }

        if (uiCamera.barState.y == -1)
        {
            // When moving backward (more than 90 degrees away from forward), speed is capped at 9.
            // fw1/fw2 then drive in reverse with their brakes released.
            if (Mathf.Abs(Vector3.Angle(rigidbody.velocity, transform.forward)) > 90)
            {
                if (rigidbody.velocity.magnitude > 9f)
                {
                    rigidbody.velocity = rigidbody.velocity.normalized * 9f;
                }
            }

            fw1.motorTorque = -bmoto;
            fw2.motorTorque = -bmoto;
            fw1.brakeTorque = 0;
            fw2.brakeTorque = 0;
        }
        // With no input the front wheels get no motor and a light brake of 10.
        if (uiCamera.barState.y == 0)
        {
            fw1.motorTorque = 0;
            fw2.motorTorque = 0;
            fw1.brakeTorque = 10;
            fw2.brakeTorque = 10;
            }

        dirVector.y = -joy.position.x;

        // Steering changes only below speed 200; above that the wheels just return toward center.
        // The nowMaxAngle used here is the value Update computed on the previous frame.
        if (rigidbody.velocity.magnitude < 200)
        {
            // Only full deflection (exactly -1 or 1) steers; a partial joystick value matches none
            // of the three cases and leaves the angle where it is.
            if (dirVector.y == -1)
            {
                fw2.steerAngle += landAngleSpeed * Time.deltaTime;
                fw1.steerAngle += landAngleSpeed * Time.deltaTime;
                // Only fw1 is checked against the limit, and both wheels are then set to it.
                if (fw1.steerAngle >= nowMaxAngle)
                {
                    fw1.steerAngle = nowMaxAngle;
                    fw2.steerAngle = nowMaxAngle;
                }
                
            }
            if (dirVector.y == 1)
            {
                fw2.steerAngle -= landAngleSpeed * Time.deltaTime;
                fw1.steerAngle -= landAngleSpeed * Time.deltaTime;
                if (fw1.steerAngle <= -nowMaxAngle)
                {
                    fw1.steerAngle = -nowMaxAngle;
                    fw2.steerAngle = -nowMaxAngle;
                }
            }
            // Centering steps toward zero and can pass it by up to one step.
            if (dirVector.y == 0)
            {
                if (fw1.steerAngle > 0)
                {
                    fw2.steerAngle -= landAngleSpeed * Time.deltaTime;
                    fw1.steerAngle -= landAngleSpeed * Time.deltaTime;
                }
                if (fw1.steerAngle < 0)
                {
                    fw2.steerAngle += landAngleSpeed * Time.deltaTime;
                    fw1.steerAngle += landAngleSpeed * Time.deltaTime;
                }
            }
        }
        else
        {
            if (fw1.steerAngle > 0)
            {
                fw2.steerAngle -= landAngleSpeed * Time.deltaTime;
                fw1.steerAngle -= landAngleSpeed * Time.deltaTime;
            }
            if (fw1.steerAngle < 0)
            {
                fw2.steerAngle += landAngleSpeed * Time.deltaTime;
                fw1.steerAngle += landAngleSpeed * Time.deltaTime;
            }
        }
    }
   
   

    void OnCollisionEnter(Collision collision)
    {
    }

    /// <summary>
    /// Turns the hit boxes into solid colliders so the wreck collides physically after a crash.
    /// </summary>
    void ChangeHitBoxToCollider()
    {
        for (int i = 0; i < hitBoxList.Length; i++)
        {
            hitBoxList[i].gameObject.collider.isTrigger = false;
           
        }
    }
    /// <summary>
    /// Turns the hit boxes back into triggers.
    /// </summary>
    void ChangeColliderToHitBox()
    {
        for (int i = 0; i < hitBoxList.Length; i++)
        {
            hitBoxList[i].gameObject.collider.isTrigger = true;
        }
    }
    /// <summary>
    /// Freezes physics and engine sound, and FixedUpdate then returns early. Update keeps running
    /// unless GameData.isStop is set, and its sound check can restart the engine while flySpeed is
    /// above 10.
    /// </summary>
    public void Stop()
    {
        rigidbody.isKinematic = true;
        flySound.Stop();
    }

    /// <summary>
    /// Releases the physics freeze; the sound resumes only when sound is enabled.
    /// </summary>
    public void Run()
    {
        rigidbody.isKinematic = false;
        if (GameData.isSoundOn)
        {
            flySound.Play();
        }
    }
	private Transform tailRotor;
    GameObject dust;

    void Update()
	{
		// Pause: skips the whole frame, including sound and state changes.
		if(GameData.isStop)
		{
			return;
		}

        for (int i = 0; i < wheelList.Length; i++)
        {
            // Wheels shrink at 5 per second above height 30 and regrow below it; e.g. scale 1
            // reaches 0 after 0.2 s. The y scale is used for all three axes so they stay equal.
            if (transform.position.y > 30)
            {
                if (wheelList[i].transform.localScale.y > 0)
                {
                    wheelList[i].transform.localScale = new Vector3(wheelList[i].transform.localScale.y - Time.deltaTime * 5, wheelList[i].transform.localScale.y - Time.deltaTime * 5, wheelList[i].transform.localScale.y - Time.deltaTime * 5);
                }
                else
                {
                    wheelList[i].transform.localScale = new Vector3(0, 0, 0);
                }

            }
            else
            {
                if (wheelList[i].transform.localScale.y < 1)
                {
                    wheelList[i].transform.localScale = new Vector3(wheelList[i].transform.localScale.y + Time.deltaTime * 5, wheelList[i].transform.localScale.y + Time.deltaTime * 5, wheelList[i].transform.localScale.y + Time.deltaTime * 5);
                }
                else
                {
                    wheelList[i].transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }
        // Engine pitch follows flySpeed / flySpeedMax, e.g. 30 / 60 = 0.5; the sound plays only
        // while flySpeed is above 10.
        if (state != "destroy" && GameData.isSoundOn)
        {
            flySound.pitch = flySpeed / (flySpeedMax);
            if (flySpeed > 10)
            {
                if (!flySound.isPlaying)
                {

                    flySound.Play();
                }
            }
            else
            {
                if (flySound.isPlaying)
                {
                    flySound.Stop();
                }
            }

        }
        if (state == "flight")
        {

            // The rotor spins at 500 degrees per second in flight.
            tailRotor.Rotate(-500*Time.deltaTime,0,0);
            
            if (startFlyTime > 0)
            {
                startFlyTime -= Time.deltaTime;
            }

            // Pitch input ramps flyYangleSpeed, and past ±flySpeedMax it is set to the limit with
            // the input's sign. With no pitch input, or in gun mode, it eases back toward 0.
            if (dirVector.x > 0 && !isUseGun)
            {
                flyYangleSpeed += Time.deltaTime * flySpeedAccelerated;
                if (Mathf.Abs(flyYangleSpeed) > flySpeedMax)
                {
                    flyYangleSpeed = flySpeedMax;
                }
            }
            if (dirVector.x < 0 && !isUseGun)
            {
                flyYangleSpeed -= Time.deltaTime * flySpeedAccelerated;
                if (Mathf.Abs(flyYangleSpeed) > flySpeedMax)
                {
                    flyYangleSpeed = -flySpeedMax;
                }
            }
            if (dirVector.x == 0 || isUseGun)
            {
                if (flyYangleSpeed > 0)
                {
                    flyYangleSpeed -= Time.deltaTime * flySpeedAccelerated;
                }
                if (flyYangleSpeed < 0)
                {
                    flyYangleSpeed += Time.deltaTime * flySpeedAccelerated;
                }
            }



            // Velocity is rebuilt each frame from the forward speed, and then its vertical part is
            // replaced by fallSpeed, so in flight vertical motion comes only from fallSpeed.
            rigidbody.velocity = transform.forward * flyYangleSpeed;

            Vector3 velocity = rigidbody.velocity;
            velocity.y = fallSpeed;
            rigidbody.velocity = velocity;


            CtrlDeal();
            bool ishit;
            Vector3 position;
            // On a hit the plane crashes. A fire effect named frieingEffect (the name Reset and
            // the explosion look up) is parented at the hit point, the view may switch, and the
            // hit boxes become solid.
            IsHitSomeThing(out ishit, out position);
            if (ishit)
            {
                GameObject fire = (GameObject)Instantiate(fireEffect);
                fire.name = "frieingEffect";
                fire.transform.position = position;
                fire.transform.parent = transform;
                // The destroying branch below runs in the same Update, so a crash explodes in this
                // same frame.
                state = "destroying";
                if (ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist)
                {
                    uiCamera.ChangeView();
                }
                SoundEffect.PlayEffect("ps_hit", 1.0f, 1.0f);
                ChangeHitBoxToCollider();

            }
            // Tilt eases with a Lerp factor of 2 × deltaTime, e.g. 4% of the remaining angle per
            // frame at deltaTime 0.02. Without pitch input the nose yaws ±10 by turn input and
            // roll returns to 0. With pitch input, roll leans ±40 by turn input.
            if (!isUseGun)
            {

                if (dirVector.x == 0)
                {
                    bodyzangle = Mathf.Lerp(bodyzangle, 0f, 2f * Time.deltaTime);
                    if (dirVector.y > 0)
                    {
                        bodyyangle = Mathf.Lerp(bodyyangle, 10f, 2 * Time.deltaTime);

                    }
                    else if (dirVector.y < 0)
                    {
                        bodyyangle = Mathf.Lerp(bodyyangle, -10f, 2 * Time.deltaTime);
                    }
                    else
                    {
                        bodyyangle = Mathf.Lerp(bodyyangle, 0f, 2 * Time.deltaTime);
                    }
                }
                else
                {
                    if (dirVector.y > 0)
                    {
                        bodyzangle = Mathf.Lerp(bodyzangle, 40f, 2 * Time.deltaTime);

                    }
                    else if (dirVector.y < 0)
                    {
                        bodyzangle = Mathf.Lerp(bodyzangle, -40f, 2 * Time.deltaTime);
                    }
                    else
                    {
                        bodyzangle = Mathf.Lerp(bodyzangle, 0, 2 * Time.deltaTime);
                    }
                    bodyyangle = Mathf.Lerp(bodyyangle, 0, 2 * Time.deltaTime);
                }
            }
            // Gun mode leans in roll only; pitch tilt and yaw tilt return to 0.
            if (isUseGun)
            {
                if (dirVector.y > 0)
                {
                    bodyzangle = Mathf.Lerp(bodyzangle, 40f, 2 * Time.deltaTime);

                }
                else if (dirVector.y < 0)
                {
                    bodyzangle = Mathf.Lerp(bodyzangle, -40f, 2 * Time.deltaTime);
                }
                else
                {
                    bodyzangle = Mathf.Lerp(bodyzangle, 0, 2 * Time.deltaTime);
                }
                bodyyangle = Mathf.Lerp(bodyyangle, 0, 2 * Time.deltaTime);
                bodyxangle = Mathf.Lerp(bodyxangle, 0f, 2 * Time.deltaTime);
            }
            if (!isUseGun)
            {
                if (dirVector.x > 0)
                {
                    bodyxangle = Mathf.Lerp(bodyxangle, 20f, 2 * Time.deltaTime);
                }
                else if (dirVector.x < 0)
                {
                    bodyxangle = Mathf.Lerp(bodyxangle, -20f, 2 * Time.deltaTime);
                }
                else
                {
                    bodyxangle = Mathf.Lerp(bodyxangle, 0f, 2 * Time.deltaTime);
                }
            }
            body.transform.localRotation = Quaternion.Euler(bodyxangle, -bodyyangle, bodyzangle);

            // In gun mode, pitch input moves the plane straight up or down at 30 units per second.
            if (isUseGun)
            {
                if(dirVector.x > 0)
                {
                    transform.Translate(0,30f * Time.deltaTime,0);
                }
                if(dirVector.x < 0)
                {
                    transform.Translate(0, -30f * Time.deltaTime , 0);
                }
            }

        }
        // Crash handling: the camera is detached once so it stays behind while the body spins at
        // 30 × 13 = 390 degrees per second.
        if (state == "destroying")
        {
            flySpeed = 30;
            if (ThirdCamera.gameObject.transform.parent == transform)
            {
                ThirdCamera.gameObject.transform.parent = transform.parent;
            }
            planebody.transform.Rotate(0, flySpeed * 13 * Time.deltaTime, 0);
            rigidbody.constraints = RigidbodyConstraints.None;

            // deatroyTime is zeroed just before the check, so the explosion happens on the first
            // frame this branch runs. The fire is removed, the explosion is spawned, and the plane
            // is hidden by zero scale and made kinematic.
            deatroyTime = 0f;
            if (deatroyTime <= 0)
            {
                Destroy(GameObject.Find("frieingEffect"));
                SoundEffect.PlayEffect3D("ps_Explo", transform.position);


                Instantiate(deadEffect, this.transform.position, Quaternion.Euler(0, 0, 0));
                
                transform.localScale = new Vector3(0, 0, 0);
                rigidbody.isKinematic = true;
                flySound.Stop();
                deatroyTime = 1;

                state = "destroy";
            }
        }
        // Counts deatroyTime down to 0 and holds it there.
        if (state == "destroy")
        {
                deatroyTime -= Time.deltaTime;
            if (deatroyTime <= 0)
            {
                deatroyTime = 0;
            }
        }
        if (state == "landing")
        {
            LandingCtrl();

            // Computed after LandingCtrl, so steering uses this value on the next frame.
            nowMaxAngle = maxAngle * (1 - rigidbody.velocity.magnitude / flySpeedMax);
            // Without throttle, flySpeed decays at flyASpeed per second; once it reaches 0, the
            // speeds and tilt are zeroed.
            if (uiCamera.barState.y != 1)
            {
            if (flySpeed > 0)
            {
                    flySpeed -= Time.deltaTime * flyASpeed;
            }
            else
            {
                   flySpeed = 0;
                   flyYangleSpeed = 0f;
                   bodyxangle = 0f;
                bodyzangle = 0f;

                }
            }
            // Throttle spins the rotor and starts the dust, which stays on until take-off.
            if (uiCamera.barState.y > 0)
            {
                tailRotor.Rotate(-500 * Time.deltaTime, 0, 0);
                dust.transform.FindChild("Dust Storm").GetComponent<ParticleEmitter>().emit = true;
            }

            // Take-off: e.g. flyASpeed 10 and flySpeedMax 60 need six seconds of throttle from
            // standstill. fallSpeed restarts at 0, the one-second startFlyTime begins, and X/Z
            // rotation is frozen.
            if (flySpeed >= flySpeedMax)
            {
                state = "flight";
                fallSpeed = 0;
                startFlyTime = 1f;
                rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                dust.transform.FindChild("Dust Storm").GetComponent<ParticleEmitter>().emit = false;
            }

            bool ishit;
            Vector3 position;
            IsHitSomeThing(out ishit, out position);
            if (ishit)
            {
                GameObject fire = (GameObject)Instantiate(fireEffect);
                fire.name = "frieingEffect";
                fire.transform.position = position;
                fire.transform.parent = transform;
                state = "destroying";
                if (ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist)
                {
                    uiCamera.ChangeView();
                }
                SoundEffect.PlayEffect("ps_hit", 1.0f, 1.0f);
                ChangeHitBoxToCollider();

            }
        }

        // Rear wheels touching down in flight after startFlyTime has run out start a landing. This
        // runs before the front-wheel check, so if both touch in the same frame the state is
        // already landing and no crash follows.
        if (bw1.isGrounded || bw2.isGrounded)
        {
            if (state == "flight" && startFlyTime <= 0)
            {
                state = "landing";
                deatroyTime = 2;
                rigidbody.constraints = RigidbodyConstraints.None;
            }
        }

       
        // Front wheels touching down in flight count as a crash, with the fire placed at the
        // plane's origin.
        if ( fw1.isGrounded || fw2.isGrounded)
        {
            if (state == "flight" && startFlyTime <= 0)
            {
                GameObject fire = (GameObject)Instantiate(fireEffect);
                fire.name = "frieingEffect";

                fire.transform.parent = transform;
                fire.transform.localPosition = new Vector3(0f, 0, 0f);
                state = "destroying";
                if (ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist)
                {
                    uiCamera.ChangeView();
                }
                SoundEffect.PlayEffect("ps_hit", 1.0f, 1.0f);
                ChangeHitBoxToCollider();
            }
        }

        // Only the water path reaches destroy with physics still on; the wreck sinks until it is
        // 30 units below the surface and then freezes.
        if (state == "destroy" && !rigidbody.isKinematic)
        {
            if (transform.position.y < water.transform.position.y - 30f)
            {
                rigidbody.isKinematic = true;
            }

        }


        // Dropping below the water surface destroys the plane directly, without the explosion. A
        // splash appears on the surface above the plane, the sound stops and the camera is
        // detached.
        if (transform.position.y < water.transform.position.y && state != "destroy")
        {
            GameObject splash = (GameObject)Instantiate(waterEffect);
            state = "destroy";
            SoundEffect.PlayEffect("ps_Water", 1.0f, 1.0f);
            if (ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist)
            {
                uiCamera.ChangeView();
            }
            ThirdCamera.gameObject.transform.parent = transform.parent;
            flySound.Stop();

            splash.transform.position = new Vector3(transform.position.x, water.transform.position.y, transform.position.z);
        }




        // The fly effect shows above height 150; the isStop checks make each call happen only when
        // the state changes.
        if (transform.position.y > 150)
        {
            if (flyEffect.isStop)
            {
                flyEffect.ShowEffect();
            }
        }
        else
        {
            if (!flyEffect.isStop)
            {
                flyEffect.stopEffect();
            }
        }


    }

	/// <summary>
	/// Enters gun mode and starts the gun firing.
	/// </summary>
	public void Shot()
	{
		isUseGun = true;
		gun.StartShot();
		// A locked FirePoint gets a dan, sent to it; FlyOver marks it over on arrival.
		if (firecube.haveTarget)
		{
			// The dan starts at the plane's pose and is tweened over one second to the position
			// the target has at this moment.
			GameObject danObject = (GameObject)Instantiate(dan, transform.position, transform.rotation);
			danObject.GetComponent<Dan>().target = firecube.target;
			iTween.MoveTo(danObject, iTween.Hash("position", firecube.target.transform.position, "time", 1, "oncomplete", "FlyOver"));
		}
	}
	/// <summary>
	/// Leaves gun mode, giving back pitch speed and yaw control.
	/// </summary>
	public void EndShot()
	{
		isUseGun = false;
		gun.EndShot();
	}
	public void ShotRocket()
	{
		gun.RocketShot();
	}


    /// <summary>
    /// Skipped while kinematic, that is after Stop, after the explosion or once the wreck has sunk.
    /// </summary>
    void FixedUpdate()
    {
        if (rigidbody.isKinematic)
        {
            return;
        }



        if (state == "flight")
        {
            if (!isUseGun)
            {
                // Yaw torque about local Y; e.g. dirVector.y -25 gives +25.
                rigidbody.AddRelativeTorque(0, -dirVector.y, 0);
            }
            if (isUseGun)
            {
                // Sideways push of 0.2 × -dirVector.y per physics step, e.g. 5 for dirVector.y
                // -25. Update rebuilds velocity every frame, so the push lasts only until the next
                // Update.
                rigidbody.velocity += transform.right * -dirVector.y * 0.2f;
            }
        }
    }
}
