// Stand-in for the radio acquisition service: runs the device, writing its sweeps to its file.

using System;
using System.IO;
using System.Threading;
using Ralnovan.Core.IO;

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// Makes &lt;DefaultPath&gt;/&lt;device id&gt;.wsr with the header for the device's sweep
    /// settings, then appends the device's next sweep every 250 ms. FileManager announces the
    /// file once its first sweep is written, and its removal when the handler stops.
    /// </summary>
    internal class DeviceDataHandler : IDataHandler
    {
        #region Constants

        private const int SweepPeriodMs = 250;
        private const string Extension = ".wsr";

        #endregion

        #region Private Fields

        private Device _device;
        private FileManager _fileManager;
        private SweepSettings _settings;
        private DataFile _file;
        private DataWriter _writer;
        private Timer _timer;
        private object _lock = new object();
        private bool _stopped = false;
        private bool _written = false;
        /// <summary>
        /// True while FileAdded is being raised: a Stop meanwhile leaves FileRemoved to the sweep
        /// that raises it, so FileRemoved always comes after FileAdded.
        /// </summary>
        private bool _announcing = false;

        #endregion

        #region Constructors

        public DeviceDataHandler(Device device, FileManager fileManager)
        {
            _device = device;
            _fileManager = fileManager;
            _settings = device.SweepSettings;

            string folder = fileManager.DefaultPath;
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.GetTempPath();
            }
            _file = new DataFile(Path.Combine(folder, device.Id.ToString() + Extension), FileType.Device);

            // A file left from an earlier run is emptied before the header is written.
            Stream stream = _file.CreateStream(false);
            stream.SetLength(0);
            _writer = new DataWriter(stream);
            DataHeader header = _writer.Header;
            header.HardwareVersion = (ushort)device.Version;
            header.Frequency = _settings.StartFrequencyKhz;
            header.Resolution = _settings.StepSizeHz;
            header.Samples = (ushort)_settings.Points;
            header.AmpOffset = -134000;
            header.AmpResolution = 500;
            header.MaxRssi = 255;
            _writer.WriteHeader();

            device.Handler = this;
            _timer = new Timer(WriteSweep, null, SweepPeriodMs, SweepPeriodMs);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stops the sweeps, closes the file and has FileManager raise FileRemoved. Later calls
        /// do nothing.
        /// </summary>
        public void Stop()
        {
            bool announceRemoval;
            lock (_lock)
            {
                if (_stopped)
                {
                    return;
                }
                _stopped = true;
                _timer.Dispose();
                _writer.Dispose();
                _file.Close();
                announceRemoval = !_announcing;
            }

            if (_device.Handler == this)
            {
                _device.Handler = null;
            }
            if (announceRemoval)
            {
                _fileManager.OnFileRemoved(_file);
            }
        }

        #endregion

        #region Private Methods

        private void WriteSweep(object state)
        {
            bool first;
            lock (_lock)
            {
                if (_stopped)
                {
                    return;
                }
                _writer.WriteData(new SweepData(DateTime.Now, _device.Sweeps.NextSweep(_settings.Points)));
                first = !_written;
                if (first)
                {
                    _written = true;
                    _announcing = true;
                }
            }

            if (first)
            {
                bool stoppedMeanwhile;
                try
                {
                    _fileManager.OnFileAdded(_file);
                }
                finally
                {
                    lock (_lock)
                    {
                        _announcing = false;
                        stoppedMeanwhile = _stopped;
                    }
                }
                if (stoppedMeanwhile)
                {
                    _fileManager.OnFileRemoved(_file);
                }
            }
        }

        #endregion
    }
}
