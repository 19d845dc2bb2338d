using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>What the last frame drew, picked out by kind, place and colour.</summary>
public static class Drawn
{
	/// <summary>
	/// Holds pixel-space and world-space prims in the order the frame recorded them, so index 0 is
	/// the frame's first GL draw.
	/// </summary>
	public static List<DrawnPrim> Gl => Engine.LastFrame.Where(p => p.Kind == "gl").ToList();
	/// <summary>World-space prims of a kind with every point within r of (x, y).</summary>
	public static List<DrawnPrim> Near(float x, float y, float r, string kind = "gl") =>
		Engine.LastFrame.Where(p => p.Kind == kind && !p.Pixels && p.Points.All(q => new Vector2(q.x - x, q.y - y).magnitude <= r)).ToList();
	/// <summary>
	/// w and h are half-sizes: Box(-6, -1.5, 1.001, 0.501) accepts x from -7.001 to -4.999 and y
	/// from -2.001 to -0.999.
	/// </summary>
	public static List<DrawnPrim> Box(float x, float y, float w, float h) =>
		Engine.LastFrame.Where(p => p.Kind == "gl" && !p.Pixels && p.Points.All(q => Math.Abs(q.x - x) <= w && Math.Abs(q.y - y) <= h)).ToList();
	/// <summary>
	/// Gives an index into the whole frame record, so indices from different places can be compared
	/// for draw order. Indexing [0] on an empty Near result throws, so a missing object fails the
	/// test here.
	/// </summary>
	public static int First(float x, float y, float r) => Engine.LastFrame.IndexOf(Near(x, y, r)[0]);
	/// <summary>
	/// Uses a tolerance of 0.001 for coordinates that come out of float rotation and scaling.
	/// </summary>
	public static bool Near(float a, float b) => Math.Abs(a - b) < 1e-3f;
	/// <summary>
	/// Runs two frames because a given scene loads after the boot frame (see ExampleTests), so the
	/// second frame has drawn level2.
	/// </summary>
	public static Host Level(string prefs = null) { var h = Game.Start("level2", prefs); h.Do("frames 2"); return h; }
	/// <summary>
	/// Looks the list up on Camera.main's object, which in this stub is the first camera on any
	/// live object.
	/// </summary>
	public static DrawSelfList List => Camera.main.GetComponent<DrawSelfList>();
	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}

public class DrawingTests
{
	[Fact]
	public void DrawListDrawsBackgroundThenEachListInOrderInvertedAndWtf()
	{
		var h = Drawn.Level();
		var bg = Drawn.Gl[0];
		// The background comes first: a pixel-space triangle with alpha 0.35, ahead of every
		// world-space prim.
		Assert.True(bg.Pixels && bg.Points.Length == 3 && bg.Color.a == 0.35f);
		Assert.Equal(Color.black, Camera.main.backgroundColor);
		// DrawSelf, collection, wave, orb, player, rect, text, diagram, then the overlay rect.
		int[] order = { Drawn.First(-1, 4, 0.6f), Drawn.First(-5, 3.5f, 1.2f), Drawn.First(-6, -1.5f, 1.2f), Drawn.First(-2, -1, 0.4f),
			Drawn.First(-7, -6, 0.2f), Engine.LastFrame.FindIndex(p => p.Color == new Color(0.1f, 0.1f, 0.2f, 0.9f)),
			Drawn.First(-3, -3.9f, 0.6f), Drawn.First(-4, -2.4f, 0.5f), Engine.LastFrame.FindIndex(p => p.Color == new Color(0.05f, 0.05f, 0.15f, 1)) };
		// Each index is the first prim found at a known place in level2, so an already ascending
		// array pins the order in the comment above. order[0] > 0 leaves index 0 to the
		// background.
		Assert.Equal(order.OrderBy(i => i), order);
		Assert.True(order[0] > 0);

		h.Do("set __Master MasterScript invertColours true", "frames 1");
		Assert.Equal(Color.white, Camera.main.backgroundColor);
		Assert.Equal(new Color(0.95f, 0.95f, 0.85f, 0.35f), Drawn.Gl[0].Color);
		// Green (0, 1, 0), the spinner's colour before inverting (see the next test), is expected
		// as its complement (1 - 0, 1 - 1, 1 - 0), which is magenta. Black turns to white in the
		// same way.
		Assert.All(Drawn.Near(-1, 4, 0.6f), p => Assert.Equal(new Color(1, 0, 1), p.Color));

		// Reads the private mat field of each Larticle by reflection. Assert.True(m) relies on
		// Object's implicit bool conversion, so the later Assert.False shows that each material
		// was destroyed.
		var mats = Drawn.List.larticles.Select(l => (Material)typeof(Larticle).GetField("mat", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l)).ToList();
		Assert.All(mats, m => Assert.True(m));
		h.Do("frames 120");
		Assert.Empty(Drawn.List.larticles); // the firework's particles died and were dropped, their materials with them
		Assert.All(mats, m => Assert.False(m));
		h.Do("set __Master MasterScript wtf true", "frames 2");
		Assert.Equal(CameraClearFlags.Nothing, Camera.main.clearFlags);
		Assert.Equal(0.1f, Drawn.Gl[0].Color.a);
		Assert.Equal(100, Drawn.List.larticles.Count);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Re-evaluated on each use, so after the level restarts it finds the new run's
	/// _GlobalLineStyles, not the old one.
	/// </summary>
	static GlobalLineStyles Styles => Drawn.Get<GlobalLineStyles>("_GlobalLineStyles");

	[Fact]
	public void LineStylesRestyleSaveLoadAndReset()
	{
		// One prefs file is shared by both runs, so the second Drawn.Level reads what
		// SaveLineStyles wrote before Quit.
		string prefs = Path.GetTempFileName();
		var h = Drawn.Level(prefs);
		var spinner = Drawn.Near(-1, 4, 0.6f);
		Assert.Equal(3, spinner.Count);
		Assert.All(spinner, p => Assert.Equal(Color.green, p.Color));
		h.Do("set Spinner DrawSelf lineType 2");
		// Restyle is called on the draw list before the frame. After it, style 2 draws the spinner
		// in cyan as more than 20 prims instead of 3.
		Drawn.List.Restyle();
		h.Do("frames 1");
		spinner = Drawn.Near(-1, 4, 0.6f);
		Assert.True(spinner.Count > 20);
		Assert.All(spinner, p => Assert.Equal(Color.cyan, p.Color));

		Styles.lineColours[2] = Color.red;
		Styles.dashSpacings[3] = 0.5f;
		h.Do("send _GlobalLineStyles SaveLineStyles");
		h.Quit();
		h = Drawn.Level(prefs);
		Assert.Equal(Color.red, Styles.lineColours[2]);
		Assert.Equal(0.5f, Styles.dashSpacings[3]);
		// Resetting one style restores only that slot: colour 2 goes back to cyan while the saved
		// dash spacing of slot 3 stays at 0.5 until ResetAllLineStyles returns it to 0.05.
		h.Do("send _GlobalLineStyles ResetLineStyle 2");
		Assert.Equal(Color.cyan, Styles.lineColours[2]);
		Assert.Equal(0.5f, Styles.dashSpacings[3]);
		h.Do("send _GlobalLineStyles ResetAllLineStyles");
		Assert.Equal(0.05f, Styles.dashSpacings[3]);
	}

	/// <summary>A 1-long segment in each style, dashes every 0.25: lines drawn, and how far they reach sideways.</summary>
	[Theory]
	[InlineData(0, 1)] [InlineData(1, 2)] [InlineData(2, 2)] [InlineData(3, 2)] [InlineData(4, 4)]
	[InlineData(5, 6)] [InlineData(6, 4)] [InlineData(7, 16)] [InlineData(8, 18)]
	public void EachLineStyleDrawsItsPattern(int style, int lines)
	{
		var h = Drawn.Level();
		// Slot 6 is restyled for this run, and the segment below uses it with a colour picked only
		// to find its prims.
		Styles.lineStyles[6] = style;
		Styles.dashSpacings[6] = 0.25f;
		Styles.lineColours[6] = new Color(0.2f, 0.4f, 0.6f);
		// Placed at y 20, so each prim's sideways reach is |y - 20|.
		var seg = Build.Obj("Seg", 0, 20);
		Build.Points(seg, 0, 0, 1, 0);
		seg.Add<VectorObj>();
		seg.Add<DrawSelf>().lineType = 6;
		h.Do("frames 1");
		var drawn = Drawn.Gl.Where(p => p.Color == new Color(0.2f, 0.4f, 0.6f)).ToList();
		Assert.Equal(lines, drawn.Count);
		float side = drawn.SelectMany(p => p.Points).Max(q => Math.Abs(q.y - 20));
		// Styles 0 and 2 stay on the line. Every other style reaches exactly 0.06 to the side, to
		// 4 decimals.
		Assert.Equal(style == 0 || style == 2 ? 0 : 0.06f, side, 4);
	}

	[Fact]
	public void RectsFillTurnWithTheirObjectAndOverlaysComeBackInEachScene()
	{
		var h = Drawn.Level();
		// A corner at (-1.55, -2.75) puts the rect 0.25 to each side of its centre (-1.8, -3). The
		// fill is two red triangles and the outline is four white lines.
		var rect = Drawn.Near(-1.8f, -3, 0.36f);
		Assert.Equal(2, rect.Count(p => p.Points.Length == 3 && p.Color == Color.red));
		Assert.Equal(4, rect.Count(p => p.Points.Length == 2 && p.Color == Color.white));
		Assert.Contains(rect, p => p.Points.Any(q => Drawn.Near(q.x, -1.55f) && Drawn.Near(q.y, -2.75f)));
		GameObject.Find("GroupRect").transform.rotation = Quaternion.Euler(0, 0, 45);
		h.Do("frames 1");
		// After a 45 degree turn, a corner lies straight above the centre at 0.25 × √2 ≈ 0.3536.
		Assert.Contains(Drawn.Near(-1.8f, -3, 0.36f), p => p.Points.Any(q => Drawn.Near(q.x, -1.8f) && Drawn.Near(q.y, -3 + 0.3536f)));
		// The background triangles reach one pixel past the fixed 800 by 600 screen.
		Assert.Equal(801, Drawn.Gl[0].Points.Max(q => q.x));
		Assert.Equal(601, Drawn.Gl[0].Points.Max(q => q.y));

		var overlay = new Color(0.05f, 0.05f, 0.15f, 1);
		Assert.Equal(2, Drawn.Gl.Count(p => p.Color == overlay));
		// The overlay's two prims are counted again after loading menu_scene, so overlays are
		// drawn in each scene.
		h.Do("load menu_scene", "frames 2");
		Assert.Equal(2, Drawn.Gl.Count(p => p.Color == overlay));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TextsDrawInTheStrokeFontAndGoToTheirLists()
	{
		var h = Drawn.Level();
		// 400 is the middle of the stub's fixed 800-pixel screen width.
		Assert.Contains("text \"LEVEL 2\" at 400 278", h.Do("show"));
		var font = Drawn.Get<FontScript>("_Font");
		// Counts the expected lines: for each character of "LEVEL 2", its glyph's first
		// strokeCount strokes, each a run of n points drawing n - 1 lines.
		int strokes = "LEVEL 2".Select(c => font.glyphs[font.GetGlyphIndex(c.ToString())]).Sum(g => g.strokes.Take(g.strokeCount).Sum(s => s.Length - 1));
		Assert.Equal(strokes, Drawn.Near(0, -0.5f, 1.1f).Count);
		var sign = Drawn.Get<VectorText>("Sign");
		Assert.Contains(sign, Drawn.List.texts);
		Assert.Contains(Drawn.Get<VectorText>("AchTitle"), Drawn.List.overlayTexts);
		var inScene = Build.Text("InScene", null, 0, 0, "A", 1);
		// inSceneText is set after Build.Text, yet by the next frame the text is in inSceneTexts
		// and not in texts.
		inScene.inSceneText = true;
		h.Do("frames 1");
		Assert.Contains(inScene, Drawn.List.inSceneTexts);
		Assert.DoesNotContain(inScene, Drawn.List.texts);
	}

	/// <summary>"A~A\nA" at size 1: "~" is not in the font; the left and bottom of what is drawn.</summary>
	[Theory]
	[InlineData(0, 0.1f, -2.2f)] [InlineData(1, -0.9f, -2.2f)] [InlineData(2, -1.9f, -2.2f)] [InlineData(3, -0.9f, -2.95f)]
	public void TextAlignsByWidestLineAndHeight(int align, float left, float bottom)
	{
		var h = Drawn.Level();
		// The "~" draws nothing, and 3 × 4 lines are three A glyphs of 4 lines each. From align 0
		// to 1 the left edge moves 1 and to 2 it moves 2, half and all of a widest-line width of
		// 2. Align 3 keeps align 1's x and lowers the bottom by 0.75.
		Build.Text("Aligned", null, 0, 30, "A~A\nA", 1, align).col = new Color(0.3f, 0.2f, 0.1f);
		h.Do("frames 1");
		var lines = Drawn.Gl.Where(p => p.Color == new Color(0.3f, 0.2f, 0.1f)).ToList();
		Assert.Equal(3 * 4, lines.Count);
		var pts = lines.SelectMany(p => p.Points).ToList();
		Assert.Equal(left, pts.Min(q => q.x), 4);
		Assert.Equal(bottom, pts.Min(q => q.y) - 30, 4);
	}

	[Fact]
	public void CollectionsGroupsAndAnimationFrames()
	{
		var h = Drawn.Level();
		var joined = Drawn.Near(-5, 3.5f, 1.2f);
		Assert.Equal(3, joined.Count);
		Assert.Equal(new Vector3(-4, 3.5f, 0), joined[0].Points[1]);
		h.Do("set Group DrawStuffGroup draw false", "frames 1");
		Assert.DoesNotContain(Drawn.Gl, p => p.Color == Color.red);
		Assert.DoesNotContain("GROUP", h.Do("show"));
		h.Do("set Group DrawStuffGroup draw true", "frames 1");
		Assert.Equal(4 + 2, Drawn.Gl.Count(p => p.Color == Color.red));
		Assert.Contains("GROUP", h.Do("show"));

		// 4 frames a second: the peak at +0.5, then at -0.5 after a quarter second.
		float Peak() => Drawn.Near(1, -3, 0.6f).Single(p => p.Points[0].x == 1).Points[0].y;
		Assert.Equal(-2.5f, Peak());
		// At 60 frames a second (speed 20 moves 20/60 a frame in LeapfrogTests), 15 frames are a
		// quarter second, one animation frame at 4 a second.
		h.Do("frames 15");
		Assert.Equal(-3.5f, Peak());
		h.Do("frames 15");
		Assert.Equal(-2.5f, Peak());
	}

	[Fact]
	public void OrbsPulseTurnAndCountAndWavesDrawTheMusic()
	{
		var h = Drawn.Level();
		Assert.Equal(2, Drawn.Get<PlayerScript>("Player").totalOrbs);
		var orb = Drawn.Near(-2, -1, 0.4f);
		Assert.Equal(16, orb.Count);
		Assert.True(orb.Select(p => p.Color).Distinct().Count() > 8);
		h.Do("frames 1");
		// The first point moves after a frame, so the orb changes each frame. Its 16 prims use
		// more than 8 colours.
		Assert.NotEqual(orb[0].Points[0], Drawn.Near(-2, -1, 0.4f)[0].Points[0]);
		var shown = Build.Obj("ShownOrb", 0, 40).Add<OrbScript>();
		shown.displayOnly = true;
		h.Do("frames 1");
		Assert.Contains(shown, Drawn.List.overlayOrbs);
		// The display-only orb goes to overlayOrbs and does not change the player's total of 2.
		Assert.Equal(2, Drawn.Get<PlayerScript>("Player").totalOrbs);

		// Silent samples: a flat line, bars 0.01 up, bars 0.01 down; each in its outline.
		for (int type = 0; type < 3; type++)
		{
			// Three waves lie 2.2 apart from x -6, each in a 2 by 1 box. The flat type draws 127
			// segments and the bar types draw 128 bars, each plus 4 outline lines. Bars start 0.01
			// above or below the centre, at -1.49 or -1.51.
			var wave = Drawn.Box(-6 + type * 2.2f, -1.5f, 1.001f, 0.501f).Where(p => p.Color == Color.white).ToList();
			Assert.Equal(type == 0 ? 127 + 4 : 128 + 4, wave.Count);
			if (type > 0) Assert.Equal(type == 1 ? -1.49f : -1.51f, wave[0].Points[0].y, 4);
		}
		h.Do("press m", "frames 1");
		// After press m, the first wave has a sample more than 0.1 above its centre.
		Assert.Contains(Drawn.Box(-6, -1.5f, 1.001f, 0.501f), p => p.Points[0].y > -1.4f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TrailsFadeGapAgeAndClear()
	{
		var h = Drawn.Level();
		var trail = Drawn.Get<LineTrail>("Player");
		// Points at y 30 are away from the level, so Lines finds only trail prims in the box x
		// -20..20, y 29..31.
		void Add(params int[] xs) { foreach (int x in xs) trail.AddPoint(new Vector3(x, 30, 0)); }
		List<DrawnPrim> Lines() { h.Do("frames 1"); return Drawn.Box(0, 30, 20, 1); }
		Add(0, 1, 2, 3, 4);
		var lines = Lines();
		// 5 points give 4 links. The oldest link has colEnd, and colours shade towards the newest.
		Assert.Equal(4, lines.Count);
		Assert.Equal(trail.colEnd, lines[0].Color);
		Assert.True(lines[3].Color.g > lines[1].Color.g && lines[3].Color.r < lines[1].Color.r);
		trail.SetNextLinkInvisible();
		Add(5, 6, 7);
		Assert.Equal(5, Lines().Count);
		// At normal time, 60 frames age every link out.
		h.Do("frames 60");
		Assert.Empty(Lines());

		// At timeWarp 0.5 the same age takes longer: a link is still drawn after 60 frames and
		// gone by 130.
		h.Do("set __Master MasterScript timeWarp 0.5");
		Add(0, 1);
		h.Do("frames 60");
		Assert.Single(Lines());
		h.Do("frames 70");
		Assert.Empty(Lines());
		h.Do("set __Master MasterScript timeWarp 1");
		// A frozen trail does not age, so its link is still there after 120 frames until
		// ClearTrail removes it at once.
		trail.frozen = true;
		Add(0, 1);
		h.Do("frames 120");
		Assert.Single(Lines());
		trail.ClearTrail();
		Assert.Empty(Lines());

		h = Drawn.Level();
		trail = Drawn.Get<LineTrail>("Player");
		// With musicTrail on and press m sent, new trail points leave the line y 30.
		h.Do("set __Master MasterScript musicTrail true", "press m", "frames 1");
		Add(0, 1, 2);
		Assert.Contains(Lines(), p => p.Points.Any(q => q.y != 30));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FireworkArcsBurstsAndItsParticlesDie()
	{
		var h = Drawn.Level();
		var list = Drawn.List;
		Assert.Contains(list.larticles, l => !l.flashy);
		string shown = h.Do("frames 60", "show");
		Assert.Matches("sound firework[ABC] on _Sound", shown);
		Assert.Null(GameObject.Find("Firework"));
		Assert.Equal(20, list.larticles.Count(l => l.flashy));
		h.Do("frames 61");
		Assert.Empty(list.larticles);

		h = Drawn.Level();
		// At half-speed time, 121 frames, about twice the 60 used above, still find the 20 flashy
		// particles.
		h.Do("set __Master MasterScript timeWarp 0.5", "frames 121");
		Assert.Equal(20, Drawn.List.larticles.Count(l => l.flashy));
	}

	[Fact]
	public void SpinnyTurnsAndFaceCamFacesAlongTheView()
	{
		var h = Drawn.Level();
		var spinner = GameObject.Find("Spinner").transform;
		float z = spinner.eulerAngles.z;
		h.Do("frames 30");
		// 45 degrees in 30 frames is 90 degrees a second at 60 frames a second.
		Assert.Equal(z + 45, spinner.eulerAngles.z, 2);
		var face = GameObject.Find("FaceCam").transform;
		// FaceCam's forward must match the unit vector from the camera to FaceCam, within 1e-4.
		Assert.True((face.forward - (face.position - Camera.main.transform.position).normalized).magnitude < 1e-4f);
	}

	[Fact]
	public void EditorGuidesShowTheLevelsGroupsInTheirColours()
	{
		Drawn.Level();
		var guides = Engine.LastFrame.Where(p => p.Kind == "gizmo").ToList();
		(float x0, float y0, float x1, float y1, Color col)[] expected = {
			(-8.5f, -6, -8.5f, 6, Color.white), (8.5f, 6, 8.5f, -6, Color.white), (-6, 1, -4, 1, Color.cyan), (-1, -1, -1, 1, Color.red),
			(1, -2, 2, -2, Color.yellow), (3, 0, 3, 2, Color.yellow), (5, -3, 6, -3, Color.yellow), (7, 4, 8, 4, Color.white) };
		// Each expected guide must match its colour and both end points exactly; new Vector3(x, y)
		// has z 0.
		foreach (var g in expected)
			Assert.Contains(guides, p => p.Color == g.col && p.Points[0] == new Vector3(g.x0, g.y0) && p.Points[1] == new Vector3(g.x1, g.y1));
		// The other guides: two aligned boxes' outlines and ticks, the shapes, the collection, rects, waves.
		Assert.Equal(8, guides.Count(p => p.Color == new Color(1, 0, 0.5f)));
		Assert.Contains(guides, p => p.Color == Color.red && p.Points[0] == new Vector3(-3.5f, -3.5f));
		Assert.Contains(guides, p => p.Points[0] == new Vector3(-5, 3) && p.Points[1] == new Vector3(-4, 3.5f));
		Assert.Contains(guides, p => p.Points[0] == new Vector3(-2.05f, -2.75f) && p.Points[1] == new Vector3(-1.55f, -2.75f));
		Assert.Contains(guides, p => p.Points[0] == new Vector3(-7, -2) && p.Points[1] == new Vector3(-5, -2));
	}
}
