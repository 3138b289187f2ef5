// The menu scenes (GameStart with its four pages, Loading, Ending) and the levelnumber prefab, with the
// fields that the scripts read set as the scenes set them. Screen 800x480: one world unit a pixel,
// origin at the centre of the screen.
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// Builds the three menu scenes and the levelnumber prefab. Register makes the four GameStart pages
/// as templates once, so they are not live objects and are not woken with the scene. The same page
/// array goes to SceneCtrl each time GameStart is built. Each page builder lays out sprites and
/// buttons and wires them into the component whose fields the menu scripts read.
/// </summary>
static class Menus {
	public static void Register() {
		Engine.Prefab("levelnumber", () => Go("levelnumber").Add<EasyFontTextMesh>().gameObject);
		var pages = new[] { Engine.Template(GameStartPage), Engine.Template(LevelSelectPage), Engine.Template(HelpPage), Engine.Template(SettingPage) };

		Engine.Scene("GameStart", () => {
			// The camera stands at z -10, in front of content placed at z 0.
			var main = Go("MainPageCtrl", null, 0, 0, -10);
			main.tag = "MainCamera";
			main.Ortho();
			main.Add<AudioListener>();
			var music = Go("Music").Sound("music", 120, loop: true);
			music.gameObject.Add<Music>(m => m.music = music);
			main.Add<SceneCtrl>(s => { s.list = pages; s.music = music; });
			main.Add<GameData>();
			Go("showad").Add<showad>();
		});

		Engine.Scene("Loading", () => {
			var loading = Go("Loading");
			loading.Add<LoadingCtrl>(l => l.lights = Go("lights", loading).Add<tk2dTiledSprite>());
		});

		Engine.Scene("Ending", () => {
			var ending = Go("Ending", null, 0, 0, -10);
			ending.tag = "MainCamera";
			ending.Ortho();
			var music = ending.Sound("ending", 120, loop: true);
			ending.Add<GameData>();
			ending.Add<EndingCtrl>(e => { e.backbutton = Button(ending, "back", -340, 200); e.music = music; });
			var black = Go("blackbg", ending, 0, 0, 10);
			black.Add<blackbgctrl>(b => b.mainbutton = Button(black, "main", 0, -60, 200, 60));
			Sprite(black, "moregamesplug", 0, -160).gameObject.Add<moregamesplug>();
		});
	}

	static GameObject GameStartPage() {
		var page = Go("GameStart");
		var panel = Go("settingpanel", page, -340, -60);
		// The settings panel and its background both answer the tween named Setting. The panel
		// goes to full scale with EaseOutQuad when shown and to zero scale when hidden; the
		// background fades to a transparent colour.
		panel.Add<UIScaleTween>(t => { t.tweenName = "Setting"; t.showScale = Vector3.one; t.hideScale = Vector3.zero; t.ShowEaseType = Holoville.HOTween.EaseType.EaseOutQuad; });
		Sprite(panel, "settingbg").gameObject.Add<UITKSpriteColorTween>(t => { t.tweenName = "Setting"; t.hideColor = new Color(1, 1, 1, 0); });
		var more = Button(page, "moregames", 300, -190);
		more.gameObject.Add<moregames>(m => m.button = more);
		page.Add<GameStartMenuCtrl>(m => {
			m.startButton = Button(page, "start", 0, 80);
			m.helpButton = Button(page, "help", 0, 0);
			m.exitButton = Button(page, "exit", 0, -80);
			m.settingButton = Button(page, "setting", -340, -190);
			m.moregamenbutton = more;
			m.soundbutton = Button(panel, "sound", 0, 50);
			m.musicbutton = Button(panel, "music", 0, -20);
		});
		return page;
	}

	/// <summary>Dots for a pager, one a page.</summary>
	static SetPagePoint Points(GameObject page, int count) {
		var points = Go("points", page, 0, -200);
		return points.Add<SetPagePoint>(p => {
			p.usename = "point_on"; p.nousename = "point_off";
			// Dots sit 30 apart, centred on x 0: with 4 pages they fall at -45, -15, 15 and 45.
			p.points = Enumerable.Range(0, count).Select(i => Sprite(points, "point" + (i + 1), (i - (count - 1) / 2f) * 30)).ToArray();
		});
	}

	static GameObject LevelSelectPage() {
		var page = Go("LevelSelect");
		var strip = Go("pages", page);
		var pageList = new GameObject[4];
		for (int p = 0; p < 4; p++) {
			// Pages lie 800 apart on one strip, one screen width each.
			var one = pageList[p] = Go("page" + (p + 1), strip, 800 * p);
			var levelk = Go("levelk" + (p + 1), one, 0, 140);
			// The setters run at once inside Add, so capturing the loop variables p and i is safe
			// here, unlike a lambda run later.
			levelk.Add<LevelK>(k => { k.id = p; k.levelklock = Sprite(levelk, "lock").gameObject; k.needstarstext = Text(levelk, "needstars", 40, 0); });
			for (int i = 0; i < 5; i++) {
				// Page 2 (p = 1), fourth button (i = 3) is level 9, at x -240 + 360 = 120. Five
				// levels a page cover levels 1 to 20.
				var button = Button(one, "level" + (p * 5 + i + 1), -240 + 120 * i, 0, 100, 100);
				var go = button.gameObject;
				go.Add<LevelButton>(b => {
					b.level = p * 5 + i + 1; b.levelkId = p; b.button = button; b.sprite = go.GetComponent<tk2dSprite>();
					// Stars sit at x -20, 0 and 20 below the button's centre, drawn at 30% alpha.
					b.stars = Enumerable.Range(1, 3).Select(s => Sprite(go, "star" + s, -40 + 20 * s, -40)).ToArray();
					foreach (var star in b.stars) star.color = new Color(1, 1, 1, 0.3f);
					b.suo = Sprite(go, "lock", 0, 0);
				});
			}
		}
		page.Add<LevelSelectCtrl>(c => {
			c.page = strip; c.pages = pageList; c.points = Points(page, 4);
			c.backbutton = Button(page, "back", -340, 200);
			c.leftButton = Button(page, "left", -360, 0, 60, 100);
			c.rightButton = Button(page, "right", 360, 0, 60, 100);
			c.hasStarstext = Text(page, "hasstars", 300, 200);
		});
		return page;
	}

	static GameObject HelpPage() {
		var page = Go("Help");
		var strip = Go("helppages", page, 0, -20);
		page.Add<GameHelp>(h => {
			h.title = Sprite(page, "title", 0, 200);
			h.page = strip;
			// Three help pages, 800 apart like the level pages.
			h.pages = Enumerable.Range(0, 3).Select(i => Sprite(strip, "help" + (i + 1), 800 * i).gameObject).ToArray();
			h.points = Points(page, 3);
			h.leftButton = Button(page, "left", -360, 0, 60, 100);
			h.rightButton = Button(page, "right", 360, 0, 60, 100);
			h.backButton = Button(page, "back", -340, 200);
			h.playButton = Button(page, "play", 340, -200);
		});
		return page;
	}

	static GameObject SettingPage() {
		var page = Go("GameSetting");
		page.Add<SettingCtrl>(s => {
			s.backbutton = Button(page, "back", -340, 200);
			s.soundbutton = Button(page, "sound", -100, 0);
			s.musicbutton = Button(page, "music", 100, 0);
		});
		return page;
	}
}
