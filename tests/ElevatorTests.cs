/*
 * Checks two elevators driven only through the stub frame loop. A player standing in one
 * elevator's trigger makes both platforms rise, wait at the top, come down and rise again in step.
 * Leaving stops them at the bottom. The player first stands far away so that both elevators have
 * started before the entry. Each Step advances 1/30 s, and the two heights must agree to three
 * decimals on every frame.
 */
using UnityEngine;
using Xunit;

public class ElevatorTests : Scene
{
    static Elevator Elevator(float x)
    {
        var obj = Obj("Elevator", null, x, 0, 0);
        obj.AddComponent<BoxCollider>().isTrigger = true;
        var elevator = obj.AddComponent<Elevator>();
        elevator.platform = Obj("Platform", obj).transform;
        // A length of 100 keeps isPlaying true for 100 s after each Play, long enough for the
        // whole test.
        elevator.platform.gameObject.AddComponent<AudioSource>().length = 100;
        elevator.travel_seconds = 2;
        return elevator;
    }

    [Fact]
    public void AllPlatformsRiseWaitAndReturnTogetherWhileThePlayerStaysInside()
    {
        var first = Elevator(0);
        var second = Elevator(10);
        var player = Obj("Player", null, 0, 1, 20);
        player.tag = "Player";
        player.AddComponent<CapsuleCollider>();
        Run(0.1f);

        player.transform.position = new Vector3(0, 1, 0);
        // Seconds from the player's entry, and the height both platforms must have then.
        var expected = new (float at, float low, float high)[]
        {
            (1, 2, 3), (2.5f, 5, 5), (6.5f, 5, 5), (8, 2, 3), (10, 0, 0), (15, 2, 3), (16.5f, 5, 5),
        };
        float time = 0;
        foreach (var (at, low, high) in expected)
        {
            for (; time < at; time += 1 / 30f)
            {
                Engine.Step(1 / 30f);
                Assert.Equal(first.platform.position.y, second.platform.position.y, 3);
            }
            Assert.InRange(first.platform.position.y, low - 1e-3f, high + 1e-3f);
        }
        Assert.True(first.platform.GetComponent<AudioSource>().isPlaying);

        player.transform.position = new Vector3(0, 1, 20);
        Run(10);
        Assert.Equal(0, second.platform.position.y, 3);
        // Six more seconds at height 0 show that the platforms stay down once the player has left.
        Run(6);
        Assert.Equal(0, second.platform.position.y, 3);
    }
}
