// The scenes as the engine would load them: each builder makes a scene's objects, named as the
// scripts look them up, holding what their jobs need. Art that is missing is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	public const int LevelCount = 24;
	static readonly string[] levelNames = {
		"FIRST LINE", "THE BEND", "ZIG ZAG", "TIGHT SQUEEZE", "SWITCHBACK", "THE LOOP", "DOUBLE BACK", "CROSSROADS",
		"NARROW PATH", "THE SPIRAL", "CHECKERS", "SPEED RUN", "THE MAZE", "LONG HAUL", "SHINY HUNT", "ONE WAY",
		"THE GAP", "LAST STAND", "BOUNCE", "ZIG ZAG AGAIN", "THE CORRIDOR", "STAIRCASE", "PINBALL", "THE END" };

	/// <summary>Names a builder for each scene that the scripts load.</summary>
	public static void Register()
	{
		Engine.Scenes["boot"] = Boot;
		Engine.Scenes["menu_scene"] = Menu;
		for (int i = 0; i < LevelCount; i++) { int index = i; Engine.Scenes["level" + (i + 1)] = () => Level(index); }
		Engine.Scenes["EnduranceScene"] = Endurance;
		Engine.Scenes["leapfrog"] = Leapfrog;
		Engine.Scenes["resetScene"] = Leapfrog;
	}

	static Color Dark => new Color(0.05f, 0.05f, 0.15f, 1);

	public static void Boot()
	{
		var master = Obj("__Master").Add<MasterScript>();
		master.demo = true; // the build ships as the demo
		var larticle = Obj("WtfLarticle");
		larticle.Add<Larticle>().col = Color.magenta;
		master.wtfLarticle = Engine.Prefab(larticle);

		var progress = Obj("_PlayerProgress").Add<PlayerProgress>();
		progress.levels = new LevelData[LevelCount];
		for (int i = 0; i < LevelCount; i++)
		{
			var level = Obj("Level" + (i + 1), 0, 0, 0, progress.transform).Add<LevelData>();
			level.levelName = levelNames[i];
			level.sceneName = "level" + (i + 1);
			progress.levels[i] = level;
		}

		var ach = Obj("_Achievements").Add<AchievementScript>();
		ach.achIcons = new GameObject[27];
		for (int i = 0; i < 27; i++) ach.achIcons[i] = Engine.Prefab(Icon("AchIcon" + i, null, i).gameObject);
		var overlay = Obj("AchOverlay", 0, 0, 0, ach.transform);
		var window = Rect("AchWindow", overlay.transform, 4.5f, 8.6f, 5.5f, 1.4f, Dark);
		window.isOverlay = true;
		// The script places the icon copy relative to the window at the scale it was laid out with.
		ach.achievementWindow = Scaled(window.gameObject, 6, 2, 1 / 60f);
		ach.achievementTitleText = Text("AchTitle", window.transform, 0.5f / 6, 0, "", 0.17f);
		Scaled(ach.achievementTitleText.gameObject, 1 / 6f, 0.5f, 60);
		ach.achievementTitleText.isOverlay = true;

		var sound = Obj("_Sound");
		sound.Add<AudioSource>();
		var sfx = sound.Add<SoundScript>();
		sfx.sfx_crash = Clip("crash", 1); sfx.sfx_ting = Clip("ting", 1); sfx.sfx_boost = Clip("boost", 1);
		sfx.sfx_bim = Clip("bim", 1); sfx.sfx_checkpoint = Clip("checkpoint", 1); sfx.sfx_turn = Clip("turn", 1);
		sfx.sfx_grazeCorner = Clip("corner", 1); sfx.sfx_cSwitchA = Clip("cSwitchA", 1); sfx.sfx_cSwitchB = Clip("cSwitchB", 1);
		sfx.sfx_finish = Clip("finish", 1); sfx.sfx_fireworkA = Clip("fireworkA", 1); sfx.sfx_fireworkB = Clip("fireworkB", 1);
		sfx.sfx_fireworkC = Clip("fireworkC", 1);
		sfx.dingSource = Obj("_Ding", 0, 0, 0, sound.transform).Add<AudioSource>();
		sfx.grazeSource = Obj("_Graze", 0, 0, 0, sound.transform).Add<AudioSource>();

		var music = Obj("_Music");
		music.Add<AudioSource>();
		var tunes = music.Add<MusicScript>();
		tunes.tunes = new AudioClip[8];
		for (int i = 0; i < 8; i++) tunes.tunes[i] = Clip("tune" + i, 3 + i);

		Obj("_SSinput").Add<SSinput>();
		Obj("_Font").Add<FontScript>().defaultFontFile = new TextAsset("stroke font: the glyphs are built in");
		Obj("_GlobalLineStyles").Add<GlobalLineStyles>();
		Obj("_FBPhysics").Add<FlatBoxPhysics>();
		Obj("MainCamera", 0, 0, -10).Add<Camera>();
	}

	/// <summary>An achievement's icon: a ring of 3 to 7 sides and a bar.</summary>
	static Transform Icon(string name, Transform parent, int id)
	{
		var icon = Obj(name, 0, 0, 0, parent);
		int sides = 3 + id % 5;
		var ring = new float[sides * 2];
		for (int k = 0; k < sides; k++)
		{
			ring[2 * k] = 0.4f * Mathf.Cos(2 * Mathf.PI * k / sides);
			ring[2 * k + 1] = 0.4f * Mathf.Sin(2 * Mathf.PI * k / sides);
		}
		Shape("Ring", icon.transform, 0, 0, Color.yellow, true, ring);
		Shape("Bar", icon.transform, 0, 0, Color.white, false, -0.2f, -0.1f * (id % 3), 0.2f, 0.1f * (id % 3));
		return icon.transform;
	}

	public static void Menu()
	{
		Camera(0, 0, -10, Dark);
		Text("Title", null, 0, 5, "SELECT A LEVEL", 0.35f);
		for (int i = 0; i < LevelCount; i++)
		{
			var tile = Obj("Tile" + (i + 1), -6.25f + (i % 6) * 2.5f, 3 - (i / 6) * 1.9f);
			Box(tile, 2.2f, 1.6f, 0.2f, false);
			var button = tile.Add<LevelSelectButton>();
			button.levelIndex = i;
			button.zeIcon = Shape("Icon", tile.transform, 0, 0, Color.white, true, Square(2, 1.4f)).gameObject;
			button.zeHighlightIcon = Shape("Highlight", tile.transform, 0, 0, Color.black, true, Square(2.2f, 1.6f)).gameObject;
			button.iconText = Text("Number", tile.transform, 0, 0.15f, "", 0.2f);
			button.completedText = Text("Finish", tile.transform, -0.6f, -0.45f, "", 0.2f);
			button.perfectedText = Text("NoCrash", tile.transform, 0, -0.45f, "", 0.2f);
			button.shiniesText = Text("Shinies", tile.transform, 0.6f, -0.45f, "", 0.2f);
		}
		Text("TunesLabel", null, -7, -4.05f, "TUNES", 0.18f, 0);
		for (int k = 0; k < 8; k++)
		{
			Text("TrackLabel" + k, null, -5 + k * 0.8f, -3.9f, (k + 1).ToString(), 0.18f);
			Text("textCheck_PlayTrack0" + k, null, -5 + k * 0.8f, -4.3f, "", 0.18f);
		}
		Text("MuteLabel", null, 3.5f, -3.9f, "MUSIC", 0.18f);
		Text("textCheck_MuteMusic", null, 3.5f, -4.3f, "X", 0.18f);
		for (int i = 0; i < 27; i++)
		{
			var holder = Obj("AchievementIcon" + i, -7 + i * 0.54f, -5.1f);
			Scaled(holder, 0.5f, 0.5f);
			holder.Add<AchievementIconScript>().achievementID = i;
			Shape("LOCKEDICON", holder.transform, 0, 0, Color.gray, true, Square(0.8f, 0.8f));
			Icon("ICONPARTS", holder.transform, i);
		}
		var wave = Obj("MenuWave", 5.5f, 4.9f);
		Scaled(wave, 3, 0.8f);
		wave.Add<MusicWaveDraw>();
	}
}
