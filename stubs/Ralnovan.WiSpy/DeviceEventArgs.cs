// Stand-in for the radio device library: the device a registration event is about.

using System;

namespace Ralnovan.WiSpy
{
    public class DeviceEventArgs : EventArgs
    {
        private Device _device;

        public DeviceEventArgs(Device device)
        {
            _device = device;
        }

        public Device Device
        {
            get { return _device; }
        }
    }
}
