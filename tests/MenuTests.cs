/*
 * Checks the main menu scene: page changes slide one page in and park the others at height 10000,
 * the settings panel and the music and sound toggles save to PlayerPrefs and hold on the next
 * start, help and level-select pages step, drag and snap, and level buttons show locks and stars.
 * It also covers the exit, store, ending and data-saving paths. Tests that open nothing first find
 * GameStart already open; others set PlayerPrefs or statics and then reopen it with Player.Open.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	/// <summary>
	/// The page now shown, as SceneCtrl on MainPageCtrl reports it.
	/// </summary>
	static GameObject Page => GameObject.Find("MainPageCtrl").GetComponent<SceneCtrl>().nowPage;

	[Fact]
	public void OpensOnTheMainMenuWithTheMusicPlaying() {
		Assert.Equal("GameStart", Page.name);
		Assert.Equal(Vector3.zero, Page.transform.position);
		Assert.True(Get<AudioSource>("Music").isPlaying);
	}

	[Fact]
	public void StartSlidesInLevelSelectAndBackReturns() {
		Do("tap start", "wait 0.6");
		Assert.Equal("LevelSelect", Page.name);
		Assert.Equal(0, At("LevelSelect").y);
		// A page moved out of view is parked at height 10000.
		Assert.Equal(10000, GameObject.Find("GameStart").transform.position.y);
		Do("tap back", "wait 0.6");
		Assert.Equal("GameStart", Page.name);
		Assert.Equal(0, At("GameStart").y);
	}

	[Fact]
	public void TheSettingsPanelShowsAndHides() {
		Assert.Equal(Vector3.zero, Get<Transform>("settingpanel").localScale);
		Do("tap setting", "wait 0.6");
		Assert.Equal(Vector3.one, Get<Transform>("settingpanel").localScale);
		Assert.Equal(1, Get<tk2dSprite>("settingbg").color.a);
		Do("tap setting", "wait 0.6");
		Assert.Equal(Vector3.zero, Get<Transform>("settingpanel").localScale);
		// Hiding shrinks the panel to zero and turns the backdrop's renderer off.
		Assert.False(Get<Renderer>("settingbg").enabled);
	}

	[Fact]
	public void MusicAndSoundTogglesAreSavedAndAppliedOnTheNextStart() {
		Do("tap setting", "wait 0.6", "tap music", "tap sound");
		Assert.False(Get<AudioSource>("Music").isPlaying);
		// A switched-off toggle fades to alpha 0.3, and the setting is saved as the string False.
		Assert.Equal(0.3f, Get<tk2dSprite>("music").color.a);
		Assert.Equal(0.3f, Get<tk2dSprite>("sound").color.a);
		Assert.Equal("False", PlayerPrefs.GetString("GameMusic"));
		Player.Open("GameStart");
		// Reopening the scene reads the saved settings back, so both stay off.
		Assert.False(GameData.isMusicOn || GameData.isSoundOn);
		Assert.False(Get<AudioSource>("Music").isPlaying);
		Assert.Equal(0.3f, Get<tk2dSprite>("music").color.a);
		Do("tap setting", "wait 0.6", "tap music");
		Assert.True(Get<AudioSource>("Music").isPlaying);
		Assert.Equal(1f, Get<tk2dSprite>("music").color.a);
	}

	[Fact]
	public void TheSettingPageTogglesMusicAndSoundAndGoesBack() {
		// Set before opening, this static makes the scene start on the setting page.
		SceneCtrl.fristPageName = "GameSetting";
		Player.Open("GameStart");
		Do("tap music", "tap sound");
		Assert.False(Get<AudioSource>("Music").isPlaying);
		Assert.Equal("False", PlayerPrefs.GetString("GameSound"));
		Do("tap music");
		Assert.True(Get<AudioSource>("Music").isPlaying);
		Do("tap back", "wait 0.6");
		Assert.Equal("GameStart", Page.name);
	}

	[Fact]
	public void HelpPagesStepDragSnapAndLeave() {
		var help = GameObject.Find("Help").GetComponent<GameHelp>();
		help.current = 2;
		Do("tap help", "wait 0.6");
		// Opening help resets it to the first page, whatever page it was left on.
		Assert.Equal(0, help.current);
		Assert.Equal(0, Get<Transform>("Help/left").localScale.x);
		Do("tap right", "wait 1.2");
		Assert.Equal(1, help.current);
		// Pages are 800 apart, page 1 at -800 and page 2 at -1600; the dots are numbered from 1,
		// so point2 marks page 1.
		Assert.Equal(-800, Get<Transform>("helppages").localPosition.x, 0);
		Assert.Equal("point_on", Get<tk2dSprite>("Help/points/point2").spriteName);
		// A 500 drag to the left moves on one page; on the last page the right arrow is hidden by
		// a zero x scale.
		Do("press title", "move title -500 0", "release title", "wait 1.2");
		Assert.Equal(2, help.current);
		Assert.Equal(-1600, Get<Transform>("helppages").localPosition.x, 0);
		Assert.Equal(0, Get<Transform>("Help/right").localScale.x);
		Do("tap left", "wait 1.2", "tap back", "wait 0.6");
		Assert.Equal("GameStart", Page.name);
		Do("tap help", "wait 0.6", "tap play", "wait 0.6");
		Assert.Equal("LevelSelect", Page.name);
	}

	[Fact]
	public void LevelSelectStepsDragsWithinItsEndsAndCountsStars() {
		PlayerPrefs.SetInt("levelstars1", 3);
		PlayerPrefs.SetInt("levelstars2", 2);
		GameData.SaveData();
		Player.Open("GameStart");
		Do("tap start", "wait 0.6");
		var select = Get<LevelSelectCtrl>("LevelSelect");
		// 3 plus 2 stars from the saved levels give 5.
		Assert.Equal("5/60", Get<tk2dTextMesh>("hasstars").text);
		Do("press points", "move points 300 0", "release points", "wait 1.2");
		// Dragging right on the first page snaps back to page 0.
		Assert.Equal(0, select.current);
		Assert.Equal(0, Get<Transform>("pages").localPosition.x, 0);
		Do("tap right", "wait 1.2", "tap right", "wait 1.2", "tap right", "wait 1.2");
		Assert.Equal(3, select.current);
		Assert.Equal(0, Get<Transform>("LevelSelect/right").localScale.x);
		Do("press points", "move points -300 0");
		// On the last page a further drag left stops at -2400, which is 3 pages of 800.
		Assert.Equal(-2400, Get<Transform>("pages").localPosition.x, 0);
		Do("move points 800 0", "release points", "wait 1.2");
		// Dragging 800 right from there and letting go settles on page 2 at -1600.
		Assert.Equal(2, select.current);
		Assert.Equal(-1600, Get<Transform>("pages").localPosition.x, 0);
		Assert.Equal("point_on", Get<tk2dSprite>("LevelSelect/points/point3").spriteName);
		Assert.Equal("point_off", Get<tk2dSprite>("LevelSelect/points/point4").spriteName);
		Do("tap left", "wait 1.2");
		Assert.Equal(1, select.current);
	}

	[Fact]
	public void LevelButtonsShowTheirNumberLockOrStars() {
		PlayerPrefs.SetInt("level2", 1);
		PlayerPrefs.SetInt("levelstars1", 2);
		Player.Open("GameStart");
		var one = Get<LevelButton>("level1");
		Assert.Equal("1", Get<EasyFontTextMesh>("level1/levelnumber(Clone)").Text);
		// level1 is open with 2 stars: two shown at full alpha and the third at 0.3, all using
		// win_stars2. level2 is opened by its saved flag, and level3 is locked and shows no stars.
		Assert.Equal(Vector3.zero, one.suo.transform.localScale);
		Assert.Equal("win_stars2", one.stars[0].spriteName);
		Assert.Equal(new[] { 1f, 1f, 0.3f }, System.Array.ConvertAll(one.stars, s => s.color.a));
		Assert.Equal(Vector3.zero, Get<LevelButton>("level2").suo.transform.localScale);
		var three = Get<LevelButton>("level3");
		Assert.Equal(Vector3.one, three.suo.transform.localScale);
		Assert.Equal(Vector3.zero, three.stars[0].transform.localScale);
		Assert.Equal(Vector3.zero, Get<LevelK>("levelk2").levelklock.transform.localScale);
	}

	[Fact]
	public void PickingALevelGoesThroughLoadingToIt() {
		Do("tap start", "wait 0.6", "tap right", "wait 1.2", "tap level7");
		Assert.Equal(7, GameData.nowLevel);
		Assert.Equal("Loading", Application.loadedLevelName);
		Do("wait 0.1");
		// Level 7 passes through the Loading scene and shortly after runs in the Level2 scene with
		// the Level7 prefab added.
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Level7(Clone)"));
	}

	[Fact]
	public void ExitEndsTheProgram() {
		Do("tap exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MoreGamesSendsAHitAndOpensTheStore() {
		Do("tap moregames");
		Assert.Matches(@"GoogleAnalytics hit: t=event&More Games=\d", log.ToString());
		Assert.Contains("OpenURL market://search?q=pub:WelbeVel", log.ToString());
	}

	[Fact]
	public void TheEndingScreenPlaysMusicPerSettingAndReturns() {
		Player.Open("Ending");
		Assert.True(Get<AudioSource>("Ending").isPlaying);
		Do("tap moregamesplug");
		Assert.Contains("OpenURL market://", log.ToString());
		Do("tap main", "wait 0.1");
		Assert.Equal("GameStart", Page.name);
		// With music saved as off the ending stays silent, and back returns to the GameStart
		// scene.
		PlayerPrefs.SetString("GameMusic", "False");
		Player.Open("Ending");
		Assert.False(Get<AudioSource>("Ending").isPlaying);
		Do("tap back", "wait 0.1");
		Assert.Equal("GameStart", Application.loadedLevelName);
	}

	[Fact]
	public void UITweenCtrlDrivesOnlyTheTweensOfThatName() {
		var tweens = UITweenCtrl.SingTon();
		// No tween of this name moves the settings panel, so it stays at zero scale.
		tweens.Show("Other");
		Do("wait 0.6");
		Assert.Equal(Vector3.zero, Get<Transform>("settingpanel").localScale);
		tweens.Show("Setting");
		Assert.True(tweens.GetIsTweening("Setting"));
		Assert.False(tweens.GetIsTweening("Other"));
		Do("wait 0.6");
		Assert.False(tweens.GetIsTweening("Setting"));
		// SetHide puts the hidden state in place at once, without a tween.
		tweens.SetHide("Setting");
		Assert.Equal(Vector3.zero, Get<Transform>("settingpanel").localScale);
		Assert.Equal(0, Get<tk2dSprite>("settingbg").color.a);
	}

	[Fact]
	public void SceneCtrlRefusesAPageChangeWhileOneRunsOrToAMissingPage() {
		Do("tap start");
		// Asked for while the first change runs, this one is refused, so Help stays parked.
		SceneCtrl.StartChangePage("Help", SceneCtrl.down);
		Do("wait 0.6");
		Assert.Equal("LevelSelect", Page.name);
		Assert.Equal(10000, GameObject.Find("Help").transform.position.y);
		// A page name with no page is refused with a logged message.
		SceneCtrl.StartChangePage("Nowhere", SceneCtrl.down);
		Assert.Equal("LevelSelect", Page.name);
		Assert.Contains("page no instantiate", log.ToString());
	}

	[Fact]
	public void GameDataSavesTheSettingsAndTheStarTotalAndLoadsThem() {
		PlayerPrefs.SetInt("levelstars4", 3);
		PlayerPrefs.SetInt("levelstars20", 1);
		PlayerPrefs.SetInt("levelstars21", 3);
		GameData.isSoundOn = false;
		GameData.SaveData();
		// The total of 4 counts levelstars4 and levelstars20 (3 + 1) but not levelstars21.
		Assert.Equal(4, PlayerPrefs.GetInt("allstars"));
		GameData.isSoundOn = true;
		GameData.LoadData();
		Assert.False(GameData.isSoundOn);
		Assert.True(GameData.isMusicOn);
		// Saving also leaves level 1 marked as open.
		Assert.Equal(1, PlayerPrefs.GetInt("level1"));
	}
}
