// Stand-in for the Unity engine: scene objects, their components, tags, lookup by name or path,
// and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, null, null)
        {
        }

        internal GameObject(string name, Transform template, Transform parent)
        {
            this.name = name;
            var t = new Transform();
            t.gameObject = this;
            if (template != null)
            {
                t.localPosition = template.localPosition;
                t.localRotation = template.localRotation;
                t.localScale = template.localScale;
            }
            components.Add(t);
            Player.objects.Add(this);
            if (parent != null) t.Attach(parent);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(string typeName)
        {
            return AddComponent(Player.FindType(typeName));
        }

        public Component AddComponent(Type type)
        {
            // A new script's Awake waits for the next Player.Frame in this stub, while Unity runs
            // Awake inside AddComponent.
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public Component GetComponent(string typeName)
        {
            // A name that matches no type throws from First in FindType, where Unity's
            // GetComponent with a string gives null.
            return GetComponent(Player.FindType(typeName));
        }

        public void SendMessage(string methodName)
        {
            Player.Send(this, methodName, null);
        }

        // A name, or a path "a/b/c" of names down the hierarchy; active scene objects only.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in Player.objects)
            {
                if (go.destroyed || go.name != path[0]) continue;
                if (path.Length == 1) return go;
                Transform t = go.transform.Find(string.Join("/", path.Skip(1)));
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that was never defined gives null in this stub, unlike Unity, which throws.
            return Player.objects.FirstOrDefault(go => !go.destroyed && go.tag == tag);
        }
    }
}
