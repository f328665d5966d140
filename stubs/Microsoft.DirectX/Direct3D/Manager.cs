// Stand-in for the DirectX managed library: the list of display adapters and what they can do.

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// Reports one adapter (number 0), which does transform and lighting in hardware.
    /// </summary>
    public sealed class Manager
    {
        private Manager()
        {
        }

        public static AdapterInformation[] Adapters
        {
            get { return new AdapterInformation[] { new AdapterInformation(0) }; }
        }

        public static Caps GetDeviceCaps(int adapter, DeviceType deviceType)
        {
            return new Caps(new DeviceCaps(true));
        }
    }

    /// <summary>
    /// One display adapter.
    /// </summary>
    public sealed class AdapterInformation
    {
        private int _adapter;

        internal AdapterInformation(int adapter)
        {
            _adapter = adapter;
        }

        /// <summary>
        /// The adapter's number, as passed to Manager.GetDeviceCaps and the Device constructor.
        /// </summary>
        public int Adapter
        {
            get { return _adapter; }
        }
    }

    /// <summary>
    /// What a device type on an adapter can do.
    /// </summary>
    public struct Caps
    {
        private DeviceCaps _deviceCaps;

        internal Caps(DeviceCaps deviceCaps)
        {
            _deviceCaps = deviceCaps;
        }

        public DeviceCaps DeviceCaps
        {
            get { return _deviceCaps; }
        }
    }

    /// <summary>
    /// The device capability flags.
    /// </summary>
    public struct DeviceCaps
    {
        private bool _supportsHardwareTransformAndLight;

        internal DeviceCaps(bool supportsHardwareTransformAndLight)
        {
            _supportsHardwareTransformAndLight = supportsHardwareTransformAndLight;
        }

        public bool SupportsHardwareTransformAndLight
        {
            get { return _supportsHardwareTransformAndLight; }
        }
    }
}
