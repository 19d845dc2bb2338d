/*
 * Gives an object a 2D box in its local x-y plane, defined by four edge offsets, and registers it
 * at Start with the shared FlatBoxPhysics found on _FBPhysics. Overlap queries go through that
 * physics object, either for this box alone or merged across every FlatBoxCollider on the
 * GameObject. GetBB turns the four transformed corners into a world-space bounding box ordered as
 * left, right, top, bottom, which the editor gizmo and GetLines build on. Boxes that are not axis
 * aligned instead return their transformed corners directly as four edges.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlatBoxCollider : MonoBehaviour
{
	//0 = left
	//1 = right
	//2 = top
	//3 = bottom
	
	private FlatBoxPhysics FBPhysics;
	
	/// <summary>
	/// Local-space edge offsets; the defaults make a unit square centred on the transform.
	/// </summary>
	public float left = -0.5f;
	public float right = 0.5f;
	public float top = 0.5f;
	public float bottom = -0.5f;
	
	/// <summary>
	/// When true, GetLines and the gizmo use the world bounding box; when false, GetLines follows
	/// the rotated corners and no gizmo is drawn.
	/// </summary>
	public bool isAxisAligned = true;
	
	private FlatBoxCollider[] fbColliders;
	
	void Start ()
	{
		FBPhysics = GameObject.Find("_FBPhysics").GetComponent<FlatBoxPhysics>();
		FBPhysics.AddBox(this);
		
		// Includes this component itself, so FullOverlapTest covers every box on the GameObject;
		// the array stays null until Start runs.
		fbColliders = GetComponents<FlatBoxCollider>();
	}
	
	public FlatBoxCollider[] OverlapTest(int layerMask)
	{
		return FBPhysics.OverlapTest(this, layerMask);
	}
	
	/// <summary>
	/// Requires Start to have run. Merges the per-box results, keeping each collider once in
	/// first-seen order; the duplicate check scans the merged list linearly, so the cost grows with
	/// the square of the result count.
	/// </summary>
	public FlatBoxCollider[] FullOverlapTest(int layerMask)
	{
		List<FlatBoxCollider[]> overlapLists = new List<FlatBoxCollider[]>();
		
		for (int i = 0; i < fbColliders.Length; i++)
		{
			overlapLists.Add(FBPhysics.OverlapTest(fbColliders[i], layerMask));
		}
		
		List<FlatBoxCollider> done = new List<FlatBoxCollider>();
		
		//make new list of all colliders. just check for new things not old things
		for(int i = 0; i < fbColliders.Length; i++)
		{
			for (int j = 0; j < overlapLists[i].Length; j++)
			{
				bool foundIt = false;
				
				for (int k = 0; k < done.Count; k++)
				{
					if (overlapLists[i][j] == done[k])
					{
						foundIt = true;
					}
				}
				
				if (!foundIt)
				{
					done.Add(overlapLists[i][j]);
				}
			}
		}
		
		//convert the list to an array
		FlatBoxCollider[] allOverlaps = new FlatBoxCollider[done.Count];
		for (int i = 0; i < done.Count; i++)
		{
			allOverlaps[i] = done[i];
		}
		
		//done :)
		return allOverlaps;
	}
	
	
	void OnDrawGizmos()
	{
		if (isAxisAligned)
		{
			Gizmos.color = new Color(1, 0, 0.5f);//pink
			
			Vector4 boundingBox = GetBB();
			//0 = left
			//1 = right
			//3 = bottom
			//2 = top
			
			Vector3 tl = new Vector3(boundingBox[0], boundingBox[3], 0);
			// tl and tr take the smallest y (index 3) and bl and br the largest (index 2); the
			// four lines trace the box outline either way.
			Vector3 bl = new Vector3(boundingBox[0], boundingBox[2], 0);
			Vector3 br = new Vector3(boundingBox[1], boundingBox[2], 0);
			Vector3 tr = new Vector3(boundingBox[1], boundingBox[3], 0);
			
			Gizmos.DrawLine(tl, bl);
			Gizmos.DrawLine(bl, br);
			Gizmos.DrawLine(br, tr);
			Gizmos.DrawLine(tr, tl);
			
			
			// Adds a 0.1-unit tick at each edge midpoint, pointing into the box.
			Gizmos.color = new Color(1, 0, 0.75f);
			
			Gizmos.DrawLine(new Vector3(tl.x, tl.y + (bl.y - tl.y) * 0.5f, 0),
				new Vector3(tl.x, tl.y + (bl.y - tl.y) * 0.5f, 0) + Vector3.right * 0.1f);
			
			Gizmos.DrawLine(new Vector3(tr.x, tl.y + (bl.y - tl.y) * 0.5f, 0),
				new Vector3(tr.x, tl.y + (bl.y - tl.y) * 0.5f, 0) - Vector3.right * 0.1f);
			
			Gizmos.DrawLine(new Vector3(tl.x + (br.x - bl.x) * 0.5f, bl.y, 0),
				new Vector3(tl.x + (br.x - bl.x) * 0.5f, bl.y, 0) - Vector3.up * 0.1f);
			
			Gizmos.DrawLine(new Vector3(tl.x + (br.x - bl.x) * 0.5f, tl.y
				, 0),
				new Vector3(tl.x + (br.x - bl.x) * 0.5f, tl.y
				, 0)  + Vector3.up * 0.1f);
		}
	}

	/// <summary>
	/// Transforms each local corner to world space and keeps the extreme x and y values, so a
	/// rotated or scaled box gets an enclosing box. For example, default edges with scale 2 and
	/// position (3,0) give (2, 4, 1, -1), and a 45° rotation gives about ±0.707 on every side.
	/// </summary>
	public Vector4 GetBB()
	{
		//might not need to be so complicated, but safety!
		//most complicated method for getting the smallest and biggest
		
		float minX;
		float maxX;
		
		float maxY;
		float minY;
		
		{
		Vector3 t1 = transform.TransformPoint(new Vector3(left, bottom, 0));
		minX = t1.x;
		Vector3 t2 = transform.TransformPoint(new Vector3(left, top, 0));
		if (t2.x < minX)
		{
			minX = transform.TransformPoint(new Vector3(left, top, 0)).x;
		}
		
		Vector3 t3 = transform.TransformPoint(new Vector3(right, top, 0));
		if (t3.x < minX)
		{
			minX = transform.TransformPoint(new Vector3(right, top, 0)).x;
		}
		
		Vector3 t4 = transform.TransformPoint(new Vector3(right, bottom, 0));
		if (t4.x < minX)
		{
			minX = transform.TransformPoint(new Vector3(right, bottom, 0)).x;
		}
		
		
		Vector3 t5 = transform.TransformPoint(new Vector3(left, bottom, 0));
		maxX = t5.x;
		Vector3 t6 = transform.TransformPoint(new Vector3(left, top, 0));
		if (t6.x > maxX)
		{
			maxX = transform.TransformPoint(new Vector3(left, top, 0)).x;
		}
		
		Vector3 t7 = transform.TransformPoint(new Vector3(right, top, 0));
		if (t7.x > maxX)
		{
			maxX = transform.TransformPoint(new Vector3(right, top, 0)).x;
		}
		
		Vector3 t8 = transform.TransformPoint(new Vector3(right, bottom, 0));
		if (t8.x > maxX)
		{
			maxX = transform.TransformPoint(new Vector3(right, bottom, 0)).x;
		}
		
		
		Vector3 t9 = transform.TransformPoint(new Vector3(left, bottom, 0));
		maxY = t9.y;
		
		Vector3 t10 = transform.TransformPoint(new Vector3(left, top, 0));
		// maxY keeps the largest y, so index 2 is the top edge.
		if (t10.y > maxY)
		{
			maxY = transform.TransformPoint(new Vector3(left, top, 0)).y;
		}
		
		Vector3 t11 = transform.TransformPoint(new Vector3(right, top, 0));
		if (t11.y > maxY)
		{
			maxY = transform.TransformPoint(new Vector3(right, top, 0)).y;
		}
		
		Vector3 t12 = transform.TransformPoint(new Vector3(right, bottom, 0));
		if (t12.y > maxY)
		{
			maxY = transform.TransformPoint(new Vector3(right, bottom, 0)).y;
		}
		
		
		Vector3 t13 = transform.TransformPoint(new Vector3(left, bottom, 0));
		minY = t13.y;
		
		Vector3 t14 = transform.TransformPoint(new Vector3(left, top, 0));
		// minY keeps the smallest y, so index 3 is the bottom edge; e.g. corners at y -1 and 2
		// give z 2 and w -1.
		if (t14.y < minY)
		{
			minY = transform.TransformPoint(new Vector3(left, top, 0)).y;
		}
		
		Vector3 t15 = transform.TransformPoint(new Vector3(right, top, 0));
		if (t15.y < minY)
		{
			minY = transform.TransformPoint(new Vector3(right, top, 0)).y;
		}
		
		Vector3 t16 = transform.TransformPoint(new Vector3(right, bottom, 0));
		if (t16.y < minY)
		{
			minY = transform.TransformPoint(new Vector3(right, bottom, 0)).y;
		}
		}
		
		return new Vector4(minX, maxX, maxY, minY);
		//0 = left
		//1 = right
		//2 = top
		//3 = bottom
	}
	
	/// <summary>
	/// Returns four segments as point pairs. On the bounding-box path, index 3 is the minimum y, so
	/// points 0-1 run along the bottom, then right, top and left, ending back at the first point.
	/// </summary>
	public Vector2[] GetLines()
	{
		//0 and 1 is the bottom
		//2 and 3 is the right
		//4 and 5 is the top
		//6 and 7 is the left
		Vector2[] lines = new Vector2[8];
		
		if (isAxisAligned)
		{
		
			Vector4 bounds = GetBB();
			
			lines[0] = new Vector2(bounds[0], bounds[3]); //tl
			lines[1] = new Vector2(bounds[1], bounds[3]); //tr
			lines[2] = new Vector2(bounds[1], bounds[3]); //tr
			lines[3] = new Vector2(bounds[1], bounds[2]); //br
			lines[4] = new Vector2(bounds[1], bounds[2]); //br
			lines[5] = new Vector2(bounds[0], bounds[2]); //bl
			lines[6] = new Vector2(bounds[0], bounds[2]); //bl
			lines[7] = new Vector2(bounds[0], bounds[3]); //tl
		}
		else
		{
			
			
			// Unlike the bounding-box branch, these are the transformed local corners, so the
			// segments follow the box's rotation; the order is the same bottom, right, top, left
			// in local terms, starting from the (left, bottom) corner.
			Vector3 tl = transform.TransformPoint(new Vector3(left, bottom, 0));
			Vector3 tr = transform.TransformPoint(new Vector3(right, bottom, 0));
			Vector3 br = transform.TransformPoint(new Vector3(right, top, 0));
			Vector3 bl = transform.TransformPoint(new Vector3(left, top, 0));
			
			tl.z = 0;
			tr.z = 0;
			br.z = 0;
			bl.z = 0;
			
			lines[0] = new Vector2(tl.x, tl.y); //tl
			lines[1] = new Vector2(tr.x, tr.y); //tr
			lines[2] = new Vector2(tr.x, tr.y); //tr
			lines[3] = new Vector2(br.x, br.y); //br
			lines[4] = new Vector2(br.x, br.y); //br
			lines[5] = new Vector2(bl.x, bl.y); //bl
			lines[6] = new Vector2(bl.x, bl.y); //bl
			lines[7] = new Vector2(tl.x, tl.y); //tl
		}
		
		return lines;
	}
}
