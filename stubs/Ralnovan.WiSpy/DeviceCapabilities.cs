// Stand-in for the radio device library: the bands of the stand-in device.

using System;

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// A fixed list of bands, each given in MHz and reported in Hz.
    /// </summary>
    internal class DeviceCapabilities : IDeviceCapabilities
    {
        #region Private Fields

        private float[] _bandStartMhz;
        private float[] _bandStopMhz;
        private int _bandIndex = 0;

        #endregion

        #region Constructors

        public DeviceCapabilities(float[] bandStartMhz, float[] bandStopMhz)
        {
            _bandStartMhz = bandStartMhz;
            _bandStopMhz = bandStopMhz;
        }

        #endregion

        #region IDeviceCapabilities Members

        public int NumBands
        {
            get { return _bandStartMhz.Length; }
        }

        public int BandIndex
        {
            get { return _bandIndex; }
            set
            {
                if (value < 0 || value >= _bandStartMhz.Length)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                _bandIndex = value;
            }
        }

        public float FrequencyMin
        {
            get { return _bandStartMhz[_bandIndex] * 1E6f; }
        }

        public float FrequencyMax
        {
            get { return _bandStopMhz[_bandIndex] * 1E6f; }
        }

        #endregion
    }
}
