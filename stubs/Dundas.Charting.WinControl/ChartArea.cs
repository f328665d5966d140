// Stand-in for the charting library: a chart area, the plot with its axes.
using System;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// A plot with its axes. Position places the area in the chart, InnerPlotPosition places the
    /// plot inside the area (both in percent); the space between holds labels and titles.
    /// </summary>
    public class ChartArea : ChartNamedElement
    {
        #region Fields

        private AreaAlignOrientation _alignOrientation = AreaAlignOrientation.All;
        private Area3DStyle _area3DStyle = new Area3DStyle();
        private Axis _axisX = new Axis();
        private Axis _axisX2 = new Axis();
        private Axis _axisY = new Axis();
        private Axis _axisY2 = new Axis();
        private Color _backColor = Color.Empty;
        private Color _backGradientEndColor = Color.Empty;
        private Color _borderColor = Color.Empty;
        private ChartDashStyle _borderStyle = ChartDashStyle.Solid;
        private ElementPosition _position = new ElementPosition();
        private ElementPosition _innerPlotPosition = new ElementPosition();

        #endregion

        #region Public Properties

        /// <summary>
        /// Kept only.
        /// </summary>
        public AreaAlignOrientation AlignOrientation
        {
            get { return _alignOrientation; }
            set { _alignOrientation = value; }
        }

        public Area3DStyle Area3DStyle
        {
            get { return _area3DStyle; }
        }

        /// <summary>
        /// The category axis along the bottom of the plot.
        /// </summary>
        public Axis AxisX
        {
            get { return _axisX; }
        }

        /// <summary>
        /// Secondary category axis; kept, not drawn.
        /// </summary>
        public Axis AxisX2
        {
            get { return _axisX2; }
        }

        /// <summary>
        /// The value axis along the left of the plot.
        /// </summary>
        public Axis AxisY
        {
            get { return _axisY; }
        }

        /// <summary>
        /// Secondary value axis; kept, not drawn.
        /// </summary>
        public Axis AxisY2
        {
            get { return _axisY2; }
        }

        /// <summary>
        /// Fill of the plot; empty leaves the chart background.
        /// </summary>
        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        /// <summary>
        /// Kept only: no gradient is drawn.
        /// </summary>
        public Color BackGradientEndColor
        {
            get { return _backGradientEndColor; }
            set { _backGradientEndColor = value; }
        }

        /// <summary>
        /// Colour of the line around the plot; empty draws none.
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        public ChartDashStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; }
        }

        /// <summary>
        /// The area in percent of the chart.
        /// </summary>
        public ElementPosition Position
        {
            get { return _position; }
        }

        /// <summary>
        /// The plot in percent of the area.
        /// </summary>
        public ElementPosition InnerPlotPosition
        {
            get { return _innerPlotPosition; }
        }

        #endregion
    }
}
