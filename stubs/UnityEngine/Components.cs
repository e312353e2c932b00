// Stand-in for the Unity engine's built-in components and assets (UnityEngine): they hold what the
// scripts set and read; nothing is drawn or played, a played sound or animation is printed.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        /// <summary>For the host: a blank sprite of the given size in world units, centred on its pivot.</summary>
        public static Sprite Blank(string name, float width, float height) =>
            new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)) };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;

        /// <summary>The sprite's size times the object's scale, around its position.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = sprite != null ? sprite.bounds.size : Vector3.zero, scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)));
            }
        }
    }

    public class TrailRenderer : Component
    {
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"[sound] {clip?.name} at volume {volume}");
    }

    public class Animator : Component
    {
        /// <summary>The last state played.</summary>
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
            Console.WriteLine($"[animation] {name}: {stateName}");
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;

        /// <summary>The body on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class PolygonCollider2D : Collider2D { }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => EngineHost.ActiveComponents<Camera>().Find(camera => camera.tag == "MainCamera");

        private float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 point) => new Vector3(
            transform.position.x + (point.x / Screen.width * 2 - 1) * HalfWidth,
            transform.position.y + (point.y / Screen.height * 2 - 1) * orthographicSize,
            transform.position.z + point.z);

        public Vector3 WorldToScreenPoint(Vector3 point) => new Vector3(
            ((point.x - transform.position.x) / HalfWidth + 1) / 2 * Screen.width,
            ((point.y - transform.position.y) / orthographicSize + 1) / 2 * Screen.height,
            point.z - transform.position.z);
    }
}
