// Stand-in for the radio acquisition service: a device's data handler, as FileHandlerProvider
// hands it out.

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// Runs one device into its file from creation until FileHandlerProvider.RemoveHandler or
    /// Device.Close. The program only keeps and compares handlers, so nothing more is exposed.
    /// </summary>
    public interface IDataHandler
    {
    }
}
