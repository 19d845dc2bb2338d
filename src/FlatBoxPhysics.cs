/*
 * Keeps a registry of box colliders and flat meshes that carries over between scenes, and answers
 * 2D queries against it: box-against-box overlap, and segment casts that return either the nearest
 * crossing or every crossing. Shapes register through AddBox and AddMesh, which also grow
 * lineCount, the running edge total that sizes the scratch arrays each cast allocates. OverlapTest
 * and the casts first call ClearNullStuff, so destroyed shapes are dropped and lineCount shrinks
 * to match. A cast walks each shape's GetLines point pairs and skips back-facing edges, unless a
 * mesh is double-sided. It intersects the remaining edges with LineLineIntersection and keeps only
 * points that lie within both segments.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class FlatBoxPhysics : MonoBehaviour {

    private List<FlatBoxCollider> boxes;
    private List<FlatMesh> meshes;
    public Vector2[] lines; //start, end, start, end, etc
    /// <summary>
    /// Running edge total over registered shapes: 4 per box, plus each mesh's own lineCount. It
    /// sizes the per-cast arrays in the raycast methods.
    /// </summary>
    private int lineCount = 0;
    // Use this for initialization
    void Start () {
        //make sure this continues to the next scene
        DontDestroyOnLoad(this);
        // AddBox or AddMesh may already have run from another object's Start and created the list,
        // so the list is only made here when still missing.
        if (boxes == null)
        {
            boxes = new List<FlatBoxCollider>();
        }
        if (meshes == null)
        {
            meshes = new List<FlatMesh>();
        }
    }

    /// <summary>
    /// Flattens every registered shape's edge endpoints into one array, boxes first and then
    /// meshes, lifting each 2D point to z = 0. Each consecutive pair of entries is one edge.
    /// </summary>
    public Vector3[] GetLines()
    {
        // Sized from the points the shapes return: each box gives 8, each mesh as many as its
        // GetLines gives.
        Vector3[] lines = new Vector3[boxes.Count * 8 + meshes.Sum(m => m.GetLines().Length)];
        int curLine = 0;
        for (int i = 0; i < boxes.Count; i++) //boxes
        {
            Vector2[] boxLines = boxes[i].GetLines();
            for(int j = 0; j < boxLines.Length; j++)
            {
                lines[curLine] = new Vector3(boxLines[j].x, boxLines[j].y, 0);
                curLine += 1;
            }
        }
        for (int i = 0; i < meshes.Count; i++) //meshes
        {
            Vector2[] meshLines = meshes[i].GetLines();
            for (int j = 0; j < meshLines.Length; j++)
            {
                lines[curLine] = new Vector3(meshLines[j].x, meshLines[j].y, 0);
                curLine += 1;
            }
        }
        return lines;
    }

    /// <summary>
    /// Returns every other registered box whose bounds overlap checkingCollider's and whose
    /// GameObject layer equals layerMask. The value is compared for equality, so it must be a
    /// single layer index such as 8, not a bit mask.
    /// </summary>
    public FlatBoxCollider[] OverlapTest(FlatBoxCollider checkingCollider, int layerMask)
    {
        // Dropped first so the loop reads no destroyed box.
        ClearNullStuff();
        List<FlatBoxCollider> overlappingBoxes = new List<FlatBoxCollider>();
        for (int i = 0; i < boxes.Count; i++)
        {
            if (boxes[i] != checkingCollider && boxes[i].gameObject.layer == layerMask)
            {
                if (DoesOverlap(checkingCollider, boxes[i]))
                {
                    overlappingBoxes.Add(boxes[i]);
                }
            }
        }
        FlatBoxCollider[] foundBoxes = new FlatBoxCollider[overlappingBoxes.Count];
        for(int i = 0; i < foundBoxes.Length; i++)
        {
            foundBoxes[i] = overlappingBoxes[i];
        }
        return foundBoxes;
    }

    /// <summary>
    /// Reads each bounding box as x..y horizontally and w..z vertically, the packing FlatMesh.GetBB
    /// uses (minX, maxX, maxY, minY). Two spans overlap when any endpoint of one lies inside the
    /// other, inclusive. For example, x spans 0..2 and 1..3 pass because A.y = 2 falls in 1..3.
    /// Both axes must pass, and touching edges count as overlapping.
    /// </summary>
    public bool DoesOverlap(FlatBoxCollider boxA, FlatBoxCollider boxB)
    {
        Vector4 boundingBoxA = boxA.GetBB();
        Vector4 boundingBoxB = boxB.GetBB();

        if ((boundingBoxA.x <= boundingBoxB.y && boundingBoxA.x >= boundingBoxB.x) || (boundingBoxA.y >= boundingBoxB.x && boundingBoxA.y <= boundingBoxB.y) || (boundingBoxB.x <= boundingBoxA.y && boundingBoxB.x >= boundingBoxA.x) || (boundingBoxB.y >= boundingBoxA.x && boundingBoxB.y <= boundingBoxA.y))
        {
            if ((boundingBoxA.z >= boundingBoxB.w && boundingBoxA.z <= boundingBoxB.z) || (boundingBoxA.w <= boundingBoxB.z && boundingBoxA.w >= boundingBoxB.w) || (boundingBoxB.z >= boundingBoxA.w && boundingBoxB.z <= boundingBoxA.z) || (boundingBoxB.w <= boundingBoxA.z && boundingBoxB.w >= boundingBoxA.w))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Solves the infinite lines through p1p2 and p3p4 parametrically: the first x assignment holds
    /// the fraction t along p1→p2. For p1=(0,0), p2=(2,0), p3=(1,−1), p4=(1,1), t = 2/4 = 0.5,
    /// giving (1,0). Parallel lines make the shared denominator zero, which yields NaN or infinite
    /// components.
    /// </summary>
    private Vector2 LineLineIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        Vector2 intersectionPoint = Vector2.zero;
        intersectionPoint.x = ((p4.x - p3.x) * (p1.y - p3.y) - (p4.y - p3.y) * (p1.x - p3.x))/((p4.y - p3.y) * (p2.x - p1.x) - (p4.x - p3.x) * (p2.y - p1.y));
        intersectionPoint.y = ((p2.x - p1.x) * (p1.y - p3.y) - (p2.y - p1.y) * (p1.x - p3.x)) / ((p4.y - p3.y) * (p2.x - p1.x) - (p4.x - p3.x) * (p2.y - p1.y));
        // y is set before x because both read t from the x field, which the next line overwrites.
        intersectionPoint.y = p1.y + (intersectionPoint.x) * (p2.y - p1.y);
        intersectionPoint.x = p1.x + (intersectionPoint.x) * (p2.x - p1.x);
        return intersectionPoint;
    }

    /// <summary>
    /// Accepts the point only if it lies within both segments' x and y ranges, endpoints included.
    /// It is rejected outright when all four points share one y or one x, meaning both segments lie
    /// on one horizontal or vertical line. An axis on which a segment has no extent puts no limit
    /// on that axis, since none of its conditions can hold.
    /// </summary>
    private bool LineLineSegmentIntersectionTest(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, Vector2 intersectionPoint)
    {
        bool doesIntersect = true;
        if (p1.y == p2.y && p2.y == p3.y && p2.y == p3.y && p3.y == p4.y)
        {
            doesIntersect = false;
        }
        if (p1.x == p2.x && p2.x == p3.x && p2.x == p3.x && p3.x == p4.x)
        {
            doesIntersect = false;
        }
        if (p1.x < p2.x && intersectionPoint.x < p1.x || p2.x < p1.x && intersectionPoint.x < p2.x || p1.x > p2.x && intersectionPoint.x > p1.x || p2.x > p1.x && intersectionPoint.x > p2.x)
        {
            doesIntersect = false;
        }
        if (p1.y < p2.y && intersectionPoint.y < p1.y || p2.y < p1.y && intersectionPoint.y < p2.y || p1.y > p2.y && intersectionPoint.y > p1.y || p2.y > p1.y && intersectionPoint.y > p2.y)
        {
            doesIntersect = false;
        }
        if (p3.x < p4.x && intersectionPoint.x < p3.x || p4.x < p3.x && intersectionPoint.x < p4.x || p3.x > p4.x && intersectionPoint.x > p3.x || p4.x > p3.x && intersectionPoint.x > p4.x)
        {
            doesIntersect = false;
        }
        if (p3.y < p4.y && intersectionPoint.y < p3.y || p4.y < p3.y && intersectionPoint.y < p4.y || p3.y > p4.y && intersectionPoint.y > p3.y || p4.y > p3.y && intersectionPoint.y > p4.y)
        {
            doesIntersect = false;
        }
        return doesIntersect;
    }

    /// <summary>
    /// Takes the cross product of (p3 − p1) and (p3 − p2) and reports backfacing when it is
    /// positive. For edge (0,0)→(1,0), the point (0.5,1) gives 1, so the edge is backfacing. The
    /// point (0.5,−1) gives −1, front-facing. A point on the line gives 0 and counts as
    /// front-facing.
    /// </summary>
    public bool IsLineBackfacing(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        //test to tell us if our ray is going out the other side of the line
        float a = p3.x - p1.x;
        float b = p3.y - p1.y;
        float c = p3.x - p2.x;
        float d = p3.y - p2.y;
        float crsProd = a * d - (b * c);
        if (!(crsProd <= 0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Casts the segment p1→p2 and returns whether any edge crosses it, with hitPoint taking the
    /// crossing nearest p1. Meshes count only when their layer equals layerMask, read as a single
    /// layer number. When p1 equals p2 it returns false with an empty hit.
    /// </summary>
    public bool PointToPointRaycast(Vector2 p1, Vector2 p2, out FlatRaycastHit hitPoint, int layerMask)
    {
        ClearNullStuff();
        bool hitSomething = false;
        Vector2 intersectionPoint = Vector2.zero;
        // One slot per tested edge, sized from lineCount, so lineCount must be current before
        // these arrays are made.
        Vector2[] intersectionPoints = new Vector2[lineCount];
        float[] distances = new float[lineCount];
        GameObject[] hitObjects = new GameObject[lineCount];
        int foundIntersections = 0;
        hitPoint = new FlatRaycastHit();
        if (p1 == p2)
        {
            return false;
        }
        // Unlike the mesh loop below, boxes are tested without a layer filter, and a nearest hit on
        // a box leaves hitPoint.go unset.
        for (int boxIterator = 0; boxIterator < boxes.Count; boxIterator++)//Loop through boxes
        {
            Vector2[] lines = boxes[boxIterator].GetLines();
            for (int lineIterator = 0; lineIterator < lines.Length; lineIterator += 2)//Loop through lines made from those boxes
            {
                if (!(IsLineBackfacing(lines[lineIterator], lines[lineIterator + 1], p1)))//if it aint backfacing, check for collision
                {
                    intersectionPoint = LineLineIntersection(lines[lineIterator], lines[lineIterator + 1], p1, p2);
                    // A ray on the edge's own line gives NaN, which the segment test alone would pass.
                    if (!(float.IsNaN(intersectionPoint.x)) && !(float.IsNaN(intersectionPoint.y)) && LineLineSegmentIntersectionTest(lines[lineIterator], lines[lineIterator + 1], p1, p2, intersectionPoint))
                    {
                        hitSomething = true;
                        intersectionPoints[foundIntersections] = intersectionPoint;
                        distances[foundIntersections] = Vector2.Distance(intersectionPoint, p1);
                    }
                    // Counts every front-facing edge tested, hit or not. Slots for misses
                    // therefore keep distance 0 and are skipped when choosing the nearest.
                    foundIntersections++;
                }
            }
        }
        for (int meshIterator = 0; meshIterator < meshes.Count; meshIterator++)//Loop through meshes
        {
            if (meshes[meshIterator].gameObject.layer == layerMask)
            {
                Vector2[] lines = meshes[meshIterator].GetLines();
                for (int lineIterator = 0; lineIterator < lines.Length; lineIterator +=2)//Loop through lines made from those meshes
                {
                    // doubleSided meshes skip the backface test, so their edges are hit from
                    // either side.
                    if (meshes[meshIterator].doubleSided || !(IsLineBackfacing(lines[lineIterator], lines[lineIterator + 1], p1)))//if it aint backfacing, check for collision
                    {
                        intersectionPoint = LineLineIntersection(lines[lineIterator], lines[lineIterator + 1], p1, p2);
                        if (!(float.IsNaN(intersectionPoint.x)) && !(float.IsNaN(intersectionPoint.y)) && LineLineSegmentIntersectionTest(lines[lineIterator], lines[lineIterator + 1], p1, p2, intersectionPoint))
                        {
                            hitSomething = true;
                            intersectionPoints[foundIntersections] = intersectionPoint;
                            distances[foundIntersections] = Vector2.Distance(intersectionPoint, p1);
                            hitObjects[foundIntersections] = meshes[meshIterator].gameObject;
                        }
                        foundIntersections++;
                    }
                }
            }
        }
        // Without a hit, point keeps whatever was last computed for a rejected edge, or zero if no
        // edge was tested.
        hitPoint.point = intersectionPoint;
        if (hitSomething)//if we dindt hit anything, we dont need to go any furthur
        {
            // The search starts at 999 units, so only hits nearer than that replace the default
            // slot 0. A hit exactly at p1 has distance 0 and is passed over like an empty slot.
            float dist = 999;
            int closest = 0;
            for (int i = 0; i < intersectionPoints.Length; i++)
            {
                if (distances[i] != 0 && Vector2.Distance(intersectionPoints[i], p1) < dist)
                {
                    dist = Vector2.Distance(intersectionPoints[i], p1);
                    closest = i;
                }
            }
            hitPoint.point = intersectionPoints[closest];
            hitPoint.go = hitObjects[closest];
        }
        return hitSomething;
    }

    /// <summary>
    /// Returns every crossing of p1→p2 with a registered mesh edge, sorted nearest-first from p1,
    /// each with its GameObject and layer. Only meshes are tested and there is no layer filter. The
    /// result is an empty array when p1 equals p2 or nothing is hit.
    /// </summary>
    public FlatRaycastHit[] PointToPointRaycastAll(Vector2 p1, Vector2 p2)
    {
        ClearNullStuff();
        FlatRaycastHit[] hitPoints = new FlatRaycastHit[0];
        if (p1 == p2)
        {
            return hitPoints;
        }
        int hitCount = 0;
        Vector2 intersectionPoint = Vector2.zero;
        bool[] hitSomething = new bool[lineCount];
        Vector2[] hits = new Vector2[lineCount];
        GameObject[] hitObjects = new GameObject[lineCount];
        int foundIntersections = 0;

        for (int meshIterator = 0; meshIterator < meshes.Count; meshIterator++)//Loop through meshes
        {
            Vector2[] lines = meshes[meshIterator].GetLines();
            for (int lineIterator = 0; lineIterator < lines.Length; lineIterator += 2)//Loop through lines made from those meshes
            {
                if (meshes[meshIterator].doubleSided || !IsLineBackfacing(lines[lineIterator], lines[lineIterator + 1], p1))//if it aint backfacing, check for collision
                {
                    intersectionPoint = LineLineIntersection(lines[lineIterator], lines[lineIterator + 1], p1, p2);
                    if (!(float.IsNaN(intersectionPoint.x)) && !(float.IsNaN(intersectionPoint.y)) && LineLineSegmentIntersectionTest(lines[lineIterator], lines[lineIterator + 1], p1, p2, intersectionPoint))
                    {
                        hitCount++;
                        hitSomething[foundIntersections] = true;
                        hits[foundIntersections] = intersectionPoint;
                        hitObjects[foundIntersections] = meshes[meshIterator].gameObject;
                    }
                    foundIntersections++;
                }
            }
        }
        // Compacts the flagged slots into exactly hitCount entries, in edge order.
        hitPoints = new FlatRaycastHit[hitCount];
        float[] distances = new float[hitCount];
        int curHit = 0;
        for(int i = 0; i < hitSomething.Length; i++)
        {
            if (hitSomething[i])
            {
                hitPoints[curHit] = new FlatRaycastHit()
                {
                    go = hitObjects[i],
                    point = hits[i],
                    collisionLayer = hitObjects[i].layer
                };
                distances[curHit] = Vector2.Distance(p1, hits[i]);
                curHit = curHit + 1;
            }
        }
        // OrderBy is a stable sort, so hits at equal distance keep their edge order.
        hitPoints = hitPoints.OrderBy(p => Vector2.Distance(p1, p.point)).ToArray();
        return hitPoints;
    }

    /// <summary>
    /// rayDirection is not normalized, so its magnitude scales the reach: direction (2,0) with
    /// length 5 ends 10 units from the origin.
    /// </summary>
    public bool Raycast2D(Vector2 rayOrigin, Vector2 rayDirection, out FlatRaycastHit hitPoint, float rayLength, int layerMask)
    {
        Vector2 extendedPoint = rayOrigin + (rayDirection * rayLength);
        return PointToPointRaycast(rayOrigin, extendedPoint, out hitPoint, layerMask);
    }

    public void AddBox(FlatBoxCollider addingBox)
    {
        if(boxes == null)
        {
            boxes = new List<FlatBoxCollider>();
        }
        boxes.Add(addingBox);
        // Four edges per box, matching the eight points per box assumed when sizing GetLines.
        lineCount = lineCount + 4;
    }

    public void AddMesh(FlatMesh addingMesh)
    {
        if (meshes == null)
        {
            meshes = new List<FlatMesh>();
        }
        meshes.Add(addingMesh);
        // Relies on the mesh setting its lineCount before it registers, as FlatMesh.Start does.
        lineCount = lineCount + addingMesh.lineCount;
    }

    /// <summary>
    /// Removes destroyed shapes, since Unity's overloaded == reports a destroyed object as null,
    /// and subtracts their edges from lineCount so cast arrays stay sized to the live shapes.
    /// </summary>
    public void ClearNullStuff()
    {
        for (int i = 0; i < boxes.Count; i++)
        {
            if (boxes[i] == null)
            {
                boxes.RemoveAt(i);
                lineCount = lineCount - 4;
                // Step back so the element shifted into slot i is checked too. Otherwise, of two
                // adjacent destroyed boxes, the second would be left in place.
                i--;
            }
        }
        for (int i = 0; i < meshes.Count; i++)
        {
            if (meshes[i] == null)
            {
                lineCount = lineCount - meshes[i].lineCount;
                meshes.RemoveAt(i);
                i--;
            }
        }
    }
}
