// Stand-in for the DirectX managed library: a device's render states.

using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// Keeps the render states set on a device.
    /// </summary>
    public sealed class RenderStateManager
    {
        #region Private Fields

        /// <summary>
        /// Starts false whatever the present parameters say, unlike Direct3D, which starts it on
        /// when the device was created with an automatic depth buffer.
        /// </summary>
        private bool _zBufferEnable = false;
        private bool _lighting = true;
        private Cull _cullMode = Cull.CounterClockwise;
        private FillMode _fillMode = FillMode.Solid;
        private Color _ambient = Color.Black;

        #endregion

        internal RenderStateManager()
        {
        }

        #region Public Properties

        public bool ZBufferEnable
        {
            get { return _zBufferEnable; }
            set { _zBufferEnable = value; }
        }

        public bool Lighting
        {
            get { return _lighting; }
            set { _lighting = value; }
        }

        public Cull CullMode
        {
            get { return _cullMode; }
            set { _cullMode = value; }
        }

        public FillMode FillMode
        {
            get { return _fillMode; }
            set { _fillMode = value; }
        }

        public Color Ambient
        {
            get { return _ambient; }
            set { _ambient = value; }
        }

        #endregion
    }
}
