// Stand-in for the DirectX managed library: a 4x4 transform matrix with real arithmetic.

using System;

namespace Microsoft.DirectX
{
    /// <summary>
    /// A 4x4 matrix for row vectors: a point p is transformed as p * M, so in A * B the transform
    /// A is applied first. The translation sits in M41, M42, M43.
    /// </summary>
    public struct Matrix
    {
        #region Public Fields

        public float M11;
        public float M12;
        public float M13;
        public float M14;
        public float M21;
        public float M22;
        public float M23;
        public float M24;
        public float M31;
        public float M32;
        public float M33;
        public float M34;
        public float M41;
        public float M42;
        public float M43;
        public float M44;

        #endregion

        #region Static Members

        public static Matrix Identity
        {
            get
            {
                Matrix result = new Matrix();
                result.M11 = 1.0f;
                result.M22 = 1.0f;
                result.M33 = 1.0f;
                result.M44 = 1.0f;
                return result;
            }
        }

        /// <summary>
        /// Scales X, Y and Z by the components of scale.
        /// </summary>
        public static Matrix Scaling(Vector3 scale)
        {
            Matrix result = Identity;
            result.M11 = scale.X;
            result.M22 = scale.Y;
            result.M33 = scale.Z;
            return result;
        }

        /// <summary>
        /// Moves points by offset.
        /// </summary>
        public static Matrix Translation(Vector3 offset)
        {
            Matrix result = Identity;
            result.M41 = offset.X;
            result.M42 = offset.Y;
            result.M43 = offset.Z;
            return result;
        }

        /// <summary>
        /// The rotation a unit quaternion stands for. Quaternion.RotationAxis(axis, angle) turns
        /// the Y axis toward the Z axis for axis X, Z toward X for axis Y and X toward Y for axis Z.
        /// </summary>
        public static Matrix RotationQuaternion(Quaternion rotation)
        {
            float x = rotation.X;
            float y = rotation.Y;
            float z = rotation.Z;
            float w = rotation.W;

            Matrix result = Identity;
            result.M11 = 1.0f - 2.0f * (y * y + z * z);
            result.M12 = 2.0f * (x * y + z * w);
            result.M13 = 2.0f * (x * z - y * w);
            result.M21 = 2.0f * (x * y - z * w);
            result.M22 = 1.0f - 2.0f * (x * x + z * z);
            result.M23 = 2.0f * (y * z + x * w);
            result.M31 = 2.0f * (x * z + y * w);
            result.M32 = 2.0f * (y * z - x * w);
            result.M33 = 1.0f - 2.0f * (x * x + y * y);
            return result;
        }

        /// <summary>
        /// A left-handed view matrix: the eye goes to the origin, the direction to target becomes
        /// +Z and up (projected) becomes +Y, so +X is to the right on the screen.
        /// </summary>
        public static Matrix LookAtLH(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 zAxis = Vector3.Normalize(cameraTarget - cameraPosition);
            Vector3 xAxis = Vector3.Normalize(Vector3.Cross(cameraUpVector, zAxis));
            Vector3 yAxis = Vector3.Cross(zAxis, xAxis);

            Matrix result = Identity;
            result.M11 = xAxis.X;
            result.M21 = xAxis.Y;
            result.M31 = xAxis.Z;
            result.M12 = yAxis.X;
            result.M22 = yAxis.Y;
            result.M32 = yAxis.Z;
            result.M13 = zAxis.X;
            result.M23 = zAxis.Y;
            result.M33 = zAxis.Z;
            result.M41 = -Vector3.Dot(xAxis, cameraPosition);
            result.M42 = -Vector3.Dot(yAxis, cameraPosition);
            result.M43 = -Vector3.Dot(zAxis, cameraPosition);
            return result;
        }

        /// <summary>
        /// A left-handed perspective projection: fieldOfViewY is the vertical angle in radians,
        /// aspectRatio is width / height. After the divide by w (= view-space z), depth runs from 0
        /// at znearPlane to 1 at zfarPlane.
        /// </summary>
        public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float znearPlane, float zfarPlane)
        {
            float yScale = (float)(1.0 / Math.Tan(fieldOfViewY / 2.0));
            float xScale = yScale / aspectRatio;

            Matrix result = new Matrix();
            result.M11 = xScale;
            result.M22 = yScale;
            result.M33 = zfarPlane / (zfarPlane - znearPlane);
            result.M34 = 1.0f;
            result.M43 = -znearPlane * zfarPlane / (zfarPlane - znearPlane);
            return result;
        }

        #endregion

        #region Operators

        public static Matrix operator *(Matrix left, Matrix right)
        {
            Matrix r = new Matrix();
            r.M11 = left.M11 * right.M11 + left.M12 * right.M21 + left.M13 * right.M31 + left.M14 * right.M41;
            r.M12 = left.M11 * right.M12 + left.M12 * right.M22 + left.M13 * right.M32 + left.M14 * right.M42;
            r.M13 = left.M11 * right.M13 + left.M12 * right.M23 + left.M13 * right.M33 + left.M14 * right.M43;
            r.M14 = left.M11 * right.M14 + left.M12 * right.M24 + left.M13 * right.M34 + left.M14 * right.M44;
            r.M21 = left.M21 * right.M11 + left.M22 * right.M21 + left.M23 * right.M31 + left.M24 * right.M41;
            r.M22 = left.M21 * right.M12 + left.M22 * right.M22 + left.M23 * right.M32 + left.M24 * right.M42;
            r.M23 = left.M21 * right.M13 + left.M22 * right.M23 + left.M23 * right.M33 + left.M24 * right.M43;
            r.M24 = left.M21 * right.M14 + left.M22 * right.M24 + left.M23 * right.M34 + left.M24 * right.M44;
            r.M31 = left.M31 * right.M11 + left.M32 * right.M21 + left.M33 * right.M31 + left.M34 * right.M41;
            r.M32 = left.M31 * right.M12 + left.M32 * right.M22 + left.M33 * right.M32 + left.M34 * right.M42;
            r.M33 = left.M31 * right.M13 + left.M32 * right.M23 + left.M33 * right.M33 + left.M34 * right.M43;
            r.M34 = left.M31 * right.M14 + left.M32 * right.M24 + left.M33 * right.M34 + left.M34 * right.M44;
            r.M41 = left.M41 * right.M11 + left.M42 * right.M21 + left.M43 * right.M31 + left.M44 * right.M41;
            r.M42 = left.M41 * right.M12 + left.M42 * right.M22 + left.M43 * right.M32 + left.M44 * right.M42;
            r.M43 = left.M41 * right.M13 + left.M42 * right.M23 + left.M43 * right.M33 + left.M44 * right.M43;
            r.M44 = left.M41 * right.M14 + left.M42 * right.M24 + left.M43 * right.M34 + left.M44 * right.M44;
            return r;
        }

        #endregion
    }
}
