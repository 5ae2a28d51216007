// Stand-in for the Unity engine: renderers, sprites, materials, particles, the camera, the cursor,
// UI texts and images, and Debug. Nothing is drawn; the state is held for the host to print.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    // Ends 0 and 1, in world space.
    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public float startWidth = 1, endWidth = 1;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { Check(); isPlaying = true; }
        public void Stop() { Check(); isPlaying = false; }

        // As in Unity, a destroyed particle system throws when it is used.
        void Check()
        {
            if (destroyed) throw new MissingReferenceException($"{GetType().Name} of {owner.name} is used after it was destroyed");
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    // A 1000 x 1000 pixel screen: its centre is the camera's position, half its height is
    // orthographicSize world units.
    public class Camera : Behaviour
    {
        public const float Pixels = 1000;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float units = 2 * orthographicSize / Pixels;
            return new Vector3(c.x + (position.x - Pixels / 2) * units, c.y + (position.y - Pixels / 2) * units, c.z);
        }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static Texture2D texture { get; private set; }
        public static Vector2 hotspot { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("exception: " + exception);
        // Lines are drawn only in Unity's editor.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}
