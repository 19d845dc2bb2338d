/*
 * Draws the MusicScript sample buffer as GL lines inside a unit square in this object's local
 * space. Start registers the component with the main camera's DrawSelfList; DrawNow then emits a
 * waveform or bars from the current samples, optionally in inverted colour and with a square
 * outline. OnDrawGizmosSelected shows the same area as an editor guide.
 */
using UnityEngine;

public class MusicWaveDraw : MonoBehaviour {
	private MusicScript musicScript;
	private Material mat;
	/// <summary>
	/// 0 draws a connected waveform, 1 upward bars, 2 downward bars; other values draw only the
	/// outline.
	/// </summary>
	public int drawType;
	public bool draw = true;
	public bool outline = true;
	public Color col = Color.white;
	/// <summary>
	/// Overwritten by DrawNow with the inverse of col whenever invertCols is true.
	/// </summary>
	public Color invCol = Color.white;
	/// <summary>
	/// Scales sample values vertically; the bar types double it.
	/// </summary>
	public float height = 1;
	
	// Use this for initialization
	void Start () {
		musicScript = GameObject.Find("_Music").GetComponent<MusicScript>();
		// The main camera must carry a DrawSelfList when this starts.
		Camera.main.gameObject.GetComponent<DrawSelfList>().musicWaveList.Add(this);
	}
	
	void OnDrawGizmosSelected()
	{
		// Editor guide: the unit box for waveform mode, otherwise a baseline with a short centre
		// tick.
		if(drawType == 0)
		{
			Debug.DrawLine(
				transform.TransformPoint(new Vector3(-0.5f, -0.5f, 0)),
				transform.TransformPoint(new Vector3(0.5f, -0.5f, 0))
				);
			Debug.DrawLine(
				transform.TransformPoint(new Vector3(0.5f, -0.5f, 0)),
				transform.TransformPoint(new Vector3(0.5f, 0.5f, 0))
				);
			Debug.DrawLine(
				transform.TransformPoint(new Vector3(0.5f, 0.5f, 0)),
				transform.TransformPoint(new Vector3(-0.5f, 0.5f, 0))
				);
			Debug.DrawLine(
				transform.TransformPoint(new Vector3(-0.5f, 0.5f, 0)),
				transform.TransformPoint(new Vector3(-0.5f, -0.5f, 0))
				);
		}
		else
		{
			Debug.DrawLine(
				transform.TransformPoint(new Vector3(-0.5f, 0, 0)),
				transform.TransformPoint(new Vector3(0.5f, -0, 0))
				);
			Debug.DrawLine(
				transform.TransformPoint(new Vector3(0f, 0f, 0)),
				transform.TransformPoint(new Vector3(0, 0.1f, 0))
				);
		}
	}
	
	public void DrawNow(bool invertCols)
	{
		if(draw)
		{
		if(!mat)
		{
			// Built once from inline shader source and hidden from the scene and from saving.
			mat = new Material("Shader \"Lines/Colored Blended\" {SubShader { Pass {     Blend SrcAlpha OneMinusSrcAlpha     ZWrite Off Cull Off Fog { Mode Off }     BindChannels {      Bind \"vertex\", vertex Bind \"color\", color }} } }");
			mat.hideFlags = HideFlags.HideAndDontSave;
			mat.shader.hideFlags = HideFlags.HideAndDontSave;
		}
		
		// GL.LINES consumes vertices in pairs, so every segment below emits exactly two.
		mat.SetPass (0);

		GL.Begin(GL.LINES);
		
			if(!invertCols)
				GL.Color(col);
			else
			{
				// Example: col (1, 0.5, 0) gives invCol (0, 0.5, 1) with the same alpha.
				invCol = new Color(1-col.r, 1-col.g, 1-col.b, col.a);
				GL.Color(invCol);
			}
		
		if(drawType == 0)
		{
			for(int i=1; i<musicScript.samples.Length; i++)
			{
					// Spacing is 1/N local units; for N = 128 points run from -0.5 to about 0.492,
					// and each segment joins samples i-1 and i.
					float x2 = (1f / musicScript.samples.Length) * (i-1);
					GL.Vertex(transform.TransformPoint(new Vector3(x2-0.5f, musicScript.samples[i-1] * height, 0)));
					x2 = (1f / musicScript.samples.Length) * i;
					GL.Vertex(transform.TransformPoint(new Vector3(x2-0.5f, musicScript.samples[i] * height, 0)));
			}
		}

		else if(drawType == 1)
		{
			for(int i=0; i<musicScript.samples.Length; i++)
			{
					float x2 = (1f / musicScript.samples.Length) * i;
					float s = musicScript.samples[i] * height * 2;
					// Clamping to 0.01 keeps a tiny visible bar for zero or negative samples.
					if(s < 0.01f) s = 0.01f;
					GL.Vertex(transform.TransformPoint(new Vector3(x2-0.5f, s, 0)));
					GL.Vertex(transform.TransformPoint(new Vector3(x2-0.5f, 0, 0)));
			}
		}

		else if(drawType == 2)
		{
			for(int i=0; i<musicScript.samples.Length; i++)
			{
					float x2 = (1f / musicScript.samples.Length) * i;
					float s = musicScript.samples[i] * height * 2;
					// Mirror of type 1: bars point down and are at least 0.01 long.
					if(s > -0.01f) s = -0.01f;
					GL.Vertex(transform.TransformPoint(new Vector3(x2-0.5f, s, 0)));
					GL.Vertex(transform.TransformPoint(new Vector3(x2-0.5f, 0, 0)));
			}
		}
		
		if(outline)
		{
		// Four sides of the unit square, each corner repeated to form line pairs.
		GL.Vertex(transform.TransformPoint(new Vector3(-0.5f, -0.5f, 0)));
		GL.Vertex(transform.TransformPoint(new Vector3(0.5f, -0.5f, 0)));
		GL.Vertex(transform.TransformPoint(new Vector3(0.5f, -0.5f, 0)));
		GL.Vertex(transform.TransformPoint(new Vector3(0.5f, 0.5f, 0)));
		GL.Vertex(transform.TransformPoint(new Vector3(0.5f, 0.5f, 0)));
		GL.Vertex(transform.TransformPoint(new Vector3(-0.5f, 0.5f, 0)));
		GL.Vertex(transform.TransformPoint(new Vector3(-0.5f, 0.5f, 0)));
		GL.Vertex(transform.TransformPoint(new Vector3(-0.5f, -0.5f, 0)));
		}
		
		GL.End();
		}
		
		
	}
}
