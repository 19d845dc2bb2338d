/*
 * In the editor, draws gizmo lines joining the direct children of each specially named child group
 * in sibling order, with one colour per group name.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {

	void OnDrawGizmos(){

		// Draws guide lines

		foreach(Transform wa in transform){
			// Groups are matched by exact name, and only their direct children are linked, so
			// deeper transforms are ignored.
			if(wa.name == "WALLS"){ 
				// pp starts at a marker x value that means there is no previous child yet. The
				// first child only sets pp, and each later child is joined to the one before it.
				Vector3 pp = new Vector3(-80085f,0,0);
				foreach(Transform w in wa){
					if(pp.x != -80085f){
						Debug.DrawLine(pp, w.position);
					}
					pp = w.position;
				}
			} 
			if(wa.name == "HSWITCH"){ 
				Vector3 pp = new Vector3(-80085f,0,0);
				foreach(Transform w in wa){
					if(pp.x != -80085f){
						Debug.DrawLine(pp, w.position, Color.cyan);
					}
					pp = w.position;
				}
			} 
			if(wa.name == "VSWITCH"){ 
				Vector3 pp = new Vector3(-80085f,0,0);
				foreach(Transform w in wa){
					if(pp.x != -80085f){
						Debug.DrawLine(pp, w.position, Color.red);
					}
					pp = w.position;
				}
			} 
			// CSWITCH, CHECKPOINT and SPEEDPAD all draw in yellow.
			if(wa.name == "CSWITCH"){ 
				Vector3 pp = new Vector3(-80085f,0,0);
				foreach(Transform w in wa){
					if(pp.x != -80085f){
						Debug.DrawLine(pp, w.position, Color.yellow);
					}
					pp = w.position;
				}
			} 
			if(wa.name == "CHECKPOINT"){ 
				Vector3 pp = new Vector3(-80085f,0,0);
				foreach(Transform w in wa){
					if(pp.x != -80085f){
						Debug.DrawLine(pp, w.position, Color.yellow);
					}
					pp = w.position;
				}
			} 
			if(wa.name == "SPEEDPAD"){ 
				Vector3 pp = new Vector3(-80085f,0,0);
				foreach(Transform w in wa){
					if(pp.x != -80085f){
						Debug.DrawLine(pp, w.position, Color.yellow);
					}
					pp = w.position;
				}
			} 
			if(wa.name == "FINISH"){ 
				Vector3 pp = new Vector3(-80085f,0,0);
				foreach(Transform w in wa){
					if(pp.x != -80085f){
						Debug.DrawLine(pp, w.position, Color.white);
					}
					pp = w.position;
				}
			} 
		}
	}
}
