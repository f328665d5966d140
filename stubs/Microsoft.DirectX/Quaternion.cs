// Stand-in for the DirectX managed library: a rotation quaternion with real arithmetic.

using System;

namespace Microsoft.DirectX
{
    /// <summary>
    /// A rotation stored as a unit quaternion (X, Y, Z: the axis times sin(angle / 2); W:
    /// cos(angle / 2)).
    /// </summary>
    public struct Quaternion
    {
        #region Public Fields

        public float X;
        public float Y;
        public float Z;
        public float W;

        #endregion

        #region Constructors

        public Quaternion(float valueX, float valueY, float valueZ, float valueW)
        {
            X = valueX;
            Y = valueY;
            Z = valueZ;
            W = valueW;
        }

        #endregion

        #region Static Members

        /// <summary>
        /// No rotation.
        /// </summary>
        public static Quaternion Identity
        {
            get { return new Quaternion(0.0f, 0.0f, 0.0f, 1.0f); }
        }

        /// <summary>
        /// A rotation by angle radians about axis (which need not be of unit length), the same
        /// rotation as Matrix.RotationQuaternion gives for it. A zero axis gives no rotation.
        /// </summary>
        public static Quaternion RotationAxis(Vector3 axis, float angle)
        {
            Vector3 unit = Vector3.Normalize(axis);
            if (unit.X == 0.0f && unit.Y == 0.0f && unit.Z == 0.0f)
            {
                return Identity;
            }
            float sin = (float)Math.Sin(angle / 2.0);
            float cos = (float)Math.Cos(angle / 2.0);
            return new Quaternion(unit.X * sin, unit.Y * sin, unit.Z * sin, cos);
        }

        #endregion

        #region Operators

        /// <summary>
        /// The rotation left followed by the rotation right, in the same order as row-vector
        /// matrices multiply: RotationQuaternion(a * b) equals RotationQuaternion(a) *
        /// RotationQuaternion(b). (This is the Hamilton product right x left.)
        /// </summary>
        public static Quaternion operator *(Quaternion left, Quaternion right)
        {
            Quaternion a = right;
            Quaternion b = left;
            return new Quaternion(
                a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
                a.W * b.Y - a.X * b.Z + a.Y * b.W + a.Z * b.X,
                a.W * b.Z + a.X * b.Y - a.Y * b.X + a.Z * b.W,
                a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z);
        }

        #endregion
    }
}
