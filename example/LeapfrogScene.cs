// The leapfrog scene, a game of its own: "_LFMaster" and all it names.
using UnityEngine;
using static Build;

public static partial class Scenes
{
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

	/// <summary>A frog: a body collider (its back, small and high, so that a frog coming down beside
	/// its buddy does not touch it), a foot trigger below it that does not touch it (it reaches into
	/// a pointy ground's collider while the frog stands on it), and its animated body drawn as a
	/// collection. The script stands frogs at y 2 facing +z turned to +x, so the body is drawn
	/// side-on in the y-z plane with its feet on the ground; at the title they face each other.</summary>
	static GameObject Frog(string name, float x, bool a, LeapfrogScript lf, out GameObject anim)
	{
		var frog = Obj(name, x, 2);
		Box(frog, 0.5f, 0.5f, 0.5f, false, -0.85f);
		var foot = Obj(name + "Foot", 0, -1.9f, 0, frog.transform);
		Box(foot, 0.5f, 0.5f, 0.5f, true);
		var trigger = foot.Add<LFfootTrigger>();
		trigger.lfScript = lf;
		trigger.a = a;
		anim = Obj(name + "Anim", 0, 0, 0, frog.transform);
		anim.Add<Animation>();
		float[] side = { -0.8f, -2, -0.9f, -1.3f, -0.4f, -0.7f, 0.4f, -0.6f, 0.8f, -1.1f, 0.5f, -1.4f, 0.6f, -2 };
		for (int i = 0; i + 1 < side.Length; i += 2) Obj("p" + i / 2, 0, side[i + 1], side[i], anim.transform);
		anim.Add<CollectionPart>().parts = Children(anim.transform);
		anim.Add<CollectionDraw>();
		frog.transform.eulerAngles = new Vector3(0, a ? 90 : -90, 0); // turned with its parts
		return frog;
	}
}
