using System;

namespace Ralnovan.Core.IO
{
    /// <summary>
    /// One sweep of the device: the time it was taken and the RSSI step of each frequency point.
    /// </summary>
    public class SweepData
    {
        /// <summary>
        /// Timestamps are stored as seconds and microseconds since this time.
        /// </summary>
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        private DateTime _timestamp;
        private byte[] _data;

        public SweepData(DateTime timestamp, byte[] data)
        {
            _timestamp = timestamp;
            _data = data;
        }

        public DateTime Timestamp
        {
            get { return _timestamp; }
        }

        public byte[] Data
        {
            get { return _data; }
        }

        public int Count
        {
            get { return _data.Length; }
        }

        public byte this[int point]
        {
            get { return _data[point]; }
        }
    }
}
