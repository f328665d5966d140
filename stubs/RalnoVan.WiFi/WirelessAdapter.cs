// Stand-in for the Wi-Fi library (RalnoVan.WiFi): a wireless network adapter that can scan.
using System;

namespace RalnoVan.WiFi
{
    /// <summary>
    /// A wireless network adapter, as listed by the scanner. ToString gives the name, so a
    /// drop-down can show adapters directly.
    /// </summary>
    public class WirelessAdapter
    {
        #region Private Fields

        private string _name;

        #endregion

        #region Constructors

        internal WirelessAdapter(string name)
        {
            _name = name;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The adapter's name as the system shows it.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            return _name;
        }

        #endregion
    }
}
