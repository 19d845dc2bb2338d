using UnityEngine;

/// <summary>
/// The player's part that the menus, orbs and endurance call: its speed class settings, the
/// directions it steers by, the orbs it counts and its pause state. It is drawn by the camera's
/// DrawSelfList.
/// </summary>
public class PlayerScript : MonoBehaviour {
	public Vector3 horizDirection = Vector3.right;
	public Vector3 vertDirection = Vector3.up;
	public int totalOrbs;
	public float topSpeed;
	public float accelerationSpeed;

	private MasterScript masterScript;
	private Material mat;

	void Start () {
		masterScript = GameObject.Find ("__Master").GetComponent<MasterScript> ();
		Camera.main.gameObject.GetComponent<DrawSelfList> ().playerScript = this;
		SetSpeedStuff ();
	}

	/// <summary>
	/// Takes the top speed and acceleration of the current speed class, 1 to 7.
	/// </summary>
	public void SetSpeedStuff () {
		switch (masterScript.currentSpeedClass) {
		case 1: topSpeed = masterScript.topSpeed1; accelerationSpeed = masterScript.accelerationSpeed1; break;
		case 2: topSpeed = masterScript.topSpeed2; accelerationSpeed = masterScript.accelerationSpeed2; break;
		case 3: topSpeed = masterScript.topSpeed3; accelerationSpeed = masterScript.accelerationSpeed3; break;
		case 4: topSpeed = masterScript.topSpeed4; accelerationSpeed = masterScript.accelerationSpeed4; break;
		case 5: topSpeed = masterScript.topSpeed5; accelerationSpeed = masterScript.accelerationSpeed5; break;
		case 6: topSpeed = masterScript.topSpeed6; accelerationSpeed = masterScript.accelerationSpeed6; break;
		case 7: topSpeed = masterScript.topSpeed7; accelerationSpeed = masterScript.accelerationSpeed7; break;
		}
	}

	public void Unpause () {
		GetComponent<PlayMenusScript> ().menuToShow = "NONE";
	}

	public void EndSurvival () {
		GetComponent<PlayMenusScript> ().menuToShow = "SURVIVALGAMEOVER";
	}

	public void EndEndurance () {
		GetComponent<PlayMenusScript> ().menuToShow = "ENDURANCEGAMEOVER";
	}

	/// <summary>
	/// Draws the player where it stands as a small diamond of lines.
	/// </summary>
	public void DrawNow (bool invertCols) {
		if (!mat) {
			mat = new Material ("Shader \"Lines/Colored Blended\" {" +
				"SubShader { Pass { " +
				"    Blend SrcAlpha OneMinusSrcAlpha " +
				"    ZWrite Off Cull Off Fog { Mode Off } " +
				"    BindChannels {" +
				"      Bind \"vertex\", vertex Bind \"color\", color }} } }");
			mat.hideFlags = HideFlags.HideAndDontSave;
			mat.shader.hideFlags = HideFlags.HideAndDontSave;
		}
		mat.SetPass (0);
		GL.Begin (GL.LINES);
		if (!invertCols) {
			GL.Color (Color.white);
		} else {
			GL.Color (Color.black);
		}
		Vector3 p = transform.position;
		float r = 0.15f;
		Vector3[] corners = { p + Vector3.up * r, p + Vector3.right * r, p - Vector3.up * r, p - Vector3.right * r };
		for (int i = 0; i < 4; i++) {
			GL.Vertex (corners[i]);
			GL.Vertex (corners[(i + 1) % 4]);
		}
		GL.End ();
	}
}
