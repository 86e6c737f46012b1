// Stand-in for the Unity engine: an orthographic camera looking along +z; orthographicSize is half
// the view height in world units.
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Player.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        /// <summary>
        /// These conversions use only the camera's position. Its rotation and the orthographic flag
        /// are ignored, unlike in Unity.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / halfWidth * 0.5f + 0.5f, (p.y - c.y) / orthographicSize * 0.5f + 0.5f, p.z - c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = transform.position;
            var origin = new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * halfWidth, c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z);
            return new Ray(origin, Vector3.forward);
        }
    }
}
