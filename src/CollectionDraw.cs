/*
 * Draws every CollectionPart on the same object as an open polyline that joins its transforms in
 * order, using immediate-mode GL lines. Start caches the parts and adds the component to the main
 * camera's DrawSelfList collects list. DrawNow then renders from that cache, while the editor
 * gizmo re-reads the parts on each call.
 */
using UnityEngine;

public class CollectionDraw : MonoBehaviour {
	private Material mat;
	private CollectionPart[] collections;
	// Use this for initialization
	void Start () {
		collections = GetComponents<CollectionPart>();
		Camera.main.gameObject.GetComponent<DrawSelfList>().collects.Add (this);
	}
	
	void OnDrawGizmos () {
		// Re-reads the components here because Start has not run in edit mode.
		collections = GetComponents<CollectionPart>();
		if (collections != null && collections.Length > 0) {
			for (int t = 0; t < collections.Length; t++) {
				for (int i = 0; i < collections[t].parts.Length; i++) {
					if (i+1 < collections[t].parts.Length) {
						Debug.DrawLine(collections[t].parts[i].position, collections[t].parts[i+1].position);
					}
				}
			}
		}
	}
	
	public Color col = Color.white;
	public Color drawCol = Color.white;
	public bool draw = true;

	public void DrawNow(bool invertCols) {
		if (draw) {
			if (!mat) {
				// The material is built from inline shader text only on the first draw, and is
				// hidden and not saved with the scene.
				mat = new Material("Shader \"Lines/Colored Blended\" {" +
					"SubShader { Pass { " +
					"    Blend SrcAlpha OneMinusSrcAlpha " +
					"    ZWrite Off Cull Off Fog { Mode Off } " +
					"    BindChannels {" +
					"      Bind \"vertex\", vertex Bind \"color\", color }} } }" );
				mat.hideFlags = HideFlags.HideAndDontSave;
				mat.shader.hideFlags = HideFlags.HideAndDontSave;
			}

			// Draw lines
			mat.SetPass(0);
			GL.Begin(GL.LINES);
			if (!invertCols) {
				GL.Color(col);
			} else {
				// Inverts RGB but keeps alpha; for example (1, 0.2, 0, 1) becomes (0, 0.8, 1, 1).
				drawCol = new Color(1 - col.r, 1 - col.g, 1 - col.b, col.a);
				GL.Color(drawCol);
			}
			if (collections != null && collections.Length > 0) {
				for (int t = 0; t < collections.Length; t++) {
					for (int i = 0; i < collections[t].parts.Length; i++) {
						// A part with n transforms gives n-1 segments, each sent as a vertex pair;
						// with zero or one transform it draws nothing.
						if (i+1 < collections[t].parts.Length) {
							GL.Vertex (collections[t].parts[i].position);
							GL.Vertex (collections[t].parts[i+1].position);
						}
					}
				}
			}
			GL.End();
		}
	}
}
