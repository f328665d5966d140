// Stand-in for the DirectX managed library: a mesh made by the library (a sphere or a text), which draws nothing.

using System;
using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// A mesh of one subset. Drawing it draws nothing; it only knows whether it is disposed.
    /// </summary>
    public class Mesh : IDisposable
    {
        #region Private Fields

        private bool _disposed = false;

        #endregion

        #region Constructors

        private Mesh()
        {
        }

        #endregion

        #region Static Members

        /// <summary>
        /// A sphere of the given radius about the origin.
        /// </summary>
        public static Mesh Sphere(Device device, float radius, int slices, int stacks)
        {
            if (null == device)
            {
                throw new ArgumentNullException("device");
            }
            return new Mesh();
        }

        /// <summary>
        /// The given text as a solid in the given font.
        /// </summary>
        public static Mesh TextFromFont(Device device, Font font, string text, float deviation, float extrusion)
        {
            if (null == device)
            {
                throw new ArgumentNullException("device");
            }
            if (null == font)
            {
                throw new ArgumentNullException("font");
            }
            return new Mesh();
        }

        #endregion

        #region Public Properties

        public bool Disposed
        {
            get { return _disposed; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Draws nothing; throws ObjectDisposedException once the mesh is disposed.
        /// </summary>
        public void DrawSubset(int attributeID)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Mesh");
            }
        }

        public void Dispose()
        {
            _disposed = true;
        }

        #endregion
    }
}
