// Stand-in for the radio device library: the device models it knows.

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// The device models. The numbers are the ones written to a data file's header.
    /// </summary>
    public enum HardwareVersion
    {
        WiSpy_V1 = 1,
        WiSpy_2_4i = 2,
        WiSpy_24x = 3,
        WiSpy_DBx = 4,
        WiSpy_900x = 5
    }
}
