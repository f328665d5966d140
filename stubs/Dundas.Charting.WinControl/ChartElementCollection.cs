// Stand-in for the charting library: the chart's areas, legends and series, by index or name.
using System;
using System.Collections.Generic;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// An ordered list of chart parts, looked up by position or by name.
    /// </summary>
    public class ChartElementCollection<T> where T : ChartNamedElement
    {
        #region Fields

        private List<T> _items = new List<T>();

        #endregion

        #region Public Members

        /// <summary>
        /// Adds a part at the end; drawing follows this order.
        /// </summary>
        public void Add(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            _items.Add(item);
        }

        /// <summary>
        /// The part at the given position.
        /// </summary>
        public T this[int index]
        {
            get { return _items[index]; }
        }

        /// <summary>
        /// The first part with the given name; throws ArgumentException when there is none.
        /// </summary>
        public T this[string name]
        {
            get
            {
                T item = Find(name);
                if (item == null)
                {
                    throw new ArgumentException("No chart element named '" + name + "'.", "name");
                }
                return item;
            }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// The parts in order, for drawing.
        /// </summary>
        internal List<T> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// The first part with the given name, or null.
        /// </summary>
        internal T Find(string name)
        {
            foreach (T item in _items)
            {
                if (item.Name == name)
                {
                    return item;
                }
            }
            return null;
        }

        #endregion
    }
}
