/*
 * Keeps a time-stamped list of points as a fading trail and draws it with GL lines when the
 * camera's DrawSelfList calls DrawNow. trail, times and, when musicTrail is on, Mtrail are
 * parallel lists kept index-aligned. Every add and remove therefore touches all of them. Points
 * expire after lineTime seconds of age, scaled by the master timeWarp.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineTrail : MonoBehaviour {
	
	public float lineTime = 1;
	public Color col = Color.green;
	public Color invCol = Color.green;
	public Color colEnd = Color.red;
	private Material mat;
	private List<Vector3> trail;
	private List<Vector3> Mtrail;
	private List<float> times;
	private bool linkIsInvisible;
	public bool frozen;

	private MusicScript musicScript;
	private MasterScript masterScript;

	void Start(){
		Camera.main.gameObject.GetComponent<DrawSelfList> ().theTrails.Add (this);

		musicScript = GameObject.Find ("_Music").GetComponent<MusicScript> ();
		masterScript = GameObject.Find ("__Master").GetComponent<MasterScript>();
	}

	public void SetNextLinkInvisible(){
		linkIsInvisible = true;
	}

	public void ClearTrail(){
		if (trail == null) {
			trail = new List<Vector3>();
			
			if(masterScript.musicTrail){
				Mtrail = new List<Vector3>();
			}
			
			times = new List<float>();
		}
				
		// i-- then i++ leaves i at 0, so this keeps removing the first entry until the lists are
		// empty.
		for(int i = 0; i < trail.Count; i--, i++) {
			trail.RemoveAt(i);
			if(masterScript.musicTrail){
				Mtrail.RemoveAt(i);
			}
			times.RemoveAt(i);
		}
	}

	// Adds a point to the end of the trail
	public void AddPoint(Vector3 thePoint) {
		
		if (trail == null) {
			trail = new List<Vector3>();

			if(masterScript.musicTrail){
				Mtrail = new List<Vector3>();
			}

			times = new List<float>();
		}

		if (linkIsInvisible) {
			linkIsInvisible = false;
			// An x of -9999 falls below the -9000 check in DrawNow, so both segments touching this
			// point are skipped, leaving a gap.
			thePoint.x = -9999;
		}
		
		if (trail.Count > 0 && masterScript.musicTrail) {
			// The music point is pushed sideways, perpendicular to the step from the previous
			// point, by the average sample value. An average of 0.2 shifts it 0.2 units.
			Vector3 heading = Vector3.Cross(thePoint - trail[trail.Count-1], Vector3.forward);
			float dist = 0;
			for(int j = 0; j < musicScript.samples.Length; j++){
				dist += musicScript.samples[j];
			}
			dist /= musicScript.samples.Length;
			Mtrail.Add (thePoint + heading.normalized * dist);
		} else if (masterScript.musicTrail) {
			Mtrail.Add(thePoint);
		}

		trail.Add(thePoint);
		times.Add(Time.time);
	}

	void Update () {
		if (trail != null && !frozen) {
			for (int i = 0; i < trail.Count; i ++) {
				// Age grows by deltaTime times timeWarp because the stamp absorbs the rest. At
				// timeWarp 0.5 with lineTime 1, a point lasts two seconds.
				times[i] += Time.deltaTime * (1 - masterScript.timeWarp);
				if (Time.time - times[i] > lineTime) {
					trail.RemoveAt (i);
					if(masterScript.musicTrail){
						Mtrail.RemoveAt (i);
					}
					times.RemoveAt (i);
					// Step back so the entry shifted into slot i is not skipped.
					i--;
				}
			}
		}
		if (trail != null && frozen) {
			for (int i = 0; i < trail.Count; i ++) {
				// While frozen, stamps move with the clock, so ages stay fixed and nothing
				// expires.
				times[i] += Time.deltaTime;
			}
		}
	}

	// called from the camera DrawSelfList
	public void DrawNow (bool invertCols) {
		// The material is built once from inline shader source; the hide flags keep it out of the
		// hierarchy and unsaved.
		if (!mat) {
			mat = new Material( "Shader \"Lines/Colored Blended\" {" +
			                   "SubShader { Pass { " +
			                   "    Blend SrcAlpha OneMinusSrcAlpha " +
			                   "    ZWrite Off Cull Off Fog { Mode Off } " +
			                   "    BindChannels {" +
			                   "     Bind \"vertex\", vertex Bind \"color\", color }" +
			                   "} } }" );
			mat.hideFlags = HideFlags.HideAndDontSave;
			mat.shader.hideFlags = HideFlags.HideAndDontSave;
		}
		
		mat.SetPass (0);
		GL.Begin (GL.LINES);
		if (!invertCols) {
			GL.Color (col);
		} else {
			invCol = new Color(1- col.r, 1- col.g, 1- col.b, col.a);
			GL.Color (invCol);
		}
		if (trail != null && trail.Count > 0) {
			for (int i = 0; i < trail.Count-1; i ++) {
				// blend runs from 0 at the oldest point toward 1 at the newest. Index 0 is pure
				// colEnd, and with 10 points, index 5 is an even mix.
				float blend = (float)i / trail.Count;
				Color theCol = col * blend + colEnd * (blend * -1 + 1);
				if(invertCols){
					theCol = new Color(1- theCol.r, 1- theCol.g, 1- theCol.b, theCol.a);
				}
				GL.Color (theCol);


				if (trail[i].x > -9000 && trail[i+1].x > -9000){
					if(!masterScript.musicTrail){
						GL.Vertex (trail[i]);
						GL.Vertex (trail[i + 1]);
					} else {
						GL.Vertex (Mtrail[i]);
						GL.Vertex (Mtrail[i + 1]);
					}
				}
			}
		}
		GL.End();
	}
}
