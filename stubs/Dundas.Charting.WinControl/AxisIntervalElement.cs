// Stand-in for the charting library: the interval settings shared by axis labels, grids and ticks.
using System;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// An axis part repeated at an interval: labels, grid lines or tick marks.
    /// </summary>
    public abstract class AxisIntervalElement
    {
        #region Fields

        private double _interval;
        private double _intervalOffset;
        private DateTimeIntervalType _intervalType = DateTimeIntervalType.Auto;
        private DateTimeIntervalType _intervalOffsetType = DateTimeIntervalType.Auto;

        #endregion

        #region Public Properties

        /// <summary>
        /// Distance between two repeats in axis units; 0 (the default) takes the axis interval.
        /// </summary>
        public double Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Shift of the first repeat in axis units.
        /// </summary>
        public double IntervalOffset
        {
            get { return _intervalOffset; }
            set { _intervalOffset = value; }
        }

        /// <summary>
        /// Unit of Interval; kept only, every axis here is numeric or by category.
        /// </summary>
        public DateTimeIntervalType IntervalType
        {
            get { return _intervalType; }
            set { _intervalType = value; }
        }

        /// <summary>
        /// Unit of IntervalOffset; kept only.
        /// </summary>
        public DateTimeIntervalType IntervalOffsetType
        {
            get { return _intervalOffsetType; }
            set { _intervalOffsetType = value; }
        }

        #endregion
    }
}
