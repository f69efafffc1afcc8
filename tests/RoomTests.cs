/*
 * Lays out 10×4×10 rooms with doors. Some rooms are templates under a prefab root, the others
 * stand in the scene. The test then moves the player into the start room. Each start door must end
 * up paired both ways with a door at the same spot on a room lying beyond it. That room is either
 * the existing one or a clone of the enabled template, never of the disabled one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests : Scene
{
    GameObject player;
    PrefabBuilder builder;

    /// <summary>
    /// doors holds x, z pairs in the room's local space. For example (5, 0) puts a door on the +x
    /// wall.
    /// </summary>
    Room Room(string name, GameObject parent, float x, params float[] doors)
    {
        var obj = Obj(name, parent, x, 0, 0);
        var room = obj.AddComponent<Room>();
        room.m_Player = player;
        room.m_Prefabs = builder;
        obj.AddComponent<Renderer>().size = new Vector3(10, 4, 10);
        for (int i = 0; i < doors.Length; i += 2)
        {
            Obj("Door", obj, doors[i], 0, doors[i + 1]).AddComponent<Door>();
        }
        return room;
    }

    [Fact]
    public void EnteringARoomPlacesOrLinksARoomBehindEachDoor()
    {
        // At z 30 the player is outside the start room, which spans z from -5 to 5, so no rooms
        // are placed yet.
        player = Obj("Player", null, 0, 1, 30);
        var prefabs = Obj("Prefabs", null, 0, 50, 0);
        builder = prefabs.AddComponent<PrefabBuilder>();
        builder.m_PrefabsRoot = prefabs;
        Room("Template", prefabs, 0, 5, 0, -5, 0, 0, 5, 0, -5);
        Room("Disabled", prefabs, 30, 5, 0, -5, 0, 0, 5, 0, -5).disabled = true;
        // Its door at local (5, 0) lands at world (-5, 0, 0), the same spot as the start room's
        // second door.
        var existing = Room("Existing", null, -10, 5, 0);
        // The door on the +z wall is 2 units off its centre.
        var start = Room("Start", null, 0, 5, 0, -5, 0, 0, -5, 2, 5);
        Run(0.1f);
        // The four rooms are the two templates, Existing and Start, so nothing has been placed
        // before the player enters.
        Assert.Equal(4, Object.FindObjectsOfType<Room>().Length);

        player.transform.position = new Vector3(0, 1, 0);
        Run(0.1f);
        var outward = new[] { Vector3.forward, -Vector3.forward, new Vector3(1, 0, 0), new Vector3(-1, 0, 0) };
        foreach (var door in start.GetComponentsInChildren<Door>())
        {
            var other = door.connectedTo;
            Assert.Equal(door, other.connectedTo);
            Assert.True(other.transform.position == door.transform.position);
            var beyond = (other.transform.parent.position - door.transform.position).normalized;
            // For the door at (2, 5), a template door at (0, -5) puts the new room's centre at (2,
            // 0, 10), so the direction is +z.
            Assert.Contains(outward, d => d == beyond);
            // Beyond the door, the new room stands clear of this one.
            var apart = other.transform.parent.position - start.transform.position;
            // Rooms are 10 wide, so an offset of 10 on x or z keeps them from overlapping.
            Assert.True(System.Math.Max(System.Math.Abs(apart.x), System.Math.Abs(apart.z)) > 9.99f);
        }
        Assert.Equal(existing.transform, start.GetComponentsInChildren<Door>()[1].connectedTo.transform.parent);
        var rooms = Object.FindObjectsOfType<Room>().Select(r => r.name).ToList();
        // Three clones fill the three doors that Existing does not take.
        Assert.Equal(3, rooms.Count(n => n == "Template(Clone)"));
        Assert.DoesNotContain("Disabled(Clone)", rooms);
    }
}
