// Stand-in for the DirectX managed library: the exception a Direct3D call throws when it fails.

using System;

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// A Direct3D call failed.
    /// </summary>
    public class GraphicsException : Exception
    {
        public GraphicsException()
            : base("A Direct3D call failed.")
        {
        }
    }

    /// <summary>
    /// The device was lost and can no longer draw.
    /// </summary>
    public class DeviceLostException : GraphicsException
    {
        public DeviceLostException()
        {
        }
    }
}
