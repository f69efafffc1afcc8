// A plain stand-in for the Unity engine, not the engine: poses, local to the parent.
using System.Collections.Generic;
using Q = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Q localRotation = Q.Identity;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        internal Q worldRotation => parent is null ? localRotation : parent.worldRotation * localRotation;

        public Vector3 position
        {
            // The parent's localScale is never applied to positions, unlike Unity, where a scaled
            // parent scales its children's offsets.
            get => parent is null ? localPosition : parent.position + parent.TransformDirection(localPosition);
            set => localPosition = parent is null ? value : Vector3.Turn(Q.Inverse(parent.worldRotation), value - parent.position);
        }

        public Quaternion rotation
        {
            get => new Quaternion(worldRotation);
            set => localRotation = parent is null ? value.q : Q.Inverse(parent.worldRotation) * value.q;
        }

        public Vector3 localEulerAngles { set => localRotation = Euler(value); }

        // Euler order Z, X, Y, in degrees.
        static Q Euler(Vector3 e) => Q.CreateFromYawPitchRoll(e.y * Deg, e.x * Deg, e.z * Deg);
        const float Deg = (float)(System.Math.PI / 180);

        internal void Attach(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void SetParent(Transform newParent)
        {
            var (p, r) = (position, rotation);
            Attach(newParent);
            position = p;
            rotation = r;
        }

        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers) => localRotation *= Euler(eulers);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var forward = (worldPosition - position).normalized;
            var right = System.Numerics.Vector3.Normalize(System.Numerics.Vector3.Cross(worldUp.n, forward.n));
            var up = System.Numerics.Vector3.Cross(forward.n, right);
            var m = new System.Numerics.Matrix4x4(right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, forward.x, forward.y, forward.z, 0, 0, 0, 0, 1);
            rotation = new Quaternion(Q.CreateFromRotationMatrix(m));
        }

        public Vector3 TransformDirection(Vector3 direction) => Vector3.Turn(worldRotation, direction);
    }
}
