/*
 * Tests a flat 2D collision system in which box colliders and meshes register with FlatBoxPhysics,
 * give their outlines as point pairs, and answer layer-filtered overlap tests and raycasts. Most
 * tests build a shared walled scene with Drawn.Level and look up its parts by name. The tests also
 * check that destroyed shapes drop out of every query, that debug drawing follows the outline
 * list, and that a line-of-sight mesh is fanned out to where its rays stop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PhysicsTests
{
    [Fact]
    public void RaycastHitsNearEdgeOfBox()
    {
        // Starts from an empty engine, and one frame lets the new collider register. The box at x
        // = 5 with scale 2 spans x = 4 to 6, so a ray from x = 0 along +x meets it at x = 4.
        Engine.Reset();
        var physics = new GameObject("_FBPhysics").AddComponent<FlatBoxPhysics>();
        var box = new GameObject("Box").AddComponent<FlatBoxCollider>();
        box.transform.position = new Vector3(5, 2, 0);
        box.transform.localScale = new Vector3(2, 2, 1);
        Engine.Frame(1f / 60);

        FlatRaycastHit hit;
        bool didHit = physics.Raycast2D(new Vector2(0, 2), new Vector2(1, 0), out hit, 10, 0);

        Assert.True(didHit);
        Assert.Equal(4f, hit.point.x, 4);
        Assert.Equal(2f, hit.point.y, 4);
    }

    /// <summary>
    /// Each call finds the object by name in the current scene.
    /// </summary>
    static FlatBoxPhysics Fb => Drawn.Get<FlatBoxPhysics>("_FBPhysics");
    static FlatBoxCollider Box(string name) => Drawn.Get<FlatBoxCollider>(name);

    [Fact]
    public void ShapesRegisterAndGiveTheirOutlines()
    {
        var h = Drawn.Level();
        var lines = Fb.GetLines();
        // Outlines come as pairs of points. Each of the three boxes gives four edges (8 points),
        // and the mesh gives three edges (6 points).
        Assert.Equal(3 * 8 + 3 * 2, lines.Length);
        Assert.Equal(new Vector3(-8.5f, 5.75f), lines[0]); // WallTop's bottom edge, from its bounds
        Assert.Equal(new Vector3(8.5f, 5.75f), lines[1]);
        var slant = GameObject.Find("WallSlant").transform;
        // The slanted wall's corner is placed through its transform, so the rotation carries into
        // its edges.
        Assert.Equal(slant.TransformPoint(new Vector3(-0.5f, -0.5f)), lines[16]);
        Assert.Equal(new Vector3(-4, 2), lines[24]);
        Assert.Equal(new Vector3(-1, 3), lines[29]);
        // With justBB set, the mesh gives its bounding box's four edges instead: 24 + 8 = 32
        // points. The first edge now runs along the bottom, at y = 2.
        h.Do("set WallMesh FlatMesh justBB true");
        lines = Fb.GetLines();
        Assert.Equal(32, lines.Length);
        Assert.Equal(new Vector3(-4, 2), lines[24]);
        Assert.Equal(new Vector3(-1, 2), lines[25]);
    }

    [Fact]
    public void OverlapsFindTheLayersTouchingBoxesOnce()
    {
        Drawn.Level();
        // Only the layer asked for counts. WallTop touches WallLeft on layer 0, nothing on layer
        // 1, and WallSlant touches nothing.
        Assert.Equal(new[] { Box("WallLeft") }, Box("WallTop").OverlapTest(0));
        Assert.Empty(Box("WallTop").OverlapTest(1));
        Assert.Empty(Box("WallSlant").OverlapTest(0));
        // A second box on WallTop's object, and a box C that both of them touch: C comes once.
        var top = Box("WallTop");
        var second = top.gameObject.AddComponent<FlatBoxCollider>();
        second.left = 0.3f;
        var c = Build.Obj("C", 6, 6).AddComponent<FlatBoxCollider>();
        Engine.Frame(1f / 60);
        // The full test also picks up WallLeft, which only the object's other box touches. C,
        // touched by both boxes, is still listed once.
        Assert.Equal(new[] { top, c }, second.OverlapTest(0));
        Assert.Equal(new[] { Box("WallLeft"), second, c, top }, second.FullOverlapTest(0));
    }

    /// <summary>Bounds that touch count as overlapping; a gap, however small, does not.</summary>
    [Theory]
    [InlineData(1f, 0f, true)] [InlineData(0f, 1f, true)] [InlineData(1.01f, 0f, false)] [InlineData(0.5f, 0.5f, true)] [InlineData(1f, 1.01f, false)]
    public void BoxesOverlapWhenTheirBoundsTouch(float dx, float dy, bool overlap)
    {
        Drawn.Level();
        // Unit boxes placed up at y = 20, clear of the level's walls, meet when their centres are
        // 1 apart on an axis.
        var a = Build.Obj("A", 0, 20).AddComponent<FlatBoxCollider>();
        var b = Build.Obj("B", dx, 20 + dy).AddComponent<FlatBoxCollider>();
        Engine.Frame(1f / 60);
        Assert.Equal(overlap, Fb.DoesOverlap(a, b));
        Assert.Equal(overlap, a.OverlapTest(0).Contains(b));
    }

    [Fact]
    public void RaycastsHitTheNearestEdgeAndNameTheMesh()
    {
        Drawn.Level();
        // A box hit leaves go null. The ray up from (3, 4) stops at WallTop's underside, 5.75,
        // within its range of 3.
        Assert.True(Fb.Raycast2D(new Vector2(3, 4), new Vector2(0, 1), out FlatRaycastHit hit, 3, 0));
        Assert.Equal(new Vector3(3, 5.75f), hit.point);
        Assert.Null(hit.go);
        Assert.True(Fb.PointToPointRaycast(new Vector2(-2.5f, 0), new Vector2(-2.5f, 8), out hit, 0));
        Assert.Equal(new Vector3(-2.5f, 2.5f), hit.point);
        Assert.Equal("WallMesh", hit.go.name);
        // From above, WallTop's box is nearer than the mesh: the mesh is not named.
        Assert.True(Fb.PointToPointRaycast(new Vector2(-2.5f, 8), new Vector2(-2.5f, 0), out hit, 0));
        Assert.Equal(new Vector3(-2.5f, 6.25f), hit.point);
        Assert.Null(hit.go);
        // All hits come nearest first, at each of the mesh's three crossings on y = 2.5.
        var all = Fb.PointToPointRaycastAll(new Vector2(0, 2.5f), new Vector2(-5, 2.5f));
        Assert.Equal(new[] { -1.5f, -2.5f, -3.5f }, all.Select(x => x.point.x));
        Assert.All(all, x => Assert.Equal("WallMesh", x.go.name));
        // A ray of zero length hits nothing.
        Assert.False(Fb.PointToPointRaycast(new Vector2(3, 4), new Vector2(3, 4), out hit, 0));
        Assert.Empty(Fb.PointToPointRaycastAll(new Vector2(0, 2.5f), new Vector2(0, 2.5f)));
    }

    /// <summary>From above the mesh's lines face away: a one-sided mesh lets the ray through;
    /// a mesh on another layer is skipped by a single cast but not by the all-hits cast; a box on another layer is still hit.</summary>
    [Fact]
    public void RaycastRulesBackfacingLayersAndParallelLines()
    {
        var h = Drawn.Level();
        Vector2 above = new Vector2(-2.5f, 5), below = new Vector2(-2.5f, 0);
        Assert.True(Fb.PointToPointRaycast(above, below, out FlatRaycastHit hit, 0));
        h.Do("set WallMesh FlatMesh doubleSided false");
        Assert.False(Fb.PointToPointRaycast(above, below, out hit, 0));
        Assert.Empty(Fb.PointToPointRaycastAll(above, below));
        Assert.True(Fb.PointToPointRaycast(below, above, out hit, 0));
        GameObject.Find("WallMesh").layer = 1;
        // Moved to layer 1, the mesh is missed by a layer-0 cast and hit by a layer-1 cast. The
        // all-hits cast takes no layer and still finds it.
        Assert.False(Fb.PointToPointRaycast(below, above, out hit, 0));
        Assert.True(Fb.PointToPointRaycast(below, above, out hit, 1));
        Assert.Single(Fb.PointToPointRaycastAll(below, above));
        // A box on layer 1 is still hit by a layer-0 cast.
        GameObject.Find("WallTop").layer = 1;
        Assert.True(Fb.PointToPointRaycast(new Vector2(3, 4), new Vector2(3, 7), out hit, 0));
        // Along a box's edge line, parallel beside it, and along a slanted mesh edge's line (the mesh is on layer 1 now): no crossing.
        Assert.False(Fb.PointToPointRaycast(new Vector2(-6, 0), new Vector2(-5, 1), out hit, 1));
        Assert.False(Fb.PointToPointRaycast(new Vector2(-20, 5.75f), new Vector2(-10, 5.75f), out hit, 0));
        Assert.False(Fb.PointToPointRaycast(new Vector2(-8, 5.5f), new Vector2(8, 5.5f), out hit, 0));
    }

    [Fact]
    public void DestroyedShapesAreDroppedFromTestsAndLines()
    {
        var h = Drawn.Level();
        Object.Destroy(GameObject.Find("WallLeft"));
        Object.Destroy(GameObject.Find("WallMesh"));
        // Two frames let the destroyed shapes drop out. The two boxes left give 16 points.
        h.Do("frames 2");
        Assert.Empty(Box("WallTop").OverlapTest(0));
        Assert.False(Fb.PointToPointRaycast(new Vector2(-2.5f, 0), new Vector2(-2.5f, 5), out FlatRaycastHit hit, 0));
        Assert.False(Fb.PointToPointRaycast(new Vector2(-5, 0), new Vector2(-10, 0), out hit, 0));
        Assert.Equal(2 * 8, Fb.GetLines().Length);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DebugLinesDrawEveryShapesOutlineEvenWithBoxesAloneOrNone()
    {
        var h = Drawn.Level();
        var gl = Drawn.Gl;
        var lines = Fb.GetLines();
        // The last drawn debug primitives each hold one outline edge, so there are half as many of
        // them as points. With the mesh gone, three boxes give 12 primitives.
        Assert.Equal(lines, gl.Skip(gl.Count - lines.Length / 2).SelectMany(p => p.Points));
        Object.Destroy(GameObject.Find("WallMesh"));
        h.Do("frames 2");
        gl = Drawn.Gl;
        Assert.Equal(Fb.GetLines(), gl.Skip(gl.Count - 12).SelectMany(p => p.Points));
        foreach (var wall in new[] { "WallTop", "WallLeft", "WallSlant" }) Object.Destroy(GameObject.Find(wall));
        h.Do("frames 2");
        Assert.Empty(Fb.GetLines());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LineOfSightFansTrianglesToWhereRaysStop()
    {
        var h = Drawn.Level();
        var sight = GameObject.Find("Sight").transform;
        var mesh = sight.GetComponent<MeshFilter>().mesh;
        // There are 120 triangles, each with three vertices of its own, and the third vertex of
        // each sits at the origin.
        Assert.Equal(360, mesh.triangles.Length);
        Assert.Equal(360, mesh.vertices.Length);
        Assert.Equal(Vector3.zero, mesh.vertices[2]);
        // Up to the wall's underside 1.75 above, otherwise 3 away.
        Assert.All(mesh.vertices.Where((v, i) => i % 3 == 0), v => Assert.True(v.magnitude < 3.05f && v.y < 1.76f));
        Assert.Contains(mesh.vertices, v => v.y > 1.74f);
        Assert.Contains(mesh.vertices, v => v.magnitude > 2.95f);
        // The sight object is left unrotated.
        Assert.True(Quaternion.Angle(Quaternion.identity, sight.rotation) < 0.01f);
        Assert.Equal(119, Engine.LastFrame.Count(p => p.Kind == "debug"));
        h.Do("frames 1");
        // Unity's null check reports true once the mesh is destroyed.
        Assert.True(mesh == null); // the last frame's mesh is freed
        Assert.Empty(Engine.Errors);
    }
}
