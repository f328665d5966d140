// Stand-in for the charting library: the legend listing the series with their colours.
using System;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// A box listing every series by name with its colour, beside (or inside) a chart area.
    /// </summary>
    public class Legend : ChartNamedElement
    {
        #region Fields

        private bool _enabled = true;
        private Color _backColor = Color.Empty;
        private Color _borderColor = Color.Empty;
        private Color _fontColor = Color.Black;
        private bool _dockInsideChartArea = true;
        private string _dockToChartArea = String.Empty;

        #endregion

        #region Public Properties

        /// <summary>
        /// Whether the legend is drawn; true by default.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Fill of the box; empty draws none.
        /// </summary>
        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        /// <summary>
        /// Line around the box; empty draws none.
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        public Color FontColor
        {
            get { return _fontColor; }
            set { _fontColor = value; }
        }

        /// <summary>
        /// True puts the box in the top right corner of the plot, false to the right of the area.
        /// </summary>
        public bool DockInsideChartArea
        {
            get { return _dockInsideChartArea; }
            set { _dockInsideChartArea = value; }
        }

        /// <summary>
        /// Name of the chart area the box sits by; an unknown name puts it at the chart's top
        /// right corner.
        /// </summary>
        public string DockToChartArea
        {
            get { return _dockToChartArea; }
            set { _dockToChartArea = value; }
        }

        #endregion
    }
}
