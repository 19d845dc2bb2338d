// The level and endurance scenes: the main camera, "Player" with its menus, and the level's parts.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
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
		Shape("Ring", medal.transform, 0, 0, Color.white, true, -0.4f, 0, 0, 0.4f, 0.4f, 0, 0, -0.4f).isDiagramOrIcon = true;
		Shape("Ribbon", medal.transform, 0, 0, Color.white, false, -0.2f, 0.6f, 0, 0.4f, 0.2f, 0.6f).isDiagramOrIcon = true;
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
}
