/*
 * Pins Util's helpers with small numeric cases. These cover interpolation, clamping, point-in-box
 * tests, moving and growing bounds, and finding an object's top object below a Prefabs root. They
 * also cover telling objects under that root from others, and box or capsule overlap checks
 * against a layer mask.
 */
using UnityEngine;
using Xunit;

public class UtilTests : Scene
{
    [Fact]
    public void TheHelpersKeepTheRulesTheirCommentsGive()
    {
        // The result 7 equals 1 + (4 - 1) × 2, so t above 1 extrapolates.
        Assert.Equal(7, Util.Lerp(1, 4, 2));
        Assert.Equal(5, Util.Clamp(1, 5, 3));
        // A y of 9 is held to the upper corner's 4.
        Assert.Equal(4, Util.Clamp(new Vector2(-1, 9), new Vector2(), new Vector2(4, 4)).y);
        // A point on the edge at x 4 counts as inside.
        Assert.True(Util.InsideBB(new Vector2(4, 0), new Vector2(), new Vector2(4, 4)));
        Assert.False(Util.InsideBB(new Vector2(4.1f, 2), new Vector2(), new Vector2(4, 4)));
        Assert.True(Util.TranslateBB(new Bounds(Vector3.up, Vector3.up), Vector3.up).center == 2 * Vector3.up);
        var invalid = Util.InvalidBounds;
        Assert.False(invalid.Contains(Vector3.zero));
        invalid.Encapsulate(new Bounds(Vector3.up, Vector3.zero));
        // Encapsulating into InvalidBounds yields exactly the added bounds, so it serves as an
        // empty starting value.
        Assert.True(invalid.center == Vector3.up && invalid.size == Vector3.zero);

        var room = Obj("Room", Obj("Prefabs"));
        // The root found is Room, one level below Prefabs, not the Prefabs object itself.
        Assert.Equal(room, Util.GetRootObject(Obj("Door", room)));
        Assert.True(Util.IsAPrefab(room));
        Assert.False(Util.IsAPrefab(Obj("Other")));

        // A wall on layer 3 at x = 5; the box is 1 wide, the capsule 4 high.
        var wall = Obj("Wall", null, 5, 0, 0);
        wall.layer = 3;
        wall.AddComponent<BoxCollider>();
        var box = Obj("Box");
        box.AddComponent<BoxCollider>();
        var capsule = Obj("Capsule");
        capsule.AddComponent<CapsuleCollider>().height = 4;
        // At x 4 the box reaches 4.5, where the wall begins, so touching counts. At x 3.9 it stops
        // at 4.4, and mask 1 << 2 leaves the wall out.
        Assert.True(Util.checkObjectOverlap(box, new Vector3(4, 0, 0), 1 << 3));
        Assert.False(Util.checkObjectOverlap(box, new Vector3(3.9f, 0, 0), 1 << 3));
        Assert.False(Util.checkObjectOverlap(box, new Vector3(4, 0, 0), 1 << 2));
        // At y 2 the capsule spans 0 to 4 and meets the wall's top at 0.5. At y 3.1 its bottom is
        // at 1.1.
        Assert.True(Util.checkObjectOverlap(capsule, new Vector3(4, 2, 0), 1 << 3));
        Assert.False(Util.checkObjectOverlap(capsule, new Vector3(4, 3.1f, 0), 1 << 3));
    }
}
