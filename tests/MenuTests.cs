/*
 * Exercises the game's menus, level select, speed classes and the survival and endurance modes by
 * driving a running host with clicks, mouse moves and text commands, then reading back the drawn
 * screen, scene names, component fields and saved prefs. Each test starts its own game, optionally
 * from a prefs file built by Prefs, and many reach a level's startup screen through Tile. Screens
 * are checked as text from the "show" command. Tests that change screen state directly use "set"
 * and "send" commands on named objects, then run a frame before reading the result.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Menus, levels and game modes, run through the example's scenes (issue 4).</summary>
public class MenuTests
{
	/// <summary>
	/// Click targets: AX, BX and CX are the left, middle and right buttons on row BY, matching the
	/// "at 227 83", "at 400 83" and "at 573 83" labels checked below. ArrowX with UpY and DownY are
	/// the arrows above and below the speed-class number drawn at 729 261.
	/// </summary>
	const float AX = 227, BX = 400, CX = 573, BY = 83, ArrowX = 729, UpY = 291, DownY = 231;

	/// <summary>
	/// Writes each "key=value" pair as a tab-separated integer pref line in a fresh temp file and
	/// returns its path for Game.Start. For example, "Lev1_FinishSpeed=4" becomes
	/// "Lev1_FinishSpeed", "int", "4". Every "=" in an entry is replaced.
	/// </summary>
	static string Prefs(params string[] intPrefs)
	{
		string path = Path.GetTempFileName();
		File.WriteAllLines(path, intPrefs.Select(p => p.Replace("=", "\tint\t")));
		return path;
	}

	/// <summary>A run on the menu with tile n clicked: its level's startup screen.</summary>
	static Host Tile(int n, string prefs = null)
	{
		var host = Game.Start(prefs: prefs);
		host.Do("frames 1");
		// Tiles sit six to a row, 130 apart across and 99 apart down. Tile 2 lands at (205, 456),
		// the spot the first test clicks. Tile 21 lands at (335, 159).
		host.Click(75 + (n - 1) % 6 * 130, 456 - (n - 1) / 6 * 99);
		host.Do("frames 1");
		return host;
	}

	/// <summary>
	/// Each access looks the object up again by name, so after a scene load these return components
	/// from the new scene.
	/// </summary>
	static MasterScript Master => GameObject.Find("__Master").GetComponent<MasterScript>();
	static PlayMenusScript Menus => GameObject.Find("Player").GetComponent<PlayMenusScript>();
	static PlayerScript Player => GameObject.Find("Player").GetComponent<PlayerScript>();
	static Color MedalCol(string medal) => Part<DrawSelf>(medal, "Ring").col;
	static T Part<T>(string obj, string child) where T : Component => GameObject.Find(obj).transform.Find(child).GetComponent<T>();
	static string Shown(Host host) => host.Do("show");

	[Fact]
	public void LevelSelectShowsMarksAndLoadsATile()
	{
		var host = Game.Start(prefs: Prefs("Lev1_FinishSpeed=4", "Lev1_PerfectSpeed=5", "Lev1_ShinySpeed=3"));
		string menu = host.Do("frames 2", "show");
		Assert.Contains("text \"2\" at 205 464", menu);
		Assert.Equal(2, menu.Split("text \"-\"").Length - 1); // class 4: finish 4 and no-crash 5 marked, shinies 3 not

		// Hovering over tile 2's spot shows that level's name and its marks. It shows two symbols
		// and not the third, matching the two records met at class 4.
		string hovered = host.Do("mouse 205 456", "frames 1", "show");
		Assert.Contains("\"THE BEND\"", hovered);
		Assert.Contains("\"¨\"", hovered);
		Assert.Contains("\"O\"", hovered);
		Assert.DoesNotContain("\"$\"", hovered);
		Assert.Equal(Color.yellow, Part<VectorText>("Tile2", "Number").col);

		// The number on the tile named Tile23 is grey. Pressing and holding at (465, 160) shows
		// only the "NOT IN DEMO" note, and the menu scene stays loaded.
		Assert.Equal(Color.gray, Part<VectorText>("Tile23", "Number").col);
		Assert.Contains("\"NOT IN DEMO\" at 465 167", host.Do("mouse 465 160", "press mouse 0", "frames 2", "show"));
		Assert.Equal("menu_scene", Application.loadedLevelName);

		// The mouse is released first so the following click is a fresh press.
		host.Do("release mouse 0", "frames 1");
		host.Click(205, 456);
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal("NORMAL", Master.gameType);
		// Level indices are zero-based: level2 is index 1.
		Assert.Equal(1, Master.currentLevelIndex);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StartupScreenSetsTheSpeedClassAndStarts()
	{
		// The pref key "Lev1" belongs to index 1, so its finish record shows on the screen for
		// level 2.
		var host = Tile(2, Prefs("Lev1_FinishSpeed=4"));
		string shown = Shown(host);
		foreach (var text in new[] { "=== LEVEL 2 - THE BEND ===", "FINISHED:\\nSPEED 4", "NO-CRASH:\\nNO RECORD", "ALL-SHINIES:\\nNO RECORD",
			"\"PLAY\"", "\"MENU\"", "\"SET SPEED CLASS:\"", "\"4\" at 729 261" })
			Assert.Contains(text, shown);
		// With the class at 4, the finish medal is lit because the finish record was set at class
		// 4. The no-crash medal has no record and stays grey.
		Assert.Equal(Color.white, MedalCol("MedalFinish"));
		Assert.Equal(Color.gray, MedalCol("MedalNoCrash"));

		// Raising the class to 5 puts it above the class-4 record, so the finish medal greys.
		// Going back down to 4 relights it and resets the player's speeds.
		host.Click(ArrowX, UpY);
		Assert.Contains("\"5\" at 729 261", host.Do("frames 1", "show"));
		Assert.Equal((15f, 15f), (Player.topSpeed, Player.accelerationSpeed));
		Assert.Equal(Color.gray, MedalCol("MedalFinish"));
		host.Click(ArrowX, DownY);
		Assert.Equal((10f, 10f), (Player.topSpeed, Player.accelerationSpeed));
		Assert.Equal(Color.white, MedalCol("MedalFinish"));

		// The right button is MENU here. The test then opens tile 1 (75, 456), where the first
		// PLAY click shows HOW TO PLAY and a second click starts the level.
		host.Click(CX, BY);
		Assert.Equal("menu_scene", Application.loadedLevelName);
		host.Do("frames 1");
		host.Click(75, 456);
		host.Do("frames 1");
		host.Click(AX, BY);
		Assert.Contains("=== HOW TO PLAY ===", host.Do("frames 1", "show"));
		host.Click(AX, BY);
		string playing = host.Do("frames 1", "show");
		// Once play starts, no menu labels remain and the cursor is hidden and locked.
		Assert.DoesNotContain("PLAY\"", playing);
		Assert.DoesNotContain("MENU", playing);
		Assert.False(Screen.showCursor);
		Assert.True(Screen.lockCursor);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(UpY, 7, 30f)]
	[InlineData(DownY, 1, 3f)]
	public void SpeedClassStaysWithinOneToSeven(float arrowY, int cls, float topSpeed)
	{
		var host = Tile(2);
		// The class starts at 4, so six clicks go three past either end. The class and the
		// player's top speed must stay clamped at 7 or 1.
		for (int i = 0; i < 6; i++) host.Click(ArrowX, arrowY);
		Assert.Contains($"\"{cls}\" at 729 261", host.Do("frames 1", "show"));
		Assert.Equal(cls, Master.currentSpeedClass);
		Assert.Equal(topSpeed, Player.topSpeed);
	}

	[Fact]
	public void PauseScreenResumesRestartsAndQuits()
	{
		var host = Tile(2);
		// Sets the pause menu and the speed-change suggestion directly, then runs a frame so the
		// screen is drawn.
		string paused = host.Do("set Player PlayMenusScript menuToShow PAUSE", "set Player PlayMenusScript suggestSpeedChange true", "frames 1", "show");
		Assert.Contains("\"RESUME\" at 227 83", paused);
		Assert.Contains("\"RESTART\" at 400 83", paused);
		Assert.Contains("\"MENU\" at 573 83", paused);
		Assert.Contains("SORRY TO INTERRUPT", paused);
		// RESUME closes the menu and clears the suggestion flag.
		host.Click(AX, BY);
		Assert.Equal("NONE", Menus.menuToShow);
		Assert.False(Menus.suggestSpeedChange);

		Assert.Contains("LOOKS LIKE YOU LEFT", host.Do("set Player PlayMenusScript menuToShow PAUSE", "set Player PlayMenusScript idleMessage true", "frames 1", "show"));
		// RESTART reloads the same scene, which opens again on its startup screen.
		host.Click(BX, BY);
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal("STARTUP", Menus.menuToShow);

		host.Do("set Player PlayMenusScript menuToShow PAUSE", "frames 1");
		host.Click(CX, BY);
		Assert.Equal("menu_scene", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FinishScreenColoursMedalsAndGoesOn()
	{
		// The finish record at class 4 lights the finish medal. The shinies record at class 3 is
		// below the current class, so that medal stays grey.
		var host = Tile(2, Prefs("Lev1_FinishSpeed=4", "Lev1_ShinySpeed=3"));
		string finish = host.Do("set Player PlayMenusScript finishText WELL DONE", "set Player PlayMenusScript medalFinishText FIN",
			"set Player PlayMenusScript isRecordFinish true", "set Player PlayMenusScript menuToShow FINISH", "frames 1", "show");
		foreach (var text in new[] { "\"NEXT\" at 227 83", "\"RESTART\" at 400 83", "\"MENU\" at 573 83", "\"WELL DONE\"", "\"FIN\"" })
			Assert.Contains(text, finish);
		Assert.Equal(Color.gray, MedalCol("MedalShinies"));
		// While isRecordFinish is set, the medal's colour changes from one frame to the next.
		// Clearing the flag leaves it steady white.
		Color record = MedalCol("MedalFinish");
		host.Do("frames 1");
		Assert.NotEqual(record, MedalCol("MedalFinish"));
		host.Do("set Player PlayMenusScript isRecordFinish false", "frames 1");
		Assert.Equal(Color.white, MedalCol("MedalFinish"));

		// With fireworks on, every label, the medal ring and rectB are hidden. A click anywhere
		// (300, 300) brings the finish screen back.
		host.Do("set Player PlayMenusScript fireworks true", "frames 1");
		string hidden = Shown(host);
		foreach (var text in new[] { "NEXT", "RESTART", "MENU", "WELL DONE", "\"FIN\"" })
			Assert.DoesNotContain(text, hidden);
		Assert.False(Part<DrawSelf>("MedalFinish", "Ring").draw || Menus.rectB.draw);
		host.Click(300, 300);
		Assert.Contains("\"NEXT\"", host.Do("frames 1", "show"));

		host.Click(AX, BY);
		Assert.Equal("level3", Application.loadedLevelName);
		// Jumping to level index 23 and finishing there shows no NEXT button.
		host.Do("send __Master LoadLevel 23", "frames 2", "set Player PlayMenusScript menuToShow FINISH", "frames 1");
		Assert.DoesNotContain("NEXT", Shown(host));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FireworksEndAfterFourSeconds()
	{
		var host = Tile(2);
		// 235 and 245 frames bracket 240 frames, which is four seconds at 60 frames a second. The
		// buttons are still hidden just before that point and shown just after.
		host.Do("set Player PlayMenusScript menuToShow FINISH", "set Player PlayMenusScript fireworks true", "frames 235");
		Assert.DoesNotContain("RESTART", Shown(host));
		Assert.Contains("RESTART", host.Do("frames 10", "show"));
	}

	/// <summary>The demo ends at level 21: its tile loads, but its finish screen offers no NEXT and a click there does nothing.</summary>
	[Fact]
	public void DemoEndsAtLevel21()
	{
		var host = Tile(21);
		Assert.Equal("level21", Application.loadedLevelName);
		host.Do("set Player PlayMenusScript menuToShow FINISH", "frames 1");
		Assert.DoesNotContain("NEXT", Shown(host));
		// The NEXT spot is clicked anyway. After two frames the scene and index have not changed.
		host.Click(AX, BY);
		host.Do("frames 2");
		Assert.Equal(("level21", 20), (Application.loadedLevelName, Master.currentLevelIndex));
	}

	[Fact]
	public void SurvivalRunsLevelByLevelUntilGivenUp()
	{
		var host = Game.Start();
		// BeginSurvival starts at level1 with 10 lives. ROCK ON! and GIVE UP take the left and
		// right buttons.
		string start = host.Do("frames 1", "send __Master BeginSurvival", "frames 2", "show");
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(10, Master.survivalLives);
		foreach (var text in new[] { "=== SURVIVAL MODE ===", "YOU HAVE 10 LIVES", "\"ROCK ON!\" at 227 83", "\"GIVE UP\" at 573 83" })
			Assert.Contains(text, start);

		Assert.Contains("\"NEXT...\" at 400 83", host.Do("set Player PlayMenusScript menuToShow SURVIVALFINISH", "frames 1", "show"));
		// NEXT... moves on to level2, whose startup text counts one level survived. Any one of the
		// six encouragement lines is accepted.
		host.Click(BX, BY);
		string level2 = host.Do("frames 1", "show");
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Contains("=== LEVEL 2 ===\\n\\n\\n1 OF 24 LEVELS SURVIVED.\\n\\n10 LIVES REMAINING.", level2);
		Assert.Contains(new[] { "ARE YOU READY?", "PREPARE YOURSELF!", "DO YOUR BEST!", "GIVE IT YOUR ALL!", "DON'T BLINK!", "MAKE IT COUNT!" }, level2.Contains);

		// Adding 15 to 10 lives gives 20, not 25, and reaching 20 sets Achievement20.
		host.Do("send __Master AddSurvivalLives 15");
		Assert.Equal(20, Master.survivalLives);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement20", 0));

		// GIVE UP ends the run. The one level survived is saved under the default class 4's key.
		host.Click(CX, BY);
		string over = host.Do("frames 1", "show");
		Assert.Contains("=== SURVIVAL OVER ===\\n\\n\\nSURVIVED 1 OF 24 LEVELS.", over);
		Assert.Contains("\"MENU\" at 400 83", over);
		Assert.Equal(1, PlayerPrefs.GetInt("SurvivalLevels_S4", 0));
		host.Click(BX, BY);
		Assert.Equal("menu_scene", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(9, 19, 0)]
	[InlineData(10, 20, 1)]
	public void SurvivalLivesStopAtTwenty(int added, int lives, int achievement)
	{
		var host = Game.Start();
		// From 10 lives, adding 9 gives 19 without the achievement, while adding 10 reaches 20 and
		// unlocks it.
		host.Do("frames 1", "send __Master BeginSurvival", "frames 2", $"send __Master AddSurvivalLives {added}");
		Assert.Equal(lives, Master.survivalLives);
		Assert.Equal(achievement, PlayerPrefs.GetInt("Achievement20", 0));
	}

	[Fact]
	public void SurvivalEndsOnlyBelowNoLives()
	{
		var host = Game.Start();
		host.Do("frames 1", "send __Master BeginSurvival", "frames 2");
		// Ten lost lives leave zero, and the run continues on its startup screen. Only the
		// eleventh loss ends survival.
		for (int i = 0; i < 10; i++) host.Do("send __Master SurvivalLoseLife");
		Assert.Equal("STARTUP", Menus.menuToShow);
		host.Do("send __Master SurvivalLoseLife");
		Assert.Contains("=== SURVIVAL OVER ===", host.Do("frames 1", "show"));
	}

	/// <summary>A survival run's records go to its speed class alone, a better old record stays, and the fewest deaths count only for a run that clears every level.</summary>
	[Theory]
	[InlineData(1, 1, -1)] [InlineData(2, 1, -1)] [InlineData(3, 1, -1)] [InlineData(4, 1, 24)]
	[InlineData(5, 1, -1)] [InlineData(6, 1, -1)] [InlineData(7, 1, -1)] [InlineData(4, 24, 5)]
	public void SurvivalRecordsAreKeptPerSpeedClass(int cls, int cleared, int oldRecord)
	{
		// The speed class and an old level record for that class are preset. A -1 record loses to
		// any run, while an old 24 outlasts a one-level run.
		string prefs = Prefs($"SpeedClass={cls}", $"SurvivalLevels_S{cls}={oldRecord}");
		var host = Game.Start(prefs: prefs);
		host.Do("frames 1", "send __Master BeginSurvival", "frames 2");
		// Clearing all 24 levels ends the run on its own. A shorter run is ended with EndSurvival.
		for (int i = 0; i < cleared; i++) host.Do("send __Master NextSurvivalLevel", "frames 1");
		if (cleared < 24) host.Do("send __Master EndSurvival");
		Assert.Contains(cleared < 24 ? $"SURVIVED {cleared} OF 24" : "ALL 24 LEVELS BESTED!\\n\\nDIED 0 TIMES.", host.Do("frames 1", "show"));
		host.Quit();

		// A fresh start on the same prefs file must read back the saved records. Keys never
		// written fall back to the defaults -1 and 9999, so the other six classes are shown
		// untouched.
		Game.Start(prefs: prefs).Do("frames 1");
		for (int k = 1; k <= 7; k++)
		{
			Assert.Equal(k == cls ? System.Math.Max(cleared, oldRecord) : -1, PlayerPrefs.GetInt($"SurvivalLevels_S{k}", -1));
			Assert.Equal(k == cls && cleared == 24 ? 0 : 9999, PlayerPrefs.GetInt($"SurvivalDeaths_S{k}", 9999));
		}
	}

	/// <summary>
	/// Looks for the clones EnduranceLevel0 to EnduranceLevel7 and requires exactly one to exist,
	/// so only one level piece may be live at a time.
	/// </summary>
	static EnduranceLevel CurrentLevel()
	{
		var levels = Enumerable.Range(0, 8).Select(i => GameObject.Find($"EnduranceLevel{i}(Clone)")).Where(g => g != null).ToList();
		Assert.Single(levels);
		return levels[0].GetComponent<EnduranceLevel>();
	}

	[Fact]
	public void EnduranceChainsLevelsThroughPortals()
	{
		var host = Game.Start();
		string start = host.Do("frames 1", "send __Master BeginEndurance", "frames 2", "show");
		Assert.Equal("EnduranceScene", Application.loadedLevelName);
		Assert.Contains("=== ENDURANCE ===\\n\\n\\nPORTALS ARE POINTS, HIT THEM.", start);

		var level = CurrentLevel();
		// The player faces right when the level is entered from direction 3, and left otherwise.
		Assert.Equal(level.entranceDirection == 3 ? Vector3.right : Vector3.left, Player.horizDirection);
		var seen = new System.Collections.Generic.List<string> { level.name };
		for (int portals = 1; portals <= 4; portals++)
		{
			var exit = level.Exit.transform.position;
			// Moving the player onto the exit counts a portal and swaps in the next piece. Pieces
			// alternate between x = 100 and x = 0, each entered from the side the last one exited.
			// A piece never repeats either of the last two, and the player is placed at its
			// entrance.
			host.Do($"move Player {exit.x} {exit.y} 0", "frames 2");
			var next = CurrentLevel();
			Assert.Equal(portals, GameObject.Find("_EnduranceControl").GetComponent<EnduranceControl>().portalsHit);
			Assert.Equal(portals % 2 * 100, next.transform.position.x);
			Assert.Equal(level.exitDirection, next.entranceDirection);
			Assert.DoesNotContain(next.name, seen.TakeLast(2));
			Assert.Equal(next.Entrance.transform.position, GameObject.Find("Player").transform.position);
			seen.Add(next.name);
			level = next;
		}

		string over = host.Do("send __Master EnduranceCrash", "frames 1", "show");
		foreach (var text in new[] { "=== ENDURANCE OVER ===\\n\\n\\nSCORE: 4 PORTALS\\n\\nRECORD: 4 PORTALS", "\"AGAIN\" at 227 83", "\"MENU\" at 573 83" })
			Assert.Contains(text, over);
		// AGAIN reloads the scene with the count back at 0. A crash at once then scores 0 and
		// leaves the record at 4.
		host.Click(AX, BY);
		Assert.Equal(("EnduranceScene", 0), (Application.loadedLevelName, GameObject.Find("_EnduranceControl").GetComponent<EnduranceControl>().portalsHit));
		Assert.Contains("RECORD: 4 PORTALS", host.Do("frames 1", "send __Master EnduranceCrash", "frames 1", "show"));
		Assert.Equal(4, PlayerPrefs.GetInt("EnduranceRecord", 0));
		host.Click(CX, BY);
		Assert.Equal("menu_scene", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Chains of 30, 50 and 70 portals unlock achievements 11, 12 and 13, and nothing else does.</summary>
	[Fact]
	public void PortalChainsUnlockTheirAchievements()
	{
		var host = Game.Start();
		host.Do("frames 1", "send __Master BeginEndurance", "frames 2");
		var ach = GameObject.Find("_Achievements").GetComponent<AchievementScript>();
		// Each pair presets the count, and one portal more reaches 29, 30, 50 or 70. Unlocks
		// persist, so after 50 both 11 and 12 are set, and 29 unlocks nothing.
		foreach (var (before, unlocked) in new[] { (28, -1), (29, 11), (49, 12), (69, 13) })
		{
			var exit = CurrentLevel().Exit.transform.position;
			host.Do($"set _EnduranceControl EnduranceControl portalsHit {before}", $"move Player {exit.x} {exit.y} 0", "frames 2");
			for (int id = 11; id <= 13; id++) Assert.Equal(id <= unlocked, ach.IsUnlocked(id));
		}
	}

	/// <summary>Both start directions come up, each turning the player and picking a first level that enters that way.</summary>
	[Fact]
	public void EnduranceStartsEitherWay()
	{
		var host = Game.Start();
		host.Do("frames 1");
		var directions = new System.Collections.Generic.HashSet<int>();
		// Ten runs must between them show both entrance directions, 1 and 3, and no other.
		// Direction 3 turns the player up and right, and 1 down and left.
		for (int run = 0; run < 10; run++)
		{
			host.Do("send __Master BeginEndurance", "frames 2");
			int dir = CurrentLevel().entranceDirection;
			Assert.Equal(dir == 3 ? Vector3.up : Vector3.down, Player.vertDirection);
			Assert.Equal(dir == 3 ? Vector3.right : Vector3.left, Player.horizDirection);
			directions.Add(dir);
		}
		Assert.Equal(new[] { 1, 3 }, directions.OrderBy(d => d));
	}
}
