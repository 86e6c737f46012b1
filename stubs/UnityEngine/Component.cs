// Stand-in for the Unity engine: components, behaviours that can be enabled, and MonoBehaviour,
// the base of every game script.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
        public Animation animation { get { return gameObject.animation; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public GUIText guiText { get { return gameObject.guiText; } }
        public GUITexture guiTexture { get { return gameObject.guiTexture; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public Component GetComponent(string typeName)
        {
            return gameObject.GetComponent(typeName);
        }

        public void SendMessage(string methodName)
        {
            // A message that no script handles passes silently here. Unity's default for
            // SendMessage requires a receiver and logs an error when none is found.
            gameObject.SendMessage(methodName);
        }

        // Member-wise copy for Instantiate; components that own a material, states or a body
        // make their own copies here.
        internal virtual Component Clone()
        {
            var c = (Component)MemberwiseClone();
            c.doomed = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.awoken = false;
            c.started = false;
            return c;
        }
    }
}
