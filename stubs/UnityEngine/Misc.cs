// A stand-in for the Unity engine's input, time, scenes, settings, sound and animation: plain
// holders of what the scripts set, with the engine behaviour they rely on. Not the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { Mouse0 }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup => time;
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>(), released = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		public static Vector3 mousePosition;

		internal static void Reset() { held.Clear(); pressed.Clear(); released.Clear(); down.Clear(); up.Clear(); mousePosition = Vector3.zero; }
		/// <summary>The host's typed input: a key or button goes down or up before the next frame.</summary>
		public static void Press(string key) { held.Add(key); pressed.Add(key); }
		public static void Release(string key) { held.Remove(key); released.Add(key); }
		internal static void BeginFrame()
		{
			down = pressed; up = released;
			pressed = new HashSet<string>(); released = new HashSet<string>();
		}
		static string Name(KeyCode key) => "mouse 0";
		public static bool GetKey(string key) => held.Contains(key);
		public static bool GetKeyDown(string key) => down.Contains(key);
		public static bool GetKeyUp(string key) => up.Contains(key);
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLoad = name;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();

		/// <summary>The host reads the prefs from a file of "key, type, value" lines, tab apart.</summary>
		public static void ReadFile(string path)
		{
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var part = line.Split('\t');
				if (part.Length < 3) continue;
				if (part[1] == "int") prefs[part[0]] = int.Parse(part[2], CultureInfo.InvariantCulture);
				else if (part[1] == "float") prefs[part[0]] = float.Parse(part[2], CultureInfo.InvariantCulture);
				else prefs[part[0]] = part[2];
			}
		}

		public static void WriteFile(string path)
		{
			var lines = new List<string>();
			foreach (var pair in prefs)
			{
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				lines.Add(pair.Key + "\t" + type + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			lines.Sort(string.CompareOrdinal);
			File.WriteAllLines(path, lines);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>Missing art: a blank clip of a name and a length, which plays silence.</summary>
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute;
		float position;
		bool playing;

		public bool isPlaying => playing;
		/// <summary>Seconds into the clip; it stays at the clip's length once played to the end.</summary>
		public float time { get => position; set => position = value; }

		internal void Tick(float dt)
		{
			if (!playing || clip == null) return;
			position += dt * pitch;
			if (position >= clip.length) { position = clip.length; playing = false; }
		}

		void Started(AudioClip c, float v) => Engine.Sounds.Add(new SoundRecord { Clip = c == null ? "none" : c.name, Source = gameObject.name, Volume = v, Pitch = pitch });
		public void Play() { position = 0; playing = true; Started(clip, volume); }
		public void Stop() { position = 0; playing = false; }
		public void PlayOneShot(AudioClip c, float volumeScale) => Started(c, volume * volumeScale);
		/// <summary>The clips are blank, so what plays is silence.</summary>
		public void GetOutputData(float[] samples, int channel) => Array.Clear(samples, 0, samples.Length);
	}

	public class AnimationState { public float speed = 1; }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing = "";
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation) => playing = animation;
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}
	}
}
