using System;

namespace RalnoVan.UI.Models
{
    /// <summary>
    /// Carries the model's current, peak and average level per frequency point and its
    /// normalized density map.
    /// </summary>
    public class SpectrumModelChangedEventArgs : EventArgs
    {
        private int[] _current;
        private int[] _max;
        private float[] _average;
        private float[,] _map;

        public SpectrumModelChangedEventArgs(int[] current, int[] max, float[] average, float[,] map)
        {
            _current = current;
            _max = max;
            _average = average;
            _map = map;
        }

        public int[] Current
        {
            get { return _current; }
        }

        public int[] Max
        {
            get { return _max; }
        }

        public float[] Average
        {
            get { return _average; }
        }

        public float[,] Map
        {
            get { return _map; }
        }
    }
}
