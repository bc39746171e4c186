// Stand-in for the engine's object model (Object, GameObject, Component, Transform, MonoBehaviour):
// a plain headless host that lets the scripts of src/ run; it is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>
        /// Only a GameObject is queued; a component passed here is ignored, unlike Unity, which
        /// removes that component.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            GameObject go = obj as GameObject;
            if (go != null) Engine.doomed.Add((go, Time.time + t));
        }

        // A clone takes the prefab's name, tag and the given place.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The cast makes a component original throw InvalidCastException, where Unity clones
            // its object. The clone also has no components or children and is active even when the
            // prefab is not, unlike Unity, which copies both and keeps the active state.
            GameObject prefab = (GameObject)original;
            GameObject clone = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public override string ToString() { return name; }

        // The bool test of an object ("if (skin)").
        public static implicit operator bool(Object o)
        {
            // Only null tests false: a destroyed object still tests true, unlike Unity, where a
            // destroyed object tests false and compares equal to null.
            return o != null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag, unlike Unity, which throws for a tag the project does
        /// not define.
        /// </summary>
        public string tag = "Untagged";
        bool active = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent, unlike Unity; turning an object on only gives Awake to
        /// scripts that have not woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.building) Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        // Calls the named method on every script of this object, as a UI button does.
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) received |= b.Send(methodName);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;

        // Setting the parent keeps the world place and rotation.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        // An assigned rotation is normalised, as the engine does.
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set
            {
                Quaternion q = value.Normalized();
                localRotation = parentTransform == null ? q : Quaternion.Inverse(parentTransform.rotation) * q;
            }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Call { target = this, method = methodName, due = Time.time + time, every = repeatRate });
        }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName); }

        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(c => c.target == this && c.method == methodName); }

        // Sends a message by name, as the engine does, to a private or public method; an exception
        // is logged and the frame goes on.
        internal bool Send(string message, params object[] args)
        {
            (Type, string) key = (GetType(), message);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return false;
            try { m.Invoke(this, args); }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + GetType().Name + "." + message + ")");
            }
            return true;
        }
    }

    // The host's side: the scenes by build index, the frame loop and what it keeps between frames.
    public static class Engine
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static int pending = -1;
        internal static bool building;
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<(GameObject go, float due)> doomed = new List<(GameObject, float)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public float due, every;
        }

        // One frame at 60 frames a second: Start, triggers, Update, animation, invokes, delayed
        // destroys, then the GUI pass.
        public static void Frame()
        {
            if (pending >= 0) Load();
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Scripts())
                if (!b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            Triggers();
            foreach (MonoBehaviour b in Scripts()) if (b.started) b.Send("Update");
            foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToList())
                foreach (Animation a in g.components.OfType<Animation>()) a.Tick();
            foreach (Call c in invokes.Where(c => c.due <= Time.time).ToList())
            {
                if (!invokes.Contains(c) || !c.target.gameObject.activeInHierarchy) continue;
                if (c.every > 0) c.due += c.every; else invokes.Remove(c);
                c.target.Send(c.method);
            }
            foreach ((GameObject go, float due) d in doomed.Where(d => d.due <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.go);
            }
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Scripts()) if (b.started) b.Send("OnGUI");
            GUI.click = null;
            Input.EndFrame();
            Debug.EndFrame();
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (GameObject g in objects.ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    if (b.enabled && g.activeInHierarchy) yield return b;
        }

        // Awake for the scripts of an object that is now active in the hierarchy, and its children.
        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Send("Awake");
                }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        static void Load()
        {
            int index = pending;
            pending = -1;
            foreach (GameObject g in objects) g.destroyed = true;
            objects = new List<GameObject>();
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            building = true;
            scenes[index].build();
            building = false;
            foreach (GameObject g in objects.ToList()) Wake(g);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            objects.Remove(go);
            invokes.RemoveAll(c => c.target.gameObject == go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
        }

        internal static List<Collider> Colliders()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
        }

        // OnTriggerEnter goes to the scripts of both objects when two colliders begin to overlap.
        static void Triggers()
        {
            List<Collider> all = Colliders();
            touching.RemoveWhere(p => !all.Contains(p.Item1) || !all.Contains(p.Item2) || !p.Item1.Overlaps(p.Item2));
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (touching.Contains((a, b)) || !a.Overlaps(b)) continue;
                    touching.Add((a, b));
                    foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) s.Send("OnTriggerEnter", b);
                    foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) s.Send("OnTriggerEnter", a);
                }
        }
    }
}
