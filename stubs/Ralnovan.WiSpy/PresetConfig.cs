// Stand-in for the radio device library: a named sweep preset.

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// A named frequency range with its step and resolution bandwidth. The public setters and the
    /// parameterless constructor let the settings provider store presets as XML.
    /// </summary>
    public class PresetConfig
    {
        #region Private Fields

        private string _name;
        private float _startFrequencyMhz;
        private float _stopFrequencyMhz;
        private float _stepSizeKhz;
        private float _rbwKhz;
        private int _mode;

        #endregion

        #region Constructors

        /// <summary>
        /// For the settings provider only.
        /// </summary>
        public PresetConfig()
        {
        }

        public PresetConfig(string name, float startFrequencyMhz, float stopFrequencyMhz, float stepSizeKhz, float rbwKhz, int mode)
        {
            _name = name;
            _startFrequencyMhz = startFrequencyMhz;
            _stopFrequencyMhz = stopFrequencyMhz;
            _stepSizeKhz = stepSizeKhz;
            _rbwKhz = rbwKhz;
            _mode = mode;
        }

        #endregion

        #region Public Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public float StartFrequencyMhz
        {
            get { return _startFrequencyMhz; }
            set { _startFrequencyMhz = value; }
        }

        public float StopFrequencyMhz
        {
            get { return _stopFrequencyMhz; }
            set { _stopFrequencyMhz = value; }
        }

        public float StepSizeKhz
        {
            get { return _stepSizeKhz; }
            set { _stepSizeKhz = value; }
        }

        /// <summary>
        /// Resolution bandwidth; kept and stored, the stand-in device does not use it.
        /// </summary>
        public float RbwKhz
        {
            get { return _rbwKhz; }
            set { _rbwKhz = value; }
        }

        /// <summary>
        /// The preset's last number (4 in every built-in preset); kept and stored, the stand-in
        /// device does not use it.
        /// </summary>
        public int Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        #endregion
    }
}
