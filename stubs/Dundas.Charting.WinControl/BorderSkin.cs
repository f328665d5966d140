// Stand-in for the charting library: the chart's frame colours (kept; no frame is drawn).
using System;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// Colours of a decorative frame around the chart. No frame style is ever chosen, so the
    /// colours are only kept.
    /// </summary>
    public class BorderSkin
    {
        #region Fields

        private Color _frameBackColor = Color.Empty;
        private Color _frameBackGradientEndColor = Color.Empty;
        private Color _pageColor = Color.Empty;

        #endregion

        #region Public Properties

        public Color FrameBackColor
        {
            get { return _frameBackColor; }
            set { _frameBackColor = value; }
        }

        public Color FrameBackGradientEndColor
        {
            get { return _frameBackGradientEndColor; }
            set { _frameBackGradientEndColor = value; }
        }

        public Color PageColor
        {
            get { return _pageColor; }
            set { _pageColor = value; }
        }

        #endregion
    }
}
