// Stand-in for the rest of Unity's engine API (UnityEngine) that the scripts call: vectors and
// colours, Input, Time, Screen, Application, the main camera, 2D point tests, sprites and textures,
// the animator and WWW. Input can be pressed at a point for one frame, as a player would tap.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        /// <summary>
        /// Moves current toward target by at most maxDistanceDelta.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            float f = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * f, current.y + dy * f, current.z + dz * f);
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; }
    }

    public static class Application
    {
        public static string identifier { get; set; }
        public static string streamingAssetsPath { get; set; }
        public static string persistentDataPath { get; set; }
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public float deltaTime;
    }

    /// <summary>
    /// What the player pressed this frame: PressMouse holds until the frame ends. No touch comes in.
    /// </summary>
    public static class Input
    {
        private static bool mouseDown;

        public static Touch[] touches { get; } = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static void PressMouse(Vector3 position)
        {
            mousePosition = position;
            mouseDown = true;
        }

        internal static void Release()
        {
            mouseDown = false;
        }
    }

    /// <summary>
    /// Screen pixels map to world units one to one.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.scene.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool OverlapPoint(Vector2 point)
        {
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size;

        internal override bool OverlapPoint(Vector2 point)
        {
            Vector3 center = transform.position;
            float x = center.x + offset.x, y = center.y + offset.y;
            return Math.Abs(point.x - x) <= size.x / 2 && Math.Abs(point.y - y) <= size.y / 2;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Fills results with the enabled colliders of active objects that hold the point, and
        /// returns how many it put there.
        /// </summary>
        public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results)
        {
            var hits = GameObject.scene.SelectMany(go => go.components).OfType<Collider2D>()
                .Where(c => c.isActiveAndEnabled && c.OverlapPoint(point)).Take(results.Length).ToArray();
            hits.CopyTo(results, 0);
            return hits.Length;
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    /// <summary>
    /// Keeps the state it was last told to play; no clip runs.
    /// </summary>
    public class Animator : Behaviour
    {
        public string stateName { get; private set; }
        public int layer { get; private set; }
        public float normalizedTime { get; private set; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            this.stateName = stateName;
            this.layer = layer;
            this.normalizedTime = normalizedTime;
        }
    }

    /// <summary>
    /// Fetches url at once: a file URL from disk, any other through HTTP.
    /// </summary>
    public class WWW
    {
        public WWW(string url)
        {
            this.url = url;
            var uri = new Uri(url);
            bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : new HttpClient().GetByteArrayAsync(uri).Result;
        }

        public string url { get; private set; }
        public byte[] bytes { get; private set; }
    }
}
