// Stand-in for the Unity engine: its objects, components and coroutines, only as far as the
// game's scripts, the start and the tests use them. Engine.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal bool keepOnLoad;

        public static void Destroy(Object obj)
        {
            // Marks the object at once, and a GameObject and its children leave the scene now,
            // where Unity waits for the frame's end. A destroyed component stays in its object's
            // list for good, so GetComponent still returns it, unlike Unity.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (var child in Engine.objects.Where(o => o.IsUnder(go)).ToList())
                {
                    child.destroyed = true;
                    child.components.ForEach(c => c.destroyed = true);
                    Engine.objects.Remove(child);
                }
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            target.keepOnLoad = true;
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null && b.destroyed) || (b is null && a.destroyed);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }
#pragma warning restore 660, 661

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes. Unity would run Awake and OnEnable at once, but here the
            // engine leaves them to the next frame.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Like Unity's, finds only objects active in the hierarchy.
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                var method = behaviour.GetType().GetMethod(methodName, Engine.AnyMethod);
                if (method != null)
                {
                    method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
        }

        internal bool IsUnder(GameObject ancestor)
        {
            return this == ancestor || (transform.parent != null && transform.parent.gameObject.IsUnder(ancestor));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public Vector3 eulerAngles;

        public void SetParent(Transform p)
        {
            parent = p;
        }

        public void Rotate(float x, float y, float z)
        {
            // Adds each angle and wraps it into 0 to 360, so −40 becomes 320. Unity composes a
            // rotation instead, which agrees with this for turns about one axis.
            eulerAngles = new Vector3(Wrap(eulerAngles.x + x), Wrap(eulerAngles.y + y), Wrap(eulerAngles.z + z));
        }

        static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledSeen, started;

        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Engine.Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
    }
}
