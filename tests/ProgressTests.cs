/*
 * Runs the game through a scripted host to check that level records, settings and unlocked
 * achievements survive a save and restart, and that achievements unlock from level records, a
 * special click or all the others. Each test starts a fresh game and drives it with text commands
 * such as set, send and frames. Tests that restart use their own temporary prefs file so no saved
 * state leaks between tests. Results are read back from script fields, the prefs file, the host's
 * show output or the lines drawn in the last frame. Restart tests call Quit before starting again
 * on the same prefs path, because the file contents and restored values are checked after that
 * quit.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	/// <summary>
	/// A random file name under the temp folder, so each test that saves gets a prefs file no other
	/// test has written.
	/// </summary>
	static string NewPrefs() => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	static AchievementScript Ach => GameObject.Find("_Achievements").GetComponent<AchievementScript>();
	/// <summary>
	/// Lists the unlocked achievement indices from 0 to 26 in ascending order, joined by commas,
	/// such as "0,1,4"; an empty string means none are unlocked.
	/// </summary>
	static string Unlocked() => string.Join(",", Enumerable.Range(0, 27).Where(Ach.IsUnlocked));
	/// <summary>
	/// Builds one set command per level, Level1 to Level24, each giving the named LevelData field
	/// the same value v.
	/// </summary>
	static string[] AllLevels(string field, int v) => Enumerable.Range(1, 24).Select(i => $"set Level{i} LevelData {field} {v}").ToArray();

	/// <summary>The colours the game drew this frame within r of a point.</summary>
	static List<Color> ColoursNear(Vector3 at, float r) =>
		Engine.LastFrame.Where(d => d.Kind == "gl" && d.Points.Any(p => Vector3.Distance(p, at) < r)).Select(d => d.Color).ToList();

	[Fact]
	public void ProgressIsKeptAcrossRuns()
	{
		string prefs = NewPrefs();
		var host = Game.Start(prefs: prefs);
		var m = GameObject.Find("__Master").GetComponent<MasterScript>();
		// Checks the values a fresh prefs file gives before anything is saved: speed class 4, both
		// guide kinds on, camera distance 12, and record values 9999 and -1.
		Assert.Equal((4, true, true, 12f, 9999, -1), (m.currentSpeedClass, m.showGuideArcs, m.showGuideLines, m.camDist, m.recordDeathsS3, m.recordLevelsS7));
		// One frame runs first so the scene is set up before the level record is changed and
		// SaveProgress is sent.
		host.Do("frames 1", "set Level2 LevelData bestCompletedClass 5", "send _PlayerProgress SaveProgress");
		host.Quit();
		// Prefs are written as tab-separated name, type and value lines, and Level2's class 5 is
		// expected under the key Lev1_FinishSpeed.
		Assert.Contains("Lev1_FinishSpeed\tint\t5", File.ReadAllLines(prefs));

		host = Game.Start(prefs: prefs);
		// Hovering at 205 464 for two frames makes the second run draw the level title at that
		// point, which shows the saved record was loaded.
		string shown = host.Do("frames 1", "mouse 205 464", "frames 2", "show");
		Assert.Contains("text \"THE BEND\" at 205 464", shown);
		// A second text is expected at a fixed point up and to the left of the title.
		Assert.Contains("text \"¨\" at 174 433", shown);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Each entry is object, script, field and value separated by spaces, used once to set values
	/// before saving and, split on spaces, to read them back after the restart. Each value must
	/// print exactly as the field's ToString gives it, such as True or 15.5.
	/// </summary>
	static IEnumerable<string> Records()
	{
		yield return "Level5 LevelData bestPerfectedClass 3";
		yield return "Level24 LevelData bestAllShiniesClass 6";
		// Gives each of the seven speed classes its own death and level records, such as 13 deaths
		// and 23 levels for class 3, so a swapped slot fails.
		for (int s = 1; s <= 7; s++)
		{
			yield return $"__Master MasterScript recordDeathsS{s} {10 + s}";
			yield return $"__Master MasterScript recordLevelsS{s} {20 + s}";
		}
		yield return "__Master MasterScript enduranceRecord 33";
		foreach (var f in new[] { "invertColours", "musicTrail", "noCheckpoints", "wtf", "noTutorial" })
			yield return $"__Master MasterScript {f} True";
		yield return "__Master MasterScript showGuideArcs False";
		yield return "__Master MasterScript showGuideLines False";
		yield return "__Master MasterScript cruelCam CRUEL";
		yield return "__Master MasterScript camDist 15.5";
		yield return "__Master MasterScript currentSpeedClass 6";
		yield return "_PlayerProgress PlayerProgress shownSpeedChangeSuggestion True";
	}

	[Fact]
	public void EveryRecordAndSettingComesBackNextRun()
	{
		string prefs = NewPrefs();
		var host = Game.Start(prefs: prefs);
		// All the sets and the save go in one Do call; the second start then has to restore them
		// from prefs alone.
		host.Do(Records().Select(r => "set " + r).Append("send _PlayerProgress SaveProgress").ToArray());
		host.Quit();
		Game.Start(prefs: prefs).Do("frames 1");
		foreach (var w in Records().Select(r => r.Split(' ')))
		{
			// Matches the component by type name because the records name MasterScript, LevelData
			// and PlayerProgress in the same way.
			var script = GameObject.Find(w[0]).GetComponents<MonoBehaviour>().First(s => s.GetType().Name == w[1]);
			// Both sides carry the object and field names so a failure message says which record
			// came back wrong.
			Assert.Equal(w[0] + " " + w[2] + " " + w[3], w[0] + " " + w[2] + " " + script.GetType().GetField(w[2]).GetValue(script));
		}
	}

	[Fact]
	public void RecordsUnlockAchievements()
	{
		var host = Game.Start();
		// With every level finished at class 4, only achievements 0 and 1 unlock; the perfected
		// and shinies records at class 6 add 4 to 7.
		host.Do(AllLevels("bestCompletedClass", 4).Append("send _PlayerProgress CheckAchievements").ToArray());
		Assert.Equal("0,1", Unlocked());
		host.Do(AllLevels("bestPerfectedClass", 6).Concat(AllLevels("bestAllShiniesClass", 6)).Append("send _PlayerProgress CheckAchievements").ToArray());
		Assert.Equal("0,1,4,5,6,7", Unlocked());
	}

	// Every level at class 7 but the last, which has the given finish, no-crash and shinies classes.
	[Theory]
	[InlineData(7, 7, 7, "0,1,2,3,4,5,6,7")]
	[InlineData(0, 7, 7, "4,5,6,7")]
	[InlineData(6, 5, 1, "0,1,2,4,5,6")]
	[InlineData(3, 0, 7, "0,4")]
	[InlineData(5, 7, 0, "0,1,5")]
	public void EachLevelCountsTowardsItsThresholds(int finish, int perfect, int shinies, string unlocked)
	{
		var host = Game.Start();
		// All 24 levels get class 7 on all three records, then Level24 alone is lowered. For
		// example, finish 0 loses 0 to 3, while perfect and shinies at 7 keep 4 to 7.
		host.Do(AllLevels("bestCompletedClass", 7).Concat(AllLevels("bestPerfectedClass", 7)).Concat(AllLevels("bestAllShiniesClass", 7)).ToArray());
		host.Do($"set Level24 LevelData bestCompletedClass {finish}", $"set Level24 LevelData bestPerfectedClass {perfect}",
			$"set Level24 LevelData bestAllShiniesClass {shinies}", "send _PlayerProgress CheckAchievements");
		Assert.Equal(unlocked, Unlocked());
	}

	static int? TitleY(string shown, string title)
	{
		// Finds a line of the form text "TITLE" at x y and returns y, or null when the title was
		// not drawn.
		var line = shown.Split('\n').FirstOrDefault(l => l.StartsWith($"text \"{title}\" at "));
		return line == null ? null : int.Parse(line.Split(' ').Last());
	}

	[Fact]
	public void AnUnlockShowsItsPopupAndIsKept()
	{
		string prefs = NewPrefs();
		var host = Game.Start(prefs: prefs);
		const string title = "I'LL COME BACK FOR YOU!";
		// Ten frames after the unlock the title's y is over 600; 140 frames later it is under 560.
		// After 100 more frames the title and the icon copy are both gone.
		host.Do("frames 1", "send _Achievements Unlock 9", "frames 10");
		Assert.True(TitleY(host.Do("show"), title) > 600);
		host.Do("frames 140");
		Assert.True(TitleY(host.Do("show"), title) < 560);
		// The popup holds a clone of the achievement's icon, whose Ring is drawn as an overlay in
		// yellow.
		var ring = GameObject.Find("AchIcon9(Clone)").transform.Find("Ring");
		Assert.True(ring.GetComponent<DrawSelf>().isOverlay);
		Assert.Contains(Color.yellow, ColoursNear(ring.position, 0.3f));
		// The copy is an icon of 0.6, 2 units left of the window's centre, beside the title.
		var offset = ring.position - GameObject.Find("AchWindow").transform.position;
		// Rounding to two places keeps float error in the layout from failing the check.
		Assert.Equal((-2f, -0.2f), ((float)System.Math.Round(offset.x, 2), (float)System.Math.Round(offset.y, 2)));
		var drawn = Engine.LastFrame.Where(d => d.Kind == "gl" && d.Color == Color.yellow && Vector3.Distance(d.Points[0], ring.position) < 0.3f);
		// Every yellow point drawn near the ring lies 0.24 from its centre, to three places.
		Assert.All(drawn.SelectMany(d => d.Points), p => Assert.Equal(0.24f, Vector3.Distance(p, ring.position), 3));
		host.Do("frames 100");
		Assert.Null(TitleY(host.Do("show"), title));
		Assert.Null(GameObject.Find("AchIcon9(Clone)"));
		host.Quit();
		var saved = File.ReadAllLines(prefs).Where(l => l.StartsWith("Achievement")).ToList();
		// Quitting writes all 27 achievement keys, with 1 for unlocked and 0 for locked, so the
		// next start sees only 9.
		Assert.Equal(27, saved.Count);
		Assert.Contains("Achievement9\tint\t1", saved);
		Assert.Contains("Achievement26\tint\t0", saved);

		Game.Start(prefs: prefs);
		Assert.Equal("9", Unlocked());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UnlocksShowOneAfterTheOtherAndOnlyOnce()
	{
		var host = Game.Start();
		// Unlocks 9, then 10, then 9 again. Sampling every 15 frames and keeping only changes,
		// "9,10,-" means one popup each, in order, with none for the repeated unlock.
		host.Do("frames 1", "send _Achievements Unlock 9", "send _Achievements Unlock 10", "send _Achievements Unlock 9");
		var seen = new List<string>();
		for (int i = 0; i < 40; i++)
		{
			string shown = host.Do("frames 15", "show");
			string now = TitleY(shown, "I'LL COME BACK FOR YOU!") != null ? "9" : TitleY(shown, "I WOULD DIE FOR YOU!") != null ? "10" : "-";
			if (seen.Count == 0 || seen[^1] != now) seen.Add(now);
		}
		Assert.Equal("9,10,-", string.Join(",", seen));
		// Unlocking 10 again after its popup has gone brings no popup back.
		host.Do("send _Achievements Unlock 10", "frames 30");
		Assert.Null(TitleY(host.Do("show"), "I WOULD DIE FOR YOU!"));
	}

	[Theory]
	[InlineData(1, 1, "14")]
	[InlineData(2, 1, "")]
	[InlineData(1, 2, "")]
	public void OnlyAClickAtPixelOneOneIsSilly(float x, float y, string unlocked)
	{
		var host = Game.Start();
		host.Do("frames 1");
		host.Click(x, y);
		Assert.Equal(unlocked, Unlocked());
		// Only the click at 1,1 unlocks achievement 14, and its popup text is shown 60 frames
		// later.
		Assert.Equal(unlocked != "", host.Do("frames 60", "show").Contains("text \"THIS IS THE\\n\\nSILLY ACHIEVEMENT\""));
	}

	[Fact]
	public void TheLastAchievementUnlocksWithAllTheOthers()
	{
		var host = Game.Start();
		// Unlocks 1 to 26 except 25, leaving 0 locked; 25 follows only once 0, the last missing
		// one, is added.
		host.Do(Enumerable.Range(1, 26).Where(i => i != 25).Select(i => $"send _Achievements Unlock {i}").ToArray());
		Assert.False(Ach.IsUnlocked(25));
		host.Do("send _Achievements Unlock 0");
		Assert.True(Ach.IsUnlocked(25));
	}

	[Fact]
	public void MenuIconsShowUnlocks()
	{
		string prefs = NewPrefs();
		var host = Game.Start(prefs: prefs);
		host.Do("frames 2");
		// These positions come from the first run and are reused after the restart, so the menu
		// must place the icons in the same spots.
		Vector3 icon9 = GameObject.Find("AchievementIcon9").transform.position, icon10 = GameObject.Find("AchievementIcon10").transform.position;
		// A locked icon draws only in gray; once unlocked it draws yellow and white, and the
		// restart restores this from prefs while icon 10 stays gray.
		Assert.Equal(new[] { Color.gray }, ColoursNear(icon9, 0.3f).Distinct());
		host.Do("send _Achievements Unlock 9", "frames 1");
		Assert.Equal(new[] { Color.yellow, Color.white }, ColoursNear(icon9, 0.3f).Distinct());
		host.Quit();

		Game.Start(prefs: prefs).Do("frames 2");
		Assert.Equal(new[] { Color.yellow, Color.white }, ColoursNear(icon9, 0.3f).Distinct());
		Assert.Equal(new[] { Color.gray }, ColoursNear(icon10, 0.3f).Distinct());
	}
}
