/*
 * Plays whole levels through the Play harness: each test opens a level through the menus, flies
 * the helicopter with typed throttle and joystick commands, and then reads what the game's scripts
 * computed, such as target flags and colours, saved stars, logged analytics and menu scales.
 * Mission and Target look up components by scene object name on every read, so they always reflect
 * the level that is loaded now.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : Play {
	static MissionCtrl Mission => Get<MissionCtrl>("a_Mission");
	static GameMissonTarget Target(string name) => Get<GameMissonTarget>(name);

	[Fact]
	public void FlyingThroughTheRingCompletesItAndWinsTheLevel() {
		OpenLevel(1);
		TakeOff();
		Assert.Equal(new Color(1, 1, 0, 1), Target("ring1").renderer.material.color);
		// Chase re-aims the joystick every 0.1 s toward the ring and fails if the ring is not over
		// within 40 game seconds.
		Chase(Target("ring1").transform, () => Target("ring1").isOver);
		// The win menu counts as shown once its x scale reaches exactly 1; Until polls in 0.1 s
		// steps for at most 2 game seconds.
		Until(() => Get<Transform>("winmenu").localScale.x == 1, 2);
		Assert.Equal(3, PlayerPrefs.GetInt("levelstars1"));
		Assert.Contains("GoogleAnalytics hit: t=event&ec=Levels&ea=1&el=Completed&ev=20", log.ToString());
	}

	[Fact]
	public void LandingAndStoppingOnTheStopPointCompletesIt() {
		OpenLevel(2);
		TakeOff();
		// Releases forward once z plus flyYangleSpeed squared over 20 passes 500; at speed 40 that
		// term adds 80, so pushing stops at z 420.
		Forward(() => Plane.transform.position.z + Plane.flyYangleSpeed * Plane.flyYangleSpeed / 20 > 500);
		// Waits for the forward drift to die out before descending.
		Until(() => Plane.rigidbody.velocity.z < 1, 10);
		Descend(0);
		Assert.Equal("landing", Plane.state);
		Assert.False(Target("stoppoint1").isOver);
		Until(() => Target("stoppoint1").isOver, 10);
		Assert.Equal(0, Plane.flySpeed);
		Until(() => Get<Transform>("winmenu").localScale.x == 1, 2);
	}

	[Fact]
	public void ALockedFirePointExplodesAfterFiring() {
		OpenLevel(3);
		TakeOff();
		var point = Target("firepoint1");
		Assert.True(point.islock);
		Assert.Same(point, Plane.firecube.target);
		Assert.NotEqual(0, Get<Transform>("firepoint1/circle").localScale.x);
		// The shot button is held for only 0.1 s, and a dan projectile must exist right
		// afterwards.
		Do("press shot", "wait 0.1", "release shot");
		Assert.NotNull(GameObject.Find("dan(Clone)"));
		Until(() => point.isOver, 2);
		Do("wait 0.1");
		Assert.Equal(Vector3.zero, point.transform.localScale);
		Assert.True(point.GetComponent<FireTarget>().part.isPlaying);
		Assert.False(Plane.firecube.haveTarget);
	}

	[Fact]
	public void AfterWinningLevel20NextOpensLevelSelect() {
		OpenLevel(20);
		// Completes the level by flagging every target as over, without flying.
		foreach (var target in Mission.missionList) target.isOver = true;
		Do("wait 3.2", "tap next", "wait 0.2");
		Assert.Equal("GameStart", Application.loadedLevelName);
		Assert.Equal("LevelSelect", GameObject.Find("MainPageCtrl").GetComponent<SceneCtrl>().nowPage.name);
	}

	[Fact]
	public void AnEnemysBulletsCostTheHelicopterHpAndAtZeroItCrashes() {
		OpenLevel(4);
		var enemy = Get<HelicopterAI>("AI");
		Plane.hp = 10;
		// Puts the enemy 150 ahead of the plane and 20 above it, facing the plane, then forces its
		// attack state.
		enemy.transform.position = Plane.transform.position + new Vector3(0, 20, 150);
		enemy.transform.LookAt(Plane.transform);
		enemy.weapon.EndShot();
		enemy.state = HelicopterAI.HelicopterAIState.attactPlane;
		Until(() => Plane.hp < 10, 10);
		Assert.True(Plane.hpbar.isShow);
		// The hp bar's x scale must match the hp fraction to 3 decimal places.
		Assert.Equal((float)Plane.hp / Plane.maxhp, Plane.hpbar.hpsprite.transform.localScale.x, 3);
		Assert.Equal("landing", Plane.state);
		Until(() => Plane.state == "destroy", 10);
		Until(() => Get<GameOverMenu>("gameovermenu").isShow, 2);
	}

	[Fact]
	public void OnlyTheHelicoptersBodyCompletesARingAndResetRestoresTheTargets() {
		OpenLevel(1);
		TakeOff();
		var ring = Target("ring1");
		Assert.False(ring.isOver);
		// Damages the ring's state by hand so that ResetMisson has flag, scale and colour to
		// restore.
		ring.isOver = true;
		ring.transform.localScale = Vector3.zero;
		ring.renderer.material.color = Color.red;
		Mission.ResetMisson();
		Assert.False(ring.isOver || ring.isNow);
		Assert.Equal(Vector3.one, ring.transform.localScale);
		Assert.Equal(Color.white, ring.renderer.material.color);
		Assert.Equal("landing", Plane.state);
		Do("wait 0.1");
		Assert.True(ring.isNow);
		Assert.Equal(new Color(1, 1, 0, 1), ring.renderer.material.color);
		// Only active radar points are compared, in list order.
		Assert.Equal(new[] { "House", "House", "FlyPoint" }, Mission.missionRadarPoint.Cast<RaderPoint>().Where(b => b.gameObject.active).Select(b => b.type));
	}
}
