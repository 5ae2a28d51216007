// Stand-in for the Unity engine: transforms with parents, world values through the parent chain.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Quaternion local = Quaternion.identity;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion localRotation { get => local; set => local = value.Normalized(); }

        public Vector3 lossyScale => up is null ? localScale : Vector3.Scale(up.lossyScale, localScale);

        public Vector3 position
        {
            get => up is null ? localPosition : up.position + up.rotation * Vector3.Scale(up.lossyScale, localPosition);
            set => localPosition = up is null ? value : Vector3.Unscale(Quaternion.Inverse(up.rotation) * (value - up.position), up.lossyScale);
        }

        public Quaternion rotation
        {
            get => up is null ? local : up.rotation * local;
            set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value.Normalized();
        }

        // Read back as an angle about z: the scripts turn objects in the plane only.
        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, rotation.ZAngle());
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        internal void Attach(Transform parent)
        {
            up?.children.Remove(this);
            up = parent;
            parent?.children.Add(this);
        }

        internal Transform Root() => up is null ? this : up.Root();

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));

        public Transform GetChild(int index) => children[index];

        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }
}
