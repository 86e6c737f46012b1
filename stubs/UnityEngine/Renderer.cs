// Stand-in for the Unity engine: renderers draw nothing here; each keeps its own material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material ownMaterial;

        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material()); }
            set { ownMaterial = value; }
        }

        internal override Component Clone()
        {
            var c = (Renderer)base.Clone();
            if (ownMaterial != null) c.ownMaterial = new Material(ownMaterial);
            return c;
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
