/*
 * Keeps one marker's frequency, colour, motion flag and three measured levels. Each setter raises
 * MarkerChanged only when the new value differs, so assigning the same value again fires nothing.
 * Each marker also takes a number from a counter shared by every marker.
 */
using System;
using System.Drawing;

namespace Cohiba
{
    /// <summary>
    /// A frequency marker on the graphs, with the levels (dBm) measured at its frequency;
    /// MarkerChanged is raised whenever one of its values changes.
    /// </summary>
    public class Marker
    {
        /// <summary>
        /// Shared by all markers in every collection. Interlocked.Increment makes the first marker
        /// 1 and gives each later one the next number, whatever the thread. Numbers are not handed
        /// out again after a marker goes away.
        /// </summary>
        private static int _nextIndex = 0;

        private MarkerCollection _owner;
        private int _index;
        private float _frequency;
        private Color _color;
        private bool _isInMotion = false;
        private float _current;
        private float _average;
        private float _max;

        public event EventHandler<MarkerEventArgs> MarkerChanged;

        public Marker(MarkerCollection owner, float frequencyMhz)
        {
            _owner = owner;
            _frequency = frequencyMhz;
            _index = System.Threading.Interlocked.Increment(ref _nextIndex);
        }

        public MarkerCollection Owner
        {
            get { return _owner; }
        }

        public int Index
        {
            get { return _index; }
        }

        public float Frequency
        {
            get { return _frequency; }
            // Float values are compared with !=, and NaN never equals itself, so assigning NaN
            // raises the event every time.
            set { if (_frequency != value) { _frequency = value; OnMarkerChanged(); } }
        }

        public Color Color
        {
            get { return _color; }
            set { if (_color != value) { _color = value; OnMarkerChanged(); } }
        }

        public bool IsInMotion
        {
            get { return _isInMotion; }
            set { if (_isInMotion != value) { _isInMotion = value; OnMarkerChanged(); } }
        }

        public float Current
        {
            get { return _current; }
            set { if (_current != value) { _current = value; OnMarkerChanged(); } }
        }

        public float Average
        {
            get { return _average; }
            set { if (_average != value) { _average = value; OnMarkerChanged(); } }
        }

        public float Max
        {
            get { return _max; }
            set { if (_max != value) { _max = value; OnMarkerChanged(); } }
        }

        private void OnMarkerChanged()
        {
            // An event with no handlers attached is null, so calling it without this check would
            // throw.
            if (null != MarkerChanged)
            {
                // The args carry only this marker and not which value changed, so handlers read
                // the current values back from it.
                MarkerChanged(this, new MarkerEventArgs(this));
            }
        }
    }
}
