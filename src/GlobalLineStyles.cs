/*
 * Holds six numbered line styles in parallel arrays, each index pairing a colour, dash length,
 * dash spacing, width and style number. Start fills in the built-in defaults and then overlays any
 * values saved in PlayerPrefs. SaveLineStyles writes the current arrays back under the same keys,
 * and the two reset methods restore defaults in memory only. The same defaults appear in Start,
 * LoadLineStyles, ResetLineStyle and ResetAllLineStyles, so a change to one default has to be made
 * in each.
 */
using UnityEngine;

public class GlobalLineStyles : MonoBehaviour {

	/// <summary>
	/// The five arrays are parallel, indexed by style number 1 to 6, and stay null until Start
	/// runs.
	/// </summary>
	public int[] lineStyles;
	public Color[] lineColours;
	public float[] dashLengths;
	public float[] dashSpacings;
	public float[] lineWidths;
	// Use this for initialization
	void Start () {
		// Keeps this object, and with it the styles, alive across scene loads.
		DontDestroyOnLoad(this);
		// Seven slots let styles be addressed by numbers 1 to 6; slot 0 keeps its zero values and
		// is never saved or loaded.
		lineStyles = new int[7];
		lineColours = new Color[7];
		dashLengths = new float[7];
		dashSpacings = new float[7];
		lineWidths = new float[7];
		lineColours[1] = Color.white;
		dashLengths[1] = 0.05f;
		dashSpacings[1] = 0.05f;
		lineWidths[1] = 0.05f;
		lineStyles[1] = 6;
		
		lineColours[2] = Color.cyan;//cyan
		dashLengths[2] = 0.05f;
		dashSpacings[2] = 0.05f;
		lineWidths[2] = 0.05f;
		lineStyles[2] = 3;
		
		lineColours[3] = Color.red;//red
		dashLengths[3] = 0.05f;
		dashSpacings[3] = 0.05f;
		lineWidths[3] = 0.05f;
		lineStyles[3] = 3;
		
		lineColours[4] = Color.yellow;//yellow
		dashLengths[4] = 0.35f;
		dashSpacings[4] = 0.15f;
		lineWidths[4] = 0.1f;
		lineStyles[4] = 4;
		
		lineColours[5] = Color.green;//green
		dashLengths[5] = 0.25f;
		dashSpacings[5] = 0.15f;
		lineWidths[5] = 0.2f;
		lineStyles[5] = 5;
		
		lineColours[6] = Color.green;
		dashLengths[6] = 0.05f;
		dashSpacings[6] = 0.3f;
		lineWidths[6] = 0.06f;
		lineStyles[6] = 7;
		// Runs after the defaults so that stored values win; the defaults also give each colour
		// its alpha, which PlayerPrefs never stores.
		LoadLineStyles();
	}
	
	/// <summary>
	/// Reads each style from PlayerPrefs, falling back to the values Start sets when a key is
	/// missing, so a first run with nothing saved leaves the defaults unchanged.
	/// </summary>
	void LoadLineStyles() {
		// Only red, green and blue are loaded; alpha stays at whatever Start assigned.
		lineColours[1].r = PlayerPrefs.GetFloat("LineCol_1_R", 1.0f);
		lineColours[1].g = PlayerPrefs.GetFloat("LineCol_1_G", 1.0f);
		lineColours[1].b = PlayerPrefs.GetFloat("LineCol_1_B", 1.0f);
		dashLengths[1] = 	PlayerPrefs.GetFloat("LineDashLength_1", 0.05f);
		dashSpacings[1] = PlayerPrefs.GetFloat("LineDashSpacing_1", 0.05f);
		lineWidths[1] = 		PlayerPrefs.GetFloat("LineWidth_1", 0.05f);
		lineStyles[1] = 		PlayerPrefs.GetInt("LineStyle_1", 6);
		
		lineColours[2].r = PlayerPrefs.GetFloat("LineCol_2_R", 0.0f);
		lineColours[2].g = PlayerPrefs.GetFloat("LineCol_2_G", 1.0f);
		lineColours[2].b = PlayerPrefs.GetFloat("LineCol_2_B", 1.0f);
		dashLengths[2] = 	PlayerPrefs.GetFloat("LineDashLength_2", 0.05f);
		dashSpacings[2] = PlayerPrefs.GetFloat("LineDashSpacing_2", 0.05f);
		lineWidths[2] = 		PlayerPrefs.GetFloat("LineWidth_2", 0.05f);
		lineStyles[2] = 		PlayerPrefs.GetInt("LineStyle_2", 3);

		lineColours[3].r = PlayerPrefs.GetFloat("LineCol_3_R", 1.0f);
		lineColours[3].g = PlayerPrefs.GetFloat("LineCol_3_G", 0.0f);
		lineColours[3].b = PlayerPrefs.GetFloat("LineCol_3_B", 0.0f);
		dashLengths[3] = 	PlayerPrefs.GetFloat("LineDashLength_3", 0.05f);
		dashSpacings[3] = PlayerPrefs.GetFloat("LineDashSpacing_3", 0.05f);
		lineWidths[3] = 		PlayerPrefs.GetFloat("LineWidth_3", 0.05f);
		lineStyles[3] = 		PlayerPrefs.GetInt("LineStyle_3", 3);
		
		lineColours[4].r = PlayerPrefs.GetFloat("LineCol_4_R", 1.0f);
		// These fallbacks match the components of the Color.yellow that Start sets.
		lineColours[4].g = PlayerPrefs.GetFloat("LineCol_4_G", 0.92f);
		lineColours[4].b = PlayerPrefs.GetFloat("LineCol_4_B", 0.016f);
		dashLengths[4] = 	PlayerPrefs.GetFloat("LineDashLength_4", 0.35f);
		dashSpacings[4] = PlayerPrefs.GetFloat("LineDashSpacing_4", 0.15f);
		lineWidths[4] = 		PlayerPrefs.GetFloat("LineWidth_4", 0.1f);
		lineStyles[4] = 		PlayerPrefs.GetInt("LineStyle_4", 4);
		
		lineColours[5].r = PlayerPrefs.GetFloat("LineCol_5_R", 0.0f);
		lineColours[5].g = PlayerPrefs.GetFloat("LineCol_5_G", 1.0f);
		lineColours[5].b = PlayerPrefs.GetFloat("LineCol_5_B", 0.0f);
		dashLengths[5] = 	PlayerPrefs.GetFloat("LineDashLength_5", 0.25f);
		dashSpacings[5] = PlayerPrefs.GetFloat("LineDashSpacing_5", 0.15f);
		lineWidths[5] = 		PlayerPrefs.GetFloat("LineWidth_5", 0.2f);
		lineStyles[5] = 		PlayerPrefs.GetInt("LineStyle_5", 5);
		
		lineColours[6].r = PlayerPrefs.GetFloat("LineCol_6_R", 0.0f);
		lineColours[6].g = PlayerPrefs.GetFloat("LineCol_6_G", 1.0f);
		lineColours[6].b = PlayerPrefs.GetFloat("LineCol_6_B", 0.0f);
		dashLengths[6] = 	PlayerPrefs.GetFloat("LineDashLength_6", 0.05f);
		dashSpacings[6] = PlayerPrefs.GetFloat("LineDashSpacing_6", 0.3f);
		lineWidths[6] = 		PlayerPrefs.GetFloat("LineWidth_6", 0.06f);
		lineStyles[6] = 		PlayerPrefs.GetInt("LineStyle_6", 7);
	}
	
	/// <summary>
	/// Writes styles 1 to 6 under the keys LoadLineStyles reads, one colour component per key, with
	/// no alpha. Unity writes PlayerPrefs to disk on quit or on PlayerPrefs.Save, which this method
	/// does not call.
	/// </summary>
	public void SaveLineStyles() {
		// The loop bound comes from lineColours, so the other arrays must be at least as long.
		for(int i = 1; i < lineColours.Length; i++) {
			PlayerPrefs.SetFloat("LineCol_" + i + "_R", lineColours[i].r);
			PlayerPrefs.SetFloat("LineCol_" + i + "_G", lineColours[i].g);
			PlayerPrefs.SetFloat("LineCol_" + i + "_B", lineColours[i].b);
			PlayerPrefs.SetFloat("LineDashLength_" + i, dashLengths[i]);
			PlayerPrefs.SetFloat("LineDashSpacing_" + i, dashSpacings[i]);
			PlayerPrefs.SetFloat("LineWidth_" + i, lineWidths[i]);
			PlayerPrefs.SetInt("LineStyle_" + i, lineStyles[i]);			
		}
	}
	
	/// <summary>
	/// Restores the defaults of one style in memory; a value outside 1 to 6 changes nothing, and
	/// SaveLineStyles must run for the reset to persist.
	/// </summary>
	public void ResetLineStyle(int indexy) {
		if(indexy == 1) {
			lineColours[1] = Color.white;
			dashLengths[1] = 0.05f;
			dashSpacings[1] = 0.05f;
			lineWidths[1] = 0.05f;
			lineStyles[1] = 6;
		}
		if(indexy == 2) {
			lineColours[2] = Color.cyan;//cyan
			dashLengths[2] = 0.05f;
			dashSpacings[2] = 0.05f;
			lineWidths[2] = 0.05f;
			lineStyles[2] = 3;
		}
		if(indexy == 3) {
			lineColours[3] = Color.red;//red
			dashLengths[3] = 0.05f;
			dashSpacings[3] = 0.05f;
			lineWidths[3] = 0.05f;
			lineStyles[3] = 3;
		}
		if(indexy == 4) {
			lineColours[4] = Color.yellow;//yellow
			dashLengths[4] = 0.35f;
			dashSpacings[4] = 0.15f;
			lineWidths[4] = 0.1f;
			lineStyles[4] = 4;
		}
		if(indexy == 5) {
			lineColours[5] = Color.green;//green
			dashLengths[5] = 0.25f;
			dashSpacings[5] = 0.15f;
			lineWidths[5] = 0.2f;
			lineStyles[5] = 5;
		}
		if(indexy == 6) {
			lineColours[6] = Color.green;
			dashLengths[6] = 0.05f;
			dashSpacings[6] = 0.3f;
			lineWidths[6] = 0.06f;
			lineStyles[6] = 7;
		}
	}
	
	/// <summary>
	/// Applies the same defaults as ResetLineStyle to all six styles at once, again without saving.
	/// </summary>
	public void ResetAllLineStyles() {
		lineColours[1] = Color.white;
			dashLengths[1] = 0.05f;
			dashSpacings[1] = 0.05f;
			lineWidths[1] = 0.05f;
			lineStyles[1] = 6;
	
			lineColours[2] = Color.cyan;//cyan
			dashLengths[2] = 0.05f;
			dashSpacings[2] = 0.05f;
			lineWidths[2] = 0.05f;
			lineStyles[2] = 3;
	
			lineColours[3] = Color.red;//red
			dashLengths[3] = 0.05f;
			dashSpacings[3] = 0.05f;
			lineWidths[3] = 0.05f;
			lineStyles[3] = 3;
	
			lineColours[4] = Color.yellow;//yellow
			dashLengths[4] = 0.35f;
			dashSpacings[4] = 0.15f;
			lineWidths[4] = 0.1f;
			lineStyles[4] = 4;
	
			lineColours[5] = Color.green;//green
			dashLengths[5] = 0.25f;
			dashSpacings[5] = 0.15f;
			lineWidths[5] = 0.2f;
			lineStyles[5] = 5;
	
			lineColours[6] = Color.green;
			dashLengths[6] = 0.05f;
			dashSpacings[6] = 0.3f;
			lineWidths[6] = 0.06f;
			lineStyles[6] = 7;
	}
}
