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
		Do("release ctrlBar");
	}
}
