// Stand-in for the Wi-Fi library (RalnoVan.WiFi): scans through the system's wireless API.
using System;
using System.Collections.Generic;

namespace RalnoVan.WiFi
{
    /// <summary>
    /// Lists adapters and scans them through the system's wireless API. A scan's results are
    /// stamped with the scan time and reduced to one access point per MAC address (the strongest
    /// sighting).
    /// </summary>
    public class NetworkScanner : INetworkScanner
    {
        #region Private Fields

        private WirelessAdapterProvider _adapterProvider;

        #endregion

        #region Constructors

        public NetworkScanner(WirelessAdapterProvider adapterProvider)
        {
            if (null == adapterProvider)
            {
                throw new ArgumentNullException("adapterProvider");
            }
            _adapterProvider = adapterProvider;
        }

        #endregion

        #region INetworkScanner Members

        public IList<WirelessAdapter> Adapters
        {
            get { return _adapterProvider.GetAdapters(); }
        }

        public IList<AccessPoint> Scan(WirelessAdapter adapter)
        {
            if (null == adapter)
            {
                throw new ArgumentNullException("adapter");
            }
            IList<AccessPoint> sightings = _adapterProvider.Scan(adapter);
            DateTime scanTime = DateTime.Now;

            List<AccessPoint> result = new List<AccessPoint>(sightings.Count);
            Dictionary<string, int> indexByMac = new Dictionary<string, int>(sightings.Count);
            foreach (AccessPoint ap in sightings)
            {
                ap.LastSeen = scanTime;
                int index;
                if (indexByMac.TryGetValue(ap.MacAddress, out index))
                {
                    if (ap.Rssi > result[index].Rssi)
                    {
                        result[index] = ap;
                    }
                }
                else
                {
                    indexByMac.Add(ap.MacAddress, result.Count);
                    result.Add(ap);
                }
            }
            return result;
        }

        #endregion
    }
}
