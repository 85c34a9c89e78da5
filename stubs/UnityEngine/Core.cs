// Stand-in for UnityEngine's object model (Unity cannot be had here): Object, GameObject, Component, Behaviour,
// MonoBehaviour (Invoke and coroutines by name), Transform and RectTransform. The life cycle runs in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool anull = a is null || a.destroyed, bnull = b is null || b.destroyed;
            return anull || bnull ? anull && bnull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent);
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Moves the whole root of whatever object is given; Unity applies DontDestroyOnLoad
            // only to root GameObjects or their components, and otherwise warns and does nothing.
            if (go != null) go.transform.root.gameObject.scene = Engine.DontDestroyScene;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            Engine.objects.ToArray().Where(g => !g.isAsset && (includeInactive || g.activeInHierarchy))
                .SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset;
        internal int scene;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            scene = Engine.sceneid;
            transform = new RectTransform { owner = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);
        internal bool isAsset => transform.root.gameObject.asset;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.active) return;
            list.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t) Collect(child, includeInactive, list);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable"); }
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal Coroutine waitfor;
        internal string method;
        internal float resumeat;
        internal int startframe;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<(string method, float at, float rate)> invokes = new List<(string, float, float)>();
        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.coroutines = new List<Coroutine>();
            c.invokes = new List<(string, float, float)>();
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.Method(GetType(), methodName);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return StartCoroutine(routine, methodName);
        }
        Coroutine StartCoroutine(IEnumerator routine, string method)
        {
            var co = new Coroutine { method = method, owner = this, startframe = Time.frameCount };
            co.stack.Push(routine);
            coroutines.Add(co);
            Engine.timed.Add(this);
            Engine.Advance(co);
            return co;
        }
        public void StopCoroutine(string methodName) { foreach (var co in coroutines.Where(c => c.method == methodName).ToList()) Stop(co); }
        public void StopAllCoroutines() { foreach (var co in coroutines.ToList()) Stop(co); }
        internal void Stop(Coroutine co) { co.done = true; coroutines.Remove(co); }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add((methodName, Time.time + time, repeatRate));
            Engine.timed.Add(this);
        }
        public void CancelInvoke() => invokes.Clear();
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = Vector3.one, localEulerAngles;

        public Transform parent { get => _parent; set => SetParent(value); }
        public void SetParent(Transform value)
        {
            if (_parent == value) return;
            bool was = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = value;
            value?.children.Add(this);
            if (value != null) gameObject.scene = value.gameObject.scene;
            Engine.ActiveChanged(gameObject, was);
        }
        public Transform root => _parent == null ? this : _parent.root;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            // Offsets by the parent's position only; Unity also applies the parent's rotation and
            // scale when mapping between local and world space.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }
        public Vector3 eulerAngles
        {
            // Parent and local angles are added axis by axis, whereas Unity multiplies the
            // rotations, so results differ once more than one axis is turned.
            get => _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = _parent == null ? value : value - _parent.eulerAngles;
        }
        public Vector3 forward
        {
            get
            {
                double yaw = eulerAngles.y * Math.PI / 180, pitch = eulerAngles.x * Math.PI / 180;
                return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
            }
        }
        /// <summary>
        /// Adds to the stored angles, while Unity's Rotate composes the rotation in the object's
        /// own space, which gives other angles once several axes turn.
        /// </summary>
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
        /// <summary>
        /// Moves along the parent's unrotated axes; Unity's default Translate moves along the
        /// object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    // Every GameObject's transform is a RectTransform here, so UI code finds one wherever it asks.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Equals the x and y of the local position, with no anchors or pivot involved; in Unity it
        /// is measured from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }
}
