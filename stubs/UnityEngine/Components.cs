// Stands in for the Unity engine: vectors, physics bodies and collisions, sound, camera, animator and
// assets. Nothing is simulated or rendered; sound is written to standard output.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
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

        public static Vector3 operator *(Vector3 v, float k)
        {
            return new Vector3(v.x * k, v.y * k, v.z * k);
        }

        public static Vector3 operator /(Vector3 v, float k)
        {
            return new Vector3(v.x / k, v.y / k, v.z / k);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force / mass;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1f;

        /// <summary>
        /// No sound device here: writes what would be played. As in Unity, a source whose object is
        /// inactive plays nothing.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log(string.Format("AudioSource {0}: can not play {1}, the source is disabled", gameObject.name, clip.name));
                return;
            }
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "AudioSource {0}: plays {1} at volume {2}", gameObject.name, clip.name, volume));
        }

        /// <summary>Plays the clip at a point, from no object of the scene: writes what would be played.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "AudioSource at {0}: plays {1} at volume {2}", position, clip.name, volume));
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class Animator : Behaviour
    {
        /// <summary>The integer parameters; no animation runs, the example fires animation events.</summary>
        public Dictionary<string, int> parameters { get; private set; } = new Dictionary<string, int>();

        internal override void copied()
        {
            parameters = new Dictionary<string, int>(parameters);
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            return parameters.TryGetValue(name, out int value) ? value : 0;
        }
    }

    public class Sprite : Object
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
