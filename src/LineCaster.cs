/*
 * Casts a ring of 2D rays around the object every frame and rebuilds its mesh as a fan covering
 * where the rays reach. Update gathers one end point per ray, jitters the points and draws debug
 * lines. It then hands the list to MakeMeshFromViewList, which replaces the MeshFilter's mesh.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineCaster : MonoBehaviour {

	FlatBoxPhysics fbPhysics;
	List<Vector2> visibleSurface;

	// Use this for initialization
	void Start () {
		fbPhysics = GameObject.Find ("_FBPhysics").GetComponent<FlatBoxPhysics> ();

	}
	
	// Update is called once per frame
	void Update () {
		List<Vector2> theVectors = new List<Vector2> ();
		List<bool> amHitting = new List<bool> ();

		// 120 rays turned 3 degrees apart cover exactly 360 degrees, so the object ends each frame
		// back at its starting rotation.
		for(int i = 0; i < 120; i++){
			Vector2 theSpot = new Vector2 (transform.position.x, transform.position.y);
			Vector3 dirVect = transform.up;
			Vector2 rayDir = new Vector2(dirVect.x + Random.Range(.01f, -.01f), dirVect.y + Random.Range(.01f, -.01f));
			FlatRaycastHit hit = new FlatRaycastHit();

			// Rays reach 3 units. A miss stores the point 3 units along rayDir instead, so every
			// ray adds exactly one point and amHitting stays index-aligned with theVectors.
			if (fbPhysics.Raycast2D(theSpot, rayDir, out hit, 3, 0)) {
				theVectors.Add(hit.point);
				amHitting.Add (true);
			}
			else{
				theVectors.Add(new Vector2(theSpot.x + rayDir.x * 3f, theSpot.y + rayDir.y * 3f));
				amHitting.Add(false);
			}
			transform.Rotate(0,0,3);
		}

		// Jitter starts at index 1, so the first point is never moved.
		for (int i = 1; i < theVectors.Count; i ++) {
			theVectors[i] += new Vector2(Random.Range(.01f, -.01f), Random.Range(.01f, -.01f));
		}
		for (int i = 1; i < theVectors.Count; i ++) {
			// Default-coloured lines join neighbouring hits less than 0.5 apart. Every other pair,
			// including any pair with a miss, is drawn black.
			if(amHitting[i-1] && amHitting[i] && Vector2.Distance(theVectors[i-1], theVectors[i]) < .5f)
				Debug.DrawLine(theVectors[i-1], theVectors[i]);
			else{
				Debug.DrawLine(theVectors[i-1], theVectors[i], Color.black);
			}

		}

		MakeMeshFromViewList(theVectors);
	}

	void MakeMeshFromViewList(List<Vector2> listy){

		Mesh mesh = transform.GetComponent<MeshFilter>().mesh;
		// The last frame's mesh is replaced below, so it is freed here.
		Destroy(mesh);
		mesh = new Mesh();
		// Each point gets one triangle of three unshared vertices. Count-1 triangles join
		// neighbouring points to the local origin, and a final one joins the first and last
		// points, closing the fan. The list needs at least one point; Update always passes 120,
		// giving 360 vertices.
		int[] tris = new int[listy.Count*3];
		Vector3[] vs = new Vector3[tris.Length];
		Vector3[] vns = new Vector3[tris.Length];
		Vector2[] vts = new Vector2[tris.Length];

		Vector2 half = new Vector2 (0.5f, 0.5f);

		int j = 0;
		for (int i = 1; i < listy.Count; i ++) {
			tris[j]=(i-1)*3  ;
			tris[j+1]=(i-1)*3+1;
			tris[j+2]=(i-1)*3+2;

			Vector3 point = transform.InverseTransformPoint(listy[i]);
			Vector3 prevPoint = transform.InverseTransformPoint(listy[i-1]);
			
			vs[j] = point;
			vs[j+1] = prevPoint;
			vs[j+1].z = 0;
			vs[j+2] = Vector3.zero;
			vs[j+2].z = 0;
			
			vns[j] = -Vector3.forward;
			vns[j+1] = -Vector3.forward;
			vns[j+2] = -Vector3.forward;
			
			// UVs scale local x and y by 0.08 around 0.5, so a point 3 units out lands at 0.5 plus
			// or minus 0.24.
			vts[j]= vs[j]*0.08f;
			vts[j+1]= vs[j+1]*0.08f;
			vts[j+2]= vs[j+2]*0.08f;

			vts[j] += half;
			vts[j+1] += half;
			vts[j+2] += half;
			j+=3;
		}
		tris[j]=(listy.Count-1)*3  ;
		tris[j+1]=(listy.Count-1)*3+1;
		tris[j+2]=(listy.Count-1)*3+2;
		
		Vector3 firstPoint = transform.InverseTransformPoint(listy[0]);
		Vector3 lastPoint = transform.InverseTransformPoint(listy[listy.Count-1]);
		
		vs[j] = firstPoint;
		vs[j+1] = lastPoint;
		vs[j+1].z = 0;
		vs[j+2] = Vector3.zero;
		vs[j+2].z = 0;
		
		vns[j] = -Vector3.forward;
		vns[j+1] = -Vector3.forward;
		vns[j+2] = -Vector3.forward;
		
		vts[j]= vs[j]*0.08f;
		vts[j+1]= vs[j+1]*0.08f;
		vts[j+2]= vs[j+2]*0.08f;
		
		vts[j] += half;
		vts[j+1] += half;
		vts[j+2] += half;
		
		mesh.vertices=vs;
		mesh.uv=vts;
		mesh.normals=vns;
		mesh.triangles=tris;
		MeshFilter meshFilter = transform.GetComponent<MeshFilter>();
		meshFilter.mesh = mesh;
	}
}
