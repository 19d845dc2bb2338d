/*
 * Moves a line particle along a fixed direction with decaying speed, records its positions as a
 * trail, and draws that trail with GL whenever another component calls DrawNow. Start registers it
 * in the main camera's DrawSelfList. Motion and ageing follow MasterScript.timeWarp, so a slowed
 * world slows the particle, its trail and its lifetime alike.
 */
using UnityEngine;

public class Larticle : MonoBehaviour {
	public bool flashy;
	public Color col = Color.white;
	public Color invCol = Color.white;
	public Vector3 moveDirection = Vector3.zero;
	public float moveSpeed = 1.0f;
	public float deccelSpeed = 0.95f;
	public float trailTime = 0.1f;
	public float life = 1.0f;
	Material mat;
	System.Collections.Generic.List<Vector3> trail;
	System.Collections.Generic.List<float> times;
	MasterScript masterScript;
	
	void Start() {
		Camera.main.gameObject.GetComponent<DrawSelfList>().larticles.Add(this);
		// life becomes an absolute end time; for example, a life of 1 s starting at 5 s gives 6.
		life += Time.time;
		moveDirection.Normalize();
		masterScript = GameObject.Find("__Master").GetComponent<MasterScript>();
	}
	
	void AddPoint(Vector3 thePoint) {
		if(trail == null) {
			trail = new System.Collections.Generic.List<Vector3>();
			times = new System.Collections.Generic.List<float>();
		}
		trail.Add(thePoint);
		times.Add(Time.time);
	}
	
	void Update() {
		transform.position += moveDirection * moveSpeed * Time.deltaTime * masterScript.timeWarp;
		// With deccelSpeed 0.95, a 0.01 s frame and timeWarp 1, speed drops by 0.05 × 0.01 × 110,
		// about 5.5 percent.
		moveSpeed -= (moveSpeed - moveSpeed*deccelSpeed) * Time.deltaTime * masterScript.timeWarp * 110.0f;
		AddPoint(transform.position);
		if(trail != null) {
			for(int i = 0; i < trail.Count; i++) {
				// Pushing each point's time forward by the unwarped share of the frame makes trail
				// points age in warped time; at timeWarp 0 they never expire.
				times[i] +=(Time.deltaTime * (1-masterScript.timeWarp));
				if(Time.time - times[i] > trailTime) {
					trail.RemoveAt(i);
					times.RemoveAt(i);
					i--;
				}
			}
		}
		life += (Time.deltaTime * (1 - masterScript.timeWarp));
		if(Time.time > life) {			
			// The material is hidden and kept across loads, so it goes with the particle.
			Destroy(mat);
			Destroy(gameObject);
		}
	}
	
	public void DrawNow(bool invertCols)
	{
		if(trail != null) {
			if ( ! mat ) {
				mat = new Material( "Shader \"Lines/Colored Blended\" {" +
			           "SubShader { Pass { " +
			           "    Blend SrcAlpha OneMinusSrcAlpha " +
			           "    ZWrite Off Cull Off Fog { Mode Off } " +
			           "    BindChannels {" +
			           "      Bind \"vertex\", vertex Bind \"color\", color }" +
			           "} } }" );
				mat.hideFlags = HideFlags.HideAndDontSave;
				mat.shader.hideFlags = HideFlags.HideAndDontSave;		
			}
			
			mat.SetPass(0);
			
			GL.Begin(GL.LINES);
			
			if(invertCols == false) {
				GL.Color(col);
			} else {
				// Inverts red, green and blue while keeping alpha.
				invCol = new Color(1.0f - col.r, 1.0f - col.g, 1.0f - col.b, col.a);
				GL.Color(invCol);
			}			
			if(flashy == false) {			
				for(int i = 0; i < trail.Count; i++) {			
					GL.Vertex(trail[i]);
					if(i < trail.Count - 1) {				
						GL.Vertex(trail[i+1]);
					}
				}
			} else {
				// Flashy mode draws a single segment from the oldest to the newest point, in a new
				// random colour on each call.
				if(trail.Count > 1) {
					GL.Color(new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f)) );
					GL.Vertex(trail[0]);
					GL.Vertex(trail[trail.Count-1]);
				}
			}	
			GL.End();
		}
	}
}
