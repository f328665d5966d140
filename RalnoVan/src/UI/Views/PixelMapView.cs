using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RalnoVan.UI.Views
{
    /// <summary>
    /// What the waterfall and the density view share: a map of colored pixels stretched over the
    /// graph, a text inspector, and repaints on the control's own thread.
    /// </summary>
    public abstract class PixelMapView : SpectrumAnalyzerView
    {
        #region - private variables -

        private ToolStripItem[] _menuItems = new ToolStripItem[0];
        private Bitmap _pixelBitmap = null;
        private Point _toolLocation;

        #endregion

        protected PixelMapView()
        {
            DoubleBuffered = true;
            BackColor = Color.FromArgb(36, 36, 36);
            ForeColor = Color.FromArgb(204, 204, 204);
            Margin = new Padding(55, 10, 15, 22);
            _toolBitmap = new Bitmap(130, Font.Height * 3 + 8);
        }

        public override ToolStripItem[] MenuItems
        {
            get { return _menuItems; }
        }

        public override void Initialize()
        {
            ResizeGraph();
        }

        public override void HideInspector()
        {
            base.HideInspector();
            Invalidate();
        }

        #region - overrides -

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeGraph();
        }

        protected override void BindTo(Ralnovan.Core.Utils.StreamInfo info)
        {
            DrawGrid();
        }

        protected override void DrawData(Graphics g)
        {
            lock (_lockObject)
            {
                if (null != _pixelBitmap)
                {
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.DrawImage(_pixelBitmap, _graphRect);
                }
            }
        }

        protected override void DrawToolTip(Graphics g)
        {
            g.DrawImage(_toolBitmap, _toolLocation.X, _toolLocation.Y);
        }

        #endregion

        #region - helper methods -

        /// <summary>
        /// Replaces the map with the given ARGB pixels, row after row, and repaints. May be called
        /// on any thread.
        /// </summary>
        protected void SetPixels(int[] pixels, int width, int height)
        {
            lock (_lockObject)
            {
                if (null == _pixelBitmap || _pixelBitmap.Width != width || _pixelBitmap.Height != height)
                {
                    ClearPixels();
                    _pixelBitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                }
                // 32 bits per pixel leaves no padding, so the rows are copied as one block.
                BitmapData data = _pixelBitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
                _pixelBitmap.UnlockBits(data);
            }
            InvalidateView();
        }

        protected void ClearPixels()
        {
            lock (_lockObject)
            {
                if (null != _pixelBitmap)
                {
                    _pixelBitmap.Dispose();
                    _pixelBitmap = null;
                }
            }
        }

        /// <summary>
        /// Shows the inspector text at the tip position.
        /// </summary>
        protected void ShowInspector(string text, int tipX, int tipY)
        {
            using (Graphics g = Graphics.FromImage(_toolBitmap))
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                g.Clear(_toolBackColor);
                g.DrawString(text, Font, brush, 4, 4);
            }
            _toolLocation = new Point(tipX, tipY);
            Invalidate();
        }

        /// <summary>
        /// Fits the graph inside the margins and redraws the grid at the new size.
        /// </summary>
        private void ResizeGraph()
        {
            _graphRect = new Rectangle(Margin.Left, Margin.Top, Width - Margin.Left - Margin.Right, Height - Margin.Top - Margin.Bottom);
            if (_graphRect.Width > 0 && _graphRect.Height > 0)
            {
                _gridBitmap = new Bitmap(Width, Height);
                DrawGrid();
            }
            InvalidateView();
        }

        /// <summary>
        /// Repaints on the control's own thread; the presenters call in on the model's thread.
        /// </summary>
        protected void InvalidateView()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Invalidate));
            }
            else
            {
                Invalidate();
            }
        }

        #endregion
    }
}
