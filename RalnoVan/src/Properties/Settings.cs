using System.Configuration;

namespace Ralnovan.UI.Properties
{
    /// <summary>
    /// The user settings of the views in this library, saved per user by Save.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        #region Private Fields

        private static Settings _defaultInstance = (Settings)ApplicationSettingsBase.Synchronized(new Settings());

        #endregion

        #region Public Properties

        /// <summary>
        /// The one shared instance.
        /// </summary>
        public static Settings Default
        {
            get { return _defaultInstance; }
        }

        /// <summary>
        /// How many sweeps the 3D view shows, one grid row each.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public int Number3DRows
        {
            get { return (int)this["Number3DRows"]; }
            set { this["Number3DRows"] = value; }
        }

        /// <summary>
        /// The 3D view's smoothing: 0 off, 1 low, 2 high.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ThreeDSmoothingLevel
        {
            get { return (int)this["ThreeDSmoothingLevel"]; }
            set { this["ThreeDSmoothingLevel"] = value; }
        }

        /// <summary>
        /// Whether the channel bar graph shows its legend.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ChannelBarGraphDisplayLegend
        {
            get { return (bool)this["ChannelBarGraphDisplayLegend"]; }
            set { this["ChannelBarGraphDisplayLegend"] = value; }
        }

        #endregion
    }
}
