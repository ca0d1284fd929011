// Stand-in for the Unity engine (UnityEngine): objects, components and their life cycle.
// Only what the game's scripts call, plus what the host (Host.cs) needs to run them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Only a null reference converts to false in this stub; Unity also gives false for an
        /// object that has been destroyed.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null);
        }

        /// <summary>
        /// Components on active objects only, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.Components.OfType<T>()).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Components.Add(transform);
            Host.Objects.Add(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy) Host.Activate(this);
            else if (wasActive && !value) Host.Deactivate(this);
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds first what the type's RequireComponent attributes name; an active object wakes it.
        /// </summary>
        internal Component AddComponent(System.Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!Components.Any(required.Type.IsInstanceOfType)) AddComponent(required.Type);
            }
            var component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            if (component is Behaviour behaviour && activeInHierarchy) Host.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Children on inactive objects are searched too in this stub, while Unity's overload
        /// without arguments skips inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = gameObject.Components.OfType<T>().ToList();
            foreach (var child in transform.Children)
                found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool Awoken, Enabled, Started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!gameObject.activeInHierarchy) return;
                if (value) Host.Wake(this);
                else Host.Disable(this);
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            if (coroutine.Step()) Host.Coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        private readonly MonoBehaviour owner;
        private readonly System.Collections.IEnumerator routine;
        private float waitLeft;

        internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Alive => owner.gameObject.activeInHierarchy;

        /// <summary>
        /// Runs the routine on to its next yield; false once it has ended.
        /// </summary>
        internal bool Step()
        {
            if (!routine.MoveNext()) return false;
            // Any yield other than WaitForSeconds waits one frame here; Unity waits for a yielded
            // coroutine or other yield instruction to finish.
            waitLeft = routine.Current is WaitForSeconds wait ? wait.Seconds : 0f;
            return true;
        }

        internal bool Advance(float deltaTime)
        {
            waitLeft -= deltaTime;
            return waitLeft > 1e-5f || Step();
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            // Setting the parent keeps localPosition, so the world position shifts; Unity's parent
            // setter keeps the world position instead.
            set
            {
                parentTransform?.Children.Remove(this);
                parentTransform = value;
                value?.Children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only parent positions are added, with no rotation or scale, unlike Unity, whose
            // world position applies the parents' rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }
}
