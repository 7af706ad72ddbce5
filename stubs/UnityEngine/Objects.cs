// Stand-in for the Unity engine's object model: Object, GameObject, Component, MonoBehaviour,
// Transform, the asset types, colliders and raycasts. Unity cannot run here; the frame loop that
// calls Awake, Start, Update and the rest is Stubs.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
    public class Object
    {
        private string m_name = "";
        internal bool destroyed;
        internal bool isAsset;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        internal Object CloneMembers() { return (Object)MemberwiseClone(); }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object && this == (Object)other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            // Unity can also clone a component or an asset; this stub takes only a GameObject and
            // throws otherwise.
            if (go == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null or not a GameObject.");
            }
            GameObject copy = Host.Copy(go, null);
            Host.Wake(copy);
            return copy;
        }

        /// <summary>Destroys at once; assets loaded through Resources are refused, as in Unity.</summary>
        public static void Destroy(Object obj)
        {
            // Unity delays destruction until after the current Update loop, so there the object
            // stays non-null for the rest of the frame; here it is null at once.
            if (IsNull(obj))
            {
                return;
            }
            if (obj.isAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
                return;
            }
            Component component = obj as Component;
            if (component != null && component.gameObject != null)
            {
                component.gameObject.components.Remove(component);
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Host.Destroy(go);
            }
            obj.destroyed = true;
        }

        /// <summary>The first component of the type on an active object, awake or not yet.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.objects)
            {
                T found = go.GetComponent<T>();
                if (found != null && go.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            // Unity applies this only to root objects and warns otherwise; here any object gets
            // the flag.
            go.dontDestroyOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        private bool m_active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        /// <summary>Given typeof(RectTransform), the object gets a RectTransform as its transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
            foreach (Type type in types)
            {
                if (type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { return m_active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_active == value)
            {
                return;
            }
            m_active = value;
            if (activeInHierarchy)
            {
                Host.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                Host.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field. In Unity, enabled is a property whose change calls OnEnable or
        /// OnDisable; setting this field calls nothing.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the routine up to its first yield now; Host resumes it after each Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity refuses, with an error, to start a coroutine on an inactive object; this stub
            // does not check.
            Coroutine coroutine = new Coroutine(routine);
            if (coroutine.Step())
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly IEnumerator m_routine;
        private float m_resumeAt;

        internal Coroutine(IEnumerator routine) { m_routine = routine; }

        /// <summary>Advances when its wait is over; false once the routine has ended.</summary>
        internal bool Step()
        {
            if (Time.time < m_resumeAt)
            {
                return true;
            }
            if (!m_routine.MoveNext())
            {
                return false;
            }
            // Only WaitForSeconds delays the routine. Any other yielded value, a nested Coroutine
            // included, resumes at the next Step, while Unity waits for a yielded Coroutine to
            // finish.
            WaitForSeconds wait = m_routine.Current as WaitForSeconds;
            m_resumeAt = wait == null ? 0f : Time.time + wait.seconds;
            return true;
        }
    }

    public class Transform : Component
    {
        private Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (m_parent != null)
            {
                m_parent.children.Remove(this);
            }
            m_parent = newParent;
            if (m_parent != null)
            {
                m_parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            // No scale is kept, so unlike Unity the parent's scale never enters the world
            // position.
            get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition; }
            set { localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }
    }

    public class RectTransform : Transform { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Collider : Component { }

    /// <summary>A box of the given size around its transform's position plus center, turned with it.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public struct Ray
    {
        private Vector3 m_direction;
        public Vector3 origin;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            m_direction = direction.normalized;
        }

        public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider that the ray enters in front of its origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            foreach (GameObject go in Host.objects.ToArray())
            {
                // Only each object's first BoxCollider is tested; Unity's Raycast tests every
                // collider type.
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !go.activeInHierarchy)
                {
                    continue;
                }
                Quaternion back = Quaternion.Inverse(go.transform.rotation);
                Vector3 o = back * (ray.origin - go.transform.position) - box.center;
                Vector3 d = back * ray.direction;
                // With near starting at 0, a box holding the ray origin is hit at distance 0;
                // Unity does not detect colliders that the ray starts inside.
                float near = 0f, far = float.MaxValue;
                if (Slab(o.x, d.x, box.size.x, ref near, ref far) && Slab(o.y, d.y, box.size.y, ref near, ref far)
                    && Slab(o.z, d.z, box.size.z, ref near, ref far)
                    && (hitInfo.collider == null || near < hitInfo.distance))
                {
                    hitInfo.collider = box;
                    hitInfo.distance = near;
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Slab(float origin, float direction, float size, ref float near, ref float far)
        {
            float half = size / 2f;
            if (Math.Abs(direction) < 1e-7f)
            {
                return origin >= -half && origin <= half;
            }
            float t1 = (-half - origin) / direction, t2 = (half - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
