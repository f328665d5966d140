// Stand-in for the charting library: one axis of a chart area (range, title, labels, grid, ticks).
using System;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// An axis of a chart area. The value axis (AxisY) spans Minimum..Maximum, or the range found
    /// by the chart's ResetAutoValues when they are not set; the category axis (AxisX) has one
    /// slot per X label. The secondary axes are not drawn.
    /// </summary>
    public class Axis
    {
        #region Fields

        private bool _margin = true;
        private bool _startFromZero = true;
        private bool _labelsAutoFit = true;
        private LabelsAutoFitStyle _labelsAutoFitStyle = LabelsAutoFitStyle.OffsetLabels | LabelsAutoFitStyle.WordWrap;
        private double _interval;
        private IntervalAutoMode _intervalAutoMode = IntervalAutoMode.VariableCount;
        private double _crossing = double.NaN;
        private double _minimum = double.NaN;
        private double _maximum = double.NaN;
        private double _autoMinimum = 0;
        private double _autoMaximum = 100;
        private string _title = String.Empty;
        private Font _titleFont;
        private Color _titleColor = Color.Black;
        private Color _lineColor = Color.Black;
        private LabelStyle _labelStyle = new LabelStyle();
        private Grid _majorGrid = new Grid();
        private Grid _minorGrid = new Grid();
        private TickMark _majorTickMark = new TickMark();
        private TickMark _minorTickMark = new TickMark();

        #endregion

        #region Public Properties

        /// <summary>
        /// Whether a margin is left beyond the data; kept only.
        /// </summary>
        public bool Margin
        {
            get { return _margin; }
            set { _margin = value; }
        }

        /// <summary>
        /// Whether the automatic range must include zero.
        /// </summary>
        public bool StartFromZero
        {
            get { return _startFromZero; }
            set { _startFromZero = value; }
        }

        /// <summary>
        /// Kept only: labels are drawn with their own font and skipped by the label interval.
        /// </summary>
        public bool LabelsAutoFit
        {
            get { return _labelsAutoFit; }
            set { _labelsAutoFit = value; }
        }

        /// <summary>
        /// Kept only.
        /// </summary>
        public LabelsAutoFitStyle LabelsAutoFitStyle
        {
            get { return _labelsAutoFitStyle; }
            set { _labelsAutoFitStyle = value; }
        }

        /// <summary>
        /// Interval of labels, grid lines and ticks that set none of their own; 0 (the default)
        /// picks one from the drawn size.
        /// </summary>
        public double Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Kept only.
        /// </summary>
        public IntervalAutoMode IntervalAutoMode
        {
            get { return _intervalAutoMode; }
            set { _intervalAutoMode = value; }
        }

        /// <summary>
        /// Where the other axis crosses this one; kept only (the axes are always drawn along the
        /// left and bottom of the plot).
        /// </summary>
        public double Crossing
        {
            get { return _crossing; }
            set { _crossing = value; }
        }

        /// <summary>
        /// Lowest value shown; NaN (the default) uses the automatic range.
        /// </summary>
        public double Minimum
        {
            get { return _minimum; }
            set { _minimum = value; }
        }

        /// <summary>
        /// Highest value shown; NaN (the default) uses the automatic range.
        /// </summary>
        public double Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        /// <summary>
        /// Text written along the axis; empty writes none.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Title font; null (the default) uses the chart's font.
        /// </summary>
        public Font TitleFont
        {
            get { return _titleFont; }
            set { _titleFont = value; }
        }

        public Color TitleColor
        {
            get { return _titleColor; }
            set { _titleColor = value; }
        }

        /// <summary>
        /// Colour of the axis line.
        /// </summary>
        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        public LabelStyle LabelStyle
        {
            get { return _labelStyle; }
        }

        public Grid MajorGrid
        {
            get { return _majorGrid; }
        }

        public Grid MinorGrid
        {
            get { return _minorGrid; }
        }

        public TickMark MajorTickMark
        {
            get { return _majorTickMark; }
        }

        public TickMark MinorTickMark
        {
            get { return _minorTickMark; }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// The lowest value drawn: Minimum when set, else the automatic one.
        /// </summary>
        internal double ViewMinimum
        {
            get { return double.IsNaN(_minimum) ? _autoMinimum : _minimum; }
        }

        /// <summary>
        /// The highest value drawn: Maximum when set, else the automatic one.
        /// </summary>
        internal double ViewMaximum
        {
            get
            {
                double maximum = double.IsNaN(_maximum) ? _autoMaximum : _maximum;
                return maximum > ViewMinimum ? maximum : ViewMinimum + 1;
            }
        }

        /// <summary>
        /// Sets the automatic range from the lowest and highest data values (NaN for no data):
        /// widened to zero when StartFromZero is set, then rounded outwards to a whole interval.
        /// </summary>
        internal void SetAutoRange(double dataMinimum, double dataMaximum)
        {
            if (double.IsNaN(dataMinimum) || double.IsNaN(dataMaximum))
            {
                dataMinimum = 0;
                dataMaximum = 100;
            }
            if (_startFromZero)
            {
                dataMinimum = Math.Min(dataMinimum, 0);
                dataMaximum = Math.Max(dataMaximum, 0);
            }
            double step = NiceStep((dataMaximum - dataMinimum) / 5);
            _autoMinimum = Math.Floor(dataMinimum / step) * step;
            _autoMaximum = Math.Ceiling(dataMaximum / step) * step;
            if (_autoMaximum <= _autoMinimum)
            {
                _autoMaximum = _autoMinimum + step;
            }
        }

        /// <summary>
        /// The interval of one part: its own, else the axis's, else the given automatic one.
        /// </summary>
        internal double StepOf(AxisIntervalElement part, double autoStep)
        {
            if (part.Interval > 0)
            {
                return part.Interval;
            }
            return _interval > 0 ? _interval : autoStep;
        }

        /// <summary>
        /// The smallest of 1, 2, 5 times a power of ten that is at least the given step.
        /// </summary>
        internal static double NiceStep(double rawStep)
        {
            if (!(rawStep > 0) || double.IsInfinity(rawStep))
            {
                return 1;
            }
            double power = Math.Pow(10, Math.Floor(Math.Log10(rawStep)));
            double[] factors = new double[] { 1, 2, 5, 10 };
            foreach (double factor in factors)
            {
                if (factor * power >= rawStep)
                {
                    return factor * power;
                }
            }
            return 10 * power;
        }

        #endregion
    }
}
