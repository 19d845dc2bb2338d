/*
 * Draws the segments supplied by a sibling VectorObj with immediate-mode GL lines, in one of nine
 * patterns picked by lineStyle. Start registers the component with the main camera's DrawSelfList,
 * finds GlobalLineStyles, and calls Style, which copies colour, dash sizes, width and pattern from
 * the template row lineType. DrawNow sets the material and colour once. DrawLine then expands each
 * endpoint pair into plain, doubled, dashed, crossed or boxed line pairs, all inside one GL.LINES
 * batch.
 */
using UnityEngine;

public class DrawSelf : MonoBehaviour {
	private Material mat;
	/// <summary>
	/// Row index into the GlobalLineStyles arrays. Row 0 is never read, so the component keeps its
	/// own field values.
	/// </summary>
	public int lineType;
	private GlobalLineStyles lineTemplate;
	public bool isDiagramOrIcon;
	public bool isOverlay;
	private int lineStyle;
	// Use this for initialization
	void Start () {
		// Overlays go to overlayDrawSelfs here, unless a level load already put them there, and
		// again on each level load. Others go to theList, or to diagramsIcons for diagrams and
		// icons, and need a DrawSelfList on the main camera.
		if (!isOverlay) {
		if (!isDiagramOrIcon) { 
		Camera.main.gameObject.GetComponent<DrawSelfList>().theList.Add (this);
		} else {
		Camera.main.gameObject.GetComponent<DrawSelfList>().diagramsIcons.Add (this);
		}
		} else if (Camera.main.gameObject.GetComponent<DrawSelfList>() != null && !Camera.main.gameObject.GetComponent<DrawSelfList>().overlayDrawSelfs.Contains (this)) {
			Camera.main.gameObject.GetComponent<DrawSelfList>().overlayDrawSelfs.Add (this);
		}
		// lineTemplate must be set before Style runs, because Style reads from it. This needs an
		// object named "_GlobalLineStyles" in the scene.
		lineTemplate = GameObject.Find ("_GlobalLineStyles").GetComponent<GlobalLineStyles>();
		Style();
	}
	public Color col = Color.white;
	public Color drawCol = Color.white;
	public bool draw = true;
	private float dashLength = 0.05f;
	private float dashSpacing = 0.05f;
	private float lineWidth = 0.05f;
	public void Style() {
		// With lineType 0, the colour from the inspector stays and the dash, width and style
		// fields keep their 0.05 and 0 defaults, which means a plain line.
		if (lineType != 0) {
		col = lineTemplate.lineColours[lineType];
		dashLength = lineTemplate.dashLengths[lineType];
		dashSpacing = lineTemplate.dashSpacings[lineType];
		lineWidth = lineTemplate.lineWidths[lineType];
		lineStyle = lineTemplate.lineStyles[lineType]; // Higher this is, the more expensive for processing
		}
	}
	void OnLevelWasLoaded() {
		if (isOverlay && Camera.main.gameObject.GetComponent<DrawSelfList>() != null) {
			// Unlike Start, this does not check for an existing entry, so each level load appends
			// again.
			Camera.main.gameObject.GetComponent<DrawSelfList>().overlayDrawSelfs.Add (this);
		}
	}
	
	public void DrawNow(bool invertCols) {
		if (draw) {
			if (!mat) {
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
				drawCol = new Color(1 - col.r, 1 - col.g, 1 - col.b, col.a);
				GL.Color(drawCol);
			}
			// The array holds endpoints in pairs and must have an even length, because i+1 is read
			// for each even i.
			Vector3[] lines = GetComponent<VectorObj>().GetLines();
			for (int i = 0; i < lines.Length; i += 2) {
				DrawLine(lines[i], lines[i+1]);
			}
			GL.End();
		}
	}
	
	private void DrawLine(Vector3 p1, Vector3 p2) {
		Vector3 d = p2 - p1;
		// Crossing with forward gives a sideways direction in the XY plane. A zero-length segment,
		// or one that runs only along z, gives a zero vector, so all width offsets vanish.
		Vector3 normSideways = Vector3.Cross(d.normalized, Vector3.forward);
		normSideways.Normalize();
		float lineLength = Vector3.Distance (p1, p2);
		bool on;
		d.Normalize();
		// Every case emits vertex pairs, since GL.LINES is already active. Thickness is imitated
		// with two lines offset by plus and minus lineWidth, so they sit 2 × lineWidth apart.
		// Values outside 0 to 8 emit nothing.
		switch (lineStyle) {
			case 0: // Normal
				GL.Vertex(p1);
				GL.Vertex(p2);
				break;
			case 1: // Define thickness
				GL.Vertex(p1 + normSideways*lineWidth);
				GL.Vertex(p2 + normSideways*lineWidth);
				GL.Vertex(p1 - normSideways*lineWidth);
				GL.Vertex(p2 - normSideways*lineWidth);
				break;
			case 2: // Dash only
				on = false;
				// count steps by dashSpacing and only every other step draws. For example, length
				// 0.3 with spacing 0.05 gives counts 0 to 0.25, and dashes start at 0, 0.1 and
				// 0.2. The last dash is not clipped and can run past p2 by up to dashLength.
				for (float count = 0f; count < lineLength; count+=dashSpacing) {
					on = !on;
					if (on) {
					GL.Vertex(p1 + d*count);
					GL.Vertex(p1 + d*(count+dashLength));
					}
				}
				break;
			case 3: // Thick dash only
				on = false;
				for (float count = 0f; count < lineLength; count+=dashSpacing) {
					on = !on;
					if (on) {
					// Each dash is one slanted stroke from the + side at its start to the − side
					// at its end.
					GL.Vertex(p1 + d*count + normSideways*lineWidth);
					GL.Vertex(p1 + d*(count+dashLength) - normSideways*lineWidth);
					}
				}
				break;
			case 4: // thick cross-dash
				on = false;
				for (float count = 0f; count < lineLength; count+=dashSpacing) {
					on = !on;
					if (on) {
					// The second pair mirrors the first, so each dash becomes an X across the
					// line's width.
					GL.Vertex(p1 + d*count + normSideways*lineWidth);
					GL.Vertex(p1 + d*(count+dashLength) - normSideways*lineWidth);
					GL.Vertex(p1 + d*count - normSideways*lineWidth);
					GL.Vertex(p1 + d*(count+dashLength) + normSideways*lineWidth);
					}
				}
				break;
			case 5: // Thick Line and cross-dash
				GL.Vertex(p1 + normSideways*lineWidth);
				GL.Vertex(p2 + normSideways*lineWidth);
				GL.Vertex(p1 - normSideways*lineWidth);
				GL.Vertex(p2 - normSideways*lineWidth);
				on = false;
				for (float count = 0f; count < lineLength; count+=dashSpacing) {
					on = !on;
					if (on) {
					GL.Vertex(p1 + d*count + normSideways*lineWidth);
					GL.Vertex(p1 + d*(count+dashLength) - normSideways*lineWidth);
					GL.Vertex(p1 + d*count - normSideways*lineWidth);
					GL.Vertex(p1 + d*(count+dashLength) + normSideways*lineWidth);
					}
				}
				break;
			case 6: // Thick Line and thick bar-dash
				GL.Vertex(p1 + normSideways*lineWidth);
				GL.Vertex(p2 + normSideways*lineWidth);
				GL.Vertex(p1 - normSideways*lineWidth);
				GL.Vertex(p2 - normSideways*lineWidth);
				on = false;
				for (float count = 0f; count < lineLength; count+=dashSpacing) {
					on = !on;
					if (on) {
					// Each on step draws a bar straight across the width instead of along the
					// line.
					GL.Vertex(p1 + d*count + normSideways*lineWidth);
					GL.Vertex(p1 + d*count - normSideways*lineWidth);
					}
				}
				break;
			case 7: // Box outline dash
				// There is no on/off toggle here. Every step draws a diamond whose four corners
				// sit lineWidth behind, to each side of, and ahead of the point p1 + d × count.
				for (float count = 0f; count < lineLength; count+=dashSpacing) {
					GL.Vertex(p1 + d*count - d * lineWidth);
					GL.Vertex(p1 + d*count + normSideways*lineWidth);
					GL.Vertex(p1 + d*count + normSideways*lineWidth);
					GL.Vertex(p1 + d*count + d * lineWidth);
					GL.Vertex(p1 + d*count + d * lineWidth);
					GL.Vertex(p1 + d*count - normSideways*lineWidth);
					GL.Vertex(p1 + d*count - normSideways*lineWidth);
					GL.Vertex(p1 + d*count - d * lineWidth);
				}
				break;
			case 8: // Box outline dash with a solid line
				// Adds the same pair of parallel lines as style 1 under the diamonds.
				GL.Vertex(p1 + normSideways*lineWidth);
				GL.Vertex(p2 + normSideways*lineWidth);
				GL.Vertex(p1 - normSideways*lineWidth);
				GL.Vertex(p2 - normSideways*lineWidth);
				for (float count = 0f; count < lineLength; count+=dashSpacing) {
					GL.Vertex(p1 + d*count - d * lineWidth);
					GL.Vertex(p1 + d*count + normSideways*lineWidth);
					GL.Vertex(p1 + d*count + normSideways*lineWidth);
					GL.Vertex(p1 + d*count + d * lineWidth);
					GL.Vertex(p1 + d*count + d * lineWidth);
					GL.Vertex(p1 + d*count - normSideways*lineWidth);
					GL.Vertex(p1 + d*count - normSideways*lineWidth);
					GL.Vertex(p1 + d*count - d * lineWidth);
				}
				break;
		}
		
	}
}
