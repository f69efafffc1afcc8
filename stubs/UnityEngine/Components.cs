// A plain stand-in for the Unity engine, not the engine: built-in components that keep their state in public fields.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>How many seconds one Play lasts.</summary>
        public float length;
        float started = float.NegativeInfinity;

        public bool isPlaying => Time.time < started + length;
        public void Play() => started = Time.time;
    }

    public class Renderer : Component
    {
        /// <summary>The box that the renderer draws, centred on its transform.</summary>
        public Vector3 size;

        public Bounds bounds
        {
            get
            {
                var e = size / 2;
                var (a, b, c) = (transform.TransformDirection(new Vector3(e.x, 0, 0)).n, transform.TransformDirection(new Vector3(0, e.y, 0)).n, transform.TransformDirection(new Vector3(0, 0, e.z)).n);
                var half = System.Numerics.Vector3.Abs(a) + System.Numerics.Vector3.Abs(b) + System.Numerics.Vector3.Abs(c);
                return new Bounds(transform.position, Vector3.From(half * 2));
            }
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
    }

    public enum FilterMode { Point, Bilinear }

    public class Texture : Object
    {
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Material : Object
    {
        public Texture mainTexture = new Texture();
    }

    public class Font : Object
    {
        public Material material = new Material();
    }
}
