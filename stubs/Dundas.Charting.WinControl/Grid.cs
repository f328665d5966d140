// Stand-in for the charting library: an axis's grid lines across the plot.
using System;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// Grid lines drawn across the plot at an axis's interval. The major grid is drawn; the minor
    /// grid is off and its values are only kept.
    /// </summary>
    public class Grid : AxisIntervalElement
    {
        #region Fields

        private Color _lineColor = Color.Black;
        private ChartDashStyle _lineStyle = ChartDashStyle.Solid;

        #endregion

        #region Public Properties

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        public ChartDashStyle LineStyle
        {
            get { return _lineStyle; }
            set { _lineStyle = value; }
        }

        #endregion
    }
}
