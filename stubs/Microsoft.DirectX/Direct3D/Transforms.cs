// Stand-in for the DirectX managed library: a device's view and projection transforms.

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// Keeps the view and projection matrices set on a device (identity at first).
    /// </summary>
    public sealed class Transforms
    {
        private Matrix _view = Matrix.Identity;
        private Matrix _projection = Matrix.Identity;

        internal Transforms()
        {
        }

        public Matrix View
        {
            get { return _view; }
            set { _view = value; }
        }

        public Matrix Projection
        {
            get { return _projection; }
            set { _projection = value; }
        }
    }
}
