// A stand-in for the Unity engine, not Unity itself: its values, clocks, input and components,
// with only the members that the game's scripts, the example and the tests call.
using System.Collections.Generic;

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

        public float magnitude { get { return System.MathF.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        /// <summary>
        /// Equal when closer than 1e-5, as Unity compares positions.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return $"({x:F1}, {y:F1}, {z:F1})"; }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        /// <summary>
        /// Steps from current toward target by at most maxDistanceDelta, landing on it when closer.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public static implicit operator Vector2(Vector3 v) { return new Vector2 { x = v.x, y = v.y }; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            return Vector3.MoveTowards(current, target, maxDistanceDelta);
        }
    }

    /// <summary>
    /// Held as Euler angles: the scripts only turn about Y.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// A settable field holding the user's local application data folder; Unity's is a
        /// read-only property with a folder per company and product.
        /// </summary>
        public static string persistentDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create);
    }

    public static class Input
    {
        /// <summary>
        /// The buttons held down, set by whoever plays the player's part.
        /// </summary>
        public static readonly HashSet<string> held = new HashSet<string>();

        /// <summary>
        /// Any name not held gives false; Unity throws for a button not set up in its input
        /// settings.
        /// </summary>
        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public bool isKinematic;
        /// <summary>
        /// Starts false here, while a new Unity Rigidbody has gravity on.
        /// </summary>
        public bool useGravity;
        /// <summary>
        /// The forces added so far; there is no physics to move the body.
        /// </summary>
        public Vector3 force;

        public void AddForce(float x, float y, float z)
        {
            force += new Vector3(x, y, z);
        }
    }

    public class Animation : Component
    {
        string playing;

        public void Play(string animation)
        {
            playing = animation;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }

        /// <summary>
        /// The trigger stays true until set otherwise; in Unity a transition consumes it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying never goes back to false; in Unity it needs a clip and ends when the clip
        /// does.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        /// <summary>
        /// Stored, but Move never reads it, so the agent runs onto its destination; a Unity agent
        /// stops this far from it.
        /// </summary>
        public float stoppingDistance;
        bool stopped;
        bool hasPath;
        Vector3 target;

        public Vector3 destination
        {
            get { return target; }
            set { target = value; hasPath = true; }
        }

        public void Stop()
        {
            stopped = true;
        }

        public void Resume()
        {
            stopped = false;
        }

        public void ResetPath()
        {
            hasPath = false;
        }

        /// <summary>
        /// Straight toward the destination at its speed: there is no path finding.
        /// </summary>
        internal void Move()
        {
            if (hasPath && !stopped)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            }
        }
    }
}
