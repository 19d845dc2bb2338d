// The engine host's part: builds the boot scene, runs the frames and takes typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Host
{
	public const float FrameTime = 1f / 60;
	string prefsPath;

	/// <summary>Builds the boot scene with a fixed seed, runs its first frame, then loads scene if given.</summary>
	public void Start(string scene, string prefsFile)
	{
		prefsPath = prefsFile;
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		PlayerPrefs.ReadFile(prefsPath);
		Scenes.Register();
		Engine.Boot("boot");
		Engine.Frame(FrameTime);
		if (scene != null) Application.LoadLevel(scene);
	}

	/// <summary>The end of the input: scripts get OnApplicationQuit, then the prefs are written.</summary>
	public void Quit()
	{
		Engine.Quit();
		PlayerPrefs.WriteFile(prefsPath);
	}

	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	/// <summary>Carries out one command line and returns what it prints.</summary>
	public string Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return "";
		string rest = w.Length > 1 ? line.Trim().Substring(w[0].Length).Trim() : "";
		try
		{
			switch (w[0])
			{
				case "mouse": Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0); return "";
				case "press": Input.Press(rest); return "";
				case "release": Input.Release(rest); return "";
				case "frames": for (int i = int.Parse(w[1], inv); i > 0; i--) Engine.Frame(FrameTime); return "";
				case "load": Application.LoadLevel(w[1]); return "";
				case "move": return Find(w[1], out GameObject m) ? Do(() => m.transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4]))) : $"no object {w[1]}\n";
				case "send": return Send(w);
				case "set": return Set(w);
				case "show": return Show();
				case "snap": File.WriteAllText(w[1], Snap.Svg()); return $"wrote {w[1]}\n";
				default: return $"unknown command {w[0]}\n";
			}
		}
		catch (Exception) { return $"bad command: {line}\n"; }
	}

	static string Do(Action a) { a(); return ""; }
	static float F(string s) => float.Parse(s, inv);

	static bool Find(string name, out GameObject go) => (go = GameObject.Find(name)) != null;

	static object Convert(string value, Type type)
	{
		if (type == typeof(int)) return int.Parse(value, inv);
		if (type == typeof(float)) return F(value);
		if (type == typeof(bool)) return bool.Parse(value);
		return value;
	}

	/// <summary>Calls a public method of a script on the object, as a button or another script would.</summary>
	static string Send(string[] w)
	{
		if (!Find(w[1], out GameObject go)) return $"no object {w[1]}\n";
		foreach (var script in go.GetComponents<MonoBehaviour>())
		{
			var m = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == w[2] && x.GetParameters().Length == (w.Length > 3 ? 1 : 0));
			if (m == null) continue;
			try { m.Invoke(script, w.Length > 3 ? new[] { Convert(w[3], m.GetParameters()[0].ParameterType) } : null); }
			catch (TargetInvocationException e) { return $"{m.Name}: {e.InnerException.GetType().Name}: {e.InnerException.Message}\n"; }
			return "";
		}
		return $"no method {w[2]} on {w[1]}\n";
	}

	/// <summary>Sets a public field of a script, as the engine's inspector would.</summary>
	static string Set(string[] w)
	{
		if (!Find(w[1], out GameObject go)) return $"no object {w[1]}\n";
		var script = go.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().Name == w[2]);
		var field = script?.GetType().GetField(w[3], BindingFlags.Public | BindingFlags.Instance);
		if (field == null) return $"no field {w[2]}.{w[3]} on {w[1]}\n";
		field.SetValue(script, Convert(string.Join(" ", w.Skip(4)), field.FieldType));
		return "";
	}

	/// <summary>The scene's name, the texts the main camera's draw list drew, the sounds started.</summary>
	static string Show()
	{
		var s = new StringBuilder($"scene: {Application.loadedLevelName}\n");
		var cam = Camera.main;
		var list = cam == null ? null : cam.GetComponent<DrawSelfList>();
		if (list != null)
			foreach (var t in list.inSceneTexts.Concat(list.texts).Concat(list.overlayTexts))
			{
				if (t == null || !t.draw || string.IsNullOrEmpty(t.displayText)) continue;
				Vector3 p = cam.WorldToScreenPoint(t.transform.position);
				s.Append($"text \"{t.displayText.Replace("\n", "\\n")}\" at {Mathf.RoundToInt(p.x)} {Mathf.RoundToInt(p.y)}\n");
			}
		foreach (var sound in Engine.Sounds) s.Append($"sound {sound}\n");
		Engine.Sounds.Clear();
		return s.ToString();
	}
}
