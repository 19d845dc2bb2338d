/*
 * Turns its child transforms into a polyline: Start caches their local positions and hides their
 * renderers, GetLines returns world-space segment endpoints, and OnDrawGizmos previews the path in
 * the editor using the DrawSelf color when one is present.
 */
using UnityEngine;

public class VectorObj : MonoBehaviour {
	public int lineCount;
	private	Vector3[] points;
	public bool isClosed;

	void Start () {
		points = new Vector3[transform.childCount];
		int p=0;
		foreach (Transform child in transform){
			if(child.renderer!=null){
				child.renderer.enabled=false;
			}
			points[p]=child.localPosition;
			p+=1;
		}
		lineCount=points.Length;
	}

	void OnDrawGizmos(){
		// An x of -9999 marks that no previous point exists yet, so no line is drawn to the first
		// child.
		Vector3 lastPos = new Vector3(-9999,0,0);
		Color col=Color.white;
		if(GetComponent<DrawSelf>()!=null){
			col=GetComponent<DrawSelf>().col;
		}
		foreach (Transform child in transform){
			if(lastPos.x!=-9999){
				Debug.DrawLine(lastPos,child.position,col);
			}
			lastPos=child.position;
		}
	}

	public Vector3[] GetLines(){
		// Each segment stores two endpoints; for example, 4 points give 3 segments and 6 entries,
		// and isClosed adds 2 more for the segment from the last point back to the first.
		int lineLength=((points.Length*2)-2);
		if(isClosed){
			lineLength+=2;
		}
		Vector3 [] lines = new Vector3[lineLength];
		for(int i=0;i<points.Length-1;i++){
			Vector3 pA = transform.TransformPoint(points[i]);
			Vector3 pB = transform.TransformPoint(points[i+1]);

				lines[(i*2)]= pA;
				lines[(i*2)+1]= pB;
		}
		if(isClosed){
			Vector3 pA = transform.TransformPoint(points[points.Length-1]);
			Vector3 pB = transform.TransformPoint(points[0]);
			lines[lines.Length-2]= pA;
			lines[lines.Length-1]= pB;
		}
		return (lines);
	}


}
