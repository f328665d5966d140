// Stand-in for the radio device library: the one stand-in radio, a two-band DBx model.

using System;

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// A DBx model sweeping 2400–2495 MHz and 5150–5850 MHz, whose sweeps come from a sweep file.
    /// It is run by the data handler that FileHandlerProvider makes for it.
    /// </summary>
    public class Device
    {
        #region Constants

        /// <summary>
        /// The same on every run, so files and settings made for the device keep matching it.
        /// </summary>
        private static readonly Guid StandInId = new Guid("5d1f3a2e-7c4b-4e8a-9b61-2f0c8d47a913");

        /// <summary>
        /// Point count of the sweep settings a device starts with, over its whole first band.
        /// </summary>
        private const int DefaultPoints = 256;

        #endregion

        #region Private Fields

        private DeviceCapabilities _capabilities;
        private SweepSettings _sweepSettings;
        private SweepFile _sweeps;
        private DeviceDataHandler _handler = null;
        private object _lock = new object();

        #endregion

        #region Constructors

        internal Device(SweepFile sweeps)
        {
            _sweeps = sweeps;
            _capabilities = new DeviceCapabilities(new float[] { 2400, 5150 }, new float[] { 2495, 5850 });

            double startHz = _capabilities.FrequencyMin;
            double spanHz = _capabilities.FrequencyMax - startHz;
            _sweepSettings = new SweepSettings((uint)Math.Round(startHz / 1000.0),
                                               (uint)Math.Round(spanHz / DefaultPoints),
                                               DefaultPoints);
        }

        #endregion

        #region Public Properties

        public Guid Id
        {
            get { return StandInId; }
        }

        public string Description
        {
            get { return "Stand-in DBx"; }
        }

        public HardwareVersion Version
        {
            get { return HardwareVersion.WiSpy_DBx; }
        }

        public IDeviceCapabilities Capabilities
        {
            get { return _capabilities; }
        }

        /// <summary>
        /// Used by the next data handler made for the device; a running handler keeps the
        /// settings it started with.
        /// </summary>
        public SweepSettings SweepSettings
        {
            get { return _sweepSettings; }
            set { _sweepSettings = value; }
        }

        #endregion

        #region Internal Members

        internal SweepFile Sweeps
        {
            get { return _sweeps; }
        }

        /// <summary>
        /// The handler now running the device, if any.
        /// </summary>
        internal DeviceDataHandler Handler
        {
            get { lock (_lock) { return _handler; } }
            set { lock (_lock) { _handler = value; } }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stops the handler running the device, which closes its file. A new handler can run
        /// the device again afterwards.
        /// </summary>
        public void Close()
        {
            DeviceDataHandler handler = Handler;
            if (null != handler)
            {
                handler.Stop();
            }
        }

        #endregion
    }
}
