/*
 * Base class for the tests. Its constructor clears the engine, and its helpers create named
 * objects at local positions, advance time in 1/30 s frames, and build letter blocks on the
 * pick-up layer. Each block has two text faces, a collider, a rigidbody and a Form.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and builds its objects as a scene would.</summary>
public abstract class Scene
{
    protected const int PickUpLayer = 8;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a cleared engine.
    /// Parallel runs are turned off because they would share that global state.
    /// </summary>
    protected Scene() => Engine.Clear();

    protected static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        // A null parent leaves the object at the scene root.
        obj.transform.SetParent(parent?.transform);
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    protected static void Run(float seconds)
    {
        // Frames are rounded, so 0.1 s gives 3 steps and 0.8 s gives 24.
        for (int i = 0; i < System.Math.Round(seconds * 30); i++) Engine.Step(1 / 30f);
    }

    protected static Form Block(string letter, GameObject parent = null, float x = 0, float y = 1, float z = 0)
    {
        var block = Obj("Block", parent, x, y, z);
        block.layer = PickUpLayer;
        Obj("Front", block).AddComponent<TextMesh>();
        Obj("Back", block).AddComponent<TextMesh>();
        block.AddComponent<BoxCollider>();
        block.AddComponent<Rigidbody>();
        var form = block.AddComponent<Form>();
        // A null letter leaves the choice of letter to the Form.
        form.letter = letter;
        return form;
    }
}
