// Stand-in for the Unity engine: the transform hierarchy, with world position, rotation and scale
// worked out through the parents.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                    if (value.gameObject.prefab) Player.MakePrefab(gameObject);
                }
                // Only the world position and rotation are put back. Unity also changes localScale
                // so that the world scale stays the same, while this stub leaves localScale as it
                // was.
                position = p;
                rotation = r;
            }
        }

        // For Instantiate: the copy keeps its local values under its new parent.
        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.rotation * Vector3.Scale(parent.lossyScale, localPosition) + parent.position; }
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = parent.lossyScale;
                Vector3 p = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                localPosition = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(float x, float y, float z)
        {
            Rotate(new Vector3(x, y, z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        // A child's name, or a path "a/b" of names below this transform.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
