/*
 * Sits between the workspace UI and the WiSpy device layer. It adopts the first device the device
 * manager registers, narrows the saved frequency presets to those that device can sweep, applies
 * the last preset used for that hardware version, and keeps a data handler for the device through
 * a FileHandlerProvider. The constructor loads presets, seeding defaults if too few are saved,
 * before it subscribes to events, so device events find a preset list. _lockObject guards swaps of
 * the current device and its reconfiguration. Files whose name is a known device's GUID are routed
 * to the FileHandler property, and Dispose stops acquisition, detaches handlers and disposes owned
 * providers.
 */
using System;
using System.Diagnostics;
using System.IO;
using RalnoVan.WiFi;
using RalnoVan.Utils;
using RalnoVan;
using Cohiba.Core.Workspace;
using Ralnovan.WiSpy;
using Ralnovan.Core.IO;

namespace Cohiba.Core
{
    /// <summary>
    /// The Application controller coordinates the flow of the application
    /// between the UI and the data.
    /// </summary>
    public class ApplicationController : IApplicationController
    {
        #region Public Events

        public EventHandler ProjectChanged;
        #endregion

        #region Private Fields

        /// <summary>
        /// Shared singleton; Dispose sets it to null, so Start and Stop must not be called
        /// afterwards.
        /// </summary>
        private DeviceManager _deviceManager = null;
        /// <summary>
        /// The one device currently driven; DeviceRegistered assigns it under _lockObject, and
        /// DeviceUnregistered clears it once the manager no longer knows it.
        /// </summary>
        private Device _device = null;
        private FileManager _fileManager;
        /// <summary>
        /// Keeps one IDataHandler per device; RebuildDevice relies on GetHandler producing a fresh
        /// handler after RemoveHandler.
        /// </summary>
        private FileHandlerProvider _handlerProvider;
        private IWorkspace _workspace;
        private IContentView _viewPanel = null;
        private IFileHandler _fileHandler = null;
        private APDataProvider _apDataProvider = null;
        /// <summary>
        /// Every known preset, loaded from settings and possibly extended with defaults.
        /// </summary>
        private PresetConfigCollection _presetConfigs = null;
        /// <summary>
        /// Subset of _presetConfigs that fits the adopted device's bands; rebuilt each time a
        /// device is adopted.
        /// </summary>
        private PresetConfigCollection _deviceConfigs = null;
        private PresetConfigSettings _presetSettings = null;
        /// <summary>
        /// Preset last applied to the device; stays unchanged when no saved preset name matches.
        /// </summary>
        private PresetConfig _currentConfig = null;
        /// <summary>
        /// Guards assignment of _device and the close-and-rehandle sequence in RebuildDevice.
        /// </summary>
        private object _lockObject = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="ApplicationController"/>.
        /// </summary>
        /// <param name="workspace">The UI for the application.</param>
        public ApplicationController(IWorkspace workspace, IContentView viewPanel)
        {
            _workspace = workspace;
            _viewPanel = viewPanel;

            _deviceManager = Singleton<DeviceManager>.Instance;
            _deviceManager.Filter = new FilterChanLite();  // Only open ChanAlyzer Lite

            _fileManager = Singleton<FileManager>.Instance;
            string tempDir = Path.GetTempPath();
            if(null != tempDir && tempDir != string.Empty)
            {  // as of version 2.2.3 of the service, not setting the default path causes errors
                _fileManager.DefaultPath = tempDir;  
            }
            _handlerProvider = new FileHandlerProvider();

            // Presets must be loaded before RegisterEvents, because DeviceRegistered filters
            // _presetConfigs as soon as a device arrives.
            LoadPresets();

            // Setup the event handling
            RegisterEvents();
        }

        #endregion

        #region Public Properties

        public IWorkspace Workspace
        {
            get { return _workspace; }
        }

        public IDeviceManager DeviceManager
        {
            get { return _deviceManager; }
        }

        public APDataProvider APDataProvider
        {
            get { return _apDataProvider; }
            set { _apDataProvider = value; }
        }

        public IFileHandler FileHandler
        {
            get { return _fileHandler; }
            set { _fileHandler = value; }
        }

        public PresetConfigCollection DeviceConfigs
        {
            get { return _deviceConfigs; }
        }

        public PresetConfig CurrentConfig
        {
            get { return _currentConfig; }
        }

        #endregion

        #region Start/Stop

        /// <summary>
        /// Starts the data acquisition.
        /// </summary>
        public void Start()
        {
            // Acquisition belongs to the shared device manager; this controller adds nothing
            // around it.
            _deviceManager.Start();                 
        }

        /// <summary>
        /// Stops the data acquisition
        /// </summary>
        public void Stop()
        {
            _deviceManager.Stop();
        }

        #endregion

        #region Public Methods

        public void OpenDevice(Device device)
        {

        }

        public void CloseDevice(Device device)
        {

        }

        /// <summary>
        /// Configures the underlying hardware.
        /// </summary>
        /// <param name="config">The new config to use.</param>
        public void ConfigureHardware(PresetConfig config)
        {
            // Under the device lock, so an unplugged device cannot be dropped half way through.
            lock (_lockObject)
            if (!(null == _device))
            {
                _currentConfig = config;
                // New sweep settings are built from the device's capabilities and assigned before
                // RebuildDevice, so the replacement handler is created against them.
                _device.SweepSettings = SweepSettingsFactory.CreateSettingsFromPresetConfig(_device.Capabilities, config);
                RebuildDevice();  // settings changed remove handler and create a new one
                // The chosen preset name is stored per hardware version and read back by
                // SetConfigToLastUsedConfig on the next registration; WiSpy V1 is not recorded
                // here because its preset comes from the WiSpyV1Config setting.
                switch (_device.Version)
                {
                    case HardwareVersion.WiSpy_2_4i:
                        {
                            Cohiba.Properties.Settings.Default.WiSpy24iConfig = config.Name;
                            break;
                        }
                    case HardwareVersion.WiSpy_DBx:
                        {
                            Cohiba.Properties.Settings.Default.WiSpyDbxConfig = config.Name;
                            break;
                        }
                    case HardwareVersion.WiSpy_900x:
                        {
                            Cohiba.Properties.Settings.Default.WiSpy900xConfig = config.Name;
                            break;
                        }
                    case HardwareVersion.WiSpy_24x:
                        {
                            Cohiba.Properties.Settings.Default.WiSpy24xConfig = config.Name;
                            break;
                        }
                    default:
                        break;
                }
                // Save runs for every version, including those with no stored name, and writes all
                // pending setting changes.
                Cohiba.Properties.Settings.Default.Save();
            }
        }
        #endregion

        #region Private Methods

        private void RegisterEvents()
        {
            _deviceManager.DeviceRegistered += new EventHandler<DeviceEventArgs>(DeviceRegistered);
            _deviceManager.DeviceUnregistered += new EventHandler<DeviceEventArgs>(DeviceUnregistered);
            _fileManager.FileAdded += FileAdded;
            _fileManager.FileRemoved += FileRemoved;
        }

        private void UnregisterEvents()
        {
            // These new delegate instances still detach the ones added in RegisterEvents, because
            // delegates with the same target and method compare equal.
            _deviceManager.DeviceRegistered -= new EventHandler<DeviceEventArgs>(DeviceRegistered);
            _deviceManager.DeviceUnregistered -= new EventHandler<DeviceEventArgs>(DeviceUnregistered);
            _fileManager.FileAdded -= FileAdded;
            _fileManager.FileRemoved -= FileRemoved;
 
        }

        private void DeviceRegistered(object sender, DeviceEventArgs e)
        {
            // Only the first device is adopted; later registrations are ignored while _device is
            // set, until DeviceUnregistered clears it.
            if(null == _device)
            {
                lock(_lockObject)
                {
                    _device = e.Device;
                    // Order matters: the config list is filtered before the last-used name is
                    // looked up in it, and sweep settings are applied before GetHandler is asked
                    // for the device's handler.
                    FilterDeviceConfigs(_device);
                    SetConfigToLastUsedConfig();
                    _handlerProvider.GetHandler(_device);
                }
                _workspace.Title = _device.Description + " - " + ResourceService.GetString("ChanalyzerLite");
            }
        }

        private void DeviceUnregistered(object sender, DeviceEventArgs e)
        {
            // The handler for whichever device left is removed, even if it is not the adopted one.
            _handlerProvider.RemoveHandler(e.Device);

            if(null != _device)
            {
                // _device is dropped only if the manager no longer finds its Id; unplugging some
                // other device leaves it in place.
                Device dev = _deviceManager.FindDevice(_device.Id);
                if(null == dev)
                {
                    lock(_lockObject)
                    {
                        _device = null;
                    }
                   _workspace.Title = ResourceService.GetString("ChanalyzerLite");
                }
            }
        }

        private void FileAdded(object sender, FileEventArgs e)
        {
            // Files are matched to devices by name: the name without extension must parse as a
            // device GUID, or the file is ignored.
            Device device = FindDeviceFromFileName(e.File.FullName);
            if(null == device)
            {
                return;
            }
            // The FileHandler property must have been assigned before files arrive.
            _fileHandler.File = e.File;
            _workspace.OnActiveDeviceChanged(device);
        }

        private void FileRemoved(object sender, FileEventArgs e)
        {
            // Any removal clears the handler's file, whichever file was removed.
            _fileHandler.File = null;   
        }
    
        private void RebuildDevice()
        {
            lock(_lockObject)
            {
                // ConfigureHardware calls this while already holding _lockObject; C# locks are
                // re-entrant on the same thread, so the nested lock does not block.
                _device.Close();
                // Fetching, removing and fetching again replaces the device's handler; the assert
                // checks that a different instance came back.
                IDataHandler oldHandler = _handlerProvider.GetHandler(_device);
                _handlerProvider.RemoveHandler(_device);
                IDataHandler newHandler = _handlerProvider.GetHandler(_device);
                Debug.Assert(oldHandler != newHandler); // we must have a new handler!!
            }
        }

        private Device FindDeviceFromFileName(string fileName)
        {
            Device device = null;
            // For example, readme.txt yields readme, which is not a GUID, so the Guid constructor
            // throws, the catch swallows it and null is returned.
            string guidString = Path.GetFileNameWithoutExtension(fileName);
            try
            {
                Guid deviceGuid = new Guid(guidString);
                device = _deviceManager.FindDevice(deviceGuid);
            }
            catch
            {
                // do nothing;
            }
            return device;
        }

        private void FilterDeviceConfigs(Device device)
        {
            // A new collection is made each time, so presets offered for a previously adopted
            // device do not carry over.
            _deviceConfigs = new PresetConfigCollection();
            IDeviceCapabilities capabilities = device.Capabilities;
            if (device.Version == HardwareVersion.WiSpy_V1)
            {
                // WiSpy V1 is offered only the single preset named in its setting, with no
                // frequency check.
                _deviceConfigs.Add(_presetConfigs[Cohiba.Properties.Settings.Default.WiSpyV1Config]);
            }
            else
            {
                foreach(PresetConfig config in _presetConfigs)
                {
                    // A preset is kept if its whole range fits inside any one band, with MHz
                    // scaled by 1E6 to compare in Hz; for example, 902-928 MHz becomes 902e6 to
                    // 928e6 and is kept when some band has FrequencyMin at most 902e6 and
                    // FrequencyMax at least 928e6.
                    for(int ii=0; ii < capabilities.NumBands; ii++)
                    {
                        // BandIndex selects the band that FrequencyMin and FrequencyMax describe,
                        // and it is left at the last band tested.
                        capabilities.BandIndex = ii;
                        if((config.StartFrequencyMhz * 1E6f) >= capabilities.FrequencyMin &&
                           (config.StopFrequencyMhz * 1E6f) <= capabilities.FrequencyMax)
                        {
                            _deviceConfigs.Add(config);
                            // Stops testing further bands so a preset is added at most once.
                            break;
                        }
                    }
                }
            }
        }

        private void LoadPresets()
        {
            _presetSettings = new PresetConfigSettings();
            _presetSettings.Reload();
            _presetConfigs = new PresetConfigCollection(_presetSettings.PresetConfigList);

            // Fewer than seven saved presets triggers seeding; the defaults are appended to
            // whatever was loaded, not substituted for it.
            if (_presetConfigs.Count < 7)
                BuildPresetListFromScratch();
        }

        private void BuildPresetListFromScratch()
        {  
            _presetConfigs.Add(new PresetConfig("300-348 MHz Band", 300, 348, 187.500f, 214.268f, 4));
            _presetConfigs.Add(new PresetConfig("391-464 MHz Band", 391, 463.839f, 285.645f, 300, 4));
            _presetConfigs.Add(new PresetConfig("862-870 MHz Band", 862, 870.200f, 38, 53.400f, 4));
            _presetConfigs.Add(new PresetConfig("902-928 MHz Band", 902, 928, 102, 125, 4));
            _presetConfigs.Add(new PresetConfig("Full 2.4 GHz Band", 2400, 2495, 372.800f, 420, 4));
            _presetConfigs.Add(new PresetConfig("Full 5 GHz Band", 5160, 5835, 1497.070f, 428, 4));
            _presetConfigs.Add(new PresetConfig("UNII Low/Mid (ch. 36-64)", 5150, 5350, 748.535f, 428, 4));
            _presetConfigs.Add(new PresetConfig("UNII Intl. (ch. 100-140)", 5470, 5725, 1122.070f, 428, 4));
            _presetConfigs.Add(new PresetConfig("UNII Upper (ch. 149-165)", 5725, 5835, 375.000f, 428, 4));
            
            // The extended list is written back so later runs load it from settings.
            _presetSettings.PresetConfigList = _presetConfigs.List;
            _presetSettings.Save();
        }

        private void SetConfigToLastUsedConfig()
        {
            PresetConfig config = null;
            switch (_device.Version)
            {
                case HardwareVersion.WiSpy_2_4i:
                    {
                        // The saved name is looked up only among the presets filtered for this
                        // device.
                        config = _deviceConfigs[Cohiba.Properties.Settings.Default.WiSpy24iConfig];
                        break;
                    }
                case HardwareVersion.WiSpy_DBx:
                    {
                        config = _deviceConfigs[Cohiba.Properties.Settings.Default.WiSpyDbxConfig];
                        break;
                    }
                case HardwareVersion.WiSpy_900x:
                    {
                        config = _deviceConfigs[Cohiba.Properties.Settings.Default.WiSpy900xConfig];
                        break;
                    }
                case HardwareVersion.WiSpy_24x:
                    {
                        config = _deviceConfigs[Cohiba.Properties.Settings.Default.WiSpy24xConfig];
                        break;
                    }
                case HardwareVersion.WiSpy_V1:
                    {
                        config = _deviceConfigs[Cohiba.Properties.Settings.Default.WiSpyV1Config];
                        break;
                    }
                default:
                    break;
            }

            // With no matching preset, the device keeps its existing sweep settings and
            // CurrentConfig is unchanged.
            if (!(null == config))
            {
                _device.SweepSettings = SweepSettingsFactory.CreateSettingsFromPresetConfig(_device.Capabilities, config);
                _currentConfig = config;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Acquisition stops before handlers are detached; each reference is nulled so a second
            // Dispose skips what was already released.
            if (null != _deviceManager)
            {
                _deviceManager.Stop();
                UnregisterEvents();
                _deviceManager = null;
            }

            if (null != _handlerProvider)
            {
                // The handler provider, file handler and AP data provider are all disposed here,
                // even when they were assigned through properties.
                _handlerProvider.Dispose();
                _handlerProvider = null;
            }

            if (null != _fileHandler)
            {
                _fileHandler.Dispose();
                _fileHandler = null;
            }

            if (null != _apDataProvider)
            {
                _apDataProvider.Dispose();
                _apDataProvider = null;
            }
        }

        #endregion
    }
}
