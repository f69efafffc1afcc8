/*
 * Gives a player a child camera and a pick-up component that casts from the player's position
 * against the pick-up layer only, then drives the left mouse button one frame at a time. One test
 * checks that a light body is parented to the camera and made kinematic without gravity while
 * held, is restored on release, and that a heavy body is left alone. The other checks that holding
 * on an NPC shows a single dialog bubble above it, facing away from the camera, which hides about
 * three seconds after the press ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
    GameObject player, eye;

    void Player(float height = 1)
    {
        player = Obj("Player", null, 0, height, 0);
        eye = Obj("Camera", player, 0, 0.6f, 0);
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        var pickUp = player.AddComponent<PickUpScript>();
        pickUp.FromWhere = player.transform;
        // The mask holds only layer 8, so objects on any other layer are invisible to the pick-up
        // ray.
        pickUp.PickUpLayerMask = 1 << PickUpLayer;
    }

    /// <summary>
    /// Sets the button state before stepping exactly one 1/30 s frame.
    /// </summary>
    void Hold(bool down)
    {
        Input.SetMouseButton(0, down);
        Engine.Step(1 / 30f);
    }

    [Fact]
    public void ALightBodyAlongTheRayIsCarriedAndDroppedAndAHeavyOneIsNot()
    {
        Player(5);
        // Looking straight down, the ray halfway between the body's and the view's forward goes 45° down.
        eye.transform.Rotate(90, 0, 0);
        // The ray leaves (0, 5, 0) along (0, -1, 1), so it reaches (0, 2, 3) after 3 units down
        // and 3 forward.
        var light = Block("A", null, 0, 2, 3).GetComponent<Rigidbody>();
        var heavy = Block("B", null, 0, 2, -3).GetComponent<Rigidbody>();
        heavy.mass = 20;
        // Block C sits on that same ray at (0, 3.5, 1.5), nearer the player. Layer 0 takes it out
        // of the mask, so the ray passes through to A.
        Block("C", null, 0, 3.5f, 1.5f).gameObject.layer = 0;

        Hold(true);
        Assert.Equal(eye.transform, light.transform.parent);
        Assert.True(light.isKinematic);
        Assert.False(light.useGravity);
        player.transform.position += new Vector3(1, 0, 0);
        // Parented to the camera, the block follows the player's 1-unit shift from (0, 2, 3) to
        // (1, 2, 3).
        Assert.True(light.transform.position == new Vector3(1, 2, 3));

        Hold(false);
        Assert.Null(light.transform.parent);
        Assert.False(light.isKinematic);
        Assert.True(light.useGravity);

        // Turning 180° about y flips the ray to (0, -1, -1), which reaches the heavy block at (0,
        // 2, -3). The position is reset because of the earlier shift.
        player.transform.Rotate(0, 180, 0);
        player.transform.position = new Vector3(0, 5, 0);
        Hold(true);
        Assert.Null(heavy.transform.parent);
        // A mass of 20 is enough for the pick-up to leave the body untouched.
        Assert.False(heavy.isKinematic);
    }

    [Fact]
    public void HoldingOnAnNpcShowsOneOfItsLinesUntilThreeSecondsAfterTheLast()
    {
        Player();
        var assets = Obj("Assets");
        assets.SetActive(false);
        var bubble = Obj("Bubble", assets);
        bubble.AddComponent<TextMesh>();
        var npc = Obj("Villager", null, 0, 1, 3).AddComponent<NPC>();
        npc.gameObject.layer = PickUpLayer;
        npc.gameObject.AddComponent<BoxCollider>();
        npc.m_Dialog = new[] { "Hello", "Nice day" };
        // The bubble prefab lies under an inactive Assets object.
        npc.m_DialogBubblePrefab = bubble.AddComponent<DialogBubble>();

        // A single click already shows the new bubble past its first frame.
        Hold(true);
        Hold(false);
        Assert.True(Object.FindObjectsOfType<DialogBubble>().Single().gameObject.activeSelf);
        // A second press held for a second must reuse that one bubble, since Single fails on two.
        Hold(true);
        Run(1);
        Hold(false);
        var shown = Object.FindObjectsOfType<DialogBubble>().Single();
        Assert.Contains(shown.GetComponent<TextMesh>().text, npc.m_Dialog);
        // The bubble shows 3 units above the NPC at (0, 1, 3).
        Assert.True(shown.transform.position == new Vector3(0, 4, 3));
        // Turned to the camera, so the text's back faces it.
        var away = (shown.transform.position - eye.transform.position).normalized;
        Assert.True(shown.transform.TransformDirection(Vector3.forward) == away);
        // The bubble is still active 2.8 s after release and gone by 3.1 s.
        Run(2.8f);
        Assert.True(shown.gameObject.activeSelf);
        Run(0.3f);
        Assert.False(shown.gameObject.activeSelf);
    }
}
