// A plain stand-in for the Unity engine: Transform, a real hierarchy of local poses.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position, worldScale = lossyScale;
                var worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                localScale = value is null ? worldScale : Divide(worldScale, value.lossyScale);
                Engine.Refresh(gameObject);
            }
        }

        /// <summary>Places a copied child under this transform with its local pose unchanged.</summary>
        internal void Adopt(Transform child)
        {
            child.parentTransform = this;
            children.Add(child);
        }

        internal void Detach() => parentTransform?.children.Remove(this);

        public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            // Scales by the parent's lossyScale on each axis, which matches Unity only while no
            // rotated ancestor is scaled unevenly.
            get => parent is null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent is null ? value : Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;

        /// <summary>Moves in the transform's own space.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 eulers) => localRotation = (localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z)).Normalized();

        public void Rotate(Vector3 axis, float angle) => localRotation = (localRotation * Quaternion.AngleAxis(angle, axis)).Normalized();

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }
}
