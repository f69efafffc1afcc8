// The host, a plain stand-in for the engine's other part: it builds the two scenes in code, runs the
// frames, and takes typed commands in place of keyboard, mouse and walking.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the stub engine by hand. Main registers the two scene builders, and each command advances
/// whole frames through Run. Print then reads the live objects back. The builders set scene, player
/// and eye, which Command and Print read afterwards.
/// </summary>
static class Program
{
    /// <summary>
    /// Every frame advances 1/30 s, so wait 1 runs 30 frames and wait 0.5 runs 15.
    /// </summary>
    const float Frame = 1 / 30f;
    /// <summary>
    /// Physics queries given the mask 1 &lt;&lt; 8 = 256 see only colliders whose layer is 8, so
    /// blocks and NPCs go on this layer.
    /// </summary>
    const int PickUpLayer = 8;
    const string Help = "commands: key NAME | hold | release | walk X Z | turn YAW PITCH | wait S | quit";
    static string scene;
    static GameObject player, eye;

    static void Main()
    {
        // The invariant culture makes float.Parse read "1.5" and makes the F1 and F2 formats print
        // dots, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.Register("start", Title);
        SceneManager.Register("scene", Game);
        // LoadScene only records the name. The title scene is built at the end of the first Step,
        // so Run(1) must come before Print has anything to show.
        SceneManager.LoadScene("start");
        Run(1);
        Print();
        // The loop stops at end of input or at a line that reads quit once trimmed. An empty line
        // makes words[0] throw, which prints the help like any other bad command.
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
        {
            try
            {
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                Print();
            }
            catch (Exception)
            {
                Console.WriteLine(Help);
            }
        }
    }

    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "key":
                // Key names parse case-insensitively, so "key return" presses Return. The press
                // becomes a key-down only in the next Step, which Run(1) makes.
                Input.Press(Enum.Parse<KeyCode>(words[1], true));
                Run(1);
                break;
            case "hold":
            case "release":
                // Only button 0 is driven, and it stays down across frames until release.
                Input.SetMouseButton(0, words[0] == "hold");
                Run(1);
                break;
            case "walk":
                var way = new Vector3(float.Parse(words[1]), 0, float.Parse(words[2]));
                // The move is split into frames of at most 0.1 units, so trigger enter and exit
                // happen along the way. For example, walk 3 4 covers 5 units in 50 frames of
                // (0.06, 0, 0.08), and walk 0 0 runs no frame. The loop also stops once the player
                // is gone, as happens after a scene change.
                int frames = (int)Math.Ceiling(Vector3.Distance(way, Vector3.zero) / 0.1f);
                for (int i = 0; i < frames && player; i++)
                {
                    player.transform.position += way / frames;
                    Run(1);
                }
                break;
            case "turn":
                // Yaw turns the player and, with it, the eye child, while pitch turns only the
                // eye. Walk moves along world X and Z whatever the facing. In the title scene
                // player is null, so this throws and prints the help.
                player.transform.Rotate(0, float.Parse(words[1]), 0);
                eye.transform.Rotate(float.Parse(words[2]), 0, 0);
                Run(1);
                break;
            case "wait":
                // The wait is rounded to whole frames, so wait 1 is 30 frames.
                Run((int)Math.Round(float.Parse(words[1]) / Frame));
                break;
            default:
                throw new ArgumentException(words[0]);
        }
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Step(Frame);
    }

    /// <summary>
    /// Prints one decimal per axis, for example (0.0, 1.0, 0.0).
    /// </summary>
    static string At(Vector3 v) => $"({v.x:F1}, {v.y:F1}, {v.z:F1})";

    static void Print()
    {
        Console.WriteLine($"== {scene}, {Time.time:F2} s");
        // The title scene has no player, so the player line shows only in the game scene.
        if (player)
        {
            // A block counts as held when its transform's parent is the eye transform.
            var held = Object.FindObjectsOfType<Form>().FirstOrDefault(f => f.transform.parent == eye.transform);
            Console.WriteLine($"player at {At(player.transform.position)}, holding " + (held ? "block " + held.letter : "nothing"));
        }
        // Texts whose parent carries a Form, such as a block's Front and Back faces, are skipped,
        // since blocks are listed by letter below. A text with no parent passes, because the null
        // parent gives null and negates to true.
        foreach (var text in Object.FindObjectsOfType<TextMesh>().Where(t => !t.transform.parent?.GetComponent<Form>()))
        {
            Console.WriteLine($"text {text.name}: {text.text}");
        }
        foreach (var block in Object.FindObjectsOfType<Form>())
        {
            Console.WriteLine($"block {block.letter} at {At(block.transform.position)}");
        }
        var sounds = Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.name);
        Console.WriteLine("sounds: " + string.Join(", ", sounds));
        // Rooms and elevators that Util.IsAPrefab reports are left out, so templates under the
        // Prefabs holder are not counted.
        var rooms = Object.FindObjectsOfType<Room>().Count(r => !Util.IsAPrefab(r.gameObject));
        var platforms = Object.FindObjectsOfType<Elevator>().Where(e => !Util.IsAPrefab(e.gameObject)).Select(e => e.platform.position.y.ToString("F2"));
        Console.WriteLine($"rooms: {rooms}, platform heights: {string.Join(" ", platforms)}");
        Console.WriteLine("fog: " + (RenderSettings.fog ? "on" : "off"));
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are relative to the parent, or
    /// world coordinates when there is no parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent?.transform);
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    static AudioSource Sound(string name, GameObject parent, float length)
    {
        var sound = Obj(name, parent).AddComponent<AudioSource>();
        // In the stub, isPlaying stays true for length seconds after each Play.
        sound.length = length;
        return sound;
    }

    /// <summary>
    /// Builds the title scene. It runs inside Engine.Step after the old objects are cleared, so its
    /// behaviours get Start on the next frame.
    /// </summary>
    static void Title()
    {
        scene = "start";
        var camera = Obj("Camera", null, 0, 1, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var title = Obj("Title", null, 0, 1, 0);
        title.AddComponent<TextMesh>().text = "PRESS ENTER";
        title.AddComponent<StartScreen>().startSound = Sound("Start sound", title, 1);
        title.AddComponent<SetMinecraftiaNearestNeighbor>().m_Font = new Font();
    }

    /// <summary>
    /// Builds the playing scene. The block and bubble templates sit under Assets, which is
    /// deactivated at once. While inactive they are not updated, not found by FindObjectsOfType and
    /// not seen by physics, and serve only as originals to copy.
    /// </summary>
    static void Game()
    {
        scene = "scene";
        Obj("Fog").AddComponent<EnableFog>();
        player = Obj("Player", null, 0, 1, 0);
        player.tag = "Player";
        player.AddComponent<CapsuleCollider>();
        eye = Obj("Camera", player, 0, 0.6f, 0);
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        var pickUp = player.AddComponent<PickUpScript>();
        pickUp.Distance = 5;
        pickUp.FromWhere = player.transform;
        pickUp.PickUpLayerMask = 1 << PickUpLayer;

        var assets = Obj("Assets");
        assets.SetActive(false);
        var block = Obj("Block", assets);
        block.layer = PickUpLayer;
        Obj("Front", block).AddComponent<TextMesh>();
        Obj("Back", block).AddComponent<TextMesh>();
        block.AddComponent<Form>();
        // When the stub Raycast hits the block's collider, it reports this Rigidbody as
        // hitInfo.rigidbody.
        block.AddComponent<Rigidbody>().mass = 1;
        block.AddComponent<BoxCollider>();
        var bubble = Obj("Bubble", assets);
        bubble.AddComponent<TextMesh>();
        var dialog = bubble.AddComponent<DialogBubble>();

        // At height 50 the template rooms' elevator triggers and NPCs sit far above the player's
        // box, which spans y 0 to 2, so they never overlap it.
        var prefabs = Obj("Prefabs", null, 0, 50, 0);
        var builder = prefabs.AddComponent<PrefabBuilder>();
        builder.m_PrefabsRoot = prefabs;
        Room("Room", prefabs, 0, builder);
        Npc("Villager", prefabs, 20, dialog, "Hello there!", "Carry the letters to the board.");
        Npc("Guard", prefabs, 23, dialog, "Halt!", "The rooms go on and on.");

        var start = Room("Start room", null, 2, builder);
        var board = Obj("Board", start, 0, 1, 4.5f);
        Obj("Word", board).AddComponent<TextMesh>();
        // The trigger box lets the board receive OnTriggerEnter from block colliders that move
        // into it.
        board.AddComponent<BoxCollider>().isTrigger = true;
        var hangman = board.AddComponent<Hangman>();
        hangman.correctSound = Sound("Correct", board, 0.5f);
        hangman.wrongSound = Sound("Wrong", board, 0.5f);
        hangman.winSound = Sound("Win", board, 2);
        // Three spawners at x -2, 0 and 2, two units toward the board, each given the inactive
        // block as its prefab.
        for (int x = -2; x <= 2; x += 2)
        {
            Obj("Spawner", start, x, 0, 2).AddComponent<FormSpawner>().prefab = block;
        }
        var sign = Obj("Sign", start, 0, 3, 4.5f);
        sign.AddComponent<TextMesh>().text = "HANGMAN";
        sign.AddComponent<Rotator>();
        Obj("Hidden", start).AddComponent<Autodeactivate>();
    }

    // Four doors, one of them doorX off the +z wall's centre, an NPC spawner and an elevator.
    static GameObject Room(string name, GameObject parent, float doorX, PrefabBuilder builder)
    {
        var obj = Obj(name, parent);
        var room = obj.AddComponent<Room>();
        room.m_Player = player;
        room.m_Prefabs = builder;
        // The renderer box is 10 × 4 × 10 and centred on the room, so the doors at ±5 sit on its
        // walls.
        obj.AddComponent<Renderer>().size = new Vector3(10, 4, 10);
        Obj("Door", obj, 5, 0, 0).AddComponent<Door>();
        Obj("Door", obj, -5, 0, 0).AddComponent<Door>();
        Obj("Door", obj, 0, 0, -5).AddComponent<Door>();
        Obj("Door", obj, doorX, 0, 5).AddComponent<Door>();
        // The spawner gets the Prefabs holder object, not the builder component.
        Obj("NPC spawner", obj, -3, 0, -3).AddComponent<NPCSpawner>().m_Prefabs = builder.gameObject;
        var elevator = Obj("Elevator", obj, 3, 0, -3);
        elevator.AddComponent<BoxCollider>().isTrigger = true;
        // The platform is a child that carries a ten-second sound. Print reports its height.
        elevator.AddComponent<Elevator>().platform = Sound("Platform", elevator, 10).transform;
        return obj;
    }

    static void Npc(string name, GameObject parent, float x, DialogBubble bubble, params string[] lines)
    {
        var obj = Obj(name, parent, x, 0, 0);
        // Layer 8 puts NPCs under the same pick-up mask as blocks, so the player's raycast can
        // reach them.
        obj.layer = PickUpLayer;
        obj.AddComponent<BoxCollider>();
        // A 1 × 2 × 1 box for the NPC's body.
        obj.AddComponent<Renderer>().size = new Vector3(1, 2, 1);
        var npc = obj.AddComponent<NPC>();
        npc.m_Dialog = lines;
        npc.m_DialogBubblePrefab = bubble;
    }
}
