// Stand-in for the charting library: the base of the chart parts looked up by name.
using System;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// A chart part (area, legend, series) that its chart's collections find by name.
    /// </summary>
    public abstract class ChartNamedElement
    {
        private string _name = String.Empty;

        /// <summary>
        /// The key of this part in its collection.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
