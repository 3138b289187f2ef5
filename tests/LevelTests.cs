/*
 * Plays levels 1 and 4 with scripted touches, keys and teleports to check flight: the HUD a level
 * loads with, take-off, climb and landing, turning and banking, crashes into a house, onto
 * something solid and into water, the two camera views, the reset and the speed and height
 * readouts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play {
	[Fact]
	public void TheLevelLoadsWithItsHudRadarBaseHpTimerAndRockets() {
		OpenLevel(4);
		Assert.Equal("GamePlane", Plane.name);
		Assert.Same(Get<FlyUICtrl>("a_FlyUICamera"), Plane.uiCamera);
		var blips = Get<MissionCtrl>("a_Mission").missionRadarPoint.Cast<RaderPoint>().ToList();
		// Level 4 has three radar blips, all under the radar object; a house blip sits at local
		// height 12.5.
		Assert.Equal(3, blips.Count);
		Assert.All(blips, b => Assert.Same(Get<Transform>("radar"), b.transform.parent));
		Assert.Contains(blips, b => b.type == "House" && b.transform.localPosition.y == 12.5f);
		Assert.Equal(new Vector2(358, 14), Get<tk2dTiledSprite>("basehp").dimensions);
		Assert.Equal("2", Get<tk2dTextMesh>("rocketcount").text);
		Do("wait 2");
		Assert.Equal("4:57", Get<tk2dTextMesh>("time").text);
	}

	[Fact]
	public void TakeOffClimbAndLandOnThePadAgain() {
		OpenLevel(1);
		// The helicopter starts landed; take-off spins both rotors, hides the wheels by a zero
		// scale and leaves the fly effect stopped until it climbs.
		Assert.Equal("landing", Plane.state);
		TakeOff();
		Assert.NotEqual(Quaternion.identity, Get<Transform>("rotor").localRotation);
		Assert.NotEqual(Vector3.zero, Get<Transform>("commanche_propeller_small").localEulerAngles);
		Assert.Equal(Vector3.zero, Get<Transform>("wheel1").localScale);
		Assert.True(Get<FlyEffect>("flyEffect").isStop);
		Do("press ctrlBar", "move ctrlBar 0 30");
		// Holding the control bar 30 up climbs past 151 within 20 seconds.
		Until(() => Plane.transform.position.y > 151, 20);
		Do("release ctrlBar", "wait 0.3");
		Assert.False(Get<FlyEffect>("flyEffect").isStop);
		Assert.Equal(0.3f, Get<Trail>("leftTrail").widths[0]);
		Descend(100);
		Assert.Equal("flight", Plane.state);
		Descend(0);
		Until(() => Plane.state == "landing", 10);
		// With precision 0 both heights are rounded to whole numbers, so the pad height is 44 to
		// the nearest unit.
		Assert.Equal(44, Plane.transform.position.y, 0);
	}

	[Fact]
	public void TheJoystickTurnsAndBanksTheHelicopter() {
		OpenLevel(1);
		TakeOff();
		Do("press joystick", "move joystick 100 100", "wait 2");
		// Holding the joystick at 100, 100 for two seconds yaws to between 20 and 180 degrees,
		// banks the body past -10 and tilts roker to 330.
		Assert.InRange(Plane.transform.eulerAngles.y, 20, 180);
		Assert.True(Plane.bodyzangle < -10);
		Assert.Equal(330, Get<Transform>("roker").localEulerAngles.z, 0);
		Assert.True(Plane.flyYangleSpeed > 5);
		Do("release joystick");
	}

	[Fact]
	public void AHitBoxIntoAHouseCrashesToGameOver() {
		OpenLevel(1);
		TakeOff();
		Forward(() => Plane.transform.position.z > 60);
		Descend(36);
		Forward(() => Plane.state != "flight");
		// The first hit box is marked as in danger; the game-over menu then shows tip t_go1 and
		// time is frozen at scale 0.
		Assert.True(Plane.hitBoxList[0].isdanger);
		Until(() => Get<GameOverMenu>("gameovermenu").isShow, 3);
		Assert.Equal("t_go1", Get<tk2dSprite>("tip").spriteName);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void FrontWheelsOnSomethingSolidInFlightAreACrash() {
		OpenLevel(1);
		TakeOff();
		Do("wait 1");
		// Put on this spot in flight, the front wheels touch something solid; the first hit box is
		// not in danger, so the wheels alone cause the crash.
		Plane.transform.position = new Vector3(0, 40.5f, 228);
		Do("wait 0.1");
		Assert.False(Plane.hitBoxList[0].isdanger);
		Assert.Equal("destroy", Plane.state);
	}

	[Fact]
	public void FallingIntoTheWaterIsACrash() {
		OpenLevel(1);
		TakeOff();
		Forward(() => Plane.transform.position.z > 60);
		Descend(0);
		Until(() => Plane.state == "destroy", 10);
		// The water sound is checked through the logged AudioSource.Play line.
		Assert.Contains("AudioSource.Play ps_Water", log.ToString());
		Until(() => Get<GameOverMenu>("gameovermenu").isShow, 3);
	}

	[Fact]
	public void TheViewChangesToTheCockpitAndBack() {
		OpenLevel(1);
		TakeOff();
		Do("press joystick", "move joystick 0 100", "wait 2", "tap view", "wait 1.1", "release joystick");
		Assert.True(Get<ThirdCameraCtrl>("ThirdCamera").isfrist);
		Assert.True(Get<Renderer>("PlaneArrow").enabled);
		Assert.Equal(0, Get<Transform>("cabin2").localPosition.y, 1);
		// In the cockpit view the camera hangs under lookTarget at firstCube and the light keeps
		// moving; key A returns to the outside view.
		Assert.Same(Get<Transform>("lookTarget"), Get<Transform>("ThirdCamera").parent);
		Assert.InRange(Vector3.Distance(Get<Transform>("firstCube").position, Get<Transform>("ThirdCamera").position), 0, 0.1f);
		var light = Get<Transform>("light").localPosition.x;
		Do("wait 0.1");
		Assert.NotEqual(light, Get<Transform>("light").localPosition.x);
		Do("key A", "wait 1.1");
		Assert.False(Get<ThirdCameraCtrl>("ThirdCamera").isfrist);
		Assert.False(Get<Renderer>("PlaneArrow").enabled);
		Assert.Equal(-482.3f, Get<Transform>("cabin2").localPosition.y, 1);
	}

	[Fact]
	public void ResetPutsTheHelicopterLevel() {
		OpenLevel(1);
		TakeOff();
		Plane.transform.eulerAngles = new Vector3(0, 30, 25);
		Do("tap reset", "wait 0.6");
		// Reset clears the 25-degree roll but keeps the 30-degree heading.
		Assert.Equal(0, Plane.transform.eulerAngles.z, 1);
		Assert.Equal(30, Plane.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void SpeedAndHeightAreReadOut() {
		OpenLevel(1);
		TakeOff();
		Forward(() => Plane.flyYangleSpeed > 30);
		Do("wait 0.1");
		// Speed reads as the whole part of the velocity's length, height as the whole part of y
		// followed by m.
		Assert.Equal(((int)Plane.rigidbody.velocity.magnitude).ToString(), Get<tk2dTextMesh>("speedvalue").text);
		Assert.Equal((int)Plane.transform.position.y + "m", Get<tk2dTextMesh>("heightvalue").text);
	}
}
