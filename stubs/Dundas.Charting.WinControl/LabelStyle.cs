// Stand-in for the charting library: how an axis writes its labels.
using System;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// Font, colour and number format of an axis's labels.
    /// </summary>
    public class LabelStyle : AxisIntervalElement
    {
        #region Fields

        private Font _font;
        private Color _fontColor = Color.Black;
        private string _format = String.Empty;

        #endregion

        #region Public Properties

        /// <summary>
        /// Label font; null (the default) uses the chart's font.
        /// </summary>
        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }

        public Color FontColor
        {
            get { return _fontColor; }
            set { _fontColor = value; }
        }

        /// <summary>
        /// Numeric format string (as for double.ToString) of value labels; text labels are
        /// written as they are.
        /// </summary>
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        #endregion
    }
}
