// Stand-in for the DirectX managed library: the part of the window a device draws into.

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// A rectangle of the window in pixels and the depth range drawn into it.
    /// </summary>
    public struct Viewport
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public float MinZ;
        public float MaxZ;
    }
}
