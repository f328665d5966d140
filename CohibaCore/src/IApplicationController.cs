using System;
using RalnoVan.WiFi;
using Cohiba.Core.Workspace;
using Ralnovan.WiSpy;
using Ralnovan.Core.IO;

namespace Cohiba.Core
{
    /// <summary>
    /// Interface implemented by the controller that coordinates the application.
    /// </summary>
    public interface IApplicationController : IDisposable
    {
        /// <summary>
        /// The workspace this controller serves.
        /// </summary>
        IWorkspace Workspace { get; }

        IDeviceManager DeviceManager { get; }

        APDataProvider APDataProvider { get; set; }

        IFileHandler FileHandler { get; set; }

        /// <summary>
        /// Presets the current device can use; null until a device registers.
        /// </summary>
        PresetConfigCollection DeviceConfigs { get; }

        PresetConfig CurrentConfig { get; }

        void Start();

        void Stop();

        void OpenDevice(Device device);

        void CloseDevice(Device device);

        void ConfigureHardware(PresetConfig config);
    }
}
