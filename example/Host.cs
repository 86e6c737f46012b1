// The console host's engine side: it starts the player on the menu level and carries out one typed command at a time.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Host
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    // Starts a fresh player on SceneMenu and runs its first frame.
    public static void Start(RuntimePlatform platform, int seed, string dataDir, string resourcesFolder)
    {
        Player.Reset();
        Application.platform = platform;
        Random.seed = seed;
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = Path.GetFullPath(dataDir);
        Player.resourcesFolder = resourcesFolder;
        Player.AddLevel("SceneMenu", MenuLevel.Build);
        Player.AddLevel("Scene1_filetes", GameLevel.Build);
        Application.LoadLevel("SceneMenu");
        Player.Frame();
    }

    // Carries out one command line and returns what it prints: the command's own answer, and the
    // level when the command brought another one. show lists enabled GUITextures, GUITexts that are
    // enabled and not faded out (material alpha >= 0.01), and playing AudioSources.
    public static string Do(string line)
    {
        string level = Application.loadedLevelName;
        string said = Run(line);
        if (Application.loadedLevelName == level) return said;
        return ("level " + Application.loadedLevelName + "\n" + said).Trim();
    }

    static string Run(string line)
    {
        string[] w = line.Trim().Split((char[]) null, System.StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        string rest = line.Trim().Substring(w[0].Length).Trim();
        switch (w[0])
        {
            case "wait":
                int frames = (int) System.Math.Round(Num(w, 1) / 0.02f);
                for (int i = 0; i < frames && !Player.quit; i++) Player.Frame();
                return Quitted();
            case "click":
                GUITexture t = ShownTexture(rest);
                if (t == null) return rest + " is not shown";
                Vector3 p = t.transform.position;
                Rect r = t.pixelInset;
                Input.mousePosition = new Vector3(p.x * Screen.width + r.x + r.width / 2, p.y * Screen.height + r.y + r.height / 2, 0);
                Input.PressMouseButton();
                return Step();
            case "mouse":
                Input.mousePosition = new Vector3(Num(w, 1), Num(w, 2), 0);
                return "";
            case "press":
                Input.PressMouseButton();
                return Step();
            case "jump":
                Input.PressButton("Jump");
                return Step();
            case "axis":
                Input.SetAxis("Horizontal", Num(w, 1));
                return "";
            case "key":
                if (rest != "escape") return "unknown key: " + rest;
                Input.PressKey(KeyCode.Escape);
                return Step();
            case "touch":
                TouchPhase phase;
                switch (w.Length > 3 ? w[3] : "")
                {
                    case "began": phase = TouchPhase.Began; break;
                    case "moved": phase = TouchPhase.Moved; break;
                    case "stationary": phase = TouchPhase.Stationary; break;
                    case "ended": phase = TouchPhase.Ended; break;
                    default: return "touch X Y began|moved|stationary|ended";
                }
                Input.AddTouch(new Vector2(Num(w, 1), Num(w, 2)), phase);
                return Step();
            case "show":
                return Show();
            case "list":
                return List(rest);
            case "quit":
                return "";
            default:
                return "unknown command: " + w[0];
        }
    }

    static float Num(string[] w, int i)
    {
        return w.Length > i ? float.Parse(w[i], Inv) : 0f;
    }

    static string Step()
    {
        Player.Frame();
        return Quitted();
    }

    static string Quitted()
    {
        return Player.quit ? "the game quit" : "";
    }

    static GUITexture ShownTexture(string name)
    {
        foreach (GUITexture t in Object.FindObjectsOfType(typeof(GUITexture)))
            if (t.enabled && t.gameObject.name == name) return t;
        return null;
    }

    static string Show()
    {
        var lines = new List<string>();
        lines.Add("level " + Application.loadedLevelName + ", time scale " + Time.timeScale.ToString("0.##", Inv));
        foreach (GUITexture t in Object.FindObjectsOfType(typeof(GUITexture)))
            if (t.enabled) lines.Add(t.gameObject.name + ": " + (t.texture ? t.texture.name : "none"));
        foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText)))
            if (t.enabled && (t.material == null || t.material.color.a >= 0.01f)) lines.Add(t.gameObject.name + ": " + t.text);
        foreach (AudioSource a in Object.FindObjectsOfType(typeof(AudioSource)))
            if (a.isPlaying) lines.Add(a.gameObject.name + ": " + (a.clip ? a.clip.name : "none"));
        return string.Join("\n", lines);
    }

    static string List(string prefix)
    {
        var sb = new StringBuilder();
        foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)))
        {
            if (!t.gameObject.name.StartsWith(prefix, System.StringComparison.Ordinal)) continue;
            Vector3 p = t.position;
            if (sb.Length > 0) sb.Append('\n');
            sb.Append(t.gameObject.name).Append(": ").Append(string.Format(Inv, "({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
        }
        return sb.Length > 0 ? sb.ToString() : "no " + prefix;
    }
}

// The shapes the two level builders repeat.
static class Make
{
    // The level's main camera, orthographic, looking along +z from (x, y, -10).
    public static GameObject Camera(float x, float y, float size)
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(x, y, -10);
        UnityEngine.Camera c = go.AddComponent<UnityEngine.Camera>();
        c.orthographic = true;
        c.orthographicSize = size;
        return go;
    }

    // A GUITexture centred at viewport (x, y), z its layer, w x h pixels.
    public static GameObject Texture(string name, float x, float y, float z, float w, float h, bool shown = true)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        GUITexture t = go.AddComponent<GUITexture>();
        t.pixelInset = new Rect(-w / 2, -h / 2, w, h);
        t.enabled = shown;
        return go;
    }

    // A GUIText at viewport (x, y); with a TextScaler unless a script of its own sets its font or fades it.
    public static GameObject Text(string name, float x, float y, string text, bool shown = true, bool scaled = true)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 1);
        GUIText t = go.AddComponent<GUIText>();
        t.text = text;
        t.enabled = shown;
        if (scaled) go.AddComponent<TextScaler>();
        return go;
    }

    // A child at a local position (a joint of a 3D model).
    public static GameObject Node(GameObject parent, string name, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A visible piece of a 3D model: a Node with a MeshRenderer and maybe a tag.
    public static GameObject Part(GameObject parent, string name, float x, float y, float z, string tag = null)
    {
        GameObject go = Node(parent, name, x, y, z);
        if (tag != null) go.tag = tag;
        go.AddComponent<MeshRenderer>();
        return go;
    }
}
