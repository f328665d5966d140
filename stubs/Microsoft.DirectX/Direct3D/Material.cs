// Stand-in for the DirectX managed library: the material lit geometry is drawn with.

using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// A material; only its diffuse colour is used.
    /// </summary>
    public struct Material
    {
        private Color _diffuse;

        public Color Diffuse
        {
            get { return _diffuse; }
            set { _diffuse = value; }
        }
    }
}
