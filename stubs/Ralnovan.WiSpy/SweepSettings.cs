// Stand-in for the radio device library: how a device sweeps.

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// Where a sweep starts, the distance between its points and how many points it has.
    /// </summary>
    public class SweepSettings
    {
        #region Private Fields

        private uint _startFrequencyKhz;
        private uint _stepSizeHz;
        private int _points;

        #endregion

        #region Constructors

        public SweepSettings(uint startFrequencyKhz, uint stepSizeHz, int points)
        {
            _startFrequencyKhz = startFrequencyKhz;
            _stepSizeHz = stepSizeHz;
            _points = points;
        }

        #endregion

        #region Public Properties

        public uint StartFrequencyKhz
        {
            get { return _startFrequencyKhz; }
        }

        public uint StepSizeHz
        {
            get { return _stepSizeHz; }
        }

        public int Points
        {
            get { return _points; }
        }

        #endregion
    }
}
