// A stand-in for the Unity engine, not a rebuild of it: the scene's objects and components, and the frames
// that run them, as far as the game's scripts use them. Engine.Frame and Engine.Clear are the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            MonoBehaviour[] behaviours = Live<MonoBehaviour>();
            List<Coroutine> running = coroutines.ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                // FixedUpdate runs exactly once per frame with that frame's delta in this stub;
                // Unity runs it on a fixed timestep, zero or more times per frame.
                Call(behaviour, "FixedUpdate");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in running)
            {
                coroutine.wait -= deltaTime;
                if (coroutine.wait <= 0 && coroutine.owner != null)
                {
                    coroutine.Step();
                }
            }
            foreach (Object obj in doomed)
            {
                obj.destroyed = true;
                // A destroyed component is only flagged: it stays in its object's list, so
                // GetComponent and FindObjectsOfType still return it, whereas Unity removes it.
                scene.Remove(obj as GameObject);
            }
            doomed.Clear();
            coroutines.RemoveAll(c => c.owner == null);
        }

        public static void Clear()
        {
            scene.ForEach(g => g.destroyed = true);
            scene.Clear();
            doomed.Clear();
            coroutines.Clear();
        }

        internal static T[] Live<T>()
        {
            return scene.Where(g => g.activeSelf).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }

        internal static void Call(Component component, string method, params object[] args)
        {
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Dead => destroyed;

        static bool IsNull(Object obj) => obj is null || obj.Dead;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only GameObjects are accepted: a component original throws an InvalidCastException
            // in this stub, while Unity clones the component's whole object and returns the copied
            // component.
            return ((GameObject)original).Clone(position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform from = ((GameObject)(Object)original).transform;
            return (T)Instantiate(original, from.position, from.rotation);
        }

        public static void Destroy(Object obj)
        {
            if (!(obj is null))
            {
                Engine.doomed.Add(obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool inScene;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Engine.scene.Add(this);
            }
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public static GameObject Find(string name) => Engine.Live<GameObject>().FirstOrDefault(g => g.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Add(typeof(T));
            SetActive(activeSelf);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!inScene || !value)
            {
                return;
            }
            foreach (Component component in components.Where(c => !c.awoken).ToList())
            {
                component.awoken = true;
                Engine.Call(component, "Awake");
            }
        }

        public void SendMessage(string methodName, object value)
        {
            // Methods no component has are skipped silently in this stub; Unity's SendMessage by
            // default logs an error when nothing receives it.
            components.ToList().ForEach(c => Engine.Call(c, methodName, value));
        }

        // A new instance of the type, its public strings "" as Unity's serializer leaves them.
        internal Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(string) && f.GetValue(component) == null))
            {
                field.SetValue(component, "");
            }
            components.Add(component);
            return component;
        }

        // Copies the public fields; those that point at this object's own components point at the copy's.
        internal GameObject Clone(Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(name + "(Clone)", false) { tag = tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = transform.localScale;
            components.Skip(1).ToList().ForEach(c => copy.Add(c.GetType()));
            for (int i = 1; i < components.Count; i++)
            {
                foreach (FieldInfo field in components[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(components[i]);
                    field.SetValue(copy.components[i], value is Component own && own.gameObject == this ? copy.components[components.IndexOf(own)] : value);
                }
            }
            Engine.scene.Add(copy);
            copy.inScene = true;
            copy.SetActive(activeSelf);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        internal override bool Dead => destroyed || gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, body = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    // Waits a frame at null or any other yield, and the time a WaitForSeconds gives.
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal float wait;

        internal void Step()
        {
            if (body.MoveNext())
            {
                wait = (body.Current as WaitForSeconds)?.seconds ?? 0;
            }
            else
            {
                Engine.coroutines.Remove(this);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public void SetParent(Transform parent)
        {
            // Only records the parent: the child keeps its own world position and does not move
            // with the parent afterwards, unlike Unity.
            this.parent = parent;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }
}
