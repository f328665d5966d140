/*
 * Turns a data header's raw units into display ranges for a spectrum view, with amplitude in dBm,
 * frequency in MHz and the sample grid size. It also offers linear conversions between sample
 * indices and those values. The constructor computes every field once, and the getters and
 * conversion methods only read them.
 */
namespace Ralnovan.Core.Utils
{
    /// <summary>
    /// Stores meta information about a given data stream (from a device or a recorded file)
    /// for a spectrum analysis environment.
    /// </summary>
    public class StreamInfo
    {
        float _minFrequencyMhz;
        float _maxFrequencyMhz;
        float _minAmplitude;
        float _maxAmplitude;
        int _samplesWidth;
        int _samplesHeight;
        int _minTypicalRssi;

        float _ampRes;
        float _freqRes;

        public StreamInfo(IO.DataHeader header)
        {
            _minAmplitude = header.AmpOffset / 1000; // From thousandths of a dBm to dBm
            // The top amplitude is the offset plus one step per RSSI count up to MaxRssi; e.g. an
            // offset of -110000 with a resolution of 500 and a MaxRssi of 100 gives (-110000 +
            // 50000) / 1000 = -60 dBm.
            _maxAmplitude = (header.AmpOffset + (long)(header.AmpResolution * header.MaxRssi)) / 1000; // From thousandths of a dBm to dBm
            _minFrequencyMhz = header.Frequency / 1000; // From kHz to MHz
            // Resolution is in Hz, so Samples * Resolution / 1000 is the span in kHz; e.g. 2400000
            // kHz plus 100 samples at 1000 Hz gives 2400100 kHz, which is 2400.1 MHz.
            _maxFrequencyMhz = (header.Frequency + (header.Samples * (float)header.Resolution / 1000f)) / 1000f; // From kHz to MHz
            _samplesWidth = header.Samples;
            _samplesHeight = header.MaxRssi;
            _ampRes = (float)header.AmpResolution / 1000; // from thousandths of a dB to dB
            _freqRes = header.Resolution / 1e6f; // from Hz to MHz

            // Hardware versions not listed fall back to 0.
            switch (header.HardwareVersion)
            {
                case 1:
                    _minTypicalRssi = 0;
                    break;
                case 2:
                    _minTypicalRssi = 30;
                    break;
                case 3:
                    _minTypicalRssi = 58;
                    break;
                case 4:
                    _minTypicalRssi = 48;
                    break;
                case 5:
                    _minTypicalRssi = 58;
                    break;
                default:
                    _minTypicalRssi = 0;
                    break;
            }
        }

        public float MinFrequencyMhz
        {
            get { return _minFrequencyMhz; }
        }
        public float MaxFrequencyMhz
        {
            get { return _maxFrequencyMhz; }
        }
        public float MinAmplitude
        {
            get { return _minAmplitude; }
        }
        public float MaxAmplitude
        {
            get { return _maxAmplitude; }
        }
        public int SamplesWidth
        {
            get { return _samplesWidth; }
        }
        public int SamplesHeight
        {
            get { return _samplesHeight; }
        }
        public int minTypicalRssi
        {
            get { return _minTypicalRssi; }
        }
        public float FreqRes
        {
            get { return _freqRes; }
        }
        /// <summary>
        /// For example, an rssi of 20 with a 0.5 dB step and a -110 dBm minimum gives -100 dBm.
        /// </summary>
        public float RssiToAmp(float rssi)
        {
            return rssi * _ampRes + _minAmplitude;
        }

        public float FreqPtToMhz(float freqPt)
        {
            return freqPt * _freqRes + _minFrequencyMhz;
        }

        /// <summary>
        /// This is the inverse of FreqPtToMhz, taken as a proportion of the full span; the int cast
        /// truncates toward zero, so a result just under 50 becomes 49.
        /// </summary>
        public int MhzToFreqPt(float mhz)
        {
            return (int)(this._samplesWidth * (mhz - this._minFrequencyMhz) / (this._maxFrequencyMhz - this._minFrequencyMhz));
        }
    }
}
