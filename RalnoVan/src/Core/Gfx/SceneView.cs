using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;

namespace Ralnovan.Core.Gfx
{
    /// <summary>
    /// Scene control that repaints through RenderView's Render event; input and idle handlers are
    /// attached only while a renderer is set.
    /// </summary>
    public class SceneView : RenderView
    {
        /// <summary>
        /// Application.Idle and timer ticks are counted, and only every third one invalidates, to
        /// throttle idle redraws.
        /// </summary>
        private const int IdleEventsBeforeRender = 3;
        /// <summary>
        /// Its Tick shares the idle handler, so each tick counts toward the same threshold; nothing
        /// shown starts it.
        /// </summary>
        private Timer timer;

        private IRenderer _renderer;
        private bool _pan;
        private bool _zoom;
        private bool _wireFrame;
        
        #region Constructor

        /// <summary>
        /// Constructs an instance of <see cref="SceneView"/>.
        /// </summary>
        public SceneView()
        {
            InitializeComponent();
        }
        #endregion
        #region Protected
        /// <summary>
        /// Disposes any resource used by this object.
        /// </summary>
        /// <param name="disposing">True if called explicitly, false if from finalization.</param>

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            // Application.Idle is static and would keep a disposed view alive.
            if(disposing)
            {
                UnregisterHandlers();
            }

            base.Dispose(disposing);
        }
        #endregion
        #region Private

        private System.ComponentModel.IContainer components = null;
        private Point _previousLocation = Point.Empty;
        private int _idleEventCount = 0;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Interval = 1500;
            this.timer.Tick += new System.EventHandler(this.Application_Idle);
            // 
            // SceneView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SceneView";
            this.Size = new System.Drawing.Size(399, 213);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Called from each non-null Renderer assignment, after the handlers of an earlier
        /// renderer are detached, so each handler is subscribed once.
        /// </summary>
        private void RegisterHandlers()
        {
            // Register handlers
            this.Render += new EventHandler<RenderEventArgs>(SceneView_Render);
            this.MouseMove += new MouseEventHandler(SceneView_MouseMove);
            this.MouseWheel += new MouseEventHandler(SceneView_MouseWheel);
            // Application.Idle is static and holds this control alive until unsubscribed; clearing
            // Renderer to null or disposing the view detaches it.
            Application.Idle += new EventHandler(Application_Idle);
            this.KeyDown += new KeyEventHandler(SceneView_KeyDown);
            this.KeyUp += new KeyEventHandler(SceneView_KeyUp);
            this.Resize += new EventHandler(SceneView_Resize);
        }

        /// <summary>
        /// A zoom factor of 1 leaves the camera where it is; throws if no renderer is set.
        /// </summary>
        private void SceneView_Resize(object sender, EventArgs e)
        {
            Renderer.Zoom(1f);
        }

        private void UnregisterHandlers()
        {
            // Unregister handlers
            this.Render -= new EventHandler<RenderEventArgs>(SceneView_Render);
            this.MouseMove -= new MouseEventHandler(SceneView_MouseMove);
            this.MouseWheel -= new MouseEventHandler(SceneView_MouseWheel);
            Application.Idle -= new EventHandler(Application_Idle);
            this.KeyDown -= new KeyEventHandler(SceneView_KeyDown);
            this.KeyUp -= new KeyEventHandler(SceneView_KeyUp);
            this.Resize -= new EventHandler(SceneView_Resize);
        }

        /// <summary>
        /// Modifier state is re-read on both key down and key up, so releasing Ctrl or Alt returns
        /// dragging to rotation.
        /// </summary>
        private void SceneView_KeyUp(object sender, KeyEventArgs e)
        {
            _pan = e.Control;
            _zoom = e.Alt;
        }

        private void SceneView_KeyDown(object sender, KeyEventArgs e)
        {
            _pan = e.Control;
            _zoom = e.Alt;
        }

        /// <summary>
        /// Wheel down (negative delta) passes 1.05 and wheel up passes 0.95, each a 5% step.
        /// </summary>
        private void SceneView_MouseWheel(object sender, MouseEventArgs e)
        {
            if(e.Delta < 0) 
            {
                _renderer.Zoom(1.05f);
            } 
            else 
            {
                _renderer.Zoom(0.95f);
            }
            this.Invalidate();
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Pre-increment means the third idle event repaints: counts 1 and 2 are skipped, 3
            // resets to 0 and invalidates.
            if((++_idleEventCount) == IdleEventsBeforeRender)
            {
                _idleEventCount = 0;
                this.Invalidate();
            }
        }

        private void SceneView_Render(object sender, RenderEventArgs e)
        {
            _renderer.Render();
        }

        private void SceneView_MouseMove(object sender, MouseEventArgs e)
        {
            if(MouseButtons.Left == e.Button)
            {
                // Point.Empty marks no previous position; seeding it here makes the first drag
                // event's delta zero so the view does not jump.
                if(_previousLocation.IsEmpty)
                {
                    _previousLocation = e.Location;
                }

                int deltaX = _previousLocation.X - e.Location.X;
                int deltaY = _previousLocation.Y - e.Location.Y;

                if(_pan)
                {
                    // Integer division halves the pan speed and truncates; a 1-pixel move gives 0.
                    // X is negated so the scene follows the cursor.
                    _renderer.Pan(-deltaX / 2, deltaY / 2);
                }
                else if(_zoom)
                {
                    // Only the sign of the vertical drag matters: dragging down passes 1.05,
                    // dragging up 0.95, whatever the distance.
                    if(deltaY < 0)
                    {
                        _renderer.Zoom(1.05f);
                    }
                    else if(deltaY > 0)
                    {
                        _renderer.Zoom(0.95f);
                    }
                }
                else 
                {
                    _renderer.Rotate(new Vector2(deltaX, deltaY));
                }
                this.Invalidate();
            }
            // Updated on every move, even with no button down, so a new drag measures from the
            // last known cursor position.
            _previousLocation = e.Location;
        }
        #endregion
		#region Public
        
        /// <summary>
        /// Gets or sets the renderer which is responsible for rendering
        /// the scene.
        /// </summary>

		public IRenderer Renderer
		{
			get
			{
				return _renderer;
			}
			set
			{
				_renderer = value;
				
				if(_renderer != null)
				{
					UnregisterHandlers();
					RegisterHandlers();
					// Pushes the stored wireframe flag so a renderer set later matches the current
					// WireFrame value.
					_renderer.WireFrame = _wireFrame;
				}
				else
				{
					UnregisterHandlers();
				}
			}
		}
        
        /// <summary>
        /// Determines if the model will render in wireframe mode.<p/>
        /// True to render the model in wireframe mode, false otherwise.
        /// </summary>

        [DefaultValue(false)]
        [Description("Determines if the model will be rendered in wireframe mode.")]
        [Browsable(true)]
		public bool WireFrame 
		{
			set
			{
				_wireFrame = value;
				if(null != _renderer)
				{
					_renderer.WireFrame = _wireFrame;
				}
			}
			get
			{
				return _wireFrame;
			}
		}
		#endregion
	}
}
