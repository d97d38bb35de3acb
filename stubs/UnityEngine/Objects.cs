// Stand-in for the Unity engine, written from what the scripts call (not Unity's code):
// objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal bool dead;
        public virtual string name { get; set; }
        internal virtual bool Gone => dead;

        // a destroyed object compares equal to null, as in Unity
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Gone, bNull = b is null || b.Gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        /// Only a GameObject is queued for removal; a component passed here stays, whereas Unity
        /// destroys that component alone.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) Host.doomed.Add(g);
        }
        /// <summary>
        /// A component passed here is ignored, whereas Unity applies the call to the component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject g) g.Root.kept = true;
        }
        public static GameObject Instantiate(GameObject original) => Host.Copy(original, null);
        /// <summary>
        /// The rotation argument is dropped, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Host.Copy(original, position);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, asset, kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        internal bool InScene => !dead && !Root.asset;
        internal bool Live => InScene && activeInHierarchy;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (Live) Host.Awake(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // calls the method, public or private, on every MonoBehaviour of this object;
        // a value of another type than the method's parameter (a float for an int) is not converted: no call, an error
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                var method = behaviour.GetType().GetMethod(methodName, Host.Flags);
                if (method == null) continue;
                var parameters = method.GetParameters();
                object[] args = null;
                if (parameters.Length == 1)
                {
                    if (value != null && !parameters[0].ParameterType.IsInstanceOfType(value))
                    {
                        Debug.LogError($"Failed to call function {methodName} of class {behaviour.GetType().Name}");
                        continue;
                    }
                    args = new[] { value };
                }
                Host.Invoke(behaviour, method, args);
            }
        }

        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Host.Live().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Gone => gameObject.Gone;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // runs the coroutine at once up to its first yield; the frame runs the rest
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Host.routines.Add((this, routine));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
    }

    // A child's position follows its parent's position and scale; a turn of 180° about y mirrors like localScale.x = -1.
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        /// <summary>
        /// rotation always reads as identity, and any assignment zeroes eulerAngles whatever the
        /// value, unlike Unity, where both describe the same stored turn.
        /// </summary>
        public Quaternion rotation { get => Quaternion.identity; set => eulerAngles = Vector3.zero; }
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        internal Vector3 WorldScale
        {
            get
            {
                var outer = parent == null ? new Vector3(1, 1, 1) : parent.WorldScale;
                float mirror = MathF.Abs(MathF.Round(eulerAngles.y) % 360) == 180 ? -1 : 1;
                return new Vector3(outer.x * localScale.x * mirror, outer.y * localScale.y, outer.z * localScale.z);
            }
        }
        public Vector3 position
        {
            get
            {
                if (parent == null) return localPosition;
                Vector3 p = parent.position, s = parent.WorldScale;
                return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
            }
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 p = parent.position, s = parent.WorldScale;
                localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
            }
        }
    }
}
