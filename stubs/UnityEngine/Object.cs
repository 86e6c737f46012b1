// Stand-in for the Unity engine: the base of every engine object, with Unity's null test,
// Instantiate (a deep copy of an object and its children), end-of-frame Destroy and FindObjectsOfType.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Destroy was called this frame; destroyed once the frame ends.
        internal bool doomed;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object o)
        {
            if (!o) return;
            // Destroying a Transform destroys its whole game object here. Unity refuses to destroy
            // a Transform and logs an error.
            if (o is Transform t) o = t.gameObject;
            o.doomed = true;
            Player.doomed.Add(o);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            // Copied scripts get Awake at the next Player.Frame, while Unity calls Awake during
            // Instantiate.
            GameObject copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object o in copies.Values)
            {
                if (o is MonoBehaviour) Remap(o, copies);
            }
            return copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name, source.transform, parent);
            copy.tag = source.tag;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in source.transform)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        // A script field that points into the copied hierarchy points at the copy, as in Unity.
        static void Remap(Object o, Dictionary<Object, Object> copies)
        {
            for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(o) is Object v && copies.TryGetValue(v, out Object mapped)) f.SetValue(o, mapped);
                }
            }
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Player.objects.ToList())
            {
                if (go.destroyed) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
            }
            return found.ToArray();
        }
    }
}
