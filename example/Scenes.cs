// The scenes as the engine would load them: each builder makes a scene's objects, named as the
// scripts look them up, holding what their jobs need. Art that is missing is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class Scenes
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
		ach.achievementWindow = window.gameObject;
		ach.achievementTitleText = Text("AchTitle", window.transform, 0.5f, 0, "", 0.17f);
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
		Obj("Main Camera", 0, 0, -10).Add<Camera>();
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

	/// <summary>"Player" with its collider, scripts and trail, and every object that its menus name.</summary>
	static PlayMenusScript PlayerAndMenus(float x, float y)
	{
		var player = Obj("Player", x, y);
		Box(player, 0.3f, 0.3f, 0.3f, false);
		player.Add<PlayerScript>();
		var menus = player.Add<PlayMenusScript>();
		menus.menuToShow = "STARTUP";
		player.Add<LineTrail>();

		Text("TextA", null, -4, -5, "", 0.3f);
		Text("TextB", null, 0, -5, "", 0.3f);
		Text("TextC", null, 4, -5, "", 0.3f);
		var buttonCol = new Color(0.1f, 0.1f, 0.2f, 0.9f);
		menus.rectA = Rect("ButtonA", null, -4, -5, 3, 1, buttonCol, true);
		menus.rectB = Rect("ButtonB", null, 0, -5, 3, 1, buttonCol, true);
		menus.rectC = Rect("ButtonC", null, 4, -5, 3, 1, buttonCol, true);
		menus.rectAoutline = Rect("ButtonAOutline", null, -4, -5, 3.2f, 1.2f, Color.clear);
		menus.rectBoutline = Rect("ButtonBOutline", null, 0, -5, 3.2f, 1.2f, Color.clear);
		menus.rectCoutline = Rect("ButtonCOutline", null, 4, -5, 3.2f, 1.2f, Color.clear);
		menus.scoreBG = Rect("ScoreBG", null, 0, 1.3f, 13, 8.6f, buttonCol);
		menus.scoreText = Text("ScoreText", null, 0, 5.2f, "", 0.2f, 1);

		menus.iconFinish = Medal("MedalFinish", -4);
		menus.iconPerfect = Medal("MedalNoCrash", 0);
		menus.iconShinies = Medal("MedalShinies", 4);
		menus.textFinish = Text("MedalFinishText", null, -4, -3.2f, "", 0.17f, 1);
		menus.textPerfect = Text("MedalNoCrashText", null, 0, -3.2f, "", 0.17f, 1);
		menus.textShinies = Text("MedalShiniesText", null, 4, -3.2f, "", 0.17f, 1);

		menus.speedClassUIText = Text("SpeedClassLabel", null, 7.6f, 0.6f, "", 0.13f);
		var up = Obj("SpeedUp", 7.6f, -0.2f);
		Box(up, 1, 0.6f, 0.2f, false);
		menus.speedClassUp = up;
		menus.speedClassUpDS = Shape("Arrow", up.transform, 0, 0, Color.white, true, -0.4f, -0.2f, 0.4f, -0.2f, 0, 0.2f);
		menus.speedClassText = Text("SpeedClassText", null, 7.6f, -0.9f, "", 0.3f);
		var down = Obj("SpeedDown", 7.6f, -1.6f);
		Box(down, 1, 0.6f, 0.2f, false);
		menus.speedClassDown = down;
		menus.speedClassDownDS = Shape("Arrow", down.transform, 0, 0, Color.white, true, -0.4f, 0.2f, 0.4f, 0.2f, 0, -0.2f);
		return menus;
	}

	static GameObject Medal(string name, float x)
	{
		var medal = Obj(name, x, -2.4f);
		Shape("Ring", medal.transform, 0, 0, Color.white, true, -0.4f, 0, 0, 0.4f, 0.4f, 0, 0, -0.4f);
		Shape("Ribbon", medal.transform, 0, 0, Color.white, false, -0.2f, 0.6f, 0, 0.4f, 0.2f, 0.6f);
		return medal;
	}

	public static void Level(int index)
	{
		var cam = Camera(0, 0, -12, Dark);
		cam.Add<GLlines>();
		var menus = PlayerAndMenus(-7, -6);
		if (index == 0)
			menus.startupMessage = new TextAsset("=== HOW TO PLAY ===\n\n\nHOLD TO TURN, LET GO TO GO STRAIGHT.\n\nCOLLECT THE SHINIES.\n\nREACH THE FINISH LINE.\n\n\nCLICK PLAY WHEN READY.");

		var level = Obj("Level").Add<LevelScript>();
		var groups = new Dictionary<string, float[]> {
			["WALLS"] = new[] { -8.5f, -6, -8.5f, 6, 8.5f, 6, 8.5f, -6 }, ["HSWITCH"] = new[] { -6f, 1, -4, 1 },
			["VSWITCH"] = new[] { -1f, -1, -1, 1 }, ["CSWITCH"] = new[] { 1f, -2, 2, -2 }, ["CHECKPOINT"] = new[] { 3f, 0, 3, 2 },
			["SPEEDPAD"] = new[] { 5f, -3, 6, -3 }, ["FINISH"] = new[] { 7f, 4, 8, 4 } };
		foreach (var g in groups) Points(Obj(g.Key, 0, 0, 0, level.transform), g.Value);

		Wall("WallTop", 0, 6, 17, 0.5f, 0);
		Wall("WallLeft", -8.5f, 0, 0.5f, 12, 0);
		Wall("WallSlant", 5, -1, 3, 0.4f, 30).isAxisAligned = false;
		var mesh = Obj("WallMesh", -3, 2);
		Points(mesh, -1, 0, 0, 1, 1, 0, 2, 1);
		mesh.Add<FlatMesh>();

		Obj("Orb1", -2, -1).Add<OrbScript>();
		Obj("Orb2", 2, 3).Add<OrbScript>();
		var collection = Obj("Collection", -5, 3);
		Points(collection, 0, 0, 1, 0.5f, 0, 1, -1, 0.5f);
		collection.Add<CollectionPart>().parts = Children(collection.transform);
		collection.Add<CollectionDraw>();
		for (int type = 0; type < 3; type++)
		{
			var wave = Obj("Wave" + type, -6 + type * 2.2f, -1.5f);
			Scaled(wave, 2, 1);
			wave.Add<MusicWaveDraw>().drawType = type;
		}
		var sight = Obj("Sight", 3, 4);
		sight.Add<MeshFilter>();
		sight.Add<LineCaster>();
		Shape("Spinner", null, -1, 4, Color.green, true, -0.4f, -0.3f, 0.4f, -0.3f, 0, 0.4f).gameObject.Add<Spinny>().spinVars = new Vector3(0, 0, 90);
		Shape("FaceCam", null, 6, 3, Color.cyan, true, Square(0.6f, 0.6f)).gameObject.Add<AlwaysFaceCam>();
		var group = Obj("Group", -3, -3);
		group.Add<DrawStuffGroup>();
		Shape("GroupShape", group.transform, 0, 0, Color.red, true, Square(1, 1));
		Text("GroupText", group.transform, 0, -0.8f, "GROUP", 0.2f);
		Rect("GroupRect", group.transform, 1.2f, 0, 0.5f, 0.5f, Color.red);
		var anim = Obj("Anim", 1, -3).Add<VectorAnimation>();
		anim.fps = 4;
		anim.frameObjects = new GameObject[2];
		for (int f = 0; f < 2; f++)
		{
			anim.frameObjects[f] = Obj("Frame" + f, 0, 0, 0, anim.transform);
			Shape("Pose", anim.frameObjects[f].transform, 0, 0, Color.white, false, -0.5f, 0, 0, f == 0 ? 0.5f : -0.5f, 0.5f, 0);
		}
		var sign = Obj("Sign", 0, -0.5f);
		sign.Add<VectorText>().fontSize = 0.25f;
		sign.GetComponent<VectorText>().align = 3;
		sign.Add<TextSetter>().textAsset = new TextAsset("LEVEL " + (index + 1));
		Obj("Firework", 0, 1).Add<FireworkScript>();
	}

	static FlatBoxCollider Wall(string name, float x, float y, float w, float h, float angle)
	{
		var wall = Shape(name, null, x, y, Color.white, true, Square(1, 1)).gameObject;
		wall.GetComponent<DrawSelf>().lineType = 1;
		Scaled(wall, w, h);
		wall.transform.localEulerAngles = new Vector3(0, 0, angle);
		return wall.Add<FlatBoxCollider>();
	}

	static Transform[] Children(Transform t)
	{
		var list = new List<Transform>();
		foreach (Transform child in t) list.Add(child);
		return list.ToArray();
	}

	public static void Endurance()
	{
		Camera(0, 0, -12, Dark);
		PlayerAndMenus(0, -4);
		var control = Obj("_EnduranceControl").Add<EnduranceControl>();
		int[][] doors = { new[] { 3, 3 }, new[] { 3, 3 }, new[] { 3, 1 }, new[] { 3, 1 }, new[] { 1, 1 }, new[] { 1, 1 }, new[] { 1, 3 }, new[] { 1, 3 } };
		control.levelPrefabs = new GameObject[doors.Length];
		for (int i = 0; i < doors.Length; i++)
		{
			var level = Obj("EnduranceLevel" + i).Add<EnduranceLevel>();
			level.entranceDirection = doors[i][0];
			level.exitDirection = doors[i][1];
			// Going right (3) enters from the left and leaves on the right; going left (1) the other way.
			level.Entrance = Pad("Entrance", level.transform, doors[i][0] == 3 ? -6 : 6, -2);
			level.Exit = Pad("Exit", level.transform, doors[i][1] == 3 ? 6 : -6, 2);
			Shape("Wall", level.transform, 0, 0, Color.white, false, -7, 3.5f + i * 0.1f, 0, 1, 7, 3.5f);
			control.levelPrefabs[i] = Engine.Prefab(level.gameObject);
		}
	}

	static PortalPad Pad(string name, Transform level, float x, float y)
	{
		var pad = Shape(name, level, x, y, Color.green, true, Square(1, 1)).gameObject;
		Box(pad, 1, 1, 1, true);
		return pad.Add<PortalPad>();
	}

	public static void Leapfrog()
	{
		var cam = Camera(0, 1, -12, Dark);
		var lf = Obj("_LFMaster").Add<LeapfrogScript>();
		lf.camObj = cam;
		lf.titles = new[] {
			Text("TitleName", cam.transform, 0, 3, "LEAPFROG", 0.8f, 3, 10),
			Text("TitleStart", cam.transform, 0, -2.6f, "CLICK TO START", 0.3f, 3, 10),
			Text("TitleHelp", cam.transform, 0, -3.3f, "HOLD TO AIM, LET GO TO JUMP. ESCAPE TO RESET.", 0.2f, 3, 10) };
		lf.scroreText = Text("ScoreText", cam.transform, -7.3f, 5.4f, "", 0.3f, 0, 10);
		lf.recordText = Text("RecordText", cam.transform, -7.3f, 4.8f, "", 0.3f, 0, 10);
		lf.gameOverText = Text("GameOverText", cam.transform, 0, 1, "", 0.4f, 3, 10);
		lf.mode2Ptext = Text("ModeText", cam.transform, 0, -4.5f, "", 0.25f, 3, 10);
		lf.jumpCountText = Text("JumpCount", null, 0, 0, "", 0.5f);
		lf.frogA = Frog("FrogA", -2, true, lf, out lf.frogAanim);
		lf.frogB = Frog("FrogB", 2, false, lf, out lf.frogBanim);

		lf.linePrefabs = new GameObject[3];
		float[][] grounds = { new[] { -1.5f, 0, 1.5f, 0 }, new[] { -1.5f, 0, 0, 0.3f, 1.5f, 0 }, new[] { -1.5f, 0, -0.75f, 1, 0, 0, 0.75f, 1, 1.5f, 0 } };
		for (int i = 0; i < 3; i++)
		{
			var ground = Obj("Ground" + i);
			Points(ground, grounds[i]);
			ground.Add<VectorObj>();
			if (i == 2) Box(ground, 3, 1, 1, false, 0.5f); // the pointy kind
			lf.linePrefabs[i] = Engine.Prefab(ground);
		}
		var shiney = Shape("Shiney", null, 0, 0, Color.yellow, true, 0, -0.6f, 0.6f, 0, 0, 0.6f, -0.6f, 0).gameObject;
		Box(shiney, 1.5f, 1.5f, 1.5f, true);
		shiney.Add<LFshineyTrigger>();
		lf.shineyPrefab = Engine.Prefab(shiney);
	}

	/// <summary>A frog: a body collider, a foot trigger below it that does not touch it, and its
	/// animated body drawn as a collection.</summary>
	static GameObject Frog(string name, float x, bool a, LeapfrogScript lf, out GameObject anim)
	{
		var frog = Obj(name, x, 2);
		Box(frog, 1, 1, 1, false, 0.6f);
		var foot = Obj(name + "Foot", 0, -0.8f, 0, frog.transform);
		Box(foot, 0.5f, 0.5f, 0.5f, true);
		var trigger = foot.Add<LFfootTrigger>();
		trigger.lfScript = lf;
		trigger.a = a;
		anim = Obj(name + "Anim", 0, 0, 0, frog.transform);
		anim.Add<Animation>();
		Points(anim, -0.5f, -0.9f, -0.6f, 0.2f, 0, 1, 0.6f, 0.2f, 0.5f, -0.9f);
		anim.Add<CollectionPart>().parts = Children(anim.transform);
		anim.Add<CollectionDraw>();
		return frog;
	}
}
