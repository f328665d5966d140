// Stand-in for the radio device library: the filter letting through the models this program opens.

using System;

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// Accepts every device of a known model.
    /// </summary>
    public class FilterChanLite : IDeviceFilter
    {
        public bool Accepts(Device device)
        {
            return null != device && Enum.IsDefined(typeof(HardwareVersion), device.Version);
        }
    }
}
