// Stand-in for the radio device library: the user's stored presets.

using System.Collections.Generic;
using System.Configuration;

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// User-scoped settings holding the preset list, stored as XML by the settings provider.
    /// </summary>
    public sealed class PresetConfigSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// The stored presets; null when none were ever saved.
        /// </summary>
        [UserScopedSetting]
        [SettingsSerializeAs(SettingsSerializeAs.Xml)]
        public List<PresetConfig> PresetConfigList
        {
            get { return (List<PresetConfig>)this["PresetConfigList"]; }
            set { this["PresetConfigList"] = value; }
        }
    }
}
