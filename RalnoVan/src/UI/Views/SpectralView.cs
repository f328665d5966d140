using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using RalnoVan.UI.Models;
using RalnoVan.UI.Presenters;
using RalnoVan.Utils;

namespace RalnoVan.UI.Views
{
    /// <summary>
    /// Waterfall: one row of colored points per spectral line, the newest line on top, over a time
    /// axis in seconds. The lines are colored between NoiseFloor and DataCeiling.
    /// </summary>
    public class SpectralView : PixelMapView
    {
        #region - private variables -

        /// <summary>
        /// Label steps for the time axis, in seconds; the first that gives 30 pixels is used.
        /// </summary>
        private static readonly int[] _timeSteps = new int[] { 1, 2, 5, 10, 15, 30, 60, 120, 300, 600, 1800, 3600 };

        private SpectralPresenter _presenter = null;
        private int _maxLines = 0;
        private TimeSpan _timeSpan = TimeSpan.Zero;

        #endregion

        public SpectralView()
        {
            Name = "SpectralView";
        }

        #region - public properties -

        /// <summary>
        /// Gives the inspector the time and amplitude under the pointer.
        /// </summary>
        public SpectralPresenter Presenter
        {
            get { return _presenter; }
            set { _presenter = value; }
        }

        /// <summary>
        /// Time covered by the whole height of the graph.
        /// </summary>
        public TimeSpan TimeSpan
        {
            get { return _timeSpan; }
        }

        public override string DisplayedName
        {
            get { return ResourceService.GetString("SpectralView"); }
        }

        #endregion

        #region - public methods -

        /// <summary>
        /// Empties the waterfall and sizes it for the given number of lines over the given time.
        /// </summary>
        public void ResetView(int lines, TimeSpan timeSpan)
        {
            lock (_lockObject)
            {
                _maxLines = lines;
                _timeSpan = timeSpan;
            }
            ClearPixels();
            DrawGrid();
            InvalidateView();
        }

        /// <summary>
        /// Recolors every line; the head of the collection (the newest line) becomes the top row.
        /// May be called on any thread.
        /// </summary>
        public void UpdateView(SpectralLineCollection lines)
        {
            int maxLines = _maxLines;
            if (lines.Count == 0 || maxLines <= 0)
            {
                return;
            }

            int width = lines.Head.Rssi.Length;
            int[] pixels = new int[width * maxLines];
            int row = 0;
            foreach (SpectralLine line in lines)
            {
                if (row >= maxLines)
                {
                    break;
                }
                for (int x = 0; x < width; x++)
                {
                    pixels[row * width + x] = ColorCalculator.GetColorUsingAlgorithm(line.Rssi[x], NoiseFloor, DataCeiling).ToArgb();
                }
                row++;
            }

            SetPixels(pixels, width, maxLines);
        }

        /// <summary>
        /// Shows the frequency, and the time and amplitude of the line under the pointer.
        /// </summary>
        public override void DisplayInspector(int mouseX, int mouseY, int tipX, int tipY)
        {
            base.DisplayInspector(mouseX, mouseY, tipX, tipY);

            string text = String.Format("{0:0.0} MHz", GetFreqAtX(mouseX));
            if (null != _presenter && _graphRect.Height > 0)
            {
                int line = (int)Math.Floor((mouseY - Margin.Top) * _maxLines / (float)_graphRect.Height);
                DateTime time = _presenter.GetTimeOfLine(line);
                if (DateTime.MinValue != time)
                {
                    text += String.Format("\n{0:T}\n{1:0.0} dBm", time, _presenter.GetAmplitudeOfPoint(line, xToFreqPt(mouseX)));
                }
            }

            ShowInspector(text, tipX, tipY);
        }

        #endregion

        #region - overrides -

        /// <summary>
        /// Time axis: seconds before the newest line, 0 at the top.
        /// </summary>
        protected override void DrawYAxis(Graphics g)
        {
            float seconds = (float)_timeSpan.TotalSeconds;
            if (seconds <= 0 || _graphRect.Height <= 0)
            {
                return;
            }

            float pixelsPerSecond = _graphRect.Height / seconds;
            int step = 1;
            foreach (int timeStep in _timeSteps)
            {
                step = timeStep;
                if (step * pixelsPerSecond >= 30)
                {
                    break;
                }
            }

            using (SolidBrush brush = new SolidBrush(ForeColor))
            using (Pen gridPen = new Pen(_gridColor))
            {
                for (int second = 0; second <= seconds; second += step)
                {
                    float y = Margin.Top + second * pixelsPerSecond;
                    g.DrawString(second.ToString() + " s", Font, brush, Margin.Left - 30, y - 7);
                    gridPen.Color = _gridColor;
                    gridPen.DashStyle = DashStyle.Dot;
                    g.DrawLine(gridPen, Margin.Left, y, Margin.Left + _graphRect.Width, y);
                    gridPen.Color = ForeColor;
                    gridPen.DashStyle = DashStyle.Solid;
                    g.DrawLine(gridPen, Margin.Left - 3, y, Margin.Left, y);
                }
            }
        }

        #endregion
    }
}
