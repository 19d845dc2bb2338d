// The start: `dotnet run --project example [SCENE] [--prefs FILE]`, then typed commands, one to a line.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		string scene = null, prefs = "playerprefs.txt";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else scene = args[i];
		}
		var host = new Host();
		host.Start(scene, prefs);
		string line;
		while ((line = Console.ReadLine()) != null) Console.Write(host.Run(line));
		host.Quit();
	}
}
