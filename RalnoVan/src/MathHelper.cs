using System;

namespace Ralnovan
{
    /// <summary>
    /// Angle conversions done in double precision, then narrowed to float.
    /// </summary>
    public class MathHelper
    {
        /// <summary>
        /// Convert Degrees to Radians
        /// </summary>
        public static float ToRadians( float degrees )
        {
            // For example 180 degrees gives about 3.14159 radians.
            return (float)(degrees * Math.PI / 180.0);
        }

        /// <summary>
        /// Convert Radians to Degrees
        /// </summary>
        public static float ToDegrees( float radians )
        {
            return (float)(radians * 180.0 / Math.PI);
        }
    } // end of MathHelper class

} // end of namespace Ralnovan
