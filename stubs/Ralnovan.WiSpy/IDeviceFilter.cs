// Stand-in for the radio device library: decides which devices a device manager announces.

namespace Ralnovan.WiSpy
{
    public interface IDeviceFilter
    {
        bool Accepts(Device device);
    }
}
