// Stand-in for the Wi-Fi library (RalnoVan.WiFi): one access point seen by a scan.
using System;

namespace RalnoVan.WiFi
{
    /// <summary>
    /// A wireless access point as seen by the last scan that found it. The properties are read
    /// only from outside the library; the provider updates a known access point after each scan.
    /// </summary>
    public class AccessPoint
    {
        #region Private Fields

        private string _macAddress;
        private string _ssid;
        private int _channel;
        private int _rssi;
        private string _vendor = string.Empty;
        private DateTime _lastSeen;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an access point; LastSeen is the time of creation.
        /// </summary>
        /// <param name="macAddress">The MAC address, six bytes written with ':' or '-'.</param>
        /// <param name="ssid">The network name (may be empty for a hidden network).</param>
        /// <param name="channel">The channel number.</param>
        /// <param name="rssi">The signal level in dBm.</param>
        /// <exception cref="ArgumentException">The MAC address is not six hex bytes.</exception>
        public AccessPoint(string macAddress, string ssid, int channel, int rssi)
        {
            byte[] bytes;
            if (!MacAddressText.TryParse(macAddress, out bytes))
            {
                throw new ArgumentException("Not a MAC address: " + macAddress, "macAddress");
            }
            _macAddress = MacAddressText.Format(bytes);
            _ssid = (null != ssid) ? ssid : string.Empty;
            _channel = channel;
            _rssi = rssi;
            _lastSeen = DateTime.Now;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The MAC address (BSSID), upper-case bytes separated by ':'.
        /// </summary>
        public string MacAddress
        {
            get { return _macAddress; }
        }

        /// <summary>
        /// The network name.
        /// </summary>
        public string Ssid
        {
            get { return _ssid; }
        }

        /// <summary>
        /// The channel the access point sends on.
        /// </summary>
        public int Channel
        {
            get { return _channel; }
        }

        /// <summary>
        /// The signal level in dBm (negative; closer to 0 is stronger).
        /// </summary>
        public int Rssi
        {
            get { return _rssi; }
        }

        /// <summary>
        /// The maker of the access point's radio, from the MAC's first three bytes; empty when
        /// unknown.
        /// </summary>
        public string Vendor
        {
            get { return _vendor; }
            internal set { _vendor = (null != value) ? value : string.Empty; }
        }

        /// <summary>
        /// When a scan last found this access point.
        /// </summary>
        public DateTime LastSeen
        {
            get { return _lastSeen; }
            internal set { _lastSeen = value; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Takes the name, channel, level and time of a newer sighting of the same access point.
        /// </summary>
        internal void Update(AccessPoint newer)
        {
            _ssid = newer._ssid;
            _channel = newer._channel;
            _rssi = newer._rssi;
            _lastSeen = newer._lastSeen;
        }

        #endregion
    }
}
