// Stand-in for the radio device library: the acquisition service's device registry.

using System;

namespace Ralnovan.WiSpy
{
    public interface IDeviceManager
    {
        event EventHandler<DeviceEventArgs> DeviceRegistered;
        event EventHandler<DeviceEventArgs> DeviceUnregistered;

        /// <summary>
        /// Only devices it accepts are registered; null accepts every device.
        /// </summary>
        IDeviceFilter Filter { get; set; }

        void Start();
        void Stop();

        /// <summary>
        /// The registered device with this id, or null.
        /// </summary>
        Device FindDevice(Guid id);
    }
}
