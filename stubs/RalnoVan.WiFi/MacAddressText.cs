// Stand-in for the Wi-Fi library (RalnoVan.WiFi): reads and writes MAC addresses as text.
using System;
using System.Globalization;
using System.Text;

namespace RalnoVan.WiFi
{
    /// <summary>
    /// Reads MAC addresses written as six two-digit hex bytes separated by ':' or '-', and writes
    /// them upper-case separated by ':'.
    /// </summary>
    internal static class MacAddressText
    {
        private static readonly char[] Separators = new char[] { ':', '-' };

        /// <summary>
        /// Reads a MAC address; false when the text is not six hex bytes.
        /// </summary>
        internal static bool TryParse(string text, out byte[] bytes)
        {
            bytes = null;
            if (null == text)
            {
                return false;
            }
            string[] parts = text.Trim().Split(Separators);
            if (parts.Length != 6)
            {
                return false;
            }
            byte[] result = new byte[6];
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length != 2
                    || !byte.TryParse(parts[i], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result[i]))
                {
                    return false;
                }
            }
            bytes = result;
            return true;
        }

        /// <summary>
        /// Writes a MAC address as "00:1A:2B:3C:4D:5E".
        /// </summary>
        internal static string Format(byte[] bytes)
        {
            StringBuilder text = new StringBuilder(17);
            for (int i = 0; i < bytes.Length; i++)
            {
                if (i > 0)
                {
                    text.Append(':');
                }
                text.Append(bytes[i].ToString("X2", CultureInfo.InvariantCulture));
            }
            return text.ToString();
        }

        /// <summary>
        /// The first three bytes (the OUI) as six upper-case hex digits, e.g. "001A2B".
        /// </summary>
        internal static string OuiKey(byte b0, byte b1, byte b2)
        {
            return b0.ToString("X2", CultureInfo.InvariantCulture)
                + b1.ToString("X2", CultureInfo.InvariantCulture)
                + b2.ToString("X2", CultureInfo.InvariantCulture);
        }
    }
}
