/*
 * Checks three world components. An NPC spawner clones one NPC from its Prefabs root onto itself,
 * and a spawner inside that root spawns nothing. An Autodeactivate object turns itself off in its
 * first frame, and a Rotator turns about y at its speed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Scene
{
    static GameObject Npc(string name, GameObject parent, float x)
    {
        var npc = Obj(name, parent, x, 0, 0);
        npc.AddComponent<NPC>();
        npc.AddComponent<Renderer>().size = new Vector3(1, 2, 1);
        return npc;
    }

    [Fact]
    public void ASpawnerPutsARandomNpcOnItselfButNotInsidePrefabs()
    {
        var prefabs = Obj("Prefabs", null, 0, 50, 0);
        Npc("Villager", prefabs, 0);
        Npc("Guard", prefabs, 5);
        Obj("Idle", prefabs).AddComponent<NPCSpawner>().m_Prefabs = prefabs;
        var room = Obj("Room");
        Obj("Spawner", room, 4, 0, 6).AddComponent<NPCSpawner>().m_Prefabs = prefabs;
        Run(0.1f);
        var spawned = Object.FindObjectsOfType<NPC>().Where(n => n.transform.parent == room.transform).Single();
        Assert.Contains(spawned.name, new[] { "Villager(Clone)", "Guard(Clone)" });
        // The spawner stands at (4, 0, 6), and the NPC is 2 high, so it is raised to y 1.
        Assert.True(spawned.transform.position == new Vector3(4, 1, 6));
        // Three means the two templates plus one clone, so the Idle spawner added none.
        Assert.Equal(3, Object.FindObjectsOfType<NPC>().Length);
    }

    [Fact]
    public void AnObjectHidesItselfOnTheFirstFrame()
    {
        var obj = Obj("Hidden");
        obj.AddComponent<Autodeactivate>();
        Engine.Step(1 / 30f);
        Assert.False(obj.activeSelf);
    }

    [Fact]
    public void ARotatorTurnsAboutYAtItsSpeed()
    {
        var sign = Obj("Sign").AddComponent<Rotator>();
        sign.m_Speed = 90;
        Engine.Step(0.5f);
        // 90 times 0.5 s gives 45°, which swings forward from +z to (√½, 0, √½).
        Assert.True(sign.transform.TransformDirection(Vector3.forward) == new Vector3(System.MathF.Sqrt(0.5f), 0, System.MathF.Sqrt(0.5f)));
    }
}
