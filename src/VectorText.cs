/*
 * Draws a string as line strokes with GL, using glyph stroke data from the FontScript on the
 * object named "_Font". Start adds non-overlay text to the main camera's DrawSelfList, in
 * inSceneTexts or texts depending on inSceneText, while overlay text is added to overlayTexts
 * after each level load instead. DrawNow lays the glyphs out left to right and moves down for each
 * newline.
 */
using UnityEngine;

public class VectorText : MonoBehaviour {
	
	Material mat;
	FontScript font;

	public string displayText = "ABBA";
	public float fontSize = 1.0f;
	public int align = 0;
	public Color col=Color.white;
	public Color invCol=Color.white;
	public bool draw=true;
	public bool inSceneText=false;
	public bool isOverlay=false;

	// Use this for initialization
	void Start () {
		if(isOverlay==false){
			if(inSceneText==false){
				Camera.main.gameObject.GetComponent<DrawSelfList>().texts.Add(this);
			}else{
				Camera.main.gameObject.GetComponent<DrawSelfList>().inSceneTexts.Add(this);
			}
		}
		font = GameObject.Find("_Font").GetComponent<FontScript>();	
	}

	void OnLevelWasLoaded(){
		if(isOverlay==true){
			if(Camera.main.gameObject.GetComponent<DrawSelfList>()!=null){
				Camera.main.gameObject.GetComponent<DrawSelfList>().overlayTexts.Add(this);
			}
		}
	}

	public void DrawNow(bool invertCols) {
		if(draw==true){
			if(!mat) {
				// The material is created lazily, once, and is hidden and not saved; it blends by
				// alpha without depth writes, so lines draw in their vertex color.
				mat = new Material("Shader \"Lines/Colored Blended\" {SubShader { Pass {     Blend SrcAlpha OneMinusSrcAlpha     ZWrite Off Cull Off Fog { Mode Off }     BindChannels {      Bind \"vertex\", vertex Bind \"color\", color }} } }");
				mat.hideFlags = HideFlags.HideAndDontSave;
				mat.shader.hideFlags = HideFlags.HideAndDontSave;
			}
			mat.SetPass(0);
			GL.Begin(GL.LINES);
			if(invertCols==false){
				GL.Color(col);
			}else{
				// The inverted color flips each RGB channel and keeps alpha; for example, (1, 0.2,
				// 0, 1) becomes (0, 0.8, 1, 1).
				invCol=new Color(1-col.r,1-col.g,1-col.b,col.a);
				GL.Color(invCol);
			}

			Vector3 offset = Vector3.zero;
			float maxWidth = 0;
			float currentWidth = 0;
			float maxHeight = 0.5f;
			if(align==0){// left align= as defined in .sfont file	
			}else{
				// For any alignment other than left, this loop finds the widest line by summing
				// glyph widths between newlines; maxHeight starts at 0.5 and grows by 1 for each
				// newline.
				for (int p=0; p<displayText.Length;p++){
					if(displayText.Substring(p,1)!="\n"){
						int u = font.GetGlyphIndex(displayText.Substring(p,1));
						currentWidth+=font.glyphs[u].width;
					}else{
						if(currentWidth>maxWidth){
							maxWidth=currentWidth;
						}
						currentWidth=0;
						maxHeight+=1.0f;
					}
				}
				if(currentWidth>maxWidth){
					maxWidth=currentWidth;
				}
				if(align==1){//center on width
					// For example, a widest line of 4 units shifts the text 2 units left so it
					// sits centered.
					offset = Vector3.right * (-maxWidth*0.5f);
				}else if(align==2){//right align
					offset = Vector3.right * (-maxWidth);
				}else{//center on width + height
					offset = Vector3.right * (-maxWidth*0.5f);
					offset += Vector3.up * (-maxHeight*0.5f);
				}
			}

			Vector3 nextStart = Vector3.zero;
			for (int p=0; p<displayText.Length;p++){
				if(displayText.Substring(p,1)!="\n"){
					int i = font.GetGlyphIndex(displayText.Substring(p,1));
					for ( int s = 0; s < font.glyphs[i].strokeCount; s++ ){
						for ( int t = 0; t < font.glyphs[i].strokes[s].Length-1; t++){
							if(t<font.glyphs[i].strokes[s].Length-1){
								// Offsets are added before scaling by fontSize, and the result is
								// then mapped to world space by this transform.
								GL.Vertex(transform.TransformPoint((font.glyphs[i].strokes[s][t]+nextStart+offset)*fontSize));
								GL.Vertex(transform.TransformPoint((font.glyphs[i].strokes[s][t+1]+nextStart+offset)*fontSize));
							}
						}
					}
					nextStart+=Vector3.right*font.glyphs[i].width;			
				}else{
					// A newline drops the pen 1.2 units and returns it to the left edge.
					nextStart-=Vector3.up*1.2f;
					nextStart.x=0;
				}
			}
			
			GL.End();
		}
	}
}
