/*
 * Immutable event data pairing a float value with an enabled flag, both set only through the
 * constructor.
 */
using System;

namespace RalnoVan.UI.Views
{
    public class Marker3DEventArgs : EventArgs
    {
        private float _value;
        private bool _enabled;

        public float Value
        {
            get
            {
                return _value;
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
        }

        public Marker3DEventArgs(float value, bool enabled)
        {
            _value = value;
            _enabled = enabled;
        }
    }
}
