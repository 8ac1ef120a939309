// Stand-in for the Unity engine: sound, text meshes, animators, textures, materials and UI buttons, with only
// the members that the project's scripts, its start and its tests call. What a player would hear or see is
// printed instead.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder with a name.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A blank placeholder with a name.
    /// </summary>
    public class Texture2D : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound starts: " + clip.name + " (" + name + ")");
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Debug.Log("Sound stops: " + clip.name + " (" + name + ")");
            }
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound starts: " + clip.name + " (" + name + ")");
        }
    }

    public enum TextAnchor
    {
        MiddleLeft,
        MiddleRight,
    }

    public class TextMesh : Component
    {
        string m_Text = string.Empty;

        public Color color;
        public TextAnchor anchor;

        /// <summary>
        /// Null reads back as empty; a new text is printed.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (value != m_Text && value != string.Empty)
                {
                    Debug.Log(name + ": " + value);
                }
                m_Text = value;
            }
        }
    }

    public class Animator : Component
    {
        class AnimationEvent
        {
            public string parameter;
            public string functionName;
            public float period;
            public float clock;
        }

        readonly Dictionary<string, bool> m_Parameters = new Dictionary<string, bool>();
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public void SetBool(string name, bool value)
        {
            m_Parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return m_Parameters.TryGetValue(name, out value) && value;
        }

        public void SetTrigger(string name)
        {
            m_Parameters[name] = true;
        }

        /// <summary>
        /// Stands in for an event in the clip that plays while the bool parameter is true: the method is called on
        /// the object's behaviours once a period.
        /// </summary>
        public void AddEvent(string parameter, string functionName, float period)
        {
            m_Events.Add(new AnimationEvent { parameter = parameter, functionName = functionName, period = period });
        }

        internal void Tick(float deltaTime)
        {
            foreach (AnimationEvent animationEvent in m_Events)
            {
                animationEvent.clock = GetBool(animationEvent.parameter) ? animationEvent.clock + deltaTime : 0;
                if (animationEvent.clock >= animationEvent.period)
                {
                    animationEvent.clock -= animationEvent.period;
                    PlayerLoop.SendAll(gameObject, animationEvent.functionName);
                }
            }
        }
    }

    public class Shader : Object
    {
        static readonly string[] s_Held = { "Standard", "Unlit/Color" };
        static readonly Dictionary<string, int> s_PropertyIDs = new Dictionary<string, int>();

        /// <summary>
        /// Null for a shader that the stand-in does not hold.
        /// </summary>
        public static Shader Find(string name)
        {
            return Array.IndexOf(s_Held, name) < 0 ? null : new Shader { name = name };
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_PropertyIDs.TryGetValue(name, out id))
            {
                s_PropertyIDs[name] = id = s_PropertyIDs.Count + 1;
            }
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();

        public Material(Shader shader)
        {
        }

        public void SetFloat(int nameID, float value)
        {
            m_Floats[nameID] = value;
        }

        public float GetFloat(int nameID)
        {
            float value;
            return m_Floats.TryGetValue(nameID, out value) ? value : 0;
        }
    }

    public class Renderer : Component
    {
        Material m_Material;

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material(Shader.Find("Standard")) { name = name }); }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly System.Collections.Generic.List<UnityAction> m_Calls = new System.Collections.Generic.List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_Calls)
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : MonoBehaviour
    {
    }
}
