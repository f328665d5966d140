using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Ralnovan.Core.Gfx {
    /// <summary> A control for rendering 3D graphics with DirectX. </summary>
    /// <desc><para>
    ///   The following example demonstrates how to use the RenderView control to
    ///   draw a simple blue triangle using DirectX. <c>GraphicsDevice</c> is
    ///   a partial wrapper for <c>Microsoft.DirectX.Direct3D.Device</c> that omits
    ///   any methods that would allow a user to Present or Clear the device.
    /// </para>
    /// <para>
    ///   To immediately begin rendering 3D scenes as soon as the view is shown,
    ///   use a delegate to the <see cref="Render"/> event.
    /// </para>
    /// <para>
    ///   __WARNING__: Once the control has been shown, it renders on each repaint
    ///   (SceneView asks for one on idle), so if the <c>Render</c> event handler contains time consuming
    ///   operations, the control is likely to freeze up or slow down drastically.
    /// </para>
    /// <example>
    ///   <code>
    ///   RenderView rv = new RenderView();
    ///   
    ///   rv.Render += delegate(Object sender, RenderEventArgs rea) {
    ///        GraphicsDevice device = rea.GraphicsDevice;
    ///   
    ///        CustomVertex.PositionColored[] verts = 
    ///            new CustomVertex.PositionColored[3];
    ///        verts[0].SetPosition(new Vector3(0.0f, 0.5f, 0.0f));
    ///        verts[1].SetPosition(new Vector3(0.5f, -0.5f, 0.0f));
    ///        verts[2].SetPosition(new Vector3(-0.5f, -0.5f, 0.0f));
    ///   
    ///        verts[0].Color = 
    ///            verts[1].Color = 
    ///            verts[2].Color = System.Drawing.Color.Blue.ToArgb();
    ///   
    ///        device.VertexFormat = CustomVertex.PositionColored.Format;
    ///   
    ///        device.DrawUserPrimitives(PrimitiveType.TriangleList,
    ///            verts.Length / 3, verts);
    ///    };
    ///   
    ///   rv.Size = new System.Drawing.Size(640, 480);
    ///   rv.BackColor = System.Drawing.Color.Black;
    ///   
    ///   Form form = new Form();  
    ///   form.Controls.Add(rv);
    ///   
    ///   form.Show();
    /// </code>
    /// </example></desc>
    public partial class RenderView : UserControl {
        
        /// <summary> Occurs each frame and provides the GraphicsDevice to use </summary>
        private event EventHandler<RenderEventArgs> _render;
        public event EventHandler<RenderEventArgs> Render {
            add { _render += value; }
            remove { _render -= value; }
        }

        /// <summary> Occurs when the device is lost and a new one must be created. </summary>
        private event EventHandler<RenderEventArgs> _deviceLostHandler;
        public event EventHandler<RenderEventArgs> DeviceLost {
            add { _deviceLostHandler += value; }
            remove { _deviceLostHandler -= value; }
        }
        
        /// <summary> The GraphicsDevice object used to render graphics. </summary>
        private GraphicsDevice _graphicsDevice;
        public GraphicsDevice GraphicsDevice {
            get { return _graphicsDevice; }
        }
        
        /// <summary> Whether the device has been lost. If the device has been
        /// lost, the control can no longer be used and it needs to be reinitialized. </summary>
        private bool _deviceLost = false;
        
        /// <summary> <para>Creates a new render view.</para> </summary>
        /// <desc><para> 
        ///   Multiple RenderView controls can be used in the same application or form.
        ///   If one RenderView control loses its graphics device, the others are not
        ///   affected.
        /// </para></desc>
        public RenderView() {
            // The device is owned by this control and is disposed in Dispose.
            _graphicsDevice = new GraphicsDevice(this);
            
            InitializeComponent();
            InitializeStyles();
        }
        
        private void InitializeStyles() {
            // Flicker reduction styles
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // With Opaque set, Windows does not erase the background, so the fallback branch has
            // to fill the whole client area itself.
            SetStyle(ControlStyles.Opaque, true);
            // Repaints on every resize so the frame always covers the new client size.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
        }
        
        /// <summary>
        /// Each repaint clears to BackColor, brackets the Render handlers between Begin and End,
        /// then presents. Any GraphicsException from these steps switches the control to the GDI
        /// fallback for good, because nothing here ever resets _deviceLost. Other exception types
        /// are not caught and leave the flag unset.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            
            if (!_deviceLost) {
                try {
                    _graphicsDevice.Clear(BackColor);
                    _graphicsDevice.Begin();
                    OnRender(new RenderEventArgs(_graphicsDevice));
                    _graphicsDevice.End();
                    
                    _graphicsDevice.Present();
                } catch (GraphicsException) {
                    // The flag is set before listeners are told. A repaint requested from a
                    // DeviceLost handler therefore takes the fallback branch instead of retrying
                    // the device, and listeners are notified only once.
                    _deviceLost = true;
                    // Listeners receive the same device instance that failed.
                    OnDeviceLost(new RenderEventArgs(_graphicsDevice));
                }
            } else {
                // Draw the background normally if things don't work
                Graphics graphics = e.Graphics;
                
                // The brush is created and disposed on each paint, so no GDI handle is held
                // between repaints.
                using (SolidBrush brush = new SolidBrush(this.BackColor)) {
                    graphics.FillRectangle(brush, ClientRectangle);
                }
            }
        }
        
        /// <summary> Handles the <c>DeviceLost</c> event so that a new device can be created. </summary>
        /// <param name="e"> A RenderEventArgs object. </param>
        protected virtual void OnDeviceLost(RenderEventArgs e) {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null dereference.
            EventHandler<RenderEventArgs> deviceLost = _deviceLostHandler;
            if (deviceLost != null) {
                deviceLost(this, e);
            }
        }
        
        /// <summary> Handles the <c>Render</c> event for rendering 3D graphics. </summary>
        /// <param name="e"> A RenderEventArgs object </param>
        protected virtual void OnRender(RenderEventArgs e) {
            // Copied to a local for the same reason as in OnDeviceLost.
            EventHandler<RenderEventArgs> render = _render;
            if (render != null) {
                render(this, e);
            }
        }
    }
}
