/*
 * Draws a filled rectangle, width by height, centred on the transform and aligned with its right
 * and up axes, as two GL triangles with an optional line outline in a second material. A rect
 * flagged isBgRect instead fills the whole screen in pixel coordinates. Where it is registered
 * depends on its flags: plain rects join DrawSelfList.rectList, a background rect takes the single
 * bgRect slot, and overlays join overlayRects only on a level load. Nothing is drawn until DrawNow
 * is called.
 */
using UnityEngine;

public class DrawRect : MonoBehaviour {
	private Material mat;
	private Material outlineMat;
	public bool isBgRect;
	public bool isOverlay;
	// Use this for initialization
	void Start () {
	// Non-overlay rects need a DrawSelfList on the main camera. Overlay rects skip this step and
	// are added only in OnLevelWasLoaded.
	if (!isOverlay) {
		if (!isBgRect) {
			Camera.main.gameObject.GetComponent<DrawSelfList>().rectList.Add (this);
		} else {
			// bgRect holds only one rect, so each background rect's Start overwrites the last and
			// the last one to start wins.
			Camera.main.gameObject.GetComponent<DrawSelfList>().bgRect = this;
		}
		}
	}
	void OnLevelWasLoaded() {
		if (isOverlay && Camera.main.gameObject.GetComponent<DrawSelfList>() != null) {
			// This appends again on every level load, with no check for an entry already in the
			// list.
			Camera.main.gameObject.GetComponent<DrawSelfList>().overlayRects.Add (this);
		}
	}
	void OnDrawGizmos () {
		// Traces the same four edges as the outline in DrawNow: top, right, bottom, left.
		Debug.DrawLine((transform.position - transform.right * (width * 0.5f)) + transform.up * (height * 0.5f), 
		               transform.position + transform.right * (width * 0.5f) + transform.up * (height * 0.5f));
		Debug.DrawLine((transform.position + transform.right * (width * 0.5f)) + transform.up * (height * 0.5f), 
		               transform.position + transform.right * (width * 0.5f) - transform.up * (height * 0.5f));
		Debug.DrawLine((transform.position + transform.right * (width * 0.5f)) - transform.up * (height * 0.5f), 
		               transform.position - transform.right * (width * 0.5f) - transform.up * (height * 0.5f));
		Debug.DrawLine((transform.position - transform.right * (width * 0.5f)) - transform.up * (height * 0.5f), 
		               transform.position - transform.right * (width * 0.5f) + transform.up * (height * 0.5f));
	}
	public float width = 1f;
	public float height = 1f;
	public Color col = Color.red;
	public Color invCol = Color.red;
	public bool hasOutline = true;
	public Color outlineCol = Color.cyan;
	public bool draw = true;
	/// <summary>
	/// A scratch vector reused for each corner before its components go to GL.Vertex3.
	/// </summary>
	private Vector3 v3 = new Vector3();
	public void DrawNow(bool invertCols) {
		if (draw) {
			if (!mat) {
				mat = new Material("Shader \"FlatTris/Colored Blended\" {" +
					"SubShader { Pass { " +
					"    Blend SrcAlpha OneMinusSrcAlpha " +
					"    ZWrite Off Cull Off Fog { Mode Off } " +
					"    BindChannels {" +
					"      Bind \"vertex\", vertex Bind \"color\", color }} } }" );
				mat.hideFlags = HideFlags.HideAndDontSave;
				mat.shader.hideFlags = HideFlags.HideAndDontSave;
			}
			
			// Plain rects use world corners. For example, width 2 and height 1 at the origin with
			// no rotation gives corners (-1, 0.5), (1, 0.5), (1, -0.5) and (-1, -0.5).
			if (!isBgRect) {
				mat.SetPass(0);
				if (!invertCols) {
					GL.Color(col);
				} else {
					// The inverted colour is written into the public invCol field, so invCol
					// always holds the last inverted colour used. For example, red (1, 0, 0, 1)
					// becomes (0, 1, 1, 1).
					invCol = new Color(1 - col.r, 1 - col.g, 1 - col.b, col.a);
					GL.Color(invCol);
				}
				GL.Begin(GL.TRIANGLES);
				// The two triangles are top-left, top-right, bottom-right and then bottom-right,
				// bottom-left, top-left, which together cover the rect.
				v3 = (transform.position - transform.right * (width * 0.5f)) + transform.up * (height * 0.5f); GL.Vertex3(v3.x, v3.y, v3.z);
				v3 = transform.position + transform.right * (width * 0.5f) + transform.up * (height * 0.5f); GL.Vertex3(v3.x, v3.y, v3.z);
				v3 = (transform.position + transform.right * (width * 0.5f)) - transform.up * (height * 0.5f); GL.Vertex3(v3.x, v3.y, v3.z);
				v3 = (transform.position + transform.right * (width * 0.5f)) - transform.up * (height * 0.5f); GL.Vertex3(v3.x, v3.y, v3.z);
				v3 = (transform.position - transform.right * (width * 0.5f)) - transform.up * (height * 0.5f); GL.Vertex3(v3.x, v3.y, v3.z);
				v3 = (transform.position - transform.right * (width * 0.5f)) + transform.up * (height * 0.5f); GL.Vertex3(v3.x, v3.y, v3.z);
				GL.End ();
			} else {
				// LoadPixelMatrix switches the coordinates to screen pixels. Push and Pop restore
				// the earlier matrices so later draws in the frame are unaffected.
				GL.PushMatrix ();
				mat.SetPass(0);
				GL.LoadPixelMatrix();
				if (!invertCols) {
					GL.Color(col);
				} else {
					invCol = new Color(1 - col.r, 1 - col.g, 1 - col.b, col.a);
					GL.Color(invCol);
				}
				GL.Begin(GL.TRIANGLES);
				GL.Vertex3 (0, 0, 0); // Upper left
				GL.Vertex3 (0, Screen.height+1, 0); // Lower left
				// The extra pixel on width and height makes the fill reach past the screen edge.
				GL.Vertex3 (Screen.width+1, Screen.height+1, 0); // Lower right
				GL.Vertex3 (Screen.width+1, Screen.height+1, 0); // Lower right
				GL.Vertex3 (Screen.width+1, 0, 0); // Upper right
				GL.Vertex3 (0, 0, 0); // Upper left
				GL.End ();
				GL.PopMatrix ();
			}
			// The outline is drawn after the fill in the same call, so it sits on top. It always
			// uses the transform's world corners, even for a background rect.
			if (hasOutline) {
				if (!outlineMat) {
					outlineMat = new Material("Shader \"Lines/Colored Blended\" {" +
						"SubShader { Pass { " +
						"    Blend SrcAlpha OneMinusSrcAlpha " +
						"    ZWrite Off Cull Off Fog { Mode Off } " +
						"    BindChannels {" +
						"      Bind \"vertex\", vertex Bind \"color\", color }} } }" );
					outlineMat.hideFlags = HideFlags.HideAndDontSave;
					outlineMat.shader.hideFlags = HideFlags.HideAndDontSave;
				}
				outlineMat.SetPass(0);
				GL.Begin(GL.LINES);
				if (!invertCols) {
					GL.Color(outlineCol);
				} else {
					// The outline colour is inverted in the same way and also overwrites invCol.
					invCol = new Color(1 - outlineCol.r, 1 - outlineCol.g, 1 - outlineCol.b, outlineCol.a);
					GL.Color(invCol);
				}
				// Each vertex pair forms one edge, going clockwise from the top-left corner and
				// closing back on it.
				GL.Vertex((transform.position - transform.right * (width * 0.5f)) + transform.up * (height * 0.5f));
				GL.Vertex(transform.position + transform.right * (width * 0.5f) + transform.up * (height * 0.5f));
				GL.Vertex(transform.position + transform.right * (width * 0.5f) + transform.up * (height * 0.5f));
				GL.Vertex((transform.position + transform.right * (width * 0.5f)) - transform.up * (height * 0.5f));
				GL.Vertex((transform.position + transform.right * (width * 0.5f)) - transform.up * (height * 0.5f));
				GL.Vertex((transform.position - transform.right * (width * 0.5f)) - transform.up * (height * 0.5f));
				GL.Vertex((transform.position - transform.right * (width * 0.5f)) - transform.up * (height * 0.5f));
				GL.Vertex((transform.position - transform.right * (width * 0.5f)) + transform.up * (height * 0.5f));
				GL.End();
			}
		}
	}
}
