// A plain stand-in for Unity: the scene's objects, their components and the frame that the host steps.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Active only while every parent is active too.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                    return (T)component;
            }
            return null;
        }

        /// <summary>
        /// The objects active in the hierarchy with this tag, in creation order.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture>(); } }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale;
        public Transform parent;

        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            Vector3 step = rotation * new Vector3(x, y, z);
            position = new Vector3(position.x + step.x, position.y + step.y, position.z + step.z);
        }
    }

    /// <summary>
    /// The host's side: a new scene and one frame at a time.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();

        /// <summary>
        /// Empties the scene and puts the engine back as a new run finds it.
        /// </summary>
        public static void NewScene()
        {
            scene.Clear();
            Input.touches = new Touch[0];
            Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
            AudioListener.volume = 1;
            QualitySettings.level = 3;
            Application.quitCalled = false;
        }

        /// <summary>
        /// Starts the behaviours of the objects active as the frame begins that have not started, then
        /// updates those whose object is still active.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in scene)
            {
                if (go.activeInHierarchy)
                    live.AddRange(go.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update");
            }
        }

        static void Call(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
