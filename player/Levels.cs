// Scene Level2 and the prefabs that a level loads: Level1..Level20, the HUD (GamePrafeb/a_FlyUICamera),
// the radar blip, the pad, the dust, the sounds, the banner ad and the effects. Each level has the
// helicopter on its pad above the water, a mission with houses to defend, and one mission kind by
// level number in turn: FlyPoint rings, a StopPoint, FirePoints, enemy helicopters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// Builds each level prefab in code, along with the effect, weapon and sound templates that the
/// level scripts point at. Register must run before any level is loaded: it fills the static
/// template fields, and the Level1..Level20 prefabs are built only when first loaded, so their
/// builders read those fields once they are set. Level puts one root together: the helicopter, two
/// houses, a list of mission targets, and a MissionCtrl that holds them. The level number chooses
/// the mission kind and count. Each helper returns the component that its caller wires into another
/// script's fields.
/// </summary>
static class Levels {
	/// <summary>
	/// Layer numbers. Program.Register gives the same numbers names and turns off collisions of
	/// Bullet with Bullet, Bullet with Detect, and Detect with Detect.
	/// </summary>
	const int Bullet = 8, AI = 9, Detect = 10, MissionTarget = 11;
	/// <summary>
	/// Templates shared by every level and filled by Register. The effects are made before bullet
	/// and rocket because Template runs those builders at once, and they copy hit and blast into
	/// their fields.
	/// </summary>
	static GameObject bullet, rocket, muzzle, smoke, dan, fire, splash, blast, hit;

	public static void Register() {
		foreach (var name in new[] { "ps_hit", "ps_lock", "ps_Explo", "ps_Lose", "ps_rocket", "ps_Star", "ps_HitWindow", "ps_Water" })
			Engine.Prefab("sound/" + name, () => {
				// Each sound prefab plays on waking, so every copy made from it starts its clip
				// once.
				var sound = Go(name).Sound(name, 0.5f, playOnAwake: true);
				return sound.gameObject.Add<SoundEffect>(s => s.sound = sound).gameObject;
			});
		// The pad's 60x10x60 box is centred 5 below its origin, so its top face lies at the
		// origin's height.
		Engine.Prefab("land", () => { var pad = Go("land"); pad.Box(60, 10, 60, cy: -5); return pad; });
		Engine.Prefab("Dust Storm", () => { var dust = Go("Dust Storm"); Go("Dust Storm", dust).Add<ParticleEmitter>(); return dust; });
		Engine.Prefab("GamePrafeb/targetPoint", () => Sprite(null, "targetPoint", 0, 0, "t_house").gameObject.Add<RaderPoint>().gameObject);
		Engine.Prefab("GamePrafeb/a_FlyUICamera", Hud);
		Engine.Prefab("housead", () => {
			var ad = Go("housead");
			var camera = Go("Camera", ad);
			camera.Ortho();
			// Nested from the inside out: the camera holds Anchor, Anchor holds Panel, and Panel
			// holds banner.
			var banner = Go("banner", Go("Panel", Go("Anchor", camera)));
			banner.Box(200, 166, 1);
			banner.Add<houseadnew>(h => h.tempmat = new Material());
			return ad;
		});
		// Effect lifetimes in seconds, handed to DestoryByTime.
		hit = Effect("hitEffect", 0.5f);
		muzzle = Effect("fireEffect", 0.1f);
		smoke = Effect("shotEffect", 0.3f);
		blast = Effect("explosion", 2);
		splash = Effect("waterEffect", 2);
		// Fire gets no DestoryByTime, unlike the effects above.
		fire = Engine.Template(() => Go("fire").Add<ParticleSystem>().gameObject);
		bullet = Engine.Template(() => Shell("bullet").Add<Bullet>(b => { b.speed = 300; b.hitEffect = hit; }).gameObject);
		rocket = Engine.Template(() => Shell("rocket").Add<Rocket>(r => r.hitEffect = blast).gameObject);
		dan = Engine.Template(() => { var go = Go("dan"); go.Add<Dan>(d => d.trail = go.Add<Trail>()); return go; });
		// level is a fresh copy on each pass. The lambda runs later, when the prefab is first
		// loaded, and capturing n itself would give every level the value n has after the loop,
		// 21.
		for (int n = 1; n <= 20; n++) { int level = n; Engine.Prefab("Level" + n, () => Level(level)); }
		// Level2 holds only LevelLoad; the levels themselves come from the prefabs registered
		// above.
		Engine.Scene("Level2", () => Go("LevelLoad").Add<LevelLoad>());
	}

	/// <summary>A bullet or rocket: a kinematic body whose trigger wakes 0.3 s after launch.</summary>
	static GameObject Shell(string name) {
		var go = Go(name);
		go.layer = Bullet;
		// The trigger starts disabled. The object stays on layer Bullet, which Program.Register
		// keeps from hitting other bullets and the Detect boxes.
		go.Box(1, 1, 2, trigger: true).enabled = false;
		// Kinematic and without gravity, so the physics step neither moves nor drops it.
		go.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
		return go;
	}

	static Weapon Guns(GameObject owner, InTarget intarget) {
		var go = Go("Weapon", owner);
		return go.Add<Weapon>(w => {
			// Two muzzles, 2 units either side of centre and 6 ahead along local z.
			w.gunList = new[] { Go("gunL", go, -2, 0, 6).transform, Go("gunR", go, 2, 0, 6).transform };
			w.bullet = bullet; w.rocket = rocket; w.fireEffect = muzzle; w.shotEffect = smoke;
			// Enemy guns get null here; only the player's weapon gets its InTarget.
			w.intarget = intarget;
			w.shotsound = go.Sound("gun", 0.2f, loop: true);
		});
	}

	/// <summary>
	/// Puts a CarHpCtrl on a child of owner that tracks owner with an offset of height units
	/// straight up. Only houses pass seen.
	/// </summary>
	static CarHpCtrl HpBar(GameObject owner, float height, IsInCamera seen = null) {
		var go = Go("hpbar", owner);
		return go.Add<CarHpCtrl>(c => { c.target = owner.transform; c.offset = new Vector3(0, height, 0); c.hpsprite = Sprite(go, "hp"); c.isInCamera = seen; });
	}

	static GameObject Level(int n) {
		var root = Go("Level" + n);
		// Four skies in turn: level 6 gives (6 - 1) % 4 = 1, the material named sky1.
		root.Add<SkyChange>(s => s.sky = new Material { name = "sky" + (n - 1) % 4 });
		Go("editorCamera", root).Add<DestroyAtFrist>();
		Go("Water", root);
		Helicopter(root);
		var houses = new List<GameMissonTarget> { House(root, 0, 250), House(root, 0, 700) };
		// One target for levels 1 to 4, two for levels 5 to 8, and so on up to five for levels 17
		// to 20.
		int count = 1 + (n - 1) / 4;
		// The kind cycles with the level: levels 1, 5, 9 get rings; 2, 6, 10 stop points; 3, 7, 11
		// fire points; 4, 8, 12 enemies. Level 7 thus gets (7 - 1) % 4 = 2, the fire point kind,
		// and 1 + 6 / 4 = 2 of them.
		var targets = Enumerable.Range(0, count).Select(i => ((n - 1) % 4) switch {
			0 => Ring(root, i),
			1 => StopPoint(root, i),
			2 => FirePoint(root, i),
			_ => Enemy(root, i)
		}).ToArray();
		// The houses are kept apart from missionList. The time and the other three numbers are the
		// same on every level.
		Go("mission", root).Add<MissionCtrl>(m => { m.missionList = targets; m.houses = houses; m.time = 300; m.jin = 240; m.yin = 150; m.tong = 30; });
		return root;
	}

	static GameMissonTarget Target(GameObject go, string kind) {
		// Unlike houses and enemies, these targets go on layer MissionTarget and get a Renderer,
		// so the stub's render pass sends them OnWillRenderObject while the main camera sees them.
		go.layer = MissionTarget;
		go.Add<Renderer>();
		return go.Add<GameMissonTarget>(t => t.targetName = kind);
	}

	static GameMissonTarget House(GameObject root, float x, float z) {
		// The 40-unit cube is centred 20 up, so it stands on y 0. Every level has its houses at z
		// 250 and z 700.
		var go = Go("House", root, x, 20, z);
		go.Box(40, 40, 40);
		var house = go.Add<GameMissonTarget>(t => t.targetName = "House");
		go.Add<Renderer>();
		// The same IsInCamera is handed on to the house's hp bar.
		var seen = go.Add<IsInCamera>();
		go.Add<House>(h => { h.expo = blast; h.hpbar = HpBar(go, 30, seen); });
		return house;
	}

	static GameMissonTarget Ring(GameObject root, int i) {
		// Rings hang 60 up, 300 apart along z: ring1 is at 300 and ring2 at 600. Each box is only
		// 10 deep in z, a gate to fly through.
		var go = Go("ring" + (i + 1), root, 0, 60, 300 + 300 * i);
		go.Box(60, 60, 10, trigger: true);
		var ring = Target(go, "FlyPoint");
		Go("here", go).Add<RingHere>(r => r.mission = ring);
		return ring;
	}

	static GameMissonTarget StopPoint(GameObject root, int i) {
		// Stop points start at z 500 and are 300 apart.
		float z = 500 + 300 * i;
		// A solid pad from y 0 to 43 (43 high, centred at 21.5). The trigger zone below sits on
		// its top and reaches from y 43 to 63.
		Go("stoppad" + (i + 1), root, 0, 0, z).Box(40, 43, 40, cy: 21.5f);
		var go = Go("stoppoint" + (i + 1), root, 0, 43, z);
		go.Box(40, 20, 40, trigger: true, cy: 10);
		var point = Target(go, "StopPoint");
		var mark = Go("mark", go);
		mark.Add<ParticalCtrl>(p => { p.stoptext = Go("stoptext", mark, 0, 0, 10); p.stoppoint = point; });
		return point;
	}

	static GameMissonTarget FirePoint(GameObject root, int i) {
		// i % 2 * 2 - 1 is -1 for even i and 1 for odd i, so fire points alternate between x -80
		// and x 80, while z steps by 250 from 450.
		var go = Go("firepoint" + (i + 1), root, 80 * (i % 2 * 2 - 1), 60, 450 + 250 * i);
		go.Box(20, 20, 20, trigger: true);
		var point = Target(go, "FirePoint");
		var circle = Go("circle", go);
		// The circle starts at zero scale, and Player.OnScreen counts zero-scaled objects as off
		// screen.
		circle.transform.localScale = Vector3.zero;
		go.Add<FireTarget>(f => { f.circle = circle; f.mission = point; f.part = Go("explosion", go).Add<ParticleSystem>(); f.here = Go("here", go, 0, 15, 0); });
		return point;
	}

	static GameMissonTarget Enemy(GameObject root, int i) {
		// Enemies start 100 up and from z 900 on, spread 100 apart in x and 150 apart in z.
		var go = Go("AI", root, 100 * i, 100, 900 + 150 * i);
		go.layer = AI;
		// Turned 180 degrees about y, so their local forward points to -z, back towards lower z
		// where the helicopter starts.
		go.transform.localRotation = Quaternion.Euler(0, 180, 0);
		go.Box(10, 4, 14);
		// No gravity, and rotation about x and z is frozen, so only turning about y stays free.
		go.Add<Rigidbody>(r => { r.mass = 10; r.drag = 0.5f; r.useGravity = false; r.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ; });
		var target = go.Add<GameMissonTarget>(t => t.targetName = "AI");
		go.Add<HelicopterAI>(a => {
			a.state = HelicopterAI.HelicopterAIState.flyToTarget; a.scale = 0.1f;
			a.airscrew = Go("airscrew", go, 0, 3, 0).transform; a.bar = HpBar(go, 8); a.deadEffect = blast;
			a.weapon = Guns(go, null); a.moto = go.Sound("moto", 2, loop: true);
		});
		// The siren is a separate child, and its sound does not loop.
		Go("siren", go).Sound("siren", 2).gameObject.Add<WAREING>();
		return target;
	}

	static void Helicopter(GameObject root) {
		// The helicopter starts 44 up at the origin; its plane is set to state landing with
		// flySpeed 0.
		var go = Go("helicopter", root, 0, 44, 0);
		go.Add<Rigidbody>(r => { r.mass = 10; r.angularDrag = 5; });
		var planebody = Go("planebody", go);
		var body = Go("body", planebody);
		Go("commanche_propeller_small", body, 0, 2, -8);
		Go("rotor", body, 0, 3, 0).Add<airscrew>();
		// The camera sits 15 up and 40 behind. The MainCamera tag lets Camera.main find it, and
		// followCube starts at the same spot.
		var camera = Go("ThirdCamera", go, 0, 15, -40);
		camera.tag = "MainCamera";
		camera.Add<Camera>();
		camera.Add<AudioListener>();
		camera.Add<ThirdCameraCtrl>(c => {
			c.followCube = Go("followCube", go, 0, 15, -40); c.firstCube = Go("firstCube", go, 0, 2, 3);
			c.landingFollowCube = Go("landingFollowCube", go); c.lookTarget = Go("lookTarget", go, 0, 2, 0);
		});
		Go("PlaneArrow", go, 0, 3, 5).Add<Renderer>();
		Go("TargetArrow", go, 0, 4, 0).Add<ArrowCtrl>();
		var intarget = Go("InTarget", go);
		intarget.layer = Detect;
		// Detection boxes on layer Detect reach ahead along z: InTarget spans z 20 to 420 (400
		// deep, centred at 220), and FireCube spans z 0 to 500.
		intarget.Box(120, 80, 400, trigger: true, cz: 220);
		var firecube = Go("FireCube", go);
		firecube.layer = Detect;
		firecube.Box(200, 100, 500, trigger: true, cz: 250);
		var falldetect = Go("FallDetect", go, 0, -1.5f, 0);
		falldetect.layer = Detect;
		falldetect.Box(4, 1, 8, trigger: true);
		var flyEffect = Go("flyEffect", go);
		go.Add<plane>(p => {
			p.state = "landing"; p.flySpeed = 0;
			p.planebody = planebody; p.body = body;
			// Two trigger hit boxes, each 6 deep and 2 up: hitbox1 is centred 3 ahead and hitbox2
			// 6 behind. IsHitSomeThing in plane checks them in this order.
			p.hitBoxList = new[] { (0f, 2f, 3f, 6f), (0f, 2f, -6f, 6f) }.Select((b, i) => {
				var box = Go("hitbox" + (i + 1), go, b.Item1, b.Item2, b.Item3);
				box.Box(6, 3, b.Item4, trigger: true);
				return box.Add<HitDetect>();
			}).ToArray();
			// i % 2 * 3 - 1.5 gives x -1.5 or 1.5, and i < 2 puts the first two at z 3 and the
			// last two at z -3. The wheel colliders below use the same four spots, but under the
			// root instead of under body.
			p.wheelList = Enumerable.Range(0, 4).Select(i => Go("wheel" + (i + 1), body, i % 2 * 3 - 1.5f, 0, i < 2 ? 3 : -3)).ToArray();
			var wheels = Enumerable.Range(0, 4).Select(i => Go(new[] { "fw1", "fw2", "bw1", "bw2" }[i], go, i % 2 * 3 - 1.5f, 0, i < 2 ? 3 : -3).Add<WheelCollider>(w => w.radius = 1)).ToArray();
			p.fw1 = wheels[0]; p.fw2 = wheels[1]; p.bw1 = wheels[2]; p.bw2 = wheels[3];
			p.ThirdCamera = camera.GetComponent<Camera>();
			p.planeExpEffect = Go("explosion", go).Add<ParticleSystem>().gameObject;
			p.fireEffect = fire; p.waterEffect = splash; p.deadEffect = blast; p.dan = dan;
			p.joy = Go("joystick", go).Add<MPJoystick>();
			p.flyEffect = flyEffect.Add<FlyEffect>(f => {
				f.leftTrail = Go("leftTrail", flyEffect, -3, 0, -2).Add<Trail>(t => t.widths = new[] { 0f, 0f });
				f.rightTrail = Go("rightTrail", flyEffect, 3, 0, -2).Add<Trail>(t => t.widths = new[] { 0f, 0f });
				f.flyparticle = flyEffect.Add<ParticleSystem>();
			});
			p.hpbar = HpBar(go, 8);
			p.fallDtectCube = falldetect.Add<FallDetectCtrl>();
			p.flySound = go.Sound("fly", 2, loop: true);
			p.firecube = firecube.Add<FireCube>();
			// Built inside plane's setter so InTarget can point back at p. The chained assignment
			// then gives plane and InTarget the same Weapon.
			var inTarget = intarget.Add<InTarget>(t => { t.fly = p; t.targets = new List<GameObject>(); });
			p.gun = inTarget.weapon = Guns(go, inTarget);
			// The aim point is 200 ahead.
			p.gun.target = Go("aimPoint", go, 0, 0, 200).transform;
		});
	}

	/// <summary>The HUD: an orthographic camera with FlyUICtrl, the readouts, the buttons and the pause, win and game-over menus.</summary>
	static GameObject Hud() {
		// Positions read as pixels from the screen centre, since the stub camera's default
		// orthographicSize of 240 maps 480 screen rows onto 480 units.
		var ui = Go("a_FlyUICamera");
		ui.Ortho();
		// Readouts stand at z 10 and the menus at z 5.
		var speed = Go("speed", ui, -340, 0, 10);
		speed.Add<SpeedGraduation>(s => { s.speedValueText = Text(speed, "speedvalue", 0, 0); s.numberParent = speed; });
		var height = Go("height", ui, -260, 0, 10);
		height.Add<HightGraduation>(h => { h.speedValueText = Text(height, "heightvalue", 0, 0); h.numberParent = height; });
		Go("roker", ui, 0, -200, 10).Add<RokerBgCtrl>();
		var fire = Go("fire", ui, 0, 0, 10);
		fire.Add<FireEffect>(f => f.fire = Sprite(fire, "fireglow"));
		var cabin2 = Sprite(ui, "cabin2", 0, -482.3f);
		Go("light", cabin2.gameObject).Add<lightCtrl>();
		ui.Add<FlyUICtrl>(f => {
			f.sight = Sprite(ui, "sight");
			f.cabin1 = Sprite(ui, "cabin1");
			f.cabin2 = cabin2;
			f.ragder = Sprite(ui, "radar", -320, 160).gameObject;
			f.timetext = Text(ui, "time", 0, 210);
			f.rocketTxt = Text(ui, "rocketcount", 220, -40);
			f.baseHpBar = Go("basehp", ui, -200, 215).Add<tk2dTiledSprite>(s => s.dimensions = new Vector2(358, 14));
			f.menuButton = Button(ui, "menu", 360, 200, 60, 60);
			f.menuButtonSprite = f.menuButton.GetComponent<tk2dSprite>();
			f.viewButton = Button(ui, "view", 270, 200, 60, 60);
			f.planeResetButton = Button(ui, "reset", 180, 200, 60, 60);
			f.ctrlBar = Button(ui, "ctrlBar", 330, -120, 60, 60);
			f.shotButton = Button(ui, "shot", 220, -190, 80, 80);
			f.shot2Button = Button(ui, "rocket", 220, -90, 80, 80);
			// Each menu is a root under ui that holds a panel, and its menu script gets that panel
			// as menu.
			var stop = Go("stopmenu", ui, 0, 0, 5);
			var stopPanel = Go("stoppanel", stop);
			f.stopMenu = stop.Add<GameStopMenu>(m => {
				m.menu = stopPanel;
				m.continueButton = Button(stopPanel, "continue", 0, 90, 160);
				m.retryButton = Button(stopPanel, "retry", 0, 30, 160);
				m.settingButton = Button(stopPanel, "setting", 0, -30, 160);
				m.levelButton = Button(stopPanel, "levelselect", 0, -90, 160);
			});
			var win = Go("winmenu", ui, 0, 0, 5);
			var winPanel = Go("winpanel", win);
			f.winMenu = win.Add<WinMenu>(m => {
				m.menu = winPanel;
				// Three stars at x -60, 0 and 60, with the middle one 10 higher.
				m.stars = new[] { (-60f, 60f), (0f, 70f), (60f, 60f) }.Select((p, i) => Sprite(winPanel, "star" + (i + 1), p.Item1, p.Item2).gameObject).ToArray();
				m.title = Sprite(winPanel, "wintitle", 0, 140).gameObject;
				m.nextLevelButton = Button(winPanel, "next", 120, -100);
				m.retryButton = Button(winPanel, "retry", 0, -100);
				m.levelSelectButton = Button(winPanel, "levelselect", -120, -100);
			});
			var over = Go("gameovermenu", ui, 0, 0, 5);
			var overPanel = Go("gameoverpanel", over);
			f.gameoverMenu = over.Add<GameOverMenu>(m => {
				m.menu = overPanel;
				m.tip = Sprite(overPanel, "tip", 0, 60);
				m.reTryButton = Button(overPanel, "retry", 70, -100);
				m.levelSelectButton = Button(overPanel, "levelselect", -70, -100);
			});
		});
		return ui;
	}
}
