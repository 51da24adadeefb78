// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform. Objects live in one scene list that the Engine loop
// (Engine.cs) drives; assets made by Resources.Load stay outside it until they are instantiated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : o is null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>Destroys at the end of this frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null) return;
            Engine.ScheduleDestroy(obj, t);
        }

        /// <summary>Keeps a root object across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of any hierarchy as kept, even when a child is passed; Unity keeps
            // only root objects and warns for a child.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var srcGo = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            var clone = srcGo.CloneTree(map);
            foreach (var c in map.Values.OfType<Component>().ToList()) GameObject.Remap(c, map);
            clone.name = srcGo.name + "(Clone)";
            // The parent is joined with the world position kept, so the clone's local position
            // becomes the original's minus the parent's; Unity's Instantiate(original, parent)
            // keeps the local values instead.
            if (parent != null) clone.transform.SetParent(parent);
            clone.Register();
            if (original is GameObject) return (T)(Object)clone;
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original, null);
            var t = (copy as GameObject ?? ((Component)(Object)copy).gameObject).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, activeSelfFlag = true, registered;
        /// <summary>A placeholder answers transform.Find with a blank child for any name.</summary>
        public bool placeholder;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this }); // every transform can act as a UI RectTransform
            if (register) Register();
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Puts this object and its children into the running scene (Awake where active).</summary>
        internal void Register()
        {
            foreach (var go in SelfAndDescendants())
            {
                if (go.registered) continue;
                go.registered = true;
                Engine.objects.Add(go);
            }
            foreach (var go in SelfAndDescendants()) go.WakeIfActive();
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var c in transform.children.ToList())
                foreach (var d in c.gameObject.SelfAndDescendants()) yield return d;
        }

        internal void WakeIfActive()
        {
            if (!registered || destroyed || !activeInHierarchy || Engine.building) return;
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Engine.Call(mb, "Awake"); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            // No OnEnable or OnDisable message is sent on either change, unlike Unity.
            if (value) { foreach (var go in SelfAndDescendants()) go.WakeIfActive(); }
            else Engine.StopCoroutinesOf(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && registered && activeInHierarchy && !Engine.building) { mb.awoken = true; Engine.Call(mb, "Awake"); }
            return c;
        }

        /// <summary>An engine or library component that is missing is added blank; the game's own scripts never are.</summary>
        public T GetComponent<T>() where T : Component
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            // Unity returns null for a missing component of any type.
            if (typeof(T).Assembly == typeof(GameObject).Assembly && !typeof(T).IsAbstract && typeof(T) != typeof(Component))
                return AddComponent<T>();
            return null;
        }

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().Where(c => !c.destroyed).ToArray();

        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently; Unity's default logs an error when
            // nothing receives the message.
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, methodName, value);
        }

        /// <summary>Finds an active object in the scene by name.</summary>
        public static GameObject Find(string name)
        {
            // Only an exact name matches, not a "parent/child" path as Unity accepts.
            foreach (var go in Engine.objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var copy = new GameObject(name, false) { tag = tag, activeSelfFlag = activeSelfFlag, placeholder = placeholder };
            map[this] = copy;
            copy.components.Clear();
            var tr = (Transform)transform.ShallowCopy();
            tr.gameObject = copy;
            tr.children = new List<Transform>();
            tr.parentT = null;
            copy.components.Add(tr);
            map[transform] = tr;
            foreach (var c in components.Skip(1))
            {
                var cc = (Component)c.ShallowCopy();
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in transform.children)
                child.gameObject.CloneTree(map).transform.SetParent(tr, false);
            return copy;
        }

        /// <summary>References inside the copied tree point at the copies, as Unity remaps them.</summary>
        internal static void Remap(Component c, Dictionary<object, object> map)
        {
            for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "gameObject" || f.Name == "children" || f.Name == "parentT") continue;
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
                    {
                        var a2 = (Array)arr.Clone();
                        for (int i = 0; i < a2.Length; i++)
                            if (a2.GetValue(i) is Object e && map.TryGetValue(e, out var ne)) a2.SetValue(ne, i);
                        f.SetValue(c, a2);
                    }
                }
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get => go; internal set => go = value; }
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public bool CompareTag(string t) => go.CompareTag(t);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutinesOf(this);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentT;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT == null ? this : parentT.root;

        /// <summary>World position: the parents' positions added up (rotation and scale are not applied).</summary>
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        /// <summary>
        /// The rotation is the local one, not combined with the parents' as Unity's world rotation
        /// is.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation.eulerAngles = value; }

        /// <summary>The forward axis after the yaw (y) rotation.</summary>
        public Vector3 forward
        {
            get { double y = eulerAngles.y * Math.PI / 180; return new Vector3((float)Math.Sin(y), 0, (float)Math.Cos(y)); }
        }
        public Vector3 right
        {
            // Like forward, only the yaw counts; Unity's right also follows pitch and roll.
            get { double y = eulerAngles.y * Math.PI / 180; return new Vector3((float)Math.Cos(y), 0, -(float)Math.Sin(y)); }
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (p != null && p.gameObject.registered) gameObject.Register();
        }

        /// <summary>A child by name (or "a/b" path); a placeholder makes a blank child for a name it lacks.</summary>
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                var next = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
                if (next == null && t.gameObject.placeholder)
                {
                    var child = new GameObject(part, false) { placeholder = true };
                    child.transform.SetParent(t, false);
                    if (t.gameObject.registered) child.Register();
                    next = child.transform;
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);
        public void SetSiblingIndex(int i)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Clamp(i, 0, parentT.children.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            // Only the yaw turns, so a target above or below is not tilted toward, unlike Unity.
            eulerAngles = new Vector3(eulerAngles.x, (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), eulerAngles.z);
        }
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Plain local x and y; Unity measures anchoredPosition from the anchors, which this
            // stub lacks.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
