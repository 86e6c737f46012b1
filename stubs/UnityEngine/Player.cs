// Stand-in for the Unity engine: the player loop. Not part of Unity's API: the host uses these
// members to register its level builders, keep prefabs out of the scene and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string pendingLevel;
        public static bool quit;
        public static string resourcesFolder = "Resources";

        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            levels.Clear();
            pendingLevel = null;
            quit = false;
            Time.Reset();
            Input.Reset();
            Physics.overlapping.Clear();
            Resources.cache.Clear();
        }

        public static void AddLevel(string name, Action build)
        {
            levels[name] = build;
        }

        internal static bool HasLevel(string name)
        {
            return levels.ContainsKey(name);
        }

        // Takes the object, its children and any child added later out of the scene.
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform) MakePrefab(child.gameObject);
        }

        public static void Frame()
        {
            Time.Advance();
            if (pendingLevel != null) LoadLevel();
            StartNewScripts();
            if (Input.GetMouseButtonDown(0)) MouseDown();
            // Only Update runs each frame. Unity also calls FixedUpdate, LateUpdate and OnGUI,
            // which this loop never calls.
            foreach (MonoBehaviour mb in Scripts().ToList())
            {
                if (mb.started && mb.enabled && !mb.doomed && !mb.gameObject.doomed) Call(mb, "Update", null);
            }
            Physics.Step(Time.deltaTime);
            foreach (Animation a in Live<Animation>().ToList()) a.Advance(Time.deltaTime);
            EndFrame();
        }

        static void LoadLevel()
        {
            foreach (GameObject go in objects) Gone(go);
            objects.Clear();
            doomed.Clear();
            Physics.overlapping.Clear();
            Application.loadedLevelName = pendingLevel;
            pendingLevel = null;
            // A level name that was never added throws KeyNotFoundException here, after the scene
            // is already cleared. Unity instead logs an error.
            levels[Application.loadedLevelName]();
        }

        static void StartNewScripts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var fresh = Scripts().Where(mb => !mb.started && !mb.doomed && !mb.gameObject.doomed).ToList();
                if (fresh.Count == 0) return;
                foreach (MonoBehaviour mb in fresh.Where(mb => !mb.awoken))
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
                foreach (MonoBehaviour mb in fresh.Where(mb => mb.enabled && !mb.doomed))
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
                if (fresh.All(mb => !mb.started)) return;
            }
        }

        // Unity sends OnMouseDown to the enabled GUITexture under the mouse that lies in front.
        static void MouseDown()
        {
            // Only GUITextures receive OnMouseDown here. Unity also sends it to the GUIText and
            // the collider under the mouse.
            GUITexture top = Live<GUITexture>()
                .Where(g => g.enabled && g.HitTest(Input.mousePosition))
                .OrderByDescending(g => g.transform.position.z)
                .FirstOrDefault();
            if (top != null) top.gameObject.SendMessage("OnMouseDown");
        }

        static void EndFrame()
        {
            foreach (Object o in doomed.ToList())
            {
                if (o is GameObject go)
                {
                    go.transform.parent?.children.Remove(go.transform);
                    // No OnDisable or OnDestroy message is sent here, while Unity sends them to
                    // the scripts being destroyed.
                    Gone(go);
                }
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            doomed.Clear();
            objects.RemoveAll(go => go.destroyed);
            Input.EndFrame();
        }

        static void Gone(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Gone(child.gameObject);
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            return objects.Where(go => !go.destroyed && !go.doomed)
                .SelectMany(go => go.components.OfType<T>().Where(c => !c.destroyed && !c.doomed));
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return objects.Where(go => !go.destroyed).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(c => !c.destroyed);
        }

        // Calls the message method on every script of the object, as SendMessage does.
        internal static void Send(GameObject go, string method, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Call(mb, method, arg);
        }

        // Message methods are found by name, private or public; a missing one is skipped, and an
        // exception in one is printed and the frame goes on, as in Unity.
        internal static void Call(MonoBehaviour mb, string name, object arg)
        {
            int count = arg == null ? 0 : 1;
            var key = (mb.GetType(), name, count);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
                }
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(mb, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name))
                .First(t => t != null);
        }
    }
}
