// Stand-in for the Unity engine: GUI layers. A GUI element's transform.position is in viewport
// units (0..1); a GUITexture covers its pixelInset around that point.
namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            var area = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return area.Contains(screenPosition);
        }

        /// <summary>
        /// The camera argument is ignored in this stub. Unity tests the point against that camera's
        /// view.
        /// </summary>
        public bool HitTest(Vector3 screenPosition, Camera camera)
        {
            return HitTest(screenPosition);
        }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Font font;
        Material ownMaterial;

        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material()); }
            set { ownMaterial = value; }
        }

        internal override Component Clone()
        {
            var c = (GUIText)base.Clone();
            if (ownMaterial != null) c.ownMaterial = new Material(ownMaterial);
            return c;
        }
    }
}
