// Stand-in for the DirectX managed library: a three-component vector with real arithmetic.

using System;

namespace Microsoft.DirectX
{
    /// <summary>
    /// A three-component vector in a left-handed coordinate system (X right, Y up, Z into the
    /// screen).
    /// </summary>
    public struct Vector3
    {
        #region Public Fields

        public float X;
        public float Y;
        public float Z;

        #endregion

        #region Constructors

        public Vector3(float valueX, float valueY, float valueZ)
        {
            X = valueX;
            Y = valueY;
            Z = valueZ;
        }

        #endregion

        #region Static Members

        /// <summary>
        /// The zero vector.
        /// </summary>
        public static Vector3 Empty
        {
            get { return new Vector3(0.0f, 0.0f, 0.0f); }
        }

        /// <summary>
        /// The cross product: perpendicular to both vectors, with length |left| |right| sin(angle).
        /// Cross(X axis, Y axis) is the Z axis.
        /// </summary>
        public static Vector3 Cross(Vector3 left, Vector3 right)
        {
            return new Vector3(
                left.Y * right.Z - left.Z * right.Y,
                left.Z * right.X - left.X * right.Z,
                left.X * right.Y - left.Y * right.X);
        }

        public static float Dot(Vector3 left, Vector3 right)
        {
            return left.X * right.X + left.Y * right.Y + left.Z * right.Z;
        }

        /// <summary>
        /// The vector scaled to length 1; the zero vector stays zero.
        /// </summary>
        public static Vector3 Normalize(Vector3 source)
        {
            float length = source.Length();
            if (length == 0.0f)
            {
                return Empty;
            }
            return new Vector3(source.X / length, source.Y / length, source.Z / length);
        }

        #endregion

        #region Public Methods

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        #endregion

        #region Operators

        public static Vector3 operator +(Vector3 left, Vector3 right)
        {
            return new Vector3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
        }

        public static Vector3 operator -(Vector3 left, Vector3 right)
        {
            return new Vector3(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
        }

        public static Vector3 operator *(Vector3 left, float right)
        {
            return new Vector3(left.X * right, left.Y * right, left.Z * right);
        }

        #endregion
    }
}
