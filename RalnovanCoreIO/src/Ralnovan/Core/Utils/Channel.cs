/*
 * Holds one radio channel's number, centre frequency and width, and derives its lower and upper
 * edges from them; the colour, levels and timestamp are plain stores that callers set and read.
 */
using System;
using System.Drawing;

namespace Ralnovan.Core.Utils
{
    /// <summary>
    /// A radio channel: its number, its span around the centre frequency and the levels (dBm)
    /// measured in it.
    /// </summary>
    public class Channel
    {
        private int _name;
        private float _centerFreqMhz;
        private float _widthMhz;
        private Color _color;
        /// <summary>
        /// Until set, these levels are 0, the colour is Color.Empty and the timestamp is
        /// DateTime.MinValue.
        /// </summary>
        private float _current;
        private float _average;
        private float _max;
        private DateTime _timestamp;

        public Channel(int name, float centerFreqMhz, float widthMhz)
        {
            _name = name;
            _centerFreqMhz = centerFreqMhz;
            _widthMhz = widthMhz;
        }

        public int Name
        {
            get { return _name; }
        }

        public float CenterFreqMhz
        {
            get { return _centerFreqMhz; }
        }

        public float MinFreqMhz
        {
            // Half the width lies on each side: centre 2412 and width 22 give 2401 here and 2423
            // in MaxFreqMhz.
            get { return _centerFreqMhz - _widthMhz / 2; }
        }

        public float MaxFreqMhz
        {
            get { return _centerFreqMhz + _widthMhz / 2; }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// Nothing here derives Average or Max from Current; callers keep the three in step.
        /// </summary>
        public float Current
        {
            get { return _current; }
            set { _current = value; }
        }

        public float Average
        {
            get { return _average; }
            set { _average = value; }
        }

        public float Max
        {
            get { return _max; }
            set { _max = value; }
        }

        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
    }
}
