/*
 * Carries the Device that became active to an event's handlers; the device is set at construction
 * and read-only afterwards.
 */
using System;
using Ralnovan.WiSpy;

namespace Cohiba
{
    public class ActiveDeviceChangedEventArgs : EventArgs
    {
        private Device _device = null;

        // Constructors
        // ------------
        public ActiveDeviceChangedEventArgs(Device device)
        {
            _device = device;
        }

        // Public Properties
        // -------------------------        
        public Device Device
        {
            get { return _device; }
        }
    }
}
