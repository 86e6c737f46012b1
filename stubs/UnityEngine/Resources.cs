// Stand-in for the Unity engine: assets loaded by path from the Resources folder, ignoring case:
// .png textures (size read from the PNG header), .wav clips, .ttf fonts and .mat materials.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            string key = path.ToLowerInvariant();
            if (cache.TryGetValue(key, out Object asset)) return asset;
            string file = Directory.Exists(Player.resourcesFolder)
                ? Directory.EnumerateFiles(Player.resourcesFolder, "*", SearchOption.AllDirectories)
                    .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(Player.resourcesFolder, f), null)
                        .Replace('\\', '/').ToLowerInvariant() == key)
                : null;
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            // Only these four file types give an asset. Any other type gives null, and so does a
            // missing path, and that null is cached under the key. Unity would load other files as
            // their own asset types, such as text assets.
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                    byte[] head = File.ReadAllBytes(file);
                    asset = new Texture2D { name = name, width = BigEndian(head, 16), height = BigEndian(head, 20) };
                    break;
                case ".wav": asset = new AudioClip { name = name }; break;
                case ".ttf": asset = new Font { name = name }; break;
                case ".mat": asset = new Material { name = name }; break;
            }
            cache[key] = asset;
            return asset;
        }

        static int BigEndian(byte[] b, int at)
        {
            return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1f, 1f);
        public Vector2 mainTextureOffset;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Font : Object
    {
        public Material material = new Material();
    }
}
