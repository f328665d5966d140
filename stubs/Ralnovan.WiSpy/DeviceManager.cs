// Stand-in for the radio acquisition service: finds the stand-in device and announces it.

using System;
using System.Collections.Generic;
using RalnoVan.Utils;

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// Start registers one stand-in device when the environment variable STANDIN_SWEEP_FILE
    /// names a readable file holding at least one sweep, and none otherwise (as with nothing
    /// plugged in). Stop unregisters and closes it. Events are raised on the calling thread.
    /// </summary>
    public class DeviceManager : Singleton<DeviceManager>, IDeviceManager
    {
        #region Constants

        public const string SweepFileVariable = "STANDIN_SWEEP_FILE";

        #endregion

        #region Public Events

        public event EventHandler<DeviceEventArgs> DeviceRegistered;
        public event EventHandler<DeviceEventArgs> DeviceUnregistered;

        #endregion

        #region Private Fields

        private IDeviceFilter _filter = null;
        private List<Device> _devices = new List<Device>();
        private bool _started = false;
        private object _lock = new object();

        #endregion

        #region Public Properties

        public IDeviceFilter Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        #endregion

        #region Public Methods

        public void Start()
        {
            Device device = null;
            lock (_lock)
            {
                if (_started)
                {
                    return;
                }
                _started = true;

                string path = Environment.GetEnvironmentVariable(SweepFileVariable);
                SweepFile sweeps = string.IsNullOrEmpty(path) ? null : SweepFile.Load(path);
                if (null != sweeps)
                {
                    device = new Device(sweeps);
                    if (null != _filter && !_filter.Accepts(device))
                    {
                        device = null;
                    }
                    else
                    {
                        _devices.Add(device);
                    }
                }
            }

            EventHandler<DeviceEventArgs> registered = DeviceRegistered;
            if (null != device && null != registered)
            {
                registered(this, new DeviceEventArgs(device));
            }
        }

        /// <summary>
        /// Each device is forgotten before its DeviceUnregistered, then closed.
        /// </summary>
        public void Stop()
        {
            Device[] devices;
            lock (_lock)
            {
                if (!_started)
                {
                    return;
                }
                _started = false;
                devices = _devices.ToArray();
                _devices.Clear();
            }

            foreach (Device device in devices)
            {
                EventHandler<DeviceEventArgs> unregistered = DeviceUnregistered;
                if (null != unregistered)
                {
                    unregistered(this, new DeviceEventArgs(device));
                }
                device.Close();
            }
        }

        public Device FindDevice(Guid id)
        {
            lock (_lock)
            {
                foreach (Device device in _devices)
                {
                    if (device.Id == id)
                    {
                        return device;
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
