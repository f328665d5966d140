// Stand-in for the charting library: the option values the chart designer code sets.
using System;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// How chart areas line up with each other. Kept, not used in drawing.
    /// </summary>
    public enum AreaAlignOrientation
    {
        All
    }

    /// <summary>
    /// How an automatic axis interval is chosen. Kept, not used in drawing.
    /// </summary>
    public enum IntervalAutoMode
    {
        VariableCount
    }

    /// <summary>
    /// Ways axis labels may be fitted when they collide. Kept, not used in drawing.
    /// </summary>
    [Flags]
    public enum LabelsAutoFitStyle
    {
        OffsetLabels = 1,
        WordWrap = 2
    }

    /// <summary>
    /// Unit of an interval. Every axis here is numeric or by category, so the unit is kept only.
    /// </summary>
    public enum DateTimeIntervalType
    {
        Auto,
        Number
    }

    /// <summary>
    /// Line style of grid lines and borders.
    /// </summary>
    public enum ChartDashStyle
    {
        Solid,
        Dot
    }
}
