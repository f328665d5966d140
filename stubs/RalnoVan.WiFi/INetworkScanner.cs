// Stand-in for the Wi-Fi library (RalnoVan.WiFi): lists wireless adapters and scans one.
using System;
using System.Collections.Generic;

namespace RalnoVan.WiFi
{
    /// <summary>
    /// Finds the wireless adapters and the access points one of them can hear.
    /// </summary>
    public interface INetworkScanner
    {
        /// <summary>
        /// The wireless adapters present now (an empty list when there is none).
        /// </summary>
        IList<WirelessAdapter> Adapters { get; }

        /// <summary>
        /// Runs one scan on the adapter and returns the access points it found, one per MAC
        /// address, each with LastSeen set to the time of the scan.
        /// </summary>
        /// <exception cref="System.IO.IOException">The adapter could not be scanned.</exception>
        IList<AccessPoint> Scan(WirelessAdapter adapter);
    }
}
