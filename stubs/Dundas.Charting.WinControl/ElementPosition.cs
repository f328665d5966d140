// Stand-in for the charting library: where a chart part sits, in percent of its parent.
using System;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// A rectangle in percent (0..100) of the parent rectangle, or automatic.
    /// </summary>
    public class ElementPosition
    {
        #region Fields

        private bool _auto = true;
        private float _x;
        private float _y;
        private float _width;
        private float _height;

        #endregion

        #region Public Properties

        /// <summary>
        /// True (the default) lets the chart place the part itself; X, Y, Width and Height count
        /// only when this is false.
        /// </summary>
        public bool Auto
        {
            get { return _auto; }
            set { _auto = value; }
        }

        public float X
        {
            get { return _x; }
            set { _x = value; }
        }

        public float Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// The rectangle in pixels: this position's percentages of the parent, or the given
        /// automatic percentages when Auto is set.
        /// </summary>
        internal RectangleF Resolve(RectangleF parent, float autoX, float autoY, float autoWidth, float autoHeight)
        {
            float x = _auto ? autoX : _x;
            float y = _auto ? autoY : _y;
            float width = _auto ? autoWidth : _width;
            float height = _auto ? autoHeight : _height;
            return new RectangleF(parent.X + parent.Width * x / 100f,
                                  parent.Y + parent.Height * y / 100f,
                                  parent.Width * width / 100f,
                                  parent.Height * height / 100f);
        }

        #endregion
    }
}
