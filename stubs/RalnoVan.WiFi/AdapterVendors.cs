// Stand-in for the Wi-Fi library (RalnoVan.WiFi): names the maker of a MAC address from oui.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace RalnoVan.WiFi
{
    /// <summary>
    /// Looks up the maker of a network adapter from the first three bytes of its MAC address (the
    /// OUI), using the IEEE's oui.txt list.
    /// </summary>
    public class AdapterVendors
    {
        #region Private Fields

        /// <summary>
        /// Vendor names by OUI, written as six upper-case hex digits ("001A2B").
        /// </summary>
        private Dictionary<string, string> _vendors = new Dictionary<string, string>();

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the vendors from a file in the IEEE oui.txt form, where each assignment has a
        /// line like "00-1A-2B   (hex)		Vendor Name"; every other line is ignored. Entries are
        /// added to those already loaded (a later one replaces an earlier one for the same OUI).
        /// </summary>
        /// <param name="path">The file to read.</param>
        /// <exception cref="IOException">The file can't be read (also UnauthorizedAccessException,
        /// ArgumentException and the other exceptions of File.ReadAllLines).</exception>
        public void LoadFromOui(string path)
        {
            string[] lines = File.ReadAllLines(path);
            foreach (string line in lines)
            {
                int hexMark = line.IndexOf("(hex)", StringComparison.OrdinalIgnoreCase);
                if (hexMark < 0)
                {
                    continue;
                }
                string[] parts = line.Substring(0, hexMark).Trim().Split('-');
                string vendor = line.Substring(hexMark + 5).Trim();
                byte b0, b1, b2;
                if (parts.Length != 3
                    || !TryParseByte(parts[0], out b0)
                    || !TryParseByte(parts[1], out b1)
                    || !TryParseByte(parts[2], out b2))
                {
                    continue;
                }
                _vendors[MacAddressText.OuiKey(b0, b1, b2)] = vendor;
            }
        }

        /// <summary>
        /// The vendor of a MAC address (six hex bytes separated by ':' or '-'), or an empty string
        /// when the OUI is not listed or the text is not a MAC address.
        /// </summary>
        public string GetVendor(string macAddress)
        {
            byte[] bytes;
            string vendor;
            if (MacAddressText.TryParse(macAddress, out bytes)
                && _vendors.TryGetValue(MacAddressText.OuiKey(bytes[0], bytes[1], bytes[2]), out vendor))
            {
                return vendor;
            }
            return string.Empty;
        }

        #endregion

        #region Private Methods

        private static bool TryParseByte(string text, out byte value)
        {
            value = 0;
            return text.Length == 2
                && byte.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
        }

        #endregion
    }
}
