// Stand-in for the charting library: an axis's tick marks.
using System;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// Short marks outside the plot at an axis's interval. The major marks are drawn; the minor
    /// marks are off and their values are only kept.
    /// </summary>
    public class TickMark : AxisIntervalElement
    {
        private Color _lineColor = Color.Black;

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }
    }
}
