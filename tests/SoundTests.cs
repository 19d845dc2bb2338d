/*
 * Checks music and sound effects through the host's show output. In that output, each started
 * sound is a line "sound clip on source volume v pitch p" and on-screen text is "text "..." at x
 * y". The music tests cover playlist order, muted tracks, the n skip key and m mute key, the
 * playing-track mark, pitch under time warp, the visualiser samples, and keeping settings across a
 * restart. The effect tests cover each named effect's clip, random clips and pitches, and effects
 * that play nothing. Tests that preload or keep settings write their own temp prefs file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
	static MusicScript Music => GameObject.Find("_Music").GetComponent<MusicScript>();
	/// <summary>
	/// Holds the key for one frame and then releases it for one frame, so the game sees the key
	/// down and up on separate frames.
	/// </summary>
	static string Press(Host host, string key) => host.Do("press " + key, "frames 1", "release " + key, "frames 1");
	static IEnumerable<string> Sounds(string shown) => shown.Split('\n').Where(l => l.StartsWith("sound "));

	/// <summary>The tunes that started, as "3,4".</summary>
	static string Tunes(string shown) => string.Join(",", shown.Split('\n')
		.Where(l => l.StartsWith("sound tune") && l.Contains(" on _Music ")).Select(l => l.Substring(10, 1)));

	/// <summary>The screen positions of the track marks shown.</summary>
	static string Marks(string shown) => string.Join(";", shown.Split('\n').Where(l => l.StartsWith("text \"$\" at ")).Select(l => l.Substring(12)));

	static Host WithMutedTracks(string muted)
	{
		string prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		// Writes one MuteTrack_c line per character, so "34" mutes tracks 3 and 4; only
		// single-digit track numbers fit.
		File.WriteAllLines(prefs, muted.Select(c => $"MuteTrack_{c}\tint\t1"));
		return Game.Start(prefs: prefs);
	}

	[Fact]
	public void MusicPlaysThroughThePlaylist()
	{
		var host = Game.Start();
		// Tune 2 starts with the program; 310 frames later the playlist has moved on to tune 3,
		// and its mark is drawn at 265 77.
		Assert.Equal("2", Tunes(host.Do("show")));
		string shown = host.Do("frames 310", "show");
		Assert.Equal("3", Tunes(shown));
		Assert.Equal("265 77", Marks(shown));
		Assert.Empty(Engine.Errors);
	}

	// Tune 2 (5 s) starts with the program; then 10 s of play.
	[Theory]
	[InlineData("", "3")]
	[InlineData("3", "4")]
	[InlineData("34567", "0,1")]
	[InlineData("01234567", "")]
	public void MutedTracksAreSkippedAndThePlaylistStartsAgain(string muted, string played)
	{
		var host = WithMutedTracks(muted);
		// A first show takes up tune 2's start-up line, so the later show lists only the tunes
		// started during the 600 frames.
		host.Do("show");
		string shown = host.Do("frames 600", "show");
		Assert.Equal(played, Tunes(shown));
		// Exactly one track mark is drawn while anything plays, and none when every track is
		// muted.
		Assert.Equal(played == "" ? 0 : 1, Marks(shown).Split(';', System.StringSplitOptions.RemoveEmptyEntries).Length);
		Assert.Equal(played != "", GameObject.Find("_Music").audio.isPlaying);
	}

	[Fact]
	public void SkipAndMuteKeys()
	{
		var host = Game.Start();
		host.Do("frames 60", "show");
		// The n press at frame 60 skips to tune 3, but a second press 30 frames later starts
		// nothing.
		Press(host, "n");
		Assert.Equal("3", Tunes(host.Do("show")));
		host.Do("frames 30");
		Press(host, "n");
		Assert.Equal("", Tunes(host.Do("show")));
		// After one m press the X at 582 77 is absent and the samples peak at 0.7; after a second
		// press the X is drawn and every sample is 0.
		Press(host, "m");
		Assert.DoesNotContain("text \"X\" at 582 77", host.Do("show"));
		Assert.Equal(0.7f, Music.samples.Max(), 2);
		Press(host, "m");
		Assert.Contains("text \"X\" at 582 77", host.Do("show"));
		Assert.All(Music.samples, s => Assert.Equal(0f, s));
	}

	[Theory]
	[InlineData(55, "")]
	[InlineData(65, "4")]
	public void ASkipWaitsOneSecondAfterTheLastChange(int frames, string played)
	{
		var host = Game.Start();
		host.Do("frames 60");
		Press(host, "n");
		// The first Press takes two frames, so the second press lands the given number of frames
		// after the first. At 55 it is too soon and starts nothing; at 65 it moves on from 3 to 4.
		host.Do("show", $"frames {frames - 2}");
		Press(host, "n");
		Assert.Equal(played, Tunes(host.Do("show")));
	}

	[Theory]
	[InlineData(1f)]
	[InlineData(0.5f)]
	[InlineData(0f)]
	public void MutedVisualiserSamplesAreASineMovingWithTheTimeWarp(float warp)
	{
		var host = Game.Start();
		host.Do("frames 60", $"set __Master MasterScript timeWarp {warp}", "press m", "frames 3");
		var s = Music.samples;
		Assert.Equal(128, s.Length);
		// Sample i is 0.7·sin(0.3·warp + 0.1·i); with warp 0, sample 10 is 0.7·sin(1), about
		// 0.589.
		for (int i = 0; i < s.Length; i++) Assert.Equal(0.7f * Mathf.Sin(0.3f * warp + 0.1f * i), s[i], 4);
	}

	[Fact]
	public void AChosenTunePlaysAndIsMarked()
	{
		var host = Game.Start();
		// Both starts appear in one output: tune 2 from start-up and tune 3 from PlayTrack.
		string shown = host.Do("frames 2", "show", "send _Music PlayTrack 3", "show");
		Assert.Equal("2,3", Tunes(shown));
		Assert.Equal("265 77", Marks(shown));
	}

	/// <summary>Sets the order, builds the playlist and skips through 15 tunes.</summary>
	static List<int> Skip15(string order)
	{
		var host = Game.Start();
		// The playback order is set by name and the playlist is rebuilt before skipping. The 60
		// frames after each press keep the next skip past the wait.
		host.Do("frames 60", $"set _Music MusicScript playback {order}", "send _Music BuildPlaylist", "show");
		var played = new List<int>();
		for (int i = 0; i < 15; i++)
		{
			Press(host, "n");
			// Tunes must show exactly one started tune per skip, or int.Parse fails.
			played.Add(int.Parse(Tunes(host.Do("show", "frames 60"))));
		}
		return played;
	}

	[Fact]
	public void ShufflePlaysEachTuneOnceBeforeAnyAgain()
	{
		// The list's first slot comes after the playing tune, so the next list begins at the 8th skip.
		var played = Skip15("SHUFFLE");
		// The first 7 skips are all different; skips 8 to 15 hold each of 0 to 7 once, but not in
		// plain order.
		Assert.Equal(7, played.Take(7).Distinct().Count());
		Assert.Equal(Enumerable.Range(0, 8), played.Skip(7).OrderBy(t => t));
		Assert.NotEqual(Enumerable.Range(0, 8), played.Skip(7));
	}

	[Fact]
	public void SequenceAndRandomOrders()
	{
		// In sequence the first skip plays 1, then the count climbs and wraps from 7 back to 0.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 0, 1, 2, 3, 4, 5, 6, 7 }, Skip15("SEQUENCE"));
		var random = Skip15("RANDOM");
		Assert.True(random.Skip(7).Distinct().Count() < 8, "a random list draws each entry, so it repeats tunes");
		Assert.All(random, t => Assert.InRange(t, 0, 7));
	}

	[Fact]
	public void MusicSettingsAreKept()
	{
		string prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		var host = Game.Start(prefs: prefs);
		host.Do("frames 2", "set _Sound SoundScript playSFX False", "set _Music MusicScript playback RANDOM");
		Press(host, "m");
		// Track 5 and both volumes are set directly on fields and sources, so only the save done
		// at Quit can carry them into the next run.
		Music.mutedTracks[5] = true;
		GameObject.Find("_Music").audio.volume = 0.4f;
		GameObject.Find("_Sound").audio.volume = 0.6f;
		host.Quit();

		Game.Start(prefs: prefs);
		var m = Music;
		// After the restart the music is muted on both the script and its source, playback stays
		// RANDOM, the volumes return as 0.4 and 0.6, and effects stay off.
		Assert.Equal((true, true, "RANDOM", 0.4f, 0.6f, false), (m.muted, m.audio.mute, m.playback, m.audio.volume,
			GameObject.Find("_Sound").audio.volume, GameObject.Find("_Sound").GetComponent<SoundScript>().playSFX));
		Assert.Equal("5", string.Join(",", Enumerable.Range(0, 8).Where(i => m.mutedTracks[i])));
	}

	[Theory]
	[InlineData(null, "1", "1")]
	[InlineData(null, "0.5", "0.8")]
	[InlineData(null, "2", "0.8")]
	[InlineData("leapfrog", "1", "1.3352")]
	[InlineData("leapfrog", "0.5", "1.3352")]
	public void MusicPitch(string scene, string warp, string pitch)
	{
		var host = Game.Start(scene);
		string shown = host.Do("frames 2", $"set __Master MasterScript timeWarp {warp}", "frames 1", "show", "send _Music PlayTrack 3", "show");
		// With no scene given, pitch is 1 at warp 1 and 0.8 at both 0.5 and 2; in leapfrog it is
		// 1.3352 whatever the warp.
		Assert.Contains($"sound tune3 on _Music volume 1 pitch {pitch}\n", shown);
	}

	[Theory]
	[InlineData("crash", "crash on _Sound volume 0.5 pitch 1")]
	[InlineData("boost", "boost on _Sound volume 0.5 pitch 1")]
	[InlineData("bimA", "bim on _Sound volume 0.5 pitch 1")]
	[InlineData("bimB", "bim on _Sound volume 0.5 pitch 1.1")]
	[InlineData("checkpoint", "checkpoint on _Sound volume 0.5 pitch 1")]
	[InlineData("turn", "turn on _Sound volume 0.5 pitch 1")]
	[InlineData("corner", "corner on _Sound volume 0.5 pitch 1")]
	[InlineData("cSwitchA", "cSwitchA on _Sound volume 0.5 pitch 1")]
	[InlineData("cSwitchB", "cSwitchB on _Sound volume 0.5 pitch 1")]
	[InlineData("finish", "finish on _Sound volume 0.5 pitch 1")]
	public void SoundEffectsPlayTheirClip(string name, string sound)
	{
		var host = Game.Start();
		// The bimB play and show first take up earlier output, so the next show holds just the
		// named effect's line; bimA and bimB share the bim clip, with B at pitch 1.1.
		host.Do("frames 2", "set _Sound SoundScript sfx_volume 0.5", "send _Sound PlaySFX bimB", "show");
		Assert.Equal(new[] { $"sound {sound}" }, Sounds(host.Do($"send _Sound PlaySFX {name}", "show")));
	}

	/// <summary>The distinct sounds of 70 plays of an effect, as "clip on source volume pitch".</summary>
	static string[] Played(Host host, string name) =>
		host.Do(Enumerable.Repeat($"send _Sound PlaySFX {name}", 70).Append("show").ToArray())
			.Split('\n').Where(l => l.StartsWith("sound ")).Distinct().OrderBy(l => l, System.StringComparer.Ordinal).ToArray();

	[Fact]
	public void RandomEffectsPickTheirClipsAndPitches()
	{
		string prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		// The prefs file sets the effects volume to 0.5 before start, and 70 plays of a random
		// effect make it very likely that every clip and pitch turns up.
		File.WriteAllText(prefs, "SFXVolume\tfloat\t0.5\n");
		var host = Game.Start(prefs: prefs);
		host.Do("frames 2", "set _Sound SoundScript sfx_volume 0.5", "show");
		// The effects' volume setting is _Sound's own volume; the ding and graze sources keep theirs.
		Assert.Equal(new[] { "A", "B", "C" }.Select(c => $"sound firework{c} on _Sound volume 0.25 pitch 1"), Played(host, "firework"));
		// Graze uses the firework clips on its own source at 0.04, and ting plays on _Ding at
		// seven pitches from 1 up to 1.8881.
		Assert.Equal(new[] { "A", "B", "C" }.Select(c => $"sound firework{c} on _Graze volume 0.04 pitch 1"), Played(host, "graze"));
		Assert.Equal(new[] { "1", "1.1223", "1.2599", "1.3352", "1.4985", "1.6819", "1.8881" }.Select(p => $"sound ting on _Ding volume 0.5 pitch {p}"),
			Played(host, "ting"));
	}

	[Fact]
	public void UnknownOrSwitchedOffEffectsPlayNothing()
	{
		var host = Game.Start();
		host.Do("frames 2", "show");
		// An unknown name plays nothing, and with playSFX off neither crash nor ting plays, even
		// though ting uses its own _Ding source.
		Assert.Empty(Sounds(host.Do("send _Sound PlaySFX nope", "show")));
		Assert.Empty(Sounds(host.Do("set _Sound SoundScript playSFX False", "send _Sound PlaySFX crash", "send _Sound PlaySFX ting", "show")));
	}
}
