/*
 * Builds a 2D outline from the local positions of this object's children, hides their renderers,
 * and registers with the FlatBoxPhysics on the object named "_FBPhysics". GetLines turns the
 * points into world-space edge pairs. These form an open chain from the first child to the last
 * or, with justBB, the four edges of the bounding box from GetBB.
 */
using UnityEngine;

public class FlatMesh : MonoBehaviour {
    public int lineCount;
    private Vector3 [] points;
    private FlatBoxPhysics fbPhysics;
    public bool justBB = false;
    public bool doubleSided = true;

    // Use this for initialization
    void Start () {
        // Children are read in hierarchy order, which fixes the order of the chain's edges.
        points = new Vector3[transform.childCount];
        int childNum = 0;
        foreach (Transform child in transform)
        {
            if(child.renderer != null)
            {
                child.renderer.enabled = false;
            }
            points[childNum] = child.localPosition;
            childNum++;
        }
        // Set before AddMesh, which adds this value to the physics edge total.
        lineCount = points.Length;
        fbPhysics = GameObject.Find("_FBPhysics").GetComponent<FlatBoxPhysics>();
        fbPhysics.AddMesh(this);
    }

    public Vector4 GetBB()
    {
        if ((points.Length) <= 0)
        {
            return Vector4.zero;
        }
        float minX;
        float maxX;
        float maxY;
        float minY;

        minX = transform.TransformPoint(points[0]).x;
        maxX = transform.TransformPoint(points[0]).x;
        maxY = transform.TransformPoint(points[0]).y;
        minY = transform.TransformPoint(points[0]).y;

        for (int i = 1; i < points.Length; i++)
        {
            if (transform.TransformPoint(points[i]).x < minX)
            {
                minX = transform.TransformPoint(points[i]).x;
            }
            if (transform.TransformPoint(points[i]).x > maxX)
            {
                maxX = transform.TransformPoint(points[i]).x;
            }
            if (transform.TransformPoint(points[i]).y < minY)
            {
                minY = transform.TransformPoint(points[i]).y;
            }
            if (transform.TransformPoint(points[i]).y > maxY)
            {
                maxY = transform.TransformPoint(points[i]).y;
            }
        }
        // Packed as (minX, maxX, maxY, minY) in world space, the layout DoesOverlap reads from a
        // bounding box.
        return new Vector4(minX, maxX, maxY, minY);
    }

    public Vector2[] GetLines()
    {
        // n points give n − 1 segments and 2n − 2 entries: 3 children give (p0,p1),(p1,p2). No
        // edge joins the last point back to the first.
        Vector2[] lines = new Vector2[(points.Length * 2) - 2];
        if (justBB)
        {
            Vector4 bb = GetBB();
            lines = new Vector2[8];
            // Wound counterclockwise as bottom, right, top, left, so IsLineBackfacing treats the
            // outside of each edge as its front.
            lines[0] = new Vector2(bb.x, bb.w);
            lines[1] = new Vector2(bb.y, bb.w);

            lines[2] = new Vector2(bb.y, bb.w);
            lines[3] = new Vector2(bb.y, bb.z);

            lines[4] = new Vector2(bb.y, bb.z);
            lines[5] = new Vector2(bb.x, bb.z);

            lines[6] = new Vector2(bb.x, bb.z);
            lines[7] = new Vector2(bb.x, bb.w);
        }
        else
        {
            for (int i = 0; i < points.Length - 1; i++)
            {
                Vector3 pA = transform.TransformPoint(points[i]);
                Vector3 pB = transform.TransformPoint(points[i + 1]);
                lines[i * 2] = new Vector2(pA.x, pA.y);
                lines[i * 2 + 1] = new Vector2(pB.x, pB.y);
            }
        }
        return lines;
    }
}
