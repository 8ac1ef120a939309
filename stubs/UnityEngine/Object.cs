// Stand-in for the Unity engine: its objects, game objects and components, with only the members that the
// project's scripts, its start and its tests call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags
    {
        None,
        DontSave,
    }

    /// <summary>
    /// Base of everything the engine holds. A destroyed object compares equal to null and reads as false.
    /// </summary>
    public class Object
    {
        static int s_LastID;
        readonly int m_InstanceID = ++s_LastID;
        internal bool m_Destroyed;

        public virtual string name { get; set; }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return m_InstanceID;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        static bool Alive(Object o)
        {
            return (object)o != null && !o.m_Destroyed;
        }

        public static implicit operator bool(Object exists)
        {
            return Alive(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            return Alive(x) || Alive(y) ? ReferenceEquals(x, y) : true;
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            PlayerLoop.Destroy(obj, 0);
        }

        /// <summary>
        /// Takes effect at the end of the first frame that is t seconds past the earliest call for the object.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            PlayerLoop.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            PlayerLoop.Keep(target as GameObject ?? ((Component)target).gameObject);
        }

        /// <summary>
        /// Copies the object's name, tag, layer and active state to a new object at the position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(original.activeSelf);
            Debug.Log("Shown: " + copy.name + " at " + position);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        bool m_Active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.Add(this);
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        public bool activeInHierarchy
        {
            get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Prints the object as shown or hidden when its state changes after its scene's set-up.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value != m_Active && !PlayerLoop.s_Loading)
            {
                Debug.Log((value ? "Shown: " : "Hidden: ") + name);
            }
            m_Active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            m_Components.Add(component);
            PlayerLoop.Added(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in m_Components)
            {
                if (component is T && !component.m_Destroyed)
                {
                    return (T)component;
                }
            }
            return null;
        }

        /// <summary>
        /// The first object of that name that is active in the hierarchy, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in PlayerLoop.Objects())
            {
                if (gameObject.name == name)
                {
                    return gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Quaternion m_Rotation = Quaternion.identity;

        public Vector3 position;
        public Transform parent;

        /// <summary>
        /// Kept normalised; a zero rotation reads back as identity.
        /// </summary>
        public Quaternion rotation
        {
            get { return m_Rotation; }
            set { m_Rotation = value.Normalised(); }
        }

        public Vector3 forward
        {
            get { return m_Rotation * Vector3.forward; }
        }
    }

    /// <summary>
    /// Awake, Start, Update, FixedUpdate and the trigger messages are found by name, as the engine finds them.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>
        /// Runs the routine to its first yield at once; a WaitForSeconds resumes it after that much scaled time.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(new PlayerLoop.Routine { owner = this, routine = routine });
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
    }
}
