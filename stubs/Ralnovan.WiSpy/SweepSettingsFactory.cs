// Stand-in for the radio device library: turns a preset into sweep settings for a device.

using System;

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// Makes sweep settings from presets.
    /// </summary>
    public static class SweepSettingsFactory
    {
        /// <summary>
        /// Selects the first band of the device that holds the whole preset and makes settings
        /// that start at the preset's start, with its step and span / step points (rounded).
        /// </summary>
        /// <exception cref="ArgumentException">The preset fits no band or has no points.</exception>
        public static SweepSettings CreateSettingsFromPresetConfig(IDeviceCapabilities capabilities, PresetConfig config)
        {
            bool fits = false;
            for (int ii = 0; ii < capabilities.NumBands && !fits; ii++)
            {
                capabilities.BandIndex = ii;
                fits = (config.StartFrequencyMhz * 1E6f) >= capabilities.FrequencyMin &&
                       (config.StopFrequencyMhz * 1E6f) <= capabilities.FrequencyMax;
            }
            if (!fits)
            {
                throw new ArgumentException("The preset lies outside every band of the device.", "config");
            }

            double spanKhz = ((double)config.StopFrequencyMhz - config.StartFrequencyMhz) * 1000.0;
            int points = config.StepSizeKhz > 0 ? (int)Math.Round(spanKhz / config.StepSizeKhz) : 0;
            if (points < 1 || points > ushort.MaxValue)
            {
                throw new ArgumentException("The preset's span and step give no usable point count.", "config");
            }

            uint startKhz = (uint)Math.Round(config.StartFrequencyMhz * 1000.0);
            uint stepHz = (uint)Math.Round(config.StepSizeKhz * 1000.0);
            return new SweepSettings(startKhz, stepHz, points);
        }
    }
}
