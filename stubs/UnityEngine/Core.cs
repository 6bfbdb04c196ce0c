// A stand-in for the Unity engine, not Unity itself: objects, components, scripts and the frame
// loop that Unity runs, with only the members that the game's scripts, the example and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.destroyAt = System.Math.Min(gameObject.destroyAt, Time.time + t);
        }

        /// <summary>
        /// A new active object with copies of the original's components and their public fields.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in source.components.Skip(1))
            {
                Component clone = copy.AddComponent(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(clone, field.GetValue(component));
                }
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Components().OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal float destroyAt = float.MaxValue;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(System.Type componentType)
        {
            Component component = (Component)System.Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Active().FirstOrDefault(o => o.tag == tag);
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Call(methodName, value);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        /// <summary>
        /// Moves in local space: z along the direction the object faces.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            float yaw = rotation.eulerAngles.y * System.MathF.PI / 180;
            position += new Vector3(x * System.MathF.Cos(yaw) + z * System.MathF.Sin(yaw), y, z * System.MathF.Cos(yaw) - x * System.MathF.Sin(yaw));
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        /// <summary>
        /// Turns about Y to face the target.
        /// </summary>
        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            rotation.eulerAngles = new Vector3(0, System.MathF.Atan2(direction.x, direction.z) * 180 / System.MathF.PI, 0);
        }
    }

    /// <summary>
    /// A running coroutine (body set) or a pending Invoke (body null), due at a game time.
    /// </summary>
    internal class Routine
    {
        internal string name;
        internal IEnumerator body;
        internal float due;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Routine> routines = new List<Routine>();

        /// <summary>
        /// Runs the IEnumerator method of that name at once up to its first yield.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Routine routine = new Routine { name = methodName, body = (IEnumerator)Call(methodName, null) };
            routines.Add(routine);
            Step(routine);
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.body != null && r.name == methodName);
        }

        public void Invoke(string methodName, float time)
        {
            routines.Add(new Routine { name = methodName, due = Time.time + time });
        }

        internal object Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal void RunDue()
        {
            foreach (Routine routine in routines.Where(r => r.due <= Time.time).ToList())
            {
                // One that ran before it in this pass may have stopped it.
                if (routines.Contains(routine))
                {
                    Step(routine);
                }
            }
        }

        void Step(Routine routine)
        {
            if (routine.body == null)
            {
                routines.Remove(routine);
                Call(routine.name, null);
            }
            else if (!routine.body.MoveNext() || !routines.Contains(routine))
            {
                routines.Remove(routine);
            }
            else
            {
                routine.due = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            }
        }
    }

    /// <summary>
    /// The frame loop that Unity runs; whoever plays Unity's part calls it.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal static IEnumerable<GameObject> Active()
        {
            return scene.Where(o => o.activeSelf);
        }

        internal static IEnumerable<Component> Components()
        {
            return Active().SelectMany(o => o.components);
        }

        /// <summary>
        /// One frame over the active objects: Awake for new scripts, then Start, Update, the
        /// agents' moves, LateUpdate, due coroutines and Invokes, and last the removal of
        /// destroyed objects.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> scripts = Components().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.awoken))
            {
                script.awoken = true;
                script.Call("Awake", null);
            }
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start", null);
            }
            scripts.ForEach(s => s.Call("Update", null));
            Components().OfType<NavMeshAgent>().ToList().ForEach(a => a.Move());
            scripts.ForEach(s => s.Call("LateUpdate", null));
            scripts.ForEach(s => s.RunDue());
            scene.RemoveAll(o => o.destroyAt <= Time.time);
        }

        /// <summary>
        /// Empties the scene and sets the clock and the buttons back.
        /// </summary>
        public static void Clear()
        {
            scene.Clear();
            Time.time = 0;
            Input.held.Clear();
        }
    }
}
