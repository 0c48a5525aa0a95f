// Stand-in for the Unity engine (UnityEngine): not Unity's code, but a small runtime written for this
// project that runs the game's scripts the way Unity does. Only what the scripts and the other
// stand-ins call is here. This file: objects, components and the scripts' base classes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// As in Unity, a destroyed object is false and equals null.
        /// </summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a, aliveB = b;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>
        /// Copies a GameObject, or a component's GameObject, with its components (not its children).
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(source.activeSelf);
            // Unlike Unity, child objects are not copied. Each component is a shallow copy, so its
            // reference fields still point at the source's objects, where Unity would point them
            // at the clones.
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)c.MemberwiseClone();
                if (clone is MonoBehaviour b)
                {
                    b.live = b.awoken = b.started = false;
                }
                copy.Attach(clone);
            }
            return original is GameObject ? copy as T : copy.components.FirstOrDefault(c => c.GetType() == original.GetType()) as T;
        }

        /// <summary>
        /// Destroys the object at the end of the frame, or after the delay.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Driver.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DestroyObject(Object obj, float t = 0f)
        {
            Destroy(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Driver.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Driver.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Driver.Sync(c as MonoBehaviour);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Driver.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Driver.SyncTree(this);
        }

        /// <summary>
        /// Calls the method on every script of this object that has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Driver.Call(b, methodName);
        }

        public static GameObject Find(string name)
        {
            // A name containing '/' is compared whole, unlike Unity, which reads it as a path.
            return Driver.Active().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Driver.Active().FirstOrDefault(g => g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            // Inactive objects on the way up are searched too, unlike Unity's
            // GetComponentInParent, which by default returns only components on active objects.
            for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                Driver.Sync(this as MonoBehaviour);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Driver.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Driver.StartRoutine(this, Driver.Call(this, methodName) as IEnumerator, methodName);
        }

        public void StopCoroutine(string methodName) { Driver.StopRoutines(this, methodName); }

        public void StopAllCoroutines() { Driver.StopRoutines(this, null); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // Runs as a coroutine, so StopAllCoroutines and StopCoroutine also end it, unlike
            // Unity, where only CancelInvoke stops a repeating invoke.
            StartCoroutine(Repeat(methodName, time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Driver.Call(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting the parent keeps the world position and rotation, as Unity does.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                // localScale is left as it was, unlike Unity, which also keeps the world scale
                // when the parent changes.
                position = p;
                rotation = r;
                Driver.SyncTree(gameObject);
            }
        }

        public Vector3 position
        {
            // Parent scale is not applied, unlike Unity, which also scales the local position by
            // the parent's scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform GetChild(int index) { return children[index]; }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d != Vector3.zero)
                rotation = Quaternion.LookRotation(d);
        }

        /// <summary>
        /// Moves in the transform's own space.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }
    }
}
