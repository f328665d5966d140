/*
 * Hosts a Direct3D spectrogram in a docked document tab, with a color scale beside it and a
 * toolbar for smoothing. The constructor builds the controls and turns any Direct3D failure into
 * an ApplicationException. Initialize then takes the data window, stream info and application
 * model, gets a camera, scene and renderer from the GraphicsBuilder singleton, and applies the
 * saved smoothing level. Smoothing choices from the toolbar or the context menu go through
 * SetSmoothingLevel into the model's radius, and SaveSettings writes that radius back to the
 * application settings. Noise floor changes from the application model retune both the model's
 * color range and the scale, and Cleanup must be called to drop that subscription.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using Cohiba.Core.UI;
using Cohiba.Menus;
using RalnoVan.Utils;

using Ralnovan.Core.Gfx;
using Ralnovan.Core.IO;
using Ralnovan.Core.Utils;
using RalnoVan.UI.Models;
using Ralnovan.UI.Properties;

namespace RalnoVan.UI.Views
{
    /// <summary>
    /// Document view that draws the spectrogram scene in 3D next to a color scale; Initialize must
    /// run before the scene, model or camera exist.
    /// </summary>
    public class ThreeDimensionalView : TD.SandDock.UserTabbedDocument, Cohiba.Core.Workspace.IContentView
    {
        /// <summary>
        /// Both frequency bounds are set once in Initialize from the data window header; the worked
        /// example is there.
        /// </summary>
        private float _startFreq;
        private float _endFreq;
        private DataWindow _dataWindow;
        /// <summary>
        /// Backing store for Channels; nothing in this class reads it except that property.
        /// </summary>
        private BindingCollection<Channel> _channels;
        private DisplayContext _displayContext;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem smoothingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wireframeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem amplitudeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frequencyMarkerMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private SceneView sceneView;
        private ColorScale colorScale;
        private System.Windows.Forms.ToolStripDropDownButton SmoothingDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem offToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem highToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel hardwareAccelerationLabel;
        /// <summary>
        /// Holds null only until ActiveTool is first assigned; after that the setter keeps it
        /// non-null.
        /// </summary>
        private EditTool _activeTool = null;
        /// <summary>
        /// The scene, model and camera stay null until Initialize runs, which is why the handlers
        /// and settings methods check _model first.
        /// </summary>
        private SpectrogramScene _scene = null;
        private SpectrogramModel _model = null;
        private ApplicationModel _appModel = null;
        private Camera _camera = null;
        private StreamInfo _info = null;  // Info about the stream
        /// <summary>
        /// Designer container, created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ThreeDimensionalView()
        {
            try
            {
                // sceneView is created here, so it must run before the next lines read its
                // GraphicsDevice.
                InitializeComponent();
                this.Text = ResourceService.GetString("ThreeDView");
                // The label only appears when the device runs without hardware acceleration.
                hardwareAccelerationLabel.Visible = !sceneView.GraphicsDevice.HardwareAcceleration;
            }
            catch (Microsoft.DirectX.Direct3D.GraphicsException)
            {
                // A Direct3D failure while building the controls is rethrown as an
                // ApplicationException with install guidance, so callers see one exception type.
                throw new ApplicationException(
                        "DirectX 3D is unavailable. Please download and install dxwebupdate from microsoft.com to enable the 3D view.");
            }
        }

        public EditTool ActiveTool
        {
            get { return _activeTool; }
            // Assigning null stores EditTool.NullTool, so the getter never returns null.
            set { _activeTool = (null != value) ? value : EditTool.NullTool; }
        }

        /// <summary>
        /// dataWindow must not be null; appModel is dereferenced below without a check, so it must
        /// be non-null too.
        /// </summary>
        public void Initialize(DataWindow dataWindow, StreamInfo info, ApplicationModel appModel)
        {
            if (null == dataWindow)
                throw new ArgumentNullException("dataWindow");

            _info = info;   // Get info about stream
            _dataWindow = dataWindow;
            _appModel = appModel;

            _startFreq = (float)dataWindow.Header.Frequency;
            // Resolution times Samples is divided by 1000 before adding the start, e.g. resolution
            // 500, 200 samples and start 2400 give 2400 + 100 = 2500.
            _endFreq = (float)(dataWindow.Header.Resolution * dataWindow.Header.Samples) / 1000.0f + _startFreq;

            // Instantiate graphics objects
            GraphicsDevice device = sceneView.GraphicsDevice;
            // The same builder instance is shared process-wide and creates all three graphics
            // objects against one device.
            GraphicsBuilder factory = Singleton<GraphicsBuilder>.Instance;

            _camera = factory.CreateCamera(device, info);
            _scene = factory.CreateSpectrogram(device, dataWindow, info) as SpectrogramScene;
            // The scene from CreateSpectrogram is cast with "as", so a different scene type leaves
            // _scene null and this line throws.
            _model = _scene.Model;
            // The renderer must exist before InitializeControls runs, because that method writes
            // its WireFrame flag.
            sceneView.Renderer = factory.CreateRenderer(device, _camera, _scene);

            // Controls are set up before settings load, and both only act once _model is set.
            InitializeControls();
            LoadSettings();

            // This subscription must be matched by Cleanup, or the application model keeps this
            // view alive after it closes.
            _appModel.NoiseFloorChanged += new EventHandler<NoiseFloorChangedEventArgs>(appModel_NoiseFloorChanged);
        }

        /// <summary>
        /// Does nothing if Initialize never ran, since _appModel is still null then.
        /// </summary>
        public void Cleanup()
        {
            if (null != _appModel)
            {
                // A new delegate over the same method and target still matches the one added in
                // Initialize, so removal works.
                _appModel.NoiseFloorChanged -= new EventHandler<NoiseFloorChangedEventArgs>(appModel_NoiseFloorChanged);
            }
        }

        private void InitializeControls()
        {
            if (null != _model)
            {
                // The new renderer takes the current wireframe check state, and the scale spans
                // the amplitude of the typical minimum RSSI up to the stream's maximum amplitude
                // until a noise floor event replaces both bounds.
                sceneView.Renderer.WireFrame = wireframeMenuItem.Checked;

                // Setup color scale
                colorScale.minValue = _info.RssiToAmp(_info.minTypicalRssi);
                colorScale.maxValue = _info.MaxAmplitude;
            }
        }

        private void LoadSettings()
        {
            // A stored level outside 0–2 is passed on unchanged, and SetSmoothingLevel turns it
            // into no smoothing.
            if (null != _model)
            {
                SetSmoothingLevel(Ralnovan.UI.Properties.Settings.Default.ThreeDSmoothingLevel);
            }
        }

        /// <summary>
        /// The model range stays in RSSI units while the color scale is given the amplitude form of
        /// the same bounds.
        /// </summary>
        private void appModel_NoiseFloorChanged(object sender, NoiseFloorChangedEventArgs e)
        {
            // The floor is scaled to 93.5% and the ceiling to 85% of the reported RSSI rows; e.g.
            // a floor of 100 gives 93.5.
            _model.colorRangeMin = e.NoiseFloor * 0.935f;
            // The scale converts the already scaled floor that was stored on the model, so the two
            // always describe the same bound.
            colorScale.minValue = _info.RssiToAmp(_model.colorRangeMin);
            // For example, a ceiling of 100 gives 85. No null check on _model is needed, because
            // the handler is only subscribed at the end of Initialize, after _model is set.
            _model.colorRangeMax = e.DataCeiling * 0.85f;
            colorScale.maxValue = _info.RssiToAmp(_model.colorRangeMax);
        }

        private void sceneView_DeviceLost(object sender, RenderEventArgs e)
        {
            // The view closes first, and the warning is shown only after that.
            Close();
            MessageBox.Show("DirectX 3D is not working properly, possibly due to another DirectX 3D application running.  The 3D view has been closed.",
                    "DirectX 3D Device Lost", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Goes through the DisplayContext property, which stores the context only when it differs
        /// from the current one.
        /// </summary>
        public void DisplayContextChanged(object sender, Cohiba.Core.Workspace.DisplayContextChangedEventArgs e)
        {
            DisplayContext = e.Context;
        }

        private void frequencyMarkerMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void amplitudeMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void frequencyTrack_Scroll(object sender, EventArgs e)
        {

        }

        private void amplitudeTrack_Scroll(object sender, EventArgs e)
        {

        }

        private void smoothingMenuItem_Click(object sender, EventArgs e)
        {
            // The context menu toggle maps checked to high (2) and unchecked to off (0); low
            // cannot be chosen from here.
            if (null != _model)
                SetSmoothingLevel(smoothingMenuItem.Checked ? 2 : 0);
        }

        private void wireframeMenuItem_Click(object sender, EventArgs e)
        {
            // With CheckOnClick, the item's Checked state has already flipped when Click fires, so
            // the renderer gets the new state.
            sceneView.Renderer.WireFrame = wireframeMenuItem.Checked;
        }

        #region Cohiba.Core.Workspace.IContentView Members

        public Control Control
        {
            // The view is itself the control that the workspace hosts.
            get { return this; }
        }

        public BindingCollection<Channel> Channels
        {
            get { return _channels; }
            set { _channels = value; }
        }

        public DisplayContext DisplayContext
        {
            get { return _displayContext; }
            set
            {
                // This is a reference comparison. Setting the same context again is a no-op, and
                // no change notification is raised either way.
                if (_displayContext != value)
                {
                    _displayContext = value;
                }
            }
        }

        public void AddPanel()
        {
        }

        public void SaveSettings()
        {
            if (null != _model)
            {
                // The stored level is the model's radius, which SetSmoothingLevel keeps to 0, 1 or
                // 2.
                Ralnovan.UI.Properties.Settings.Default.ThreeDSmoothingLevel = _model.SmoothingRadius;
            }
            // Settings are saved even when there is no model.
            Ralnovan.UI.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Any level other than 1 or 2, including an out-of-range saved value, falls back to no
        /// smoothing; _model must be non-null.
        /// </summary>
        private void SetSmoothingLevel(int level)
        {
            // The toolbar text is changed together with the radius, so the button always names the
            // level that is in effect.
            switch (level)
            {
                case 1:  // low level smoothing
                    _model.SmoothingRadius = 1;
                    SmoothingDropDownButton.Text = ResourceService.GetString("SmoothingLow");
                    break;
                case 2:  // high level smoothing
                    _model.SmoothingRadius = 2;
                    SmoothingDropDownButton.Text = ResourceService.GetString("SmoothingHigh");
                    break;
                case 0:  // no smoothing
                default:
                    _model.SmoothingRadius = 0;
                    SmoothingDropDownButton.Text = ResourceService.GetString("SmoothingOff");
                    break;
            }

        }

        #endregion

        private void smoothingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The sender is matched by reference against the three items. A sender that matches
            // none of them changes nothing, but still triggers a save.
            if (offToolStripMenuItem == sender)
            {
                SetSmoothingLevel(0);
            }
            else if (lowToolStripMenuItem == sender)
            {
                SetSmoothingLevel(1);
            }
            else if (highToolStripMenuItem == sender)
            {
                SetSmoothingLevel(2);
            }
            // Each choice is persisted at once, so it is restored the next time LoadSettings runs.
            SaveSettings();
        }

        /// <summary>
        /// Check marks are rebuilt from the model each time the list opens, so they cannot drift
        /// from the real radius.
        /// </summary>
        private void SmoothingDropDownButton_DropDownOpening(object sender, EventArgs e)
        {
            if (null != _model)
            {
                offToolStripMenuItem.Enabled = true;
                lowToolStripMenuItem.Enabled = true;
                highToolStripMenuItem.Enabled = true;

                // Exactly one item is checked for radius 0, 1 or 2. Any other radius, which
                // SetSmoothingLevel never sets, leaves all three unchecked.
                switch (_model.SmoothingRadius)
                {
                    case 0:
                        offToolStripMenuItem.Checked = true;
                        lowToolStripMenuItem.Checked = false;
                        highToolStripMenuItem.Checked = false;
                        break;
                    case 1:
                        offToolStripMenuItem.Checked = false;
                        lowToolStripMenuItem.Checked = true;
                        highToolStripMenuItem.Checked = false;
                        break;
                    case 2:
                        offToolStripMenuItem.Checked = false;
                        lowToolStripMenuItem.Checked = false;
                        highToolStripMenuItem.Checked = true;
                        break;
                    default:
                        offToolStripMenuItem.Checked = false;
                        lowToolStripMenuItem.Checked = false;
                        highToolStripMenuItem.Checked = false;
                        break;
                }
            }
            else
            {
                // Without a model there is nothing to smooth, so every choice is disabled.
                offToolStripMenuItem.Enabled = false;
                lowToolStripMenuItem.Enabled = false;
                highToolStripMenuItem.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on an explicit dispose, not when called
            // from a finalizer; the base class is disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a toolbar with the smoothing drop-down and the right-aligned
        /// acceleration label, above a split container whose fixed right panel keeps the color
        /// scale at least 65 pixels wide beside the scene. The context menu and its items start
        /// disabled. The scale defaults to -134 to -6.5 until Initialize replaces both bounds, and
        /// the DeviceLost handler is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.smoothingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wireframeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.amplitudeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frequencyMarkerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.SmoothingDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.offToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.highToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hardwareAccelerationLabel = new System.Windows.Forms.ToolStripLabel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.sceneView = new SceneView();
            this.colorScale = new ColorScale();
            this.contextMenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu
            // 
            this.contextMenu.Enabled = false;
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.smoothingMenuItem,
                this.wireframeMenuItem,
                this.amplitudeMenuItem,
                this.frequencyMarkerMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(171, 92);
            // 
            // smoothingMenuItem
            // 
            this.smoothingMenuItem.CheckOnClick = true;
            this.smoothingMenuItem.Enabled = false;
            this.smoothingMenuItem.Name = "smoothingMenuItem";
            this.smoothingMenuItem.Size = new System.Drawing.Size(170, 22);
            this.smoothingMenuItem.Text = "Smoothing";
            this.smoothingMenuItem.Click += new System.EventHandler(this.smoothingMenuItem_Click);
            // 
            // wireframeMenuItem
            // 
            this.wireframeMenuItem.CheckOnClick = true;
            this.wireframeMenuItem.Enabled = false;
            this.wireframeMenuItem.Name = "wireframeMenuItem";
            this.wireframeMenuItem.Size = new System.Drawing.Size(170, 22);
            this.wireframeMenuItem.Text = "Wireframe";
            this.wireframeMenuItem.Click += new System.EventHandler(this.wireframeMenuItem_Click);
            // 
            // amplitudeMenuItem
            // 
            this.amplitudeMenuItem.CheckOnClick = true;
            this.amplitudeMenuItem.Enabled = false;
            this.amplitudeMenuItem.Name = "amplitudeMenuItem";
            this.amplitudeMenuItem.Size = new System.Drawing.Size(170, 22);
            this.amplitudeMenuItem.Text = "Amplitude Marker";
            this.amplitudeMenuItem.Click += new System.EventHandler(this.amplitudeMenuItem_Click);
            // 
            // frequencyMarkerMenuItem
            // 
            this.frequencyMarkerMenuItem.CheckOnClick = true;
            this.frequencyMarkerMenuItem.Enabled = false;
            this.frequencyMarkerMenuItem.Name = "frequencyMarkerMenuItem";
            this.frequencyMarkerMenuItem.Size = new System.Drawing.Size(170, 22);
            this.frequencyMarkerMenuItem.Text = "Frequency Marker";
            this.frequencyMarkerMenuItem.Click += new System.EventHandler(this.frequencyMarkerMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.SmoothingDropDownButton,
                this.hardwareAccelerationLabel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(822, 25);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // SmoothingDropDownButton
            // 
            this.SmoothingDropDownButton.AutoToolTip = false;
            this.SmoothingDropDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.SmoothingDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SmoothingDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.offToolStripMenuItem,
                this.lowToolStripMenuItem,
                this.highToolStripMenuItem});
            this.SmoothingDropDownButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SmoothingDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SmoothingDropDownButton.Name = "SmoothingDropDownButton";
            this.SmoothingDropDownButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.SmoothingDropDownButton.Size = new System.Drawing.Size(102, 22);
            this.SmoothingDropDownButton.Text = "Smoothing: Off";
            this.SmoothingDropDownButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.SmoothingDropDownButton.DropDownOpening += new System.EventHandler(this.SmoothingDropDownButton_DropDownOpening);
            // 
            // offToolStripMenuItem
            // 
            this.offToolStripMenuItem.Name = "offToolStripMenuItem";
            this.offToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.offToolStripMenuItem.Text = "Off";
            this.offToolStripMenuItem.Click += new System.EventHandler(this.smoothingToolStripMenuItem_Click);
            // 
            // lowToolStripMenuItem
            // 
            this.lowToolStripMenuItem.Name = "lowToolStripMenuItem";
            this.lowToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.lowToolStripMenuItem.Text = "Low";
            this.lowToolStripMenuItem.Click += new System.EventHandler(this.smoothingToolStripMenuItem_Click);
            // 
            // highToolStripMenuItem
            // 
            this.highToolStripMenuItem.Name = "highToolStripMenuItem";
            this.highToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.highToolStripMenuItem.Text = "High";
            this.highToolStripMenuItem.Click += new System.EventHandler(this.smoothingToolStripMenuItem_Click);
            // 
            // hardwareAccelerationLabel
            // 
            this.hardwareAccelerationLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.hardwareAccelerationLabel.Name = "hardwareAccelerationLabel";
            this.hardwareAccelerationLabel.Size = new System.Drawing.Size(162, 22);
            this.hardwareAccelerationLabel.Text = "Hardware Acceleration is OFF";
            this.hardwareAccelerationLabel.Visible = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BackColor = System.Drawing.Color.FromArgb(36, 36, 36);
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 25);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.sceneView);
            this.splitContainer2.Panel2.Controls.Add(this.colorScale);
            this.splitContainer2.Panel2MinSize = 65;
            this.splitContainer2.Size = new System.Drawing.Size(822, 401);
            this.splitContainer2.SplitterDistance = 756;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 7;
            // 
            // sceneView
            // 
            this.sceneView.BackColor = System.Drawing.Color.FromArgb(36, 36, 36);
            this.sceneView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sceneView.Location = new System.Drawing.Point(0, 0);
            this.sceneView.MinimumSize = new System.Drawing.Size(200, 200);
            this.sceneView.Name = "sceneView";
            this.sceneView.Renderer = null;
            this.sceneView.Size = new System.Drawing.Size(756, 401);
            this.sceneView.TabIndex = 3;
            this.sceneView.DeviceLost += new System.EventHandler<RenderEventArgs>(this.sceneView_DeviceLost);
            // 
            // colorScale
            // 
            this.colorScale.BackColor = System.Drawing.Color.FromArgb(36, 36, 36);
            this.colorScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colorScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colorScale.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.colorScale.Label = "Amplitude  [ dBm ]";
            this.colorScale.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colorScale.Location = new System.Drawing.Point(0, 0);
            this.colorScale.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.colorScale.maxValue = -6.5F;
            this.colorScale.MinimumSize = new System.Drawing.Size(65, 200);
            this.colorScale.minValue = -134F;
            this.colorScale.Name = "colorScale";
            this.colorScale.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.colorScale.Size = new System.Drawing.Size(65, 401);
            this.colorScale.TabIndex = 6;
            // 
            // ThreeDimensionalView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ThreeDimensionalView";
            this.Size = new System.Drawing.Size(822, 426);
            this.contextMenu.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
