// Stand-in for the DirectX managed library: the ready-made vertex layouts.

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// Vertex layouts for the vertex buffers.
    /// </summary>
    public sealed class CustomVertex
    {
        private CustomVertex()
        {
        }

        /// <summary>
        /// An unlit vertex: a position and a colour (an ARGB value).
        /// </summary>
        public struct PositionColored
        {
            public float X;
            public float Y;
            public float Z;
            public int Color;

            public static VertexFormats Format
            {
                get { return VertexFormats.Position | VertexFormats.Diffuse; }
            }
        }

        /// <summary>
        /// A lit vertex: a position, a normal and a colour (an ARGB value).
        /// </summary>
        public struct PositionNormalColored
        {
            public float X;
            public float Y;
            public float Z;
            private Vector3 _normal;
            public int Color;

            public Vector3 Normal
            {
                get { return _normal; }
                set { _normal = value; }
            }

            public static VertexFormats Format
            {
                get { return VertexFormats.Position | VertexFormats.Normal | VertexFormats.Diffuse; }
            }
        }
    }
}
