// Stand-in for the charting library: a chart area's 3D settings (kept; the chart draws flat).
using System;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// 3D look of a chart area. The chart is always drawn flat, so the values are only kept.
    /// </summary>
    public class Area3DStyle
    {
        private int _wallWidth;

        public int WallWidth
        {
            get { return _wallWidth; }
            set { _wallWidth = value; }
        }
    }
}
