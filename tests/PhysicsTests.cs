using UnityEngine;
using Xunit;

public class PhysicsTests
{
    [Fact]
    public void RaycastHitsNearEdgeOfBox()
    {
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
}
