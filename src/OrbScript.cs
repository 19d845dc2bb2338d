/*
 * Animates and draws a spinning, pulsing orb made of two nine-point line rings. Start allocates
 * the points, builds them once and registers the orb with the main camera's DrawSelfList, as a
 * collectible counted toward the player's total or as a display-only overlay. Each Update advances
 * two phases, spins a child transform and recomputes world-space points, which DrawNow renders as
 * randomly coloured GL lines.
 */
using UnityEngine;

public class OrbScript : MonoBehaviour {
	private Material mat;
	private float floaty;
	private Vector3[] linePositions;
	private GameObject rotChild;
	public bool displayOnly = false;
	/// <summary>
	/// Starts 1.51 radians ahead of floaty so the second ring pulses out of step with the first.
	/// </summary>
	private float floatyB = 1.51f;
	
	// Use this for initialization
	void Start () {
		// Points 0 to 8 form the first ring and 9 to 17 the second, each ending back at its start.
		linePositions = new Vector3[18];
		
		SetPoints();
		
		if(displayOnly == false)
		{
			// A Player object with PlayerScript must exist for collectible orbs.
			GameObject.Find("Player").GetComponent<PlayerScript>().totalOrbs++;
			
			Camera.main.gameObject.GetComponent<DrawSelfList>().orbs.Add(this);
		}
		else
		{
			Camera.main.gameObject.GetComponent<DrawSelfList>().overlayOrbs.Add(this);
		}
	}
	
	void SetPoints()
	{
		// Corners scale by sin+1.5 and edge midpoints by 1.5-sin, so corners swell while midpoints
		// shrink, each between 0.5 and 2.5.
		linePositions[0] = ((-Vector3.right + -Vector3.up) * (Mathf.Sin(floaty) + 1.5f));
		linePositions[1] = (-Vector3.up * (-Mathf.Sin(floaty) + 1.5f));
		linePositions[2] = ((Vector3.right + -Vector3.up) * (Mathf.Sin(floaty) + 1.5f));
		linePositions[3] = (Vector3.right * (-Mathf.Sin(floaty) + 1.5f));
		linePositions[4] = ((Vector3.right + Vector3.up) * (Mathf.Sin(floaty) + 1.5f));
		linePositions[5] = (Vector3.up * (-Mathf.Sin(floaty) + 1.5f));
		linePositions[6] = ((-Vector3.right + Vector3.up) * (Mathf.Sin(floaty) + 1.5f));
		linePositions[7] = (-Vector3.right * (-Mathf.Sin(floaty) + 1.5f));
		linePositions[8] = ((-Vector3.right + -Vector3.up) * (Mathf.Sin(floaty) + 1.5f));

		linePositions[9] = ((-Vector3.right + -Vector3.up) * (Mathf.Sin(floatyB) + 1.5f));
		linePositions[10] = (-Vector3.up * (-Mathf.Sin(floatyB) + 1.5f));
		linePositions[11] = ((Vector3.right + -Vector3.up) * (Mathf.Sin(floatyB) + 1.5f));
		linePositions[12] = (Vector3.right * (-Mathf.Sin(floatyB) + 1.5f));
		linePositions[13] = ((Vector3.right + Vector3.up) * (Mathf.Sin(floatyB) + 1.5f));
		linePositions[14] = (Vector3.up * (-Mathf.Sin(floatyB) + 1.5f));
		linePositions[15] = ((-Vector3.right + Vector3.up) * (Mathf.Sin(floatyB) + 1.5f));
		linePositions[16] = (-Vector3.right * (-Mathf.Sin(floatyB) + 1.5f));
		linePositions[17] = (linePositions[9]);
		
		for(int i=0; i<linePositions.Length; i++)
		{
			// Created on the first SetPoints call, from Start, as a child matching this transform;
			// its rotation then spins the points.
			if(rotChild == null)
			{
				rotChild = new GameObject();
				rotChild.transform.position = transform.position;
				rotChild.transform.rotation = transform.rotation;
				rotChild.transform.parent = transform;
				rotChild.transform.localScale = Vector3.one;
			}
			
			// Scaled to a tenth, then mapped through rotChild into world space, so linePositions
			// holds world points recomputed every frame.
			linePositions[i]*=0.1f;
			linePositions[i] = rotChild.transform.TransformPoint(linePositions[i]);
		}
	}

	// Update is called once per frame
	void Update () {
		
		// Both phases advance 10 radians per second, keeping their fixed offset.
		floaty+=10 * Time.deltaTime;
		floatyB+=10 * Time.deltaTime;
		
		// Spins 50 degrees per second around local z.
		rotChild.transform.Rotate(0,0,50 * Time.deltaTime);
		
		SetPoints();
	}
	
	public void DrawNow()
	{
		// Nothing is drawn before Start has allocated the points.
		if(linePositions != null)
		{
		if(!mat)
		{
			mat = new Material("Shader \"Lines/Colored Blended\" {SubShader { Pass {     Blend SrcAlpha OneMinusSrcAlpha     ZWrite Off Cull Off Fog { Mode Off }     BindChannels {      Bind \"vertex\", vertex Bind \"color\", color }} } }");
			mat.hideFlags = HideFlags.HideAndDontSave;
			mat.shader.hideFlags = HideFlags.HideAndDontSave;
		}
		
		mat.SetPass (0);

		GL.Begin(GL.LINES);
		
		// First ring: each point links to the next, with a fresh random colour per segment on
		// every call.
		for(int i=0; i<9; i++)
		{

				GL.Color(new Color(Random.Range(0f,1f), Random.Range(0f,1f), Random.Range(0f,1f)));
				GL.Vertex(linePositions[i]);

			if(i < 8)
				GL.Vertex(linePositions[i + 1]);
		}
		
		GL.End();
		
		mat.SetPass (0);

		GL.Begin(GL.LINES);
		
		// Second ring, drawn in its own GL batch.
		for(int i=9; i<18; i++)
		{

				GL.Color(new Color(Random.Range(0f,1f), Random.Range(0f,1f), Random.Range(0f,1f)));
				GL.Vertex(linePositions[i]);

			if(i < 17)
				GL.Vertex(linePositions[i + 1]);
		}
		
		GL.End();
		}
	}
}
