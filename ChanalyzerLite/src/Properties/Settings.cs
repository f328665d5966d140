/*
 * Holds the main window's user-scoped settings in one shared instance, wrapped by Synchronized so
 * that calls from several threads are serialized. Each property reads and writes the base indexer
 * under its own name. Until a value has been saved, it falls back to the string in its
 * DefaultSettingValue, converted to the property's type.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace Chanalyzer.Lite.Properties
{
    /// <summary>
    /// User settings of the main window, kept across runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Built once, when the class is first used; the cast back to Settings lets Default expose
        /// the typed properties.
        /// </summary>
        private static Settings _default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return _default; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool Enable3D
        {
            // The indexer key must match the property name, because settings are looked up by
            // property name; a key that matches no property throws
            // SettingsPropertyNotFoundException.
            get { return (bool)this["Enable3D"]; }
            set { this["Enable3D"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("895, 550")]
        public Size WindowSize
        {
            get { return (Size)this["WindowSize"]; }
            set { this["WindowSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public FormWindowState WindowState
        {
            get { return (FormWindowState)this["WindowState"]; }
            set { this["WindowState"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultLayout
        {
            get { return (string)this["DefaultLayout"]; }
            set { this["DefaultLayout"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2000-01-01")]
        public DateTime NextUpdateCheck
        {
            get { return (DateTime)this["NextUpdateCheck"]; }
            set { this["NextUpdateCheck"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string IgnoreUpdateVersion
        {
            get { return (string)this["IgnoreUpdateVersion"]; }
            set { this["IgnoreUpdateVersion"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("WiFi")]
        public string DisplayContext
        {
            get { return (string)this["DisplayContext"]; }
            set { this["DisplayContext"] = value; }
        }
    }
}
