/*
 * Plays a music playlist that survives scene loads, keeps audio settings in PlayerPrefs, and fills
 * a sample buffer for visualizers. Start loads saved settings, builds a playlist in the chosen
 * order and starts a track. Update moves to the next unmuted track when a clip ends or the skip
 * key is pressed, toggles mute, and sets pitch from the MasterScript time warp. The public samples
 * array is refilled each frame, from the audio output or, while muted, from a synthetic sine wave.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour {
	public AudioClip[] tunes;
	/// <summary>
	/// One flag per tune, indexed like tunes; Start sizes it to tunes.Length before loading, so
	/// keys MuteTrack_0 onward line up.
	/// </summary>
	public bool[] mutedTracks;
	public bool muted;
	[HideInInspector]
	public float[] samples = new float[2];
	private float sinOffset = 0f;
	private MasterScript masterScript;
	public string playback = "SEQUENCE";
	private int[] playlist;
	private int playlistIndex;
	public int currentTune = 0;
	public bool lfmode = false;
	private SSinput ssinput;
	/// <summary>
	/// Starts at -2 so the one-second guard in PlayNextSong lets the very first call through.
	/// </summary>
	private float songChangeTime = -2f;
	
	private void LoadMusicData()
	{
		for(int i=0; i<mutedTracks.Length; i++)
			mutedTracks[i] = PlayerPrefs.GetInt("MuteTrack_" + i, 0) == 1;

		muted = PlayerPrefs.GetInt("MuteMusic",0) == 1;
		audio.mute = PlayerPrefs.GetInt("MuteMusic",0) == 1;
		
		// Sound-effect settings live on the _Sound object, which must exist when this runs.
		GameObject.Find("_Sound").GetComponent<SoundScript>().playSFX = PlayerPrefs.GetInt("PlaySFX", 1) == 1;
		
		audio.volume = PlayerPrefs.GetFloat("MusicVolume",1f);
		GameObject.Find("_Sound").audio.volume = PlayerPrefs.GetFloat("SFXVolume",1f);
		
		playback = PlayerPrefs.GetString("MusicPlaybackOrder","SEQUENCE");
	}
	
	void OnApplicationQuit()
	{
		// Persisting on quit lets LoadMusicData restore the same settings at the next start.
		SaveMusicData();
	}
	
	public void SaveMusicData()
	{
		for(int i=0; i<mutedTracks.Length; i++)
		{
			if(mutedTracks[i] == false)
				PlayerPrefs.SetInt("MuteTrack_" + i, 0);
			else
				PlayerPrefs.SetInt("MuteTrack_" + i, 1);
		}
		
		if(muted)
			PlayerPrefs.SetInt("MuteMusic", 1);
		else
			PlayerPrefs.SetInt("MuteMusic", 0);
		
		if(GameObject.Find("_Sound").GetComponent<SoundScript>().playSFX)
			PlayerPrefs.SetInt("PlaySFX", 1);
		else
			PlayerPrefs.SetInt("PlaySFX", 0);
		
		PlayerPrefs.SetFloat("MusicVolume", audio.volume);
		PlayerPrefs.SetFloat("SFXVolume", GameObject.Find("_Sound").audio.volume);
		PlayerPrefs.SetString("MusicPlaybackOrder",playback);
	}
	
	bool AllMuted()
	{
		// An empty mutedTracks counts as all muted, which stops PlayNextSong from searching.
		bool ret = true;
		
		for(int i=0; i<mutedTracks.Length; i++)
		{
			if(mutedTracks[i] == false)
				ret = false;
		}

		return ret;
	}
	
	public void BuildPlaylist()
	{
		// Reset to 0 so playback resumes at the first entry; PlayNextSong relies on this after
		// running past the end.
		playlistIndex = 0;
		// Any playback value other than the three names leaves every entry 0, so only tune 0
		// plays.
		playlist = new int[tunes.Length];
		
		if(playback == "SEQUENCE")
		{
			for(int i=0; i<tunes.Length; i++)
				playlist[i] = i;
		}
		
		else if(playback == "RANDOM")
		{
			// Each entry is drawn independently, so tunes can repeat or be absent within one pass.
			for(int i=0; i<tunes.Length; i++)
				playlist[i] = UnityEngine.Random.Range(0, tunes.Length);
		}
		
		else if(playback == "SHUFFLE")
		{
			for(int i=0; i<tunes.Length; i++)
				playlist[i] = i;
			
			// Swaps 100 random pairs, which may coincide, so each tune still appears exactly once.
			for(int i=0; i<100; i++)
			{
				int e = UnityEngine.Random.Range(0, playlist.Length);
				int n = UnityEngine.Random.Range(0, playlist.Length);
				int temp = playlist[e];
				int temp2 = playlist[n];
				playlist[n] = temp;
				playlist[e] = temp2;
			}
		}
	}
	
	void PlayNextSong()
	{
		// time limit
		if(Time.realtimeSinceStartup - songChangeTime < 1)
			return;
		
		// Get our next track if not already prepped
		bool foundTrack = false;
		// Steps forward until an unmuted tune is found; the AllMuted check keeps this from looping
		// forever.
		while(!foundTrack && !AllMuted())
		{
			playlistIndex++;

			// Out of tracks, restart playlist
			if(playlistIndex >= playlist.Length)
				BuildPlaylist();

			// After a rebuild playlistIndex is 0, so the new playlist's first entry is the one
			// tested.
			if(mutedTracks[playlist[playlistIndex]] == false)
				foundTrack = true;
		}
		
		// Play next track
		audio.clip = tunes[playlist[playlistIndex]];
		audio.Play();
		
		SetTrackMenuIcon(playlist[playlistIndex]);
		
		// Override if all muted
		if(AllMuted())
		{
			audio.Stop();
			SetTrackMenuIcon(-1);
		}
		
		// Calls within one second of this time return early, so a skip press and an end-of-clip
		// check cannot chain.
		songChangeTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Plays a chosen tune directly, without moving playlistIndex or checking its mute flag.
	/// </summary>
	public void PlayTrack(int theIndex)
	{
		audio.clip = tunes[theIndex];
		audio.Play();
		SetTrackMenuIcon(theIndex);
	}
	
	void SetTrackMenuIcon(int theIndex)
	{
		currentTune = theIndex;
		
		// Checkmarks exist only in menu_scene; elsewhere only currentTune changes.
		if(Application.loadedLevelName == "menu_scene" )
		{
			GameObject.Find("textCheck_PlayTrack00").GetComponent<VectorText>().displayText = "";
			GameObject.Find("textCheck_PlayTrack01").GetComponent<VectorText>().displayText = "";
			GameObject.Find("textCheck_PlayTrack02").GetComponent<VectorText>().displayText = "";
			GameObject.Find("textCheck_PlayTrack03").GetComponent<VectorText>().displayText = "";
			GameObject.Find("textCheck_PlayTrack04").GetComponent<VectorText>().displayText = "";
			GameObject.Find("textCheck_PlayTrack05").GetComponent<VectorText>().displayText = "";
			GameObject.Find("textCheck_PlayTrack06").GetComponent<VectorText>().displayText = "";
			GameObject.Find("textCheck_PlayTrack07").GetComponent<VectorText>().displayText = "";
			
			// Only indices 0 to 7 get a mark, so -1 from PlayNextSong leaves every checkmark
			// cleared.
			switch(theIndex)
			{
				case 0:
					GameObject.Find("textCheck_PlayTrack00").GetComponent<VectorText>().displayText = "$";
					break;
				case 1:
					GameObject.Find("textCheck_PlayTrack01").GetComponent<VectorText>().displayText = "$";
					break;
				case 2:
					GameObject.Find("textCheck_PlayTrack02").GetComponent<VectorText>().displayText = "$";
					break;
				case 3:
					GameObject.Find("textCheck_PlayTrack03").GetComponent<VectorText>().displayText = "$";
					break;
				case 4:
					GameObject.Find("textCheck_PlayTrack04").GetComponent<VectorText>().displayText = "$";
					break;
				case 5:
					GameObject.Find("textCheck_PlayTrack05").GetComponent<VectorText>().displayText = "$";
					break;
				case 6:
					GameObject.Find("textCheck_PlayTrack06").GetComponent<VectorText>().displayText = "$";
					break;
				case 7:
					GameObject.Find("textCheck_PlayTrack07").GetComponent<VectorText>().displayText = "$";
					break;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// Keeps the music object alive across scene loads.
		DontDestroyOnLoad(this);
		mutedTracks = new bool[tunes.Length];
		LoadMusicData();
		masterScript = GameObject.Find("__Master").GetComponent<MasterScript>();
		ssinput = GameObject.Find("_SSinput").GetComponent<SSinput>();
		
		BuildPlaylist();
		samples = new float[128];
		
		// PlayNextSong increments this first, so playback begins at the following entry,
		// rebuilding if that passes the end.
		playlistIndex = UnityEngine.Random.Range(0, playlist.Length);
		PlayNextSong();
	}
	
	// Update is called once per frame
	void Update () {

		// Play next track
		if(audio.time >= audio.clip.length)
		{
			PlayNextSong();
		}
		
		// Skip track
		if(Input.GetKeyDown(ssinput.skipTrackKey))
			PlayNextSong();
		
		// Mute
		if(Input.GetKeyDown(ssinput.muteKey))
		{
			muted = !muted;
			// muted and audio.mute flip separately; they match because LoadMusicData sets both
			// from one key.
			audio.mute = !audio.mute;
			if(GameObject.Find("textCheck_MuteMusic") != null)
			{
				// The menu checkbox shows X while music is audible.
				if(muted == false)
					GameObject.Find("textCheck_MuteMusic").GetComponent<VectorText>().displayText = "X";
				else
					GameObject.Find("textCheck_MuteMusic").GetComponent<VectorText>().displayText = "";
			}
		}
		
		// Slow down the music when we are in slow-time/lf-mode
		if(masterScript.timeWarp != 1)
			audio.pitch = 0.8f;
		else
			audio.pitch = 1f;
		
		// lfmode overrides the time-warp pitch set above.
		if(lfmode)
		{
			audio.pitch = 1.8881f;
			audio.pitch = 1.3352f;
		}
		
		if(muted == false)
			audio.GetOutputData(samples, 0);
		else
		{
			// While muted, a moving sine of amplitude 0.7 stands in for real output so visualizers
			// keep animating; its phase steps 0.1 per frame scaled by timeWarp.
			sinOffset+= (0.1f * masterScript.timeWarp);

			// Ensures a 128-entry buffer if samples still has its two-entry default.
			if(samples.Length <= 2) samples = new float[128];
			
			for(int i=0; i<samples.Length; i++)
			{
				// Each sample is 0.1 radians further on, so 128 samples span 12.8 radians, about
				// two full cycles.
				samples[i] = Mathf.Sin(sinOffset + (i*0.1f)) * 0.7f;
			}
		}
	}
}
