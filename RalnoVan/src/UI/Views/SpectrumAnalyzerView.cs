/*
 * Abstract WinForms control that draws a spectrum graph and serves as the base for concrete
 * spectrum views. Painting runs through Draw, which layers the background, the subclass's data, a
 * cached grid bitmap, the markers and, when enabled, the inspector box. The grid bitmap is
 * re-rendered by DrawGrid, which the setters for labeling, grid color, noise floor and ceiling
 * call; both drawing and re-rendering lock it. All pixel mappings come from _graphRect, Margin and
 * the frequency and amplitude range of the bound StreamInfo, so Info must be set before the
 * converters or axis code give meaningful values. The overridden mouse events are passed straight
 * to the active EditTool.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Ralnovan.Core.Utils;
using System.Drawing;
using System.Drawing.Drawing2D;
using Cohiba;
using Cohiba.Core;
using Cohiba.Core.UI;
using System.Diagnostics;
using Cohiba.Menus;
using RalnoVan.Utils;

namespace RalnoVan.UI.Views
{
    public abstract class SpectrumAnalyzerView : UserControl, IDisposable, ISpectrumView, IChanalyzerView
    {
        #region - protected variables -

        /// <summary>
        /// Both limits are stored in the units that StreamInfo.RssiToAmp converts. The amplitude
        /// properties and the Y axis work from the converted values.
        /// </summary>
        protected int _noiseFloor = 0;                          // -User changeable noise floor
        protected int _dataCeiling = 256;                       // -User changeable max amplitude

        /// <summary>
        /// Guards the writes to _noiseFloor and _dataCeiling made by their property setters.
        /// </summary>
        protected object _lockObject = new object();

        protected StreamInfo _info = null;
        protected EditTool _activeTool = EditTool.NullTool;
        protected Rectangle _graphRect;                         // -Area to draw graph
        protected MarkerCollection _markers = null;
        protected DisplayContext _displayContext = DisplayContext.Frequency;
                
        protected bool _displayInspector = false;               // -Show/hide the floating info box
        protected Bitmap _toolBitmap;                           // -Bitmap containing floating info box
        protected Bitmap _gridBitmap;                           // -Bitmap containing grid lines, channels, etc
        protected Color _graphBackColor = Color.Black;
        protected Color _toolBackColor = Color.FromArgb(200, 54, 54, 54);
        protected Color _gridColor = Color.FromArgb(50, Color.White);

        /// <summary>
        /// Channel lists that label the X axis in the WiFi and Zigbee display contexts. The axis
        /// code locks each list while it enumerates it.
        /// </summary>
        protected BindingCollection<Channel> _wifiChannels;
        protected BindingCollection<Channel> _zigbeeChannels;

        #endregion

        #region ISpectrumView Members        

        /// <summary>
        /// Configuration data
        /// </summary>
        public StreamInfo Info
        {
            get { return _info; }
            // BindTo runs only when a different instance is assigned, so reassigning the current
            // Info does nothing. Assigning null does call BindTo with null.
            set 
            {
                if (_info != value)
                {
                    _info = value;
                    BindTo(_info);
                }
            }
        }

        public MarkerCollection Markers
        {
            get
            {   
                return _markers;   
            }
            set
            {
                _markers = value;
                
                // Redraw screen when marker list is modified.
                _markers.MarkerCollectionChanged += new EventHandler<MarkerEventArgs>(_markers_MarkerCollectionChanged);
            }
        }

        private void _markers_MarkerCollectionChanged(object sender, MarkerEventArgs e)
        {
            this.Invalidate();
        }

        private void _markers_MarkerAdded(object sender, MarkerEventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Determines how the frequency axis is labeled (frequencies, Wi-Fi channels or Zigbee channels).
        /// </summary>
        public DisplayContext DisplayContext
        {
            get { return _displayContext; }
            // Axis labels are baked into the grid bitmap, so the bitmap is re-rendered before the
            // repaint is requested. Otherwise the old labels would still show.
            set
            {
                if (_displayContext != value)
                {
                    _displayContext = value;
                    DrawGrid();
                    Invalidate();
                }
            }
        }

        public BindingCollection<Channel> WifiChannels
        {
            get { return _wifiChannels; }
            set { _wifiChannels = value; }
        }

        public BindingCollection<Channel> ZigbeeChannels
        {
            get { return _zigbeeChannels; }
            set { _zigbeeChannels = value; }
        }

        /// <summary>
        /// Show the inspector window.
        /// </summary>
        public virtual void DisplayInspector(int mouseX, int mouseY, int tipX, int tipY)
        {
            // The base version only sets the flag that Draw checks. The coordinates are ignored
            // here and are left for overriding views.
            _displayInspector = true;
        }

        /// <summary>
        /// Hide the inspector window.
        /// </summary>
        public virtual void HideInspector()
        {
            _displayInspector = false;
        }

        /// <summary>
        /// Get the size of the inspector window.
        /// </summary>
        public Size InspectorSize
        {
            // Read from the inspector bitmap, so that bitmap must exist before this is used.
            get { return _toolBitmap.Size; }
        }

        /// <summary>
        /// Get the frequency of the position a user clicked on the graph
        /// </summary>
        /// <param name="x">X position of click</param>
        /// <returns>Frequency at X</returns>
        public virtual float GetFreqAtX(int x)
        {
            Debug.Assert(null != _info);
            // Two-step mapping: xToFreqPt first turns the pixel into a sample index, then
            // StreamInfo converts that index to MHz.
            return _info.FreqPtToMhz(xToFreqPt(x));
        }

        /// <summary>
        /// Name displayed on the views tab.
        /// </summary>
        public virtual string DisplayedName
        {
            get { return Name; }
        }

        /// <summary>
        /// The control to display
        /// </summary>
        public virtual UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// The view's active tool.
        /// </summary>
        public virtual EditTool ActiveTool
        {
            get
            {
                return _activeTool;
            }
            set
            {
                _activeTool = value;
            }
        }

        /// <summary>
        /// Menu items that appear under the Views menu in the menu bar
        /// of the main window.
        /// </summary>
        public virtual ToolStripItem[] MenuItems
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Initialize the view.
        /// </summary>
        public virtual void Initialize()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Called to inform the view it should save its settings.
        /// </summary>
        public virtual void SaveSettings()
        {
        }
        #endregion

        #region IChanalyzerView

        string IChanalyzerView.Name
        {
            get { return Name; }
        }

        #endregion

        #region - public properties -

        [Browsable(true)]
        public Color GraphBackColor
        {
            get
            {
                return _graphBackColor;
            }
            set
            {
                // Only the background fill uses this color, so a repaint is enough and the grid
                // bitmap is left as it is.
                _graphBackColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        public Color GridColor
        {
            get
            {
                return _gridColor;
            }
            set
            {
                // Grid lines live in the cached bitmap, so it must be redrawn before the repaint
                // is requested.
                _gridColor = value;
                DrawGrid();
                Invalidate();
            }
        }

        public virtual int NoiseFloor
        {
            get
            {
                return _noiseFloor;
            }
            set
            {
                lock (_lockObject)
                {
                    _noiseFloor = value;
                }
                // The grid is rebuilt after the lock is released, and it reads the new floor
                // through PixelsPerDbm and NoiseFloorAmplitude. No Invalidate follows, so the new
                // scale appears on the next repaint.
                DrawGrid();
            }
        }

        public virtual int DataCeiling
        {
            get
            {
                return _dataCeiling;
            }
            set
            {
                lock (_lockObject)
                {
                    _dataCeiling = value;
                }
                // Works like NoiseFloor: the value is stored under the lock and the grid is
                // rebuilt, but no repaint is requested here.
                DrawGrid();
            }
        }
        public virtual float DataCeilingAmplitude
        {
            get
            {
                Debug.Assert(null != _info);
                // Both amplitude properties convert through the bound StreamInfo, so Info must be
                // set. The span between them sets the vertical scale.
                return _info.RssiToAmp(DataCeiling);
            }
        }

        public virtual float NoiseFloorAmplitude
        {
            get
            {
                Debug.Assert(null != _info);
                return _info.RssiToAmp(NoiseFloor);
            }
        }

        #endregion

        #region - overrides -

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each mouse override forwards the event to the current tool, passing this control as
            // sender. The tool starts as EditTool.NullTool, so replacing ActiveTool changes how
            // the control responds to the mouse.
            _activeTool.OnMouseWheel(this, e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            _activeTool.OnMouseClick(this, e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            _activeTool.OnMouseDoubleClick(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            _activeTool.OnMouseMove(this, e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _activeTool.OnMouseDown(this, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _activeTool.OnMouseUp(this, e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _activeTool.OnMouseEnter(this, e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _activeTool.OnMouseLeave(this, e);
        }

        #endregion

        #region - virtuals -

        /// <summary>
        /// Hook that the Info setter calls whenever a different StreamInfo is assigned. The base
        /// class does nothing here.
        /// </summary>
        protected virtual void BindTo(StreamInfo info)
        {
        }

        #endregion

        #region - helper methods -
        
        /// <summary>
        /// Compute pixels per dBm
        /// </summary>
        public float PixelsPerDbm
        {
            get
            {
                // Graph height divided by the amplitude span. For example, a 300-pixel graph
                // between -120 and -20 dBm gives 300 / 100 = 3 pixels per dBm. If floor and
                // ceiling convert to the same amplitude, the float division yields infinity rather
                // than throwing.
                return (_graphRect.Height) / (float)(DataCeilingAmplitude - NoiseFloorAmplitude);
            }
        }

        /// <summary>
        /// Compute pixels per megahertz
        /// </summary>
        /// <returns>Pixels per megahertz</returns>
        public float PixelsPerMHz
        {
            get
            {
                // Graph width divided by the StreamInfo frequency span, which requires Info to be
                // bound. For example, 800 pixels over 2400 to 2500 MHz gives 8 pixels per MHz.
                return _graphRect.Width / (float)(_info.MaxFrequencyMhz - _info.MinFrequencyMhz);
            }
        }

        #endregion

        #region - UserControl overrides -

        public virtual Bitmap Image
        {
            get
            {
                // Renders the whole control off-screen through the same Draw path used for
                // painting. The caller receives a new Bitmap and is responsible for disposing it.
                Bitmap image = new Bitmap(Width, Height);
                using (Graphics g = Graphics.FromImage(image))
                {
                    Draw(g);
                }
                return image;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics);
        }

        protected virtual void Draw(Graphics g)
        {
            // Layer order matters. DrawGrid clears the grid bitmap to transparent, and it is drawn
            // over the data so that lines and labels stay visible on top of traces. Markers and
            // the inspector come last so they sit above everything.
            DrawBackground(g);
            DrawData(g);
            if (null != _gridBitmap)
            {
                // The lock keeps DrawGrid from rewriting the bitmap while it is being copied onto
                // the screen.
                lock(_gridBitmap)
                    g.DrawImage(_gridBitmap, 0, 0);
            }
            DrawMarkers(g);
            if (_displayInspector)
            {
                DrawToolTip(g);
            }
        }

        protected virtual void DrawData(Graphics g)
        {
        }

        protected virtual void DrawToolTip(Graphics g)
        {
        }

        protected virtual void DrawBackground(Graphics g)
        {
            // One brush is reused. The whole control is filled with BackColor first, which forms
            // the margins, then the brush color is switched and the graph area is filled.
            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                g.FillRectangle(brush, 0, 0, Width, Height);
                brush.Color = _graphBackColor;
                g.FillRectangle(brush, _graphRect);
            }
        }

        protected virtual void DrawGrid()
        {
            // Nothing is drawn until a grid bitmap exists, so calls made before then do nothing.
            if (null != _gridBitmap)
            {
                lock (_gridBitmap)
                {
                    using (Graphics g = Graphics.FromImage(_gridBitmap))
                    {
                        using (Pen gridPen = new Pen(ForeColor))
                        {
                            // Clearing to transparent lets Draw lay the grid over the data. The
                            // frame starts one pixel up and left of the margin corner so that it
                            // encloses the graph area.
                            g.Clear(Color.Transparent);
                            g.DrawRectangle(gridPen, Margin.Left - 1, Margin.Top - 1, Width - Margin.Left - Margin.Right, Height - Margin.Top - Margin.Bottom);
                        }

                        DrawYAxis(g);
                        DrawXAxis(g);
                    }
                }
            }
        }

        protected virtual void DrawYAxis(Graphics g)
        {
            float verticalGraphCenter;
            Pen gridPen = new Pen(ForeColor);
            SolidBrush brush = new SolidBrush(ForeColor);

            //
            // - draw amp label -
            //
            verticalGraphCenter = (_graphRect.Height / 2) + (g.MeasureString(ResourceService.GetString("AmplitudedBm"), Font).Width / 2) + Margin.Top;
            // The anchor sits half the label's width below the graph's vertical middle. After the
            // 270-degree rotation about this point the text runs upward, so it ends up centered on
            // the graph height.
            PointF point = new PointF(8, verticalGraphCenter);
            Matrix xform = new Matrix();

            // Rotate label to be one way
            xform.RotateAt(270, point);
            g.Transform = xform;
            g.DrawString(ResourceService.GetString("AmplitudedBm"), Font, brush, 8, verticalGraphCenter);

            //RESET TRANSFORM
            xform.RotateAt(90, point);
            // Rotating another 90 degrees about the same point completes a full turn, which
            // returns the transform to identity for the tick labels drawn below.
            g.Transform = xform;

            //
            // - draw amp readings and lines -
            //
            if (null != _info)
            {
                // Label spacing follows the vertical scale: more than 3 pixels per dBm gives a 5
                // dB step, more than 1.5 gives 10 dB, and anything less gives 20 dB.
                int amplitudeIncrement = 20;
                if (this.PixelsPerDbm > 3)
                {
                    amplitudeIncrement = 5;
                }
                else if (this.PixelsPerDbm > 1.5)
                {
                    amplitudeIncrement = 10;
                }

                // Stopping a third of a step below the ceiling keeps the top label from crowding
                // the graph edge. Integer division makes that margin 1, 3 or 6 dB.
                float maxAmplitude = DataCeilingAmplitude - (amplitudeIncrement / 3);
                // The C# remainder keeps the sign of the dividend, so for a negative floor this
                // rounds toward zero, that is, upward. A floor of -97 with a 10 dB step starts at
                // -97 - (-7) = -90. With a ceiling of -20 the loop then labels -90 through -30,
                // since -20 is not below -23.
                int amplitude = (int)(NoiseFloorAmplitude - (NoiseFloorAmplitude % amplitudeIncrement));

                Debug.Assert(amplitudeIncrement > 0);
                while (amplitude < maxAmplitude)
                {
                    // Uses the same mapping as the data: the bottom of the graph rectangle is the
                    // noise floor, and each dB above it rises by PixelsPerDbm pixels.
                    verticalGraphCenter = Margin.Top + _graphRect.Height - ((amplitude - NoiseFloorAmplitude) * PixelsPerDbm);
                    // The label sits 30 pixels left of the graph and 7 pixels up, so its text
                    // lines up with the grid line.
                    g.DrawString(amplitude.ToString(), Font, brush, Margin.Left - 30, verticalGraphCenter - 7);
                    gridPen.Color = _gridColor;
                    gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    // Each step draws a dotted grid line across the graph and then a short solid
                    // tick in the margin. The pen is reset afterwards for the next pass.
                    g.DrawLine(gridPen, Margin.Left, verticalGraphCenter, Margin.Left + _graphRect.Width, verticalGraphCenter);
                    gridPen.Color = ForeColor;
                    gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    g.DrawLine(gridPen, Margin.Left - 3, verticalGraphCenter, Margin.Left, verticalGraphCenter);

                    amplitude += amplitudeIncrement;
                }
            }
            gridPen.Dispose();
            brush.Dispose();
            xform.Dispose();
        }

        protected virtual void DrawXAxis(Graphics g)
        {
            if (null != _info)
            {
                float x, y, length;

                switch (_displayContext)
                {
                    case DisplayContext.Frequency:
                        // The step shrinks as the horizontal scale grows. Under 2 pixels per MHz
                        // gives 50 MHz, under 4 gives 20, under 7 gives 10, under 15 gives 5 and
                        // under 30 gives 2; at 30 or more, every MHz is labeled.
                        int mhzIncrement = 1;
                        if (PixelsPerMHz < 2)
                        {
                            mhzIncrement = 50;
                        }
                        else if (PixelsPerMHz < 4)
                        {
                            mhzIncrement = 20;
                        }
                        else if (PixelsPerMHz < 7)
                        {
                            mhzIncrement = 10;
                        }
                        else if (PixelsPerMHz < 15)
                        {
                            mhzIncrement = 5;
                        }
                        else if (PixelsPerMHz < 30)
                        {
                            mhzIncrement = 2;
                        }

                        // The first label is the next step multiple above the lower edge, moved
                        // one step further if it is closer than half a step to that edge. For
                        // example, a start of 2395 MHz with 20 MHz steps gives 2380 + 20 = 2400,
                        // which is only 5 MHz in, so labeling begins at 2420.
                        int mhz = (int)(_info.MinFrequencyMhz - (_info.MinFrequencyMhz % mhzIncrement) + mhzIncrement);
                        if (mhz - _info.MinFrequencyMhz < mhzIncrement / 2f)
                        {
                            mhz += mhzIncrement;
                        }
                        int index = mhz;
                        using (SolidBrush textBrush = new SolidBrush(ForeColor))
                        using (Pen gridpen = new Pen(_gridColor))
                        {
                            // Stopping half a step before the upper edge likewise keeps the last
                            // label off the graph border.
                            while (index <= _info.MaxFrequencyMhz - (mhzIncrement / 2f))
                            {
                                x = Margin.Left + (index - _info.MinFrequencyMhz) * PixelsPerMHz;
                                y = Height - Margin.Bottom + 5;

                                // The value is drawn 14 pixels left of its line so that it sits
                                // under it.
                                g.DrawString(index.ToString(), Font, textBrush, x - 14, y);
                                index += mhzIncrement;

                                gridpen.Color = _gridColor;
                                gridpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                                g.DrawLine(gridpen, x, Margin.Top + 1, x, Margin.Top + _graphRect.Height + 1);
                                gridpen.Color = ForeColor;
                                gridpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

                                y = Height - Margin.Bottom + 10;
                                // Short solid tick crossing the bottom margin line, running from
                                // one pixel below it to three pixels above.
                                g.DrawLine(gridpen, x, y - 9, x, y - 13);
                            }
                        }
                        break;

                    case DisplayContext.WiFi:

                        // Wi-Fi mode draws labels only, with no grid lines. Each channel name is
                        // centered under the midpoint of the channel's edges, and the list is
                        // locked while it is enumerated.
                        y = Height - Margin.Bottom + 5;
                        if (null != _wifiChannels)
                        {
                            lock (_wifiChannels)
                            {
                                using (SolidBrush textBrush = new SolidBrush(ForeColor))
                                {
                                    foreach (Channel channel in _wifiChannels)
                                    {
                                        float chanMiddle = (channel.MaxFreqMhz + channel.MinFreqMhz) / 2;
                                        x = Margin.Left + (chanMiddle - _info.MinFrequencyMhz) * PixelsPerMHz;
                                        x -= g.MeasureString(channel.Name.ToString(), Font).Width / 2f;
                                        g.DrawString(channel.Name.ToString(), Font, textBrush, x, y);
                                    }
                                }
                            }
                        }
                        break;
                    case DisplayContext.Zigbee:

                        y = Height - Margin.Bottom + 5;

                        // Zigbee mode draws boundaries as well as labels. There is one grid line
                        // at the first channel's lower edge, then for each channel a line at its
                        // upper edge and its name centered between its edges. An empty or missing
                        // list draws nothing.
                        if (null != _zigbeeChannels && _zigbeeChannels.Count > 0)
                        {
                            lock (_zigbeeChannels)
                            {
                                using (SolidBrush textBrush = new SolidBrush(ForeColor))
                                using (Pen gridpen = new Pen(_gridColor))
                                {
                                    x = Margin.Left + (((Channel)_zigbeeChannels[0]).MinFreqMhz - _info.MinFrequencyMhz) * PixelsPerMHz;
                                    gridpen.Color = _gridColor;
                                    gridpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                                    g.DrawLine(gridpen, x, Margin.Top + 1, x, Margin.Top + _graphRect.Height + 1);
                                    gridpen.Color = ForeColor;
                                    gridpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

                                    y = Height - Margin.Bottom + 10;
                                    g.DrawLine(gridpen, x, y - 9, x, y - 13);

                                    foreach (Channel channel in _zigbeeChannels)
                                    {
                                        x = Margin.Left + (channel.MaxFreqMhz - _info.MinFrequencyMhz) * PixelsPerMHz;
                                        gridpen.Color = _gridColor;
                                        gridpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                                        g.DrawLine(gridpen, x, Margin.Top + 1, x, Margin.Top + _graphRect.Height + 1);
                                        gridpen.Color = ForeColor;
                                        gridpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

                                        y = Height - Margin.Bottom + 10;
                                        g.DrawLine(gridpen, x, y - 9, x, y - 13);

                                        float chanMiddle = (channel.MaxFreqMhz + channel.MinFreqMhz) / 2;
                                        x = Margin.Left + (chanMiddle - _info.MinFrequencyMhz) * PixelsPerMHz;
                                        y = Height - Margin.Bottom + 5;

                                        // Shifting left by half the measured text width centers
                                        // the name on the midpoint.
                                        x -= g.MeasureString(channel.Name.ToString(), Font).Width / 2f;

                                        g.DrawString(channel.Name.ToString(), Font, textBrush, x, y);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

        protected virtual bool ShowCurrentMarker
        {
            // Base views draw no level circle on markers. Overriding this to return true makes
            // DrawMarkers plot each marker's Current value.
            get { return false; }
        }

        protected virtual void DrawMarkers(Graphics g)
        {
            Pen pen = new Pen(Color.White);
            float x, yRssi;
            int width = 1;

            // Clipping to the graph rectangle keeps marker lines and circles out of the margins.
            // ResetClip at the end restores full drawing for the inspector layer that follows.
            g.SetClip(_graphRect, System.Drawing.Drawing2D.CombineMode.Replace);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(150, Color.White)))
            {
                for (int i = 0; i < _markers.Count; i++)
                {
                    Marker marker = _markers[i];
                    if (null != marker)
                    {
                        // Only markers inside the displayed span are drawn, and the upper edge is
                        // exclusive.
                        if(marker.Frequency >= _info.MinFrequencyMhz && marker.Frequency < _info.MaxFrequencyMhz)
                        {
                            x = Margin.Left + (marker.Frequency - _info.MinFrequencyMhz) * PixelsPerMHz;

                            // Each marker is a wider halo line followed by a line in the marker's
                            // own color. A moving marker gets a 2-pixel line with an opaque white
                            // 4-pixel halo; a still one gets a 1-pixel line with a translucent
                            // 3-pixel halo.
                            if (marker.IsInMotion)
                            {
                                width = 2;
                                pen.Color = Color.White;
                            }
                            else
                            {
                                width = 1;
                                pen.Color = Color.FromArgb(125, Color.White);
                            }
                            pen.Width = width + 2;
                            g.DrawLine(pen, x, Margin.Top, x, Margin.Top + _graphRect.Height);
                            pen.Color = marker.Color;
                            pen.Width = width;
                            g.DrawLine(pen, x, Margin.Top, x, Margin.Top + _graphRect.Height);

                            if (ShowCurrentMarker)
                            {
                                // Places the circle at the marker's Current amplitude, using the
                                // same floor-based mapping as the Y axis, then draws a filled and
                                // outlined 10-pixel circle there.
                                yRssi = Margin.Top + _graphRect.Height - ((marker.Current - _info.RssiToAmp(_noiseFloor)) * PixelsPerDbm);
                                pen.Width = 2;
                                g.FillEllipse(brush, x - 5, yRssi - 5, 10, 10);
                                g.DrawEllipse(pen, x - 5, yRssi - 5, 10, 10);
                            }
                        }
                    }
                }
            }
            g.ResetClip();
            pen.Dispose();
        }

        #endregion

        #region - converters -

        /// <summary>
        /// Convert an X position on the control to a frequency.
        /// The frequency is determined from the position within the 'graphRect'
        /// rectangle.
        /// </summary>
        /// <param name="x">X position in control coordinates.</param>
        /// <returns>Frequency at X position.</returns>
        protected int xToFreqPt(int x)
        {
            Debug.Assert(null != _info);
            int freq = 0;

            if (null != _info)
            {
                // Scales the pixel offset by samples per pixel and rounds; e.g. 800 pixels showing
                // 400 samples maps x = Margin.Left + 102 to sample 51. Returns 0 when no stream
                // info is set.
                freq = (int)Math.Round((x - Margin.Left) / ((float)_graphRect.Width / _info.SamplesWidth));
            }

            return freq;
        }

        /// <summary>
        /// Works in the opposite direction to GetFreqAtX, in MHz terms, truncated to whole pixels.
        /// Returns Margin.Left when no stream info is bound.
        /// </summary>
        protected int mhzToX(float freq)
        {
            Debug.Assert(null != _info);
            int x = Margin.Left;

            if (null != _info)
            {
                x = (int)(Margin.Left + (freq - _info.MinFrequencyMhz) * PixelsPerMHz);
            }

            return x;
        }

        /// <summary>
        /// Convert a Y position on the control to a RSSI point.
        /// The RSSI point is determined from the position within the 'graphRect'
        /// rectangle.
        /// </summary>
        /// <param name="y">Y position in control coordinates.</param>
        /// <returns>RSSI point at Y position.</returns>
        protected int yToRssi(int y)
        {
            // Maps a pixel row back to the stored RSSI range. The top of the graph gives
            // DataCeiling, and every height / (ceiling - floor) pixels further down lowers the
            // value by one. For example, a 256-pixel graph with ceiling 256 and floor 0 maps y =
            // Margin.Top + 56 to 200. Unlike the axis drawing, this uses the raw stored values
            // rather than converted amplitudes.
            return DataCeiling - (int)Math.Round((y - Margin.Top) / (_graphRect.Height / (float)(DataCeiling - NoiseFloor)));
        }
        #endregion
    }


}
