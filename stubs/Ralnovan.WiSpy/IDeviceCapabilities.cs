// Stand-in for the radio device library: what a device can sweep.

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// The bands a device can sweep. FrequencyMin and FrequencyMax are those of the band chosen
    /// with BandIndex.
    /// </summary>
    public interface IDeviceCapabilities
    {
        int NumBands { get; }

        /// <summary>
        /// The band whose limits FrequencyMin and FrequencyMax report, from 0 to NumBands - 1.
        /// </summary>
        int BandIndex { get; set; }

        /// <summary>
        /// Lowest frequency of the selected band, in Hz.
        /// </summary>
        float FrequencyMin { get; }

        /// <summary>
        /// Highest frequency of the selected band, in Hz.
        /// </summary>
        float FrequencyMax { get; }
    }
}
