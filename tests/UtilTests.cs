using UnityEngine;
using Xunit;

public class UtilTests : Scene
{
    [Fact]
    public void TheHelpersKeepTheRulesTheirCommentsGive()
    {
        Assert.Equal(7, Util.Lerp(1, 4, 2));
        Assert.Equal(5, Util.Clamp(1, 5, 3));
        var clamped = Util.Clamp(new Vector2(-1, 9), new Vector2(0, 0), new Vector2(4, 4));
        Assert.Equal((0f, 4f), (clamped.x, clamped.y));
        Assert.True(Util.InsideBB(new Vector2(4, 0), new Vector2(0, 0), new Vector2(4, 4)));
        Assert.False(Util.InsideBB(new Vector2(4.1f, 2), new Vector2(0, 0), new Vector2(4, 4)));
        Assert.True(Util.TranslateBB(new Bounds(Vector3.up, Vector3.up), Vector3.up).center == new Vector3(0, 2, 0));

        var invalid = Util.InvalidBounds;
        Assert.False(invalid.Contains(Vector3.zero));
        invalid.Encapsulate(new Bounds(Vector3.up, Vector3.zero));
        Assert.True(invalid.center == Vector3.up && invalid.size == Vector3.zero);

        var top = Obj("Prefabs");
        var room = Obj("Room", top);
        var door = Obj("Door", room);
        Assert.Equal(room, Util.GetRootObject(door));
        Assert.True(Util.IsAPrefab(door));
        Assert.False(Util.IsAPrefab(Obj("Prefabs2")));
    }

    [Fact]
    public void AnObjectOverlapsWhenAnyOfItsCollidersWouldHitTheMask()
    {
        var wall = Obj("Wall", null, 5, 0, 0);
        wall.layer = 3;
        wall.AddComponent<BoxCollider>();
        var box = Obj("Box");
        box.AddComponent<BoxCollider>();
        var ball = Obj("Ball");
        ball.AddComponent<SphereCollider>().radius = 1;
        var capsule = Obj("Capsule");
        capsule.AddComponent<CapsuleCollider>().height = 4;

        Assert.True(Util.checkObjectOverlap(box, new Vector3(4, 0, 0), 1 << 3));
        Assert.False(Util.checkObjectOverlap(box, new Vector3(3.9f, 0, 0), 1 << 3));
        Assert.False(Util.checkObjectOverlap(box, new Vector3(4, 0, 0), 1 << 2));
        Assert.True(Util.checkObjectOverlap(ball, new Vector3(3.5f, 0, 0), 1 << 3));
        Assert.True(Util.checkObjectOverlap(capsule, new Vector3(4, 2, 0), 1 << 3));
        Assert.False(Util.checkObjectOverlap(capsule, new Vector3(4, 3.1f, 0), 1 << 3));
    }
}
