/*
 * After this camera renders, draws the points from FlatBoxPhysics.GetLines as white GL lines, each
 * consecutive pair of points forming one segment.
 */
using UnityEngine;

public class GLlines : MonoBehaviour {
	Material mat;
	FlatBoxPhysics fbPhysics;
	// Use this for initialization
	void Start () {
		// Finds the physics component once, by object name; OnPostRender relies on it having been
		// found.
		fbPhysics = GameObject.Find("_FBPhysics").GetComponent<FlatBoxPhysics>();
	}
	
	void OnPostRender () {
		// The material is built on first use only and hidden from the hierarchy and from saves.
		if (!mat) {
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
		GL.Color(Color.white);
		Vector3[] allLines = fbPhysics.GetLines();
		foreach(Vector3 lineCoord in allLines) {			
			GL.Vertex(lineCoord);
		}				
		GL.End();
	}
}
