// A stand-in for the parts of Unity's UnityEngine API that the game's scripts and example/ call,
// written from those callers. Unity is a whole engine and cannot run here: there are no frames, no
// rendering and no scene files, only objects, components and the messages Unity sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        // As in Unity, a destroyed object compares equal to null and tests false.
        private static bool IsNull(Object obj) => obj is null || obj.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => !IsNull(obj);

        public override bool Equals(object other) => other is Object obj && this == obj;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destroys a GameObject at once (Unity waits for the end of the frame): it is disabled,
        /// detached, and it, its components and its children compare equal to null from then on.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here: passing a component fails this cast with an
            // InvalidCastException, whereas Unity's Destroy removes just that component.
            var gameObject = (GameObject)obj;
            gameObject.SetActive(false);
            gameObject.transform.SetParent(null);
            gameObject.MarkDestroyed();
        }

        /// <summary>
        /// Copies the original's GameObject with its children and their components under parent,
        /// and returns the copy of the original.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = source.Copy(false);
            copy.transform.SetParent(parent);
            copy.SetActive(source.activeSelf);
            return original is GameObject ? copy as T : copy.ComponentAt(source.IndexOf((Component)(Object)original)) as T;
        }
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        // Every object stands for a UI element here, so its transform is a RectTransform.
        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            Attach(transform);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            Changed(wasActive);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            // Unity also sends Awake and OnEnable at once in this case, but it calls Start later,
            // before the component's first Update; this stub calls Start before AddComponent
            // returns.
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                behaviour.Wake();
                behaviour.RunStart();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in _components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>
        /// This stub also searches inactive objects, this one included, whereas Unity's form
        /// without includeInactive returns only components found on active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            if (TryGetComponent(out T found))
            {
                return found;
            }
            for (int i = 0; i < transform.childCount && found == null; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
        }

        internal int IndexOf(Component component) => _components.IndexOf(component);

        internal Component ComponentAt(int index) => _components[index];

        /// <summary>
        /// Sends the messages that a change of activeInHierarchy calls for: Awake and OnEnable down
        /// the newly active objects, then Start for each of them before returning; or OnDisable.
        /// </summary>
        internal void Changed(bool wasActive)
        {
            if (activeInHierarchy == wasActive)
            {
                return;
            }
            if (!wasActive)
            {
                var woken = new List<MonoBehaviour>();
                Enable(woken);
                woken.ForEach(behaviour => behaviour.RunStart());
            }
            else
            {
                Disable();
            }
        }

        private void Enable(List<MonoBehaviour> woken)
        {
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToList())
            {
                if (!activeInHierarchy)
                {
                    return;
                }
                behaviour.Wake();
                woken.Add(behaviour);
            }
            foreach (var child in Children())
            {
                if (child.activeInHierarchy)
                {
                    child.Enable(woken);
                }
            }
        }

        private void Disable()
        {
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Sleep();
            }
            foreach (var child in Children())
            {
                if (child.activeSelf)
                {
                    child.Disable();
                }
            }
        }

        private List<GameObject> Children() => Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).gameObject).ToList();

        internal void MarkDestroyed()
        {
            destroyed = true;
            _components.ForEach(component => component.destroyed = true);
            Children().ForEach(child => child.MarkDestroyed());
        }

        internal GameObject Copy(bool active)
        {
            var copy = new GameObject(name) { activeSelf = active };
            copy.transform.localPosition = transform.localPosition;
            foreach (var component in _components.Skip(1))
            {
                copy.Attach(component.Clone());
            }
            foreach (var child in Children())
            {
                child.Copy(child.activeSelf).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        /// <summary>
        /// A shallow copy: the clone's reference fields, lists included, point to the same objects
        /// as the original's. Unity's Instantiate instead copies serialized lists and redirects
        /// references within the copied hierarchy to the copies.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition;

        public Transform parent { get; private set; }

        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        public void SetParent(Transform newParent)
        {
            bool wasActive = gameObject.activeInHierarchy;
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
            gameObject.Changed(wasActive);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        private bool _awoken;
        private bool _enabled;
        private bool _started;

        /// <summary>
        /// There are no frames: the coroutine runs to its end before this returns, and
        /// WaitForSeconds does not hold it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }

        internal void Wake()
        {
            if (_enabled || destroyed)
            {
                return;
            }
            if (!_awoken)
            {
                _awoken = true;
                Send("Awake");
            }
            _enabled = true;
            Send("OnEnable");
        }

        internal void Sleep()
        {
            if (_enabled)
            {
                _enabled = false;
                Send("OnDisable");
            }
        }

        internal void RunStart()
        {
            if (!_started && _enabled && gameObject.activeInHierarchy)
            {
                _started = true;
                Send("Start");
            }
        }

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone._awoken = clone._enabled = clone._started = false;
            return clone;
        }

        // Unity calls a message whatever its access, on the class or the nearest base declaring it.
        private void Send(string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, flags, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    // An exception thrown by a message here reaches whoever called SetActive,
                    // AddComponent or SetParent, whereas Unity logs it and carries on with the
                    // next component.
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Sprite : Object
    {
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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

        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Screen
    {
        // There is no window here to resize.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit, so that the host can stop.
        /// </summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// This stub adds nothing, whereas Unity adds the required component when a component carrying
    /// this attribute is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // MianMenuEvent names this namespace and uses nothing in it.
    public static class SceneManager
    {
    }
}
