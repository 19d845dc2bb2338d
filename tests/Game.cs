using System.IO;
using System.Linq;

/// <summary>Runs the example as the program joins the scripts: its host, its scenes, typed commands.</summary>
public static class Game
{
	/// <summary>A fresh run of the example with a prefs file of its own (a new user unless given one).</summary>
	public static Host Start(string scene = null, string prefs = null)
	{
		var host = new Host();
		host.Start(scene, prefs ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		return host;
	}

	public static string Do(this Host host, params string[] lines) => string.Concat(lines.Select(host.Run));

	/// <summary>"Click X": the mouse over it, press, a frame, release, a frame.</summary>
	public static string Click(this Host host, float x, float y) =>
		host.Do($"mouse {x} {y}", "press mouse 0", "frames 1", "release mouse 0", "frames 1");
}
