// Stand-in for the charting library: a data series, its points and its custom attributes.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// A named list of points drawn in the first chart area. ChartType "StackedColumn" stacks
    /// the series into one column per X label, "Point" draws a marker per point; other types
    /// are not drawn.
    /// </summary>
    public class Series : ChartNamedElement
    {
        #region Fields

        private string _chartType = "Column";
        private Color _color = Color.Empty;
        private Color[] _paletteCustomColors = new Color[0];
        private int _yValuesPerPoint = 1;
        private DataPointCollection _points = new DataPointCollection();
        private Dictionary<string, string> _attributes = new Dictionary<string, string>();

        #endregion

        #region Public Properties

        public string ChartType
        {
            get { return _chartType; }
            set { _chartType = value; }
        }

        /// <summary>
        /// Fill of the columns or markers and of the legend entry.
        /// </summary>
        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// Kept only.
        /// </summary>
        public Color[] PaletteCustomColors
        {
            get { return _paletteCustomColors; }
            set { _paletteCustomColors = value; }
        }

        /// <summary>
        /// Kept only: every point is drawn by its first Y value.
        /// </summary>
        public int YValuesPerPoint
        {
            get { return _yValuesPerPoint; }
            set { _yValuesPerPoint = value; }
        }

        public DataPointCollection Points
        {
            get { return _points; }
        }

        /// <summary>
        /// A custom attribute by name (such as "StackedGroupName"); null when not set. Kept only:
        /// all stacked series share one column.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string value;
                return _attributes.TryGetValue(name, out value) ? value : null;
            }
            set { _attributes[name] = value; }
        }

        #endregion
    }

    /// <summary>
    /// The points of a series, in the order added.
    /// </summary>
    public class DataPointCollection
    {
        private List<DataPoint> _points = new List<DataPoint>();

        /// <summary>
        /// Adds a point at the category with the given X label.
        /// </summary>
        public void AddXY(string xLabel, double yValue)
        {
            _points.Add(new DataPoint(xLabel, yValue));
        }

        public void Clear()
        {
            _points.Clear();
        }

        internal List<DataPoint> Items
        {
            get { return _points; }
        }
    }

    /// <summary>
    /// One point: its category label and its Y value.
    /// </summary>
    internal class DataPoint
    {
        private string _xLabel;
        private double _yValue;

        internal DataPoint(string xLabel, double yValue)
        {
            _xLabel = xLabel == null ? String.Empty : xLabel;
            _yValue = yValue;
        }

        internal string XLabel
        {
            get { return _xLabel; }
        }

        internal double YValue
        {
            get { return _yValue; }
        }
    }
}
