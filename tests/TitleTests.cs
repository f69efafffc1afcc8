/*
 * Checks the title screen. Return or keypad Enter starts its sound, spins the title about z and
 * loads the scene after a delay. Two one-frame checks cover a font component that switches its
 * texture to point filtering and a fog component that turns fog on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleTests : Scene
{
    [Fact]
    public void EnterPlaysTheStartSoundSpinsTheTitleThenLoadsTheScene()
    {
        bool loaded = false;
        SceneManager.Register("scene", () => loaded = true);
        var screen = Title();
        var title = screen.gameObject;
        Run(0.5f);
        Assert.False(screen.startSound.isPlaying);

        Input.Press(KeyCode.Return);
        Run(3 / 30f);
        Assert.True(screen.startSound.isPlaying);
        // Two frames after the key, the title has turned 20° about z.
        float a = System.MathF.PI / 9;
        // Turning up by a about +z gives (-sin a, cos a, 0), where a = π/9 is 20°.
        Assert.True(title.transform.TransformDirection(Vector3.up) == new Vector3(-System.MathF.Sin(a), System.MathF.Cos(a), 0));
        Run(0.8f);
        // 3 frames plus 0.8 s is 0.9 s after the key with no load yet. The load has happened by
        // 1.1 s.
        Assert.False(loaded);
        Run(0.2f);
        Assert.True(loaded);

        // Clearing mid-test rebuilds the title so the keypad key is checked on its own.
        Engine.Clear();
        screen = Title();
        Input.Press(KeyCode.KeypadEnter);
        Engine.Step(1 / 30f);
        Assert.True(screen.startSound.isPlaying);
    }

    static StartScreen Title()
    {
        var screen = Obj("Title").AddComponent<StartScreen>();
        screen.startSound = screen.gameObject.AddComponent<AudioSource>();
        screen.startSound.length = 1;
        return screen;
    }

    [Fact]
    public void TheFontIsSetToPointFiltering()
    {
        var font = new Font();
        Obj("Title").AddComponent<SetMinecraftiaNearestNeighbor>().m_Font = font;
        Engine.Step(1 / 30f);
        Assert.Equal(FilterMode.Point, font.material.mainTexture.filterMode);
    }

    [Fact]
    public void FogIsTurnedOn()
    {
        Obj("Fog").AddComponent<EnableFog>();
        Engine.Step(1 / 30f);
        Assert.True(RenderSettings.fog);
    }
}
