/*
 * Keeps, per user, the name of the last preset chosen for each device model in the application
 * settings store. Each property reads and writes the base class's indexer under its own name, and
 * the attribute supplies the value returned until another has been stored.
 */
using System.Configuration;

namespace Cohiba.Properties
{
    /// <summary>
    /// User settings of the core: the last preset used for each device model.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that reads and writes from several threads are
        /// serialized, and Default hands out that shared wrapper.
        /// </summary>
        private static Settings _default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return _default; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Full 2.4 GHz Band")]
        public string WiSpy24iConfig
        {
            // The indexer key must match the property's name exactly, because the base class finds
            // the setting by the attributed property's name; a misspelt key throws at run time.
            get { return (string)this["WiSpy24iConfig"]; }
            set { this["WiSpy24iConfig"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Full 2.4 GHz Band")]
        public string WiSpyDbxConfig
        {
            get { return (string)this["WiSpyDbxConfig"]; }
            set { this["WiSpyDbxConfig"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("902-928 MHz Band")]
        public string WiSpy900xConfig
        {
            get { return (string)this["WiSpy900xConfig"]; }
            set { this["WiSpy900xConfig"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Full 2.4 GHz Band")]
        public string WiSpy24xConfig
        {
            get { return (string)this["WiSpy24xConfig"]; }
            set { this["WiSpy24xConfig"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Full 2.4 GHz Band")]
        public string WiSpyV1Config
        {
            get { return (string)this["WiSpyV1Config"]; }
            set { this["WiSpyV1Config"] = value; }
        }
    }
}
