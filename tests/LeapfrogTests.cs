/*
 * Plays the leapfrog scene through typed commands and checks its rules by Lf.gameState, object
 * positions, show output and counts of drawn prims. Begin starts a run and clicks through to RUN.
 * Jump and Drop then produce a landing, and Until steps one frame at a time towards a given state.
 * Many tests use "move" commands to place the frogs, ground and shinies at exact spots instead of
 * steering them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The leapfrog game run from the example's leapfrog scene.</summary>
public class LeapfrogTests
{
	/// <summary>
	/// Set by Begin or by the test itself; the helpers use whichever Host is current.
	/// </summary>
	Host host;
	static LeapfrogScript Lf => GameObject.Find("_LFMaster").GetComponent<LeapfrogScript>();
	static Transform T(string name) => GameObject.Find(name).transform;
	static float X(string name) => T(name).position.x;
	/// <summary>
	/// Counts gl prims of the last frame by colour, in world and pixel space alike.
	/// </summary>
	static int Gl(Func<Color, bool> col) => Engine.LastFrame.Count(p => p.Kind == "gl" && col(p.Color));

	void Until(string state)
	{
		// Gives up after 1000 frames, and the assertion then reports the state the game ended in.
		for (int i = 0; i < 1000 && Lf.gameState != state; i++) host.Do("frames 1");
		Assert.Equal(state, Lf.gameState);
	}

	/// <summary>A new run of the scene (2P after a tab), a click, then frames up to frog A's first run frame.</summary>
	void Begin(bool twoP = false, string prefs = null)
	{
		host = Game.Start("leapfrog", prefs);
		// In 2P mode tab is pressed before the click; the release is sent in both modes.
		host.Do("frames 2", twoP ? "press tab" : "", "frames 1", "release tab");
		host.Click(400, 300);
		Until("RUN");
	}

	/// <summary>Frog A runs up to full speed, aims half a second (50 degrees) and jumps past B. Returns the take-off x.</summary>
	float Jump()
	{
		host.Do("frames 70", "press mouse 0", "frames 30");
		// A stands still while aiming, so this is the take-off x.
		float x = X("FrogA");
		host.Do("release mouse 0");
		Until("swap");
		return x;
	}

	/// <summary>Frog A aims at speed 0 from x 0 with B at 20, lets go, and its straight drop is moved to x (a pointy under it).</summary>
	void Drop(float x, bool pointy = false)
	{
		host.Do("press mouse 0", "frames 1");
		// For a pointy, B is moved ahead 3 at a time from x 100 until a Ground2 clone has been
		// laid, which is then moved under the landing.
		for (int k = 0; pointy && GameObject.Find("Ground2(Clone)") == null; k++) host.Do($"move FrogB {100 + 3 * k} 2 0", "frames 1");
		// The frogs are placed after the press, so the aim starts at speed 0 with A at 0 and B at
		// 20. A is then dropped at (x, 1.99), just under the height 2 they were placed at.
		host.Do("move FrogA 0 2 0", "move FrogB 20 2 0", "release mouse 0", "frames 2", pointy ? $"move Ground2(Clone) {x} 0 0" : "", $"move FrogA {x} 1.99 0", "frames 1");
	}

	[Fact]
	public void TitleShowsScoreRecordAndModeTabGives2PColoursCameraCirclesMusicAtLeapfrogPitch()
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "LFrecord\tint\t42\n");
		host = Game.Start("leapfrog", prefs);
		string s = host.Do("frames 2", "show");
		foreach (var t in new[] { "LEAPFROG", "CLICK TO START", "SCORE: 0", "RECORD: 42", "1P MODE (TAB TO CHANGE)" }) Assert.Contains($"\"{t}\"", s);
		Vector3 cam = Camera.main.transform.position;
		s = host.Do("press tab", "frames 1", "release tab", "frames 1", "show");
		Assert.Contains("\"2P MODE (TAB TO CHANGE)\"", s);
		// In 2P the frogs show two colours, 6 red prims and 6 cyan.
		Assert.Equal((6, 6), (Gl(c => c == Color.red), Gl(c => c == Color.cyan)));
		Assert.NotEqual(cam, Camera.main.transform.position);
		// The camera has moved yet stays 12 from (0, 1, 0).
		Assert.Equal(12, (Camera.main.transform.position - Vector3.up).magnitude, 3);
		Assert.Contains("on _Music volume 1 pitch 1.3352", host.Do("frames 300", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ClickLaysGroundAndShineyPlacesFrogsAndARunsFasterUpTo20()
	{
		host = Game.Start("leapfrog");
		host.Do("frames 2");
		host.Click(400, 300);
		// Ground behind x -50 is ignored. The rest spans from -50..-45 to 146..148 with gaps of 1
		// to 5.
		var xs = Lf.lineObjs.Select(g => g.transform.position.x).Where(x => x >= -50).ToList();
		Assert.InRange(xs[0], -50, -45);
		Assert.InRange(xs[^1], 146, 148);
		Assert.All(xs.Zip(xs.Skip(1), (a, b) => b - a), d => Assert.InRange(d, 1, 5));
		Assert.Equal(200, Lf.shineyObjs.Single().transform.position.x);
		Assert.InRange(Lf.shineyObjs[0].transform.position.y, 6, 14);
		host.Do("frames 57");
		Assert.Equal("prep", Lf.gameState);
		Until("RUN");
		Assert.InRange(X("FrogA"), -0.5f, 0);
		Assert.InRange(X("FrogB"), 25, 30);
		// Measures A's x change each frame over 80 frames. It rises and settles at 20/60, which is
		// speed 20 at 60 frames a second.
		var steps = Enumerable.Range(0, 80).Select(_ => { float x = X("FrogA"); host.Do("frames 1"); return X("FrogA") - x; }).ToList();
		Assert.True(steps[0] < steps[30] && steps[30] < steps[58]);
		Assert.Equal(20f / 60, steps[79], 4);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HoldingStopsAndDrawsAimLettingGoFliesWithRunSpeedAndCount()
	{
		Begin();
		host.Do("frames 70", "press mouse 0", "frames 1");
		float x = X("FrogA");
		host.Do("frames 29");
		Assert.Equal(x, X("FrogA"));
		Vector3 c = T("FrogA").position + Vector3.up * 2;
		// 24 prims lie on a circle of radius 2.5 around the point 2 above A.
		Assert.Equal(24, Engine.LastFrame.Count(p => p.Points.All(q => Mathf.Abs((q - c).magnitude - 2.5f) < 0.01f)));
		host.Do("release mouse 0", "frames 1");
		Vector3 p0 = T("FrogA").position;
		string s = host.Do("frames 1", "show");
		// A has aimed for 1 + 29 + 1 = 31 frames at 100 degrees a second, about 51.7 degrees. The
		// first frame then moves 20 × 1.2 × (sin 51.7° + 0.2) / 60 ≈ 24 × 0.984 / 60 ≈ 0.394.
		Assert.Equal(20 * 1.2f * (Mathf.Sin(31 * 100 / 60f * Mathf.Deg2Rad) + 0.2f) / 60, X("FrogA") - p0.x, 3);
		var m = Regex.Match(s, "text \"0\" at (\\d+) (\\d+)");
		// Screen y grows upwards, so the "0" score text sits above A.
		Assert.True(int.Parse(m.Groups[2].Value) > Camera.main.WorldToScreenPoint(T("FrogA").position).y);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(30, 50)]
	[InlineData(60, 40)]
	[InlineData(90, 10)]
	public void AimSweepsBetween0And70(int frames, float angle)
	{
		Begin();
		host.Do("press mouse 0", $"frames {frames}");
		Vector3 c = T("FrogA").position + Vector3.up * 2;
		// The arrow runs from radius 2 to 4 around the point 2 above A, and Atan2(x, y) measures
		// its angle from straight up. At 100 degrees a second the aim swings between 0 and 70: 30
		// frames give 50, 60 frames give 100, which is 70 - 30 = 40, and 90 frames give 150, back
		// to 0 at 140 and then up to 10.
		var arrow = Engine.LastFrame.Single(p => Mathf.Abs((p.Points[0] - c).magnitude - 2) < 0.01f && Mathf.Abs((p.Points[1] - c).magnitude - 4) < 0.01f);
		Vector3 d = arrow.Points[1] - arrow.Points[0];
		Assert.Equal(angle, Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg, 2.0);
	}

	[Fact]
	public void LandingPastScoresWithCornerAndSwapsThenBCrashesIntoA()
	{
		Begin();
		float from = Jump();
		// Points are the jump's length divided by 4, rounded.
		int points = (int)Mathf.Round((X("FrogA") - from) / 4);
		Assert.InRange(points, 5, 15);
		string s = host.Do("frames 1", "show");
		Assert.Contains("sound corner on _Sound", s);
		Until("RUN");
		float b = X("FrogB");
		host.Do("frames 10");
		Assert.True(X("FrogB") > b);
		// B runs on from the swap until it crashes into A, and the game ends showing the points A
		// scored.
		Until("GAMEOVER");
		s = host.Do("show");
		Assert.Contains("\"YOU CRASHED INTO YOUR BUDDY\"", s);
		Assert.Contains("sound crash", s);
		Assert.Contains($"\"SCORE: {points}\"", s);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(19.9f, false, "YOU DIDN'T JUMP OVER YOUR BUDDY", "bim")]
	[InlineData(20, false, "YOU DIDN'T JUMP OVER YOUR BUDDY", "bim")]
	[InlineData(20.1f, false, null, "corner")]
	[InlineData(20.1f, true, "DON'T LAND ON THE POINTY", "turn")]
	public void LandingIsJudgedByTheBuddyAndThePointy(float x, bool pointy, string message, string sound)
	{
		Begin();
		Drop(x, pointy);
		string s = host.Do("frames 5", "show");
		if (message == null) Assert.Equal("swap", Lf.gameState); else Assert.Contains($"\"{message}\"", s);
		Assert.Contains($"sound {sound} on _Sound", s);
		// A pointy adds more than 10 red prims.
		Assert.Equal(pointy, Gl(c => c == Color.red) > 10);
	}

	[Theory]
	[InlineData(30, 8)]
	[InlineData(34, 8)]
	[InlineData(37, 9)]
	[InlineData(38, 10)]
	public void ScoreIsJumpOverFourRoundedHalfToEven(float x, int score)
	{
		// Dropping from 0 to x scores x / 4 rounded: 30 gives 7.5 → 8, 34 gives 8.5 → 8, 37 gives
		// 9.25 → 9 and 38 gives 9.5 → 10, with halves going to the even neighbour.
		Begin();
		Drop(x);
		Assert.Contains($"\"SCORE: {score}\"", host.Do("frames 40", "show"));
	}

	[Theory]
	[InlineData(0.9f, true)]
	[InlineData(1.1f, false)]
	public void RunnerCrashesWithinOneOfTheBuddy(float gap, bool crash)
	{
		Begin();
		// The frogs are set 0.9 or 1.1 apart while A aims; only a gap within 1 ends in a crash.
		string s = host.Do("press mouse 0", "frames 1", "move FrogA 0 2 0", $"move FrogB {gap} 2 0", "frames 1", "show");
		Assert.Equal(crash, s.Contains("YOU CRASHED INTO YOUR BUDDY"));
	}

	[Fact]
	public void FlyingThroughAShineyAdds50WithTingAndFlashyBurst()
	{
		Begin();
		host.Do("frames 70", "press mouse 0", "frames 30");
		float from = X("FrogA");
		host.Do("release mouse 0", "frames 20");
		// The point 0.85 below A in its own frame is where the shiney is moved, so that A flies
		// through it.
		Vector3 p = T("FrogA").TransformPoint(new Vector3(0, -0.85f, 0));
		string s = host.Do($"move Shiney(Clone) {p.x} {p.y} 0", "frames 1", "show");
		Assert.Contains("sound ting on _Ding", s);
		Assert.Null(GameObject.Find("Shiney(Clone)"));
		Assert.Empty(Lf.shineyObjs);
		host.Do("frames 3");
		// 20 flashy trails of 4 points, each drawn whole: 3 lines each.
		Assert.Equal(60, Gl(c => c != Color.white && c.r >= 0.5f && c.g >= 0.5f && c.b >= 0.5f));
		Until("swap");
		int points = 50 + (int)Mathf.Round((X("FrogA") - from) / 4);
		Assert.Contains($"\"SCORE: {points}\"", host.Do("frames 200", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ScorePastTheRecordRollsUpIsSavedAndComesBack()
	{
		string prefs = Path.GetTempFileName();
		Begin(prefs: prefs);
		float from = Jump();
		int points = (int)Mathf.Round((X("FrogA") - from) / 4);
		string s = host.Do("frames 6", "show");
		// Six frames after the swap the shown score has rolled up only to 2 and the record follows
		// it. Both reach the full points later.
		Assert.Contains("\"SCORE: 2\"", s);
		Assert.Contains("\"RECORD: 2\"", s);
		Assert.Contains($"\"RECORD: {points}\"", host.Do("frames 60", "show"));
		host.Quit();
		// A new Host on the same prefs file shows the saved record.
		host = Game.Start("leapfrog", prefs);
		Assert.Contains($"\"RECORD: {points}\"", host.Do("frames 2", "show"));
	}

	[Fact]
	public void GameOverClickGoesToTitleWithoutGroundEscapeLoadsResetScene()
	{
		Begin();
		Until("GAMEOVER");
		// After game over, A is moved ahead 4.5 a frame until three shinies exist, so the next
		// game has old pickups to clear.
		for (int k = 0; k < 400 && Lf.shineyObjs.Count < 3; k++) host.Do($"move FrogA {60 + 4.5f * k} 2 0", "frames 1");
		host.Click(400, 300);
		Assert.Equal("TITLE", Lf.gameState);
		Assert.Empty(Lf.lineObjs);
		Assert.Contains("\"CLICK TO START\"", host.Do("show"));
		// A new game clears every pickup the last one left.
		var old = Lf.shineyObjs.ToList();
		Assert.Equal(3, old.Count);
		host.Click(400, 300);
		// Destroyed shinies compare equal to null through Object's == operator.
		Assert.All(old, s => Assert.True(s == null));
		Assert.Single(Lf.shineyObjs);
		// Escape loads resetScene, which comes up at the title.
		string s = host.Do("press escape", "frames 1", "release escape", "frames 1", "show");
		Assert.Contains("scene: resetScene", s);
		Assert.Contains("\"CLICK TO START\"", s);
		Assert.Equal("TITLE", Lf.gameState);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(false, false, "mouse 0", true)]
	[InlineData(false, false, "space", false)]
	[InlineData(false, true, "mouse 0", true)]
	[InlineData(true, false, "mouse 0", true)]
	[InlineData(true, false, "space", false)]
	[InlineData(true, true, "space", true)]
	[InlineData(true, true, "mouse 0", false)]
	public void In2PFrogAAnswersMouseAndFrogBSpace(bool twoP, bool frogB, string key, bool aims)
	{
		Begin(twoP);
		if (frogB) { Jump(); Until("RUN"); }
		string runner = frogB ? "FrogB" : "FrogA";
		host.Do("frames 5");
		float x = X(runner);
		host.Do($"press {key}", "frames 10");
		// Aiming stops the runner, so an unchanged x after 10 held frames shows the key was taken.
		Assert.Equal(aims, X(runner) == x);
		host.Do($"release {key}", "frames 1");
		// Releasing the aim key launches the frog into "flying"; an ignored key leaves the game in
		// RUN.
		Assert.Equal(aims ? "flying" : "RUN", Lf.gameState);
	}

	[Theory]
	[InlineData(-51, false)]
	[InlineData(-49, true)]
	public void GroundAndShiniesMoreThan50BehindTheRearFrogGo(float x, bool stays)
	{
		Begin();
		var ground = GameObject.Find("Ground1(Clone)");
		// A is held at x 0 while aiming. Clones moved to -51 are removed and those at -49 stay, a
		// cutoff 50 behind the rear frog. ground is looked up before the moves, so its == null
		// check sees the destroyed object.
		host.Do("press mouse 0", "frames 1", "move FrogA 0 2 0", $"move Shiney(Clone) {x} 10 0", $"move Ground1(Clone) {x} 0 0", "frames 10");
		Assert.All(Lf.lineObjs, g => Assert.True(g.transform.position.x >= -50));
		Assert.Equal(stays, ground != null);
		Assert.Equal(stays, GameObject.Find("Shiney(Clone)") != null);
	}

	[Theory]
	[InlineData(40, 0, 0.1)]
	[InlineData(2400, 0.1, 0.25)]
	[InlineData(5000, 0.25, 0.42)]
	[InlineData(8000, 0.42, 0.6)]
	public void NewGroundAndShiniesAppear50AheadMorePointyAsScoreGrows(float land, double min, double max)
	{
		Begin();
		Drop(land);
		int old = Lf.lineObjs.Count, had = Lf.shineyObjs.Count, shinies = 0, pointy = 0, made = 0;
		for (int k = 0; k < 200; k++)
		{
			// A moves 4.5 ahead each frame from land + 60, and each new ground piece and shiney
			// must appear 50 ahead of it, within 1.
			host.Do($"move FrogA {land + 60 + 4.5f * k} 2 0", "frames 1");
			var last = Lf.lineObjs[^1];
			if (Lf.lineObjs.Count > old) { made++; Assert.Equal(X("FrogA") + 50, last.transform.position.x, 1.0); pointy += last.name.StartsWith("Ground2") ? 1 : 0; }
			old = Lf.lineObjs.Count;
			if (Lf.shineyObjs.Count > had) { shinies++; Vector3 p = Lf.shineyObjs[^1].transform.position; Assert.Equal(X("FrogA") + 50, p.x, 1.0); Assert.InRange(p.y, 6, 14); }
			had = Lf.shineyObjs.Count;
		}
		Assert.InRange(made, 150, 200);
		Assert.InRange(shinies, 1, 30);
		// The share of Ground2 pieces among those laid must fall in the range for the score.
		// Landing at 40, 2400, 5000 or 8000 scores 10, 600, 1250 or 2000.
		Assert.InRange((double)pointy / made, min, max);
		Assert.Empty(Engine.Errors);
	}
}
