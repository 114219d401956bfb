// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not Unity itself: the components,
// assets and services that the game's scripts use. Nothing is drawn or heard: renderers, the camera,
// particles, the animator and the audio source keep what they were given. Rigidbodies move by
// their forces and gravity; there are no collisions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        /// <summary>Row by row, the bottom row first.</summary>
        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            pixels = (Color[])colors.Clone();
        }

        /// <summary>The pixels are blank afterwards.</summary>
        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        /// <summary>There is no graphics card to upload to.</summary>
        public void Apply(bool updateMipmaps = true)
        {
        }

        internal override Object Copy()
        {
            Texture2D copy = (Texture2D)base.Copy();
            copy.pixels = GetPixels();
            return copy;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public int sortingOrder;
    }

    public class Camera : Component
    {
        public Color backgroundColor;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = new Color(1, 1, 1, 1);
    }

    public class Animator : Component
    {
        public float speed = 1;
        /// <summary>Stand-in only: the state it was last told to play.</summary>
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Component
    {
        /// <summary>Stand-in only: the clips it was told to play, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public class PhysicsMaterial2D : Object
    {
    }

    public class Collider2D : Component
    {
        public PhysicsMaterial2D sharedMaterial;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    /// <summary>Forces and torques act over the next step; drag slows as in Unity. No inertia tensor.</summary>
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float gravityScale = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector2 velocity;
        public float angularVelocity;
        public Vector2 totalForce;
        public float totalTorque;

        public void AddForce(Vector2 force)
        {
            totalForce += force;
        }

        public void AddTorque(float torque)
        {
            totalTorque += torque;
        }

        internal void Step(float dt)
        {
            velocity = (velocity + (totalForce / mass + new Vector2(0, -9.81f * gravityScale)) * dt) / (1 + drag * dt);
            angularVelocity = (angularVelocity + totalTorque / mass * dt) / (1 + angularDrag * dt);
            transform.position += (Vector3)(velocity * dt);
            transform.Rotate(0, 0, angularVelocity * dt);
            totalForce = Vector2.zero;
            totalTorque = 0;
        }
    }

    /// <summary>Kept in memory for the run; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public Color color;
    }
}
