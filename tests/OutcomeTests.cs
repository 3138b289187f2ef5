/*
 * Checks how a level ends and what follows. Win sets the remaining time, flags every mission
 * target as over and waits 1.1 s for the game to grade the win. Other tests destroy the base, run
 * out the clock or pause, then drive the resulting menus and check the page that opens. Every test
 * starts from empty saved data, because Play points the prefs at a new temp file.
 */
using UnityEngine;
using Xunit;

public class OutcomeTests : Play {
	static MissionCtrl Mission => Get<MissionCtrl>("a_Mission");
	static GameObject Page => GameObject.Find("MainPageCtrl").GetComponent<SceneCtrl>().nowPage;

	void Win(float timeLeft) {
		Mission.time = timeLeft;
		foreach (var target in Mission.missionList) target.isOver = true;
		Do("wait 1.1");
	}

	[Fact]
	public void AWinGradesStarsByTimeLeftSavesOnlyABetterOneAndUnlocksTheNextLevel() {
		OpenLevel(3);
		Win(200);
		Assert.Equal(Vector3.one, Get<Transform>("winmenu").localScale);
		// With 200 s left the win is graded at 2 stars, which also unlocks level 4 and adds 2 to
		// allstars.
		Assert.Equal(2, PlayerPrefs.GetInt("levelstars3"));
		Assert.Equal(1, PlayerPrefs.GetInt("level4"));
		Assert.Equal(2, PlayerPrefs.GetInt("allstars"));
		var level = GameObject.Find("Level3(Clone)");
		Do("tap retry", "wait 0.1");
		// A retry tapped right after the win leaves the same level instance in place; after a
		// further 2 s a retry replaces it.
		Assert.Same(level, GameObject.Find("Level3(Clone)"));
		Do("wait 2");
		Assert.Equal(Vector3.one, Get<Transform>("winpanel/star2").localScale);
		// star3 keeps a y scale of 0 because only two stars were earned.
		Assert.Equal(0, Get<Transform>("winpanel/star3").localScale.y);
		Do("tap retry", "wait 0.1");
		Assert.NotSame(level, GameObject.Find("Level3(Clone)"));
		Win(20);
		// A second win with only 20 s left leaves the saved 2 stars unchanged.
		Assert.Equal(2, PlayerPrefs.GetInt("levelstars3"));
		Do("wait 2", "tap next", "wait 0.1");
		Assert.Equal(4, GameData.nowLevel);
		Assert.NotNull(GameObject.Find("Level4(Clone)"));
	}

	[Fact]
	public void GameOverForALostBaseOrTimeOutWithItsTipThenRetryOrLevelSelect() {
		OpenLevel(1);
		foreach (var house in Mission.houses) house.GetComponent<House>().hp = 0;
		Do("wait 0.1");
		Assert.True(Get<GameOverMenu>("gameovermenu").isShow);
		// Losing every house selects the t_go1 tip, while a timeout selects t_go3.
		Assert.Equal("t_go1", Get<tk2dSprite>("tip").spriteName);
		Assert.True(GameData.isStop && Plane.rigidbody.isKinematic);
		Assert.Contains("GoogleAnalytics hit: t=event&ec=Levels&ea=1&el=Failed&ev=0", log.ToString());
		Do("wait 0.6", "tap retry", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<GameOverMenu>("gameovermenu").isShow);
		// A time of 0.05 s runs out within the following 0.2 s wait.
		Mission.time = 0.05f;
		Do("wait 0.2");
		Assert.Equal("t_go3", Get<tk2dSprite>("tip").spriteName);
		Do("wait 0.6", "tap levelselect", "wait 0.2");
		Assert.Equal("GameStart", Application.loadedLevelName);
		Assert.Equal("LevelSelect", Page.name);
	}

	[Fact]
	public void PauseStopsTheGameAndItsMenuContinuesRetriesOrLeaves() {
		OpenLevel(1);
		TakeOff();
		Do("tap menu", "wait 0.6");
		Assert.True(GameData.isStop && Plane.rigidbody.isKinematic);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Vector3.one, Get<Transform>("stopmenu").localScale);
		Assert.Equal(0, Get<Transform>("stoppanel").localPosition.y, 1);
		Assert.Equal("t_play", Get<tk2dSprite>("menu").spriteName);
		var time = Mission.time;
		Do("wait 0.5");
		// Mission time must not advance while the game is paused.
		Assert.Equal(time, Mission.time);
		Do("tap continue", "wait 0.1");
		Assert.False(GameData.isStop || Plane.rigidbody.isKinematic);
		Assert.Equal(Vector3.zero, Get<Transform>("stopmenu").localScale);
		Assert.Equal("t_stop", Get<tk2dSprite>("menu").spriteName);
		Do("tap menu", "wait 0.6", "tap retry", "wait 0.1");
		Assert.Equal("landing", Plane.state);
		Assert.Equal(1, Time.timeScale);
		Do("tap menu", "wait 0.6", "tap levelselect", "wait 0.2");
		Assert.Equal("LevelSelect", Page.name);
		OpenLevel(1);
		Do("tap menu", "wait 0.6", "tap setting", "wait 0.2");
		Assert.Equal("GameSetting", Page.name);
	}

	[Fact]
	public void MissionCtrlSumsTheBaseHpAndSendsEnemiesOnlyToStandingHouses() {
		OpenLevel(4);
		Assert.Equal(200, Mission.maxBaseHp);
		Mission.houses[0].GetComponent<House>().hp = 50;
		Do("wait 0.1");
		// The base hp is the sum of the house hp values, so setting house 0 to 50 drops the total
		// from 200 to 150.
		Assert.Equal(150, Mission.baseHp);
		Assert.Equal(268.5f, Get<tk2dTiledSprite>("basehp").dimensions.x);
		Mission.houses[1].GetComponent<House>().hp = 0;
		Do("wait 0.1");
		Assert.Equal(Color.red, Get<tk2dTiledSprite>("basehp").color);
		Mission.houses[0].isOver = true;
		// With house 0 marked over, house 1 is returned even though its hp is 0; once both are
		// over, the mission's own object is returned.
		Assert.Same(Mission.houses[1].gameObject, Mission.GetNewOne());
		Mission.houses[1].isOver = true;
		Assert.Same(Mission.gameObject, Mission.GetNewOne());
	}
}
