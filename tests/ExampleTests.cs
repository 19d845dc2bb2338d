/*
 * Drives the example through Game.Start and typed commands, then checks the text those commands
 * return. Each test starts its own Host, with a new prefs path unless it passes one. It then
 * asserts on the shown text, a written file, or Engine.Errors.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start: the example builds the scenes, runs the frames and takes typed commands.</summary>
public class ExampleTests
{
	[Fact]
	public void StartShowsTheMenuWithItsTwentyFourTiles()
	{
		string shown = Game.Start().Do("frames 60", "show");
		Assert.StartsWith("scene: menu_scene\n", shown);
		// The menu's 24 tiles are found by their number texts.
		for (int n = 1; n <= 24; n++) Assert.Contains($"text \"{n}\" at", shown);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GivenSceneLoadsAfterTheBootFrame()
	{
		string shown = Game.Start("leapfrog").Do("frames 2", "show");
		Assert.Contains("scene: leapfrog", shown);
		Assert.Contains("text \"LEAPFROG\"", shown);
		Assert.Contains("text \"1P MODE (TAB TO CHANGE)\"", shown);
	}

	[Fact]
	public void TheSeedIsFixedSoARunRepeats() =>
		Assert.Equal(Game.Start("level3").Do("frames 90", "show"), Game.Start("level3").Do("frames 90", "show"));

	[Fact]
	public void SnapWritesTheFrameAsAPicture()
	{
		string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".svg");
		Game.Start().Do("frames 3", $"snap {file}");
		string svg = File.ReadAllText(file);
		Assert.StartsWith("<svg", svg);
		Assert.Contains("<rect width=\"800\" height=\"600\"", svg);
		// Split yields one more piece than there are separators, so more than 100 pieces means at
		// least 100 polylines.
		Assert.True(svg.Split("<polyline").Length > 100);
	}

	[Fact]
	public void UnknownCommandsAndObjectsAreSaidAndTheRunGoesOn()
	{
		var host = Game.Start();
		// Bad input returns one line of text and the run goes on, as the later frame and show
		// prove.
		Assert.Equal("unknown command jump\n", host.Run("jump"));
		Assert.Equal("no object Nobody\n", host.Run("send Nobody Play"));
		Assert.Equal("no method Fly on __Master\n", host.Run("send __Master Fly"));
		Assert.Equal("no field MasterScript.speed on __Master\n", host.Run("set __Master MasterScript speed 3"));
		host.Do("frames 2");
		// After the scene has loaded, a value that cannot be set and a folder that does not exist
		// both give "bad command".
		Assert.Equal("bad command: set MenuWave MusicWaveDraw col red\n", host.Run("set MenuWave MusicWaveDraw col red"));
		Assert.Equal("bad command: snap nosuchfolder/x.svg\n", host.Run("snap nosuchfolder/x.svg"));
		Assert.StartsWith("scene: menu_scene", host.Do("frames 1", "show"));
	}

	[Fact]
	public void PrefsAreReadAtTheStartAndWrittenAtTheEnd()
	{
		string prefs = Path.GetTempFileName();
		// Prefs lines are tab-separated name, type and value. A preset SpeedClass must survive the
		// rewrite at Quit alongside the new CamDist.
		File.WriteAllText(prefs, "SpeedClass\tint\t6\n");
		var host = Game.Start(prefs: prefs);
		host.Do("frames 2", "set __Master MasterScript camDist 15", "send _PlayerProgress SaveProgress");
		host.Quit();
		var lines = File.ReadAllLines(prefs);
		Assert.Contains("SpeedClass\tint\t6", lines);
		Assert.Contains("CamDist\tfloat\t15", lines);
	}
}
