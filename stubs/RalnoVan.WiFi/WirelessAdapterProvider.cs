// Stand-in for the system's wireless API: one adapter, "Stand-in Wi-Fi adapter", present only when
// STANDIN_SCAN_FILE names a readable file; each scan re-reads that file, one access point a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace RalnoVan.WiFi
{
    /// <summary>
    /// Gives the system's wireless adapters and their raw scan results. This machine has no radio,
    /// so the one adapter listed here reads its scan from the text file named by the environment
    /// variable STANDIN_SCAN_FILE: one access point a line, written "MAC,SSID,channel,RSSI dBm"
    /// (for example "00:1A:2B:3C:4D:5E,HomeNet,6,-40"). Lines that do not read that way, such as
    /// blank lines or comments, are skipped.
    /// </summary>
    public class WirelessAdapterProvider
    {
        #region Private Fields

        private const string ScanFileVariable = "STANDIN_SCAN_FILE";
        private const string AdapterName = "Stand-in Wi-Fi adapter";

        /// <summary>
        /// The one adapter, kept so every listing gives the same instance.
        /// </summary>
        private WirelessAdapter _adapter = new WirelessAdapter(AdapterName);

        #endregion

        #region Public Methods

        /// <summary>
        /// The adapters present now: the stand-in adapter when STANDIN_SCAN_FILE names a readable
        /// file, none otherwise.
        /// </summary>
        public IList<WirelessAdapter> GetAdapters()
        {
            List<WirelessAdapter> adapters = new List<WirelessAdapter>(1);
            string path = Environment.GetEnvironmentVariable(ScanFileVariable);
            if (!string.IsNullOrEmpty(path) && IsReadable(path))
            {
                adapters.Add(_adapter);
            }
            return adapters;
        }

        /// <summary>
        /// Scans on the adapter: reads the scan file again and returns one access point for each
        /// well-formed line, in file order.
        /// </summary>
        /// <exception cref="ArgumentException">The adapter is not one this provider listed.</exception>
        /// <exception cref="IOException">STANDIN_SCAN_FILE is unset or its file can't be read.</exception>
        public IList<AccessPoint> Scan(WirelessAdapter adapter)
        {
            if (adapter != _adapter)
            {
                throw new ArgumentException("Unknown wireless adapter.", "adapter");
            }
            string path = Environment.GetEnvironmentVariable(ScanFileVariable);
            if (string.IsNullOrEmpty(path))
            {
                throw new IOException(ScanFileVariable + " is not set.");
            }

            List<AccessPoint> found = new List<AccessPoint>();
            foreach (string line in File.ReadAllLines(path))
            {
                AccessPoint ap = ParseLine(line);
                if (null != ap)
                {
                    found.Add(ap);
                }
            }
            return found;
        }

        #endregion

        #region Private Methods

        private static bool IsReadable(string path)
        {
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads "MAC,SSID,channel,RSSI dBm"; the SSID is everything between the first and the
        /// last two commas, so it may hold commas itself. Returns null for a malformed line.
        /// </summary>
        private static AccessPoint ParseLine(string line)
        {
            int firstComma = line.IndexOf(',');
            int lastComma = line.LastIndexOf(',');
            if (firstComma < 0 || lastComma <= firstComma)
            {
                return null;
            }
            int channelComma = line.LastIndexOf(',', lastComma - 1);
            if (channelComma <= firstComma)
            {
                return null;
            }

            string mac = line.Substring(0, firstComma).Trim();
            string ssid = line.Substring(firstComma + 1, channelComma - firstComma - 1).Trim();
            string channelText = line.Substring(channelComma + 1, lastComma - channelComma - 1).Trim();
            string rssiText = line.Substring(lastComma + 1).Trim();
            if (rssiText.EndsWith("dBm", StringComparison.OrdinalIgnoreCase))
            {
                rssiText = rssiText.Substring(0, rssiText.Length - 3).Trim();
            }

            byte[] macBytes;
            int channel;
            int rssi;
            if (!MacAddressText.TryParse(mac, out macBytes)
                || !int.TryParse(channelText, NumberStyles.Integer, CultureInfo.InvariantCulture, out channel)
                || !int.TryParse(rssiText, NumberStyles.Integer, CultureInfo.InvariantCulture, out rssi)
                || channel < 1 || channel > 200
                || rssi > 0 || rssi < -150)
            {
                return null;
            }
            return new AccessPoint(mac, ssid, channel, rssi);
        }

        #endregion
    }
}
