using UnityEngine;

/// <summary>
/// The player's key choices, kept on "_SSinput". Key names are as Input takes them.
/// </summary>
public class SSinput : MonoBehaviour {
	public string skipTrackKey = "n";
	public string muteKey = "m";
}
