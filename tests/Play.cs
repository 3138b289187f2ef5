// Drives player/ as a user would: typed commands, then reads what the game's scripts computed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable {
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.GetTempFileName();

	/// <summary>A fresh start: empty saved data, the game's static state as on launch, the scene opened.</summary>
	protected Play(string scene = "GameStart") {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		SceneCtrl.fristPageName = "GameStart";
		LevelSelectCtrl.firstpage = 0;
		Engine.quit = false;
		Console.SetOut(log);
		Player.Open(scene);
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected void Do(params string[] commands) {
		foreach (var command in commands) Player.Run(command);
	}

	protected static T Get<T>(string name) where T : Component => Player.Find(name).GetComponent<T>();

	protected static Vector3 At(string name) => Player.Find(name).transform.position;

	protected static plane Plane => Get<plane>("GamePlane");

	/// <summary>Runs frames until the condition holds, at most the given game seconds.</summary>
	protected void Until(Func<bool> condition, float seconds) {
		for (float t = 0; t < seconds && !condition(); t += 0.1f) Do("wait 0.1");
		Assert.True(condition(), "not reached in " + seconds + " s");
	}

	/// <summary>From the main menu through level select and the Loading scene into the level.</summary>
	protected void OpenLevel(int level) {
		Do("tap start", "wait 1");
		for (int page = 0; page < (level - 1) / 5; page++) Do("tap right", "wait 1.2");
		Do("tap level" + level, "wait 0.5");
	}

	/// <summary>Throttle up until the helicopter is in flight and has climbed to the height.</summary>
	protected void TakeOff(float height = 55) {
		Do("press ctrlBar", "move ctrlBar 0 30");
		Until(() => Plane.state == "flight" && Plane.transform.position.y > height, 20);
		Do("release ctrlBar", "wait 0.3");
	}

	/// <summary>Throttle down until the helicopter is below the height.</summary>
	protected void Descend(float height) {
		Do("press ctrlBar", "move ctrlBar 0 -30");
		Until(() => Plane.transform.position.y < height || Plane.state != "flight", 20);
		Do("release ctrlBar", "wait 0.3");
	}

	/// <summary>Joystick forward until the condition holds.</summary>
	protected void Forward(Func<bool> until) {
		Do("press joystick", "move joystick 0 100");
		Until(until, 30);
		Do("release joystick");
	}

	/// <summary>Steers with the joystick toward the target until the condition holds.</summary>
	protected void Chase(Transform target, Func<bool> until) {
		Do("press joystick");
		Vector2 stick = new Vector2(0, 0);
		for (float t = 0; t < 40 && !until(); t += 0.1f) {
			var local = Plane.transform.InverseTransformPoint(target.position);
			var want = new Vector2(local.z < 0 ? Math.Sign(local.x) * 100 : Math.Clamp(local.x / 30, -1, 1) * 100, local.z > 150 ? 100 : 0);
			Do($"move joystick {want.x - stick.x} {want.y - stick.y}", "wait 0.1");
			stick = want;
		}
		Do("release joystick");
		Assert.True(until(), "not reached");
	}
}
