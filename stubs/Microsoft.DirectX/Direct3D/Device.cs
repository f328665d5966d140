// Stand-in for the DirectX managed library: a Direct3D device that accepts every call and draws nothing.

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// A device bound to a window. It keeps the state that can be read back (render states,
    /// lights, view and projection transforms, viewport, material, vertex format, index buffer)
    /// and accepts every other call (world transform, stream source, scene, clear, draw, present)
    /// without drawing anything.
    /// </summary>
    public class Device : IDisposable
    {
        #region Private Fields

        private Control _renderWindow;
        private PresentParameters _presentParameters;
        private RenderStateManager _renderState = new RenderStateManager();
        private LightsCollection _lights = new LightsCollection();
        private Transforms _transform = new Transforms();
        private Viewport _viewport;
        private bool _viewportSet = false;
        private Material _material = new Material();
        private VertexFormats _vertexFormat;
        private IndexBuffer _indices;

        #endregion

        #region Events

        public event EventHandler DeviceLost;

        public event EventHandler DeviceReset;

        public event CancelEventHandler DeviceResizing;

        /// <summary>
        /// Raised by Reset for the buffers made on this device, which then raise their Created.
        /// </summary>
        internal event EventHandler Resetting;

        #endregion

        #region Constructors

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters presentationParameters)
        {
            if (null == renderWindow)
            {
                throw new ArgumentNullException("renderWindow");
            }
            _renderWindow = renderWindow;
            _presentParameters = presentationParameters;
        }

        #endregion

        #region Public Properties

        public RenderStateManager RenderState
        {
            get { return _renderState; }
        }

        public LightsCollection Lights
        {
            get { return _lights; }
        }

        public Transforms Transform
        {
            get { return _transform; }
        }

        /// <summary>
        /// The viewport last set; until one is set, a viewport over the window's current client
        /// area with depth from 0 to 1.
        /// </summary>
        public Viewport Viewport
        {
            get
            {
                if (_viewportSet)
                {
                    return _viewport;
                }
                Viewport whole = new Viewport();
                whole.Width = _renderWindow.ClientSize.Width;
                whole.Height = _renderWindow.ClientSize.Height;
                whole.MinZ = 0.0f;
                whole.MaxZ = 1.0f;
                return whole;
            }
            set
            {
                _viewport = value;
                _viewportSet = true;
            }
        }

        public Material Material
        {
            get { return _material; }
            set { _material = value; }
        }

        public VertexFormats VertexFormat
        {
            get { return _vertexFormat; }
            set { _vertexFormat = value; }
        }

        public IndexBuffer Indices
        {
            get { return _indices; }
            set { _indices = value; }
        }

        #endregion

        #region Public Methods

        public void SetTransform(TransformType state, Matrix matrix)
        {
        }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
        {
        }

        public void BeginScene()
        {
        }

        public void EndScene()
        {
        }

        public void Present()
        {
        }

        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
        }

        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
        }

        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primCount)
        {
        }

        /// <summary>
        /// Takes the new presentation parameters; the buffers made on this device raise Created
        /// (their contents count as lost), then DeviceReset is raised.
        /// </summary>
        public void Reset(PresentParameters presentationParameters)
        {
            _presentParameters = presentationParameters;
            if (null != Resetting)
            {
                Resetting(this, EventArgs.Empty);
            }
            if (null != DeviceReset)
            {
                DeviceReset(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
