// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): the members the project calls, with the plain behaviour it relies on.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private string objectName;
        internal bool IsDestroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value;
        }

        public static bool operator ==(Object a, Object b)
        {
            var aNull = (object)a == null || a.IsDestroyed;
            var bNull = (object)b == null || b.IsDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            // Compares references only, so a destroyed object does not equal null through Equals
            // here, whereas Unity's Equals, like its == operator, treats a destroyed object as
            // equal to null.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// Prefab assets are built anew from their source; a component of a prefab asset gives the
        /// matching component of the new copy. The project instantiates nothing else.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var component = original as Component;
            var source = component != null ? component.gameObject : original as GameObject;
            if (source == null || source.Source == null)
            {
                // Unity's Instantiate clones any object it is given, scene objects included; this
                // stub throws for anything that was not built from a prefab asset.
                throw new NotSupportedException("only prefab assets can be instantiated");
            }
            var clone = Prefab.Instantiate(source.Source);
            if (component == null)
            {
                return (T)(Object)clone;
            }
            return (T)(Object)clone.Components[source.Components.IndexOf(component)];
        }

        public static void DestroyImmediate(Object obj)
        {
            // No OnDisable or OnDestroy message is sent on the way, whereas Unity calls them on
            // the components it destroys.
            obj.Destroy();
        }

        internal virtual void Destroy()
        {
            IsDestroyed = true;
        }
    }

    /// <summary>
    /// An object of the scene: a Transform and components, active or not. Assets (loaded prefabs)
    /// are never part of the scene and never wake.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal readonly bool IsAsset;
        internal Prefab.Node Source;
        private bool active = true;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            IsAsset = isAsset;
            var t = new Transform();
            t.Attach(this);
            Components.Add(t);
            if (!isAsset)
            {
                EngineHost.SceneRoots.Add(this);
            }
        }

        public Transform transform { get; internal set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                var parent = transform.ParentTransform;
                return active && !IsAsset && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            if (!value)
            {
                foreach (var animator in GetComponentsInChildren<Animator>())
                {
                    animator.ClearState();
                }
            }
            // Only Awake is ever sent on activation; Unity also calls OnEnable and OnDisable when
            // an object's active state changes, which this stub never does.
            active = value;
            if (value)
            {
                EngineHost.Wake(this);
                foreach (var particles in GetComponentsInChildren<ParticleSystem>())
                {
                    particles.Plays++;
                }
            }
        }

        public T GetComponent<T>()
        {
            foreach (var c in Components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return Components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (var c in go.Components)
            {
                if (c is T)
                {
                    result.Add((T)(object)c);
                }
            }
            foreach (var child in go.transform.Children.ToArray())
            {
                Collect(child.gameObject, includeInactive, result);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // The RequireComponent attribute is never read, so the components it names are not
            // added, unlike Unity, which adds them along with the new component.
            if (typeof(UIBehaviour).IsAssignableFrom(type) || typeof(Canvas).IsAssignableFrom(type))
            {
                EnsureRectTransform();
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.Attach(this);
            Components.Add(component);
            if (activeInHierarchy)
            {
                EngineHost.Wake(this);
            }
            return component;
        }

        /// <summary>
        /// An object holding a UI component has a RectTransform in place of its Transform.
        /// </summary>
        internal void EnsureRectTransform()
        {
            var old = transform;
            if (old is RectTransform)
            {
                return;
            }
            var rect = new RectTransform();
            rect.Attach(this);
            rect.CopyFrom(old);
            Components[0] = rect;
            old.IsDestroyed = true;
        }

        /// <summary>
        /// Active objects of the scene only, in hierarchy order.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in EngineHost.AllSceneObjects())
            {
                // Matches the whole name only; Unity's GameObject.Find also accepts a path through
                // the hierarchy separated by '/'.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        internal override void Destroy()
        {
            transform.Detach();
            MarkDestroyed(this);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.IsDestroyed = true;
            foreach (var c in go.Components)
            {
                c.IsDestroyed = true;
            }
            foreach (var child in go.transform.Children)
            {
                MarkDestroyed(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Something attached to a GameObject. Its name is the GameObject's.
    /// </summary>
    public class Component : Object
    {
        private GameObject owner;

        internal virtual void Attach(GameObject go)
        {
            owner = go;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner == null ? null : owner.transform; }
        }

        internal override string GetName()
        {
            return owner == null ? base.GetName() : owner.name;
        }

        internal override void SetName(string value)
        {
            if (owner == null)
            {
                base.SetName(value);
            }
            else
            {
                owner.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal override void Destroy()
        {
            if (owner != null)
            {
                owner.Components.Remove(this);
            }
            IsDestroyed = true;
        }

        /// <summary>
        /// What the host's `screen` command prints for this component; null prints nothing.
        /// </summary>
        internal virtual string Describe()
        {
            return null;
        }

        internal bool Awoken;
    }

    /// <summary>
    /// Position, rotation and scale in a parent/children tree.
    /// </summary>
    public class Transform : Component
    {
        internal Transform ParentTransform;
        internal readonly List<Transform> Children = new List<Transform>();
        private Vector3 localPositionValue = Vector3.zero;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            go.transform = this;
        }

        internal void CopyFrom(Transform other)
        {
            ParentTransform = other.ParentTransform;
            Children.AddRange(other.Children);
            foreach (var child in Children)
            {
                child.ParentTransform = this;
            }
            if (ParentTransform != null)
            {
                ParentTransform.Children[ParentTransform.Children.IndexOf(other)] = this;
            }
            localPositionValue = other.localPositionValue;
            localRotationValue = other.localRotationValue;
            localScaleValue = other.localScaleValue;
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 position
        {
            get { return ParentTransform == null ? localPositionValue : ParentTransform.TransformPoint(localPositionValue); }
            set { localPositionValue = ParentTransform == null ? value : ParentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ParentTransform == null ? localRotationValue : ParentTransform.rotation * localRotationValue; }
            set { localRotationValue = ParentTransform == null ? value : Quaternion.Inverse(ParentTransform.rotation) * value; }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            var local = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, point);
            return ParentTransform == null ? local : ParentTransform.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = ParentTransform == null ? point : ParentTransform.InverseTransformPoint(point);
            var unrotated = Quaternion.Inverse(localRotationValue) * (local - localPositionValue);
            return new Vector3(Divide(unrotated.x, localScaleValue.x), Divide(unrotated.y, localScaleValue.y), Divide(unrotated.z, localScaleValue.z));
        }

        private static float Divide(float value, float scale)
        {
            return scale == 0 ? 0 : value / scale;
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            Detach();
            ParentTransform = parent;
            if (parent == null)
            {
                if (!gameObject.IsAsset)
                {
                    EngineHost.SceneRoots.Add(gameObject);
                }
            }
            else
            {
                parent.Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            EngineHost.Wake(gameObject);
        }

        internal void Detach()
        {
            if (ParentTransform != null)
            {
                ParentTransform.Children.Remove(this);
                ParentTransform = null;
            }
            else
            {
                EngineHost.SceneRoots.Remove(gameObject);
            }
        }

        private List<Transform> Siblings
        {
            get { return ParentTransform != null ? ParentTransform.Children : null; }
        }

        public void SetSiblingIndex(int index)
        {
            var siblings = Siblings;
            if (siblings == null)
            {
                // A root object keeps its place here, whereas Unity reorders it among the scene's
                // root objects.
                return;
            }
            siblings.Remove(this);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        /// <summary>
        /// Turns about an axis of its own space.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localRotationValue = localRotationValue * Quaternion.AngleAxis(angle, axis);
        }
    }

    /// <summary>
    /// Transform of a UI object: a rectangle of sizeDelta, 100x100 unless set.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Rect rect
        {
            // The rectangle is always centred on the pivot; in Unity rect follows the pivot, which
            // sits at the centre only by default.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    /// <summary>
    /// A component that can be enabled and disabled, and that gets the engine's frame calls.
    /// </summary>
    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag here: Unity calls OnEnable and OnDisable when enabled changes, and this
        /// stub does not.
        /// </summary>
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        internal bool Started;

        /// <summary>
        /// Called once a frame before the scripts' Update, while active and enabled.
        /// </summary>
        internal virtual void EngineEarlyUpdate()
        {
        }

        /// <summary>
        /// Called once a frame after Update and the coroutines, before LateUpdate.
        /// </summary>
        internal virtual void EngineAnimate(float deltaTime)
        {
        }
    }

    /// <summary>
    /// Base of the scripts: message methods found by name, and coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject != null && !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineHost.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            EngineHost.StopCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Base of what a coroutine may yield.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Resumes the coroutine once the game clock has run on for the given seconds.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    /// <summary>
    /// Resumes the coroutine in the next frame.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine; yielding it waits until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal bool Done;
        internal float ResumeTime;
    }

    /// <summary>
    /// Marks a component that needs another on its object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
