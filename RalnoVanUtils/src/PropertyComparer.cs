using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace RalnoVan.Utils
{
    /// <summary>
    /// Orders items by a named property, breaking ties with a second named property; a T without
    /// the second property is ordered by the first alone.
    /// </summary>
    public class PropertyComparer<T> : IComparer<T>
    {
        private PropertyDescriptor _property;
        private PropertyDescriptor _secondaryProperty;

        public PropertyComparer(string propertyName, string secondaryPropertyName)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));
            _property = properties.Find(propertyName, false);
            _secondaryProperty = properties.Find(secondaryPropertyName, false);
        }

        public int Compare(T x, T y)
        {
            int result = CompareValues(_property, x, y);
            if (result == 0)
            {
                result = CompareValues(_secondaryProperty, x, y);
            }
            return result;
        }

        private static int CompareValues(PropertyDescriptor property, T x, T y)
        {
            if (null == property)
            {
                return 0;
            }
            return Comparer.Default.Compare(property.GetValue(x), property.GetValue(y));
        }
    }
}
