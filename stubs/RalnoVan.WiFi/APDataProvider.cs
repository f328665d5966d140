// Stand-in for the Wi-Fi library (RalnoVan.WiFi): scans the selected adapter every few seconds and
// keeps a bindable list of the access points it hears.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using RalnoVan.Utils;

namespace RalnoVan.WiFi
{
    /// <summary>
    /// Keeps the access points heard by the selected adapter. Selecting an adapter starts
    /// scanning it at once and again every three seconds; after each scan AccessPoints gains the
    /// new MAC addresses, updates the known ones, loses the ones the scan did not find, and
    /// ScanCompleted is raised.
    /// </summary>
    /// <remarks>
    /// Scans run on a thread-pool thread. Once the parent control has a handle, AccessPoints is
    /// changed and ScanCompleted raised on the parent's thread; before that, on the scanning
    /// thread.
    /// </remarks>
    public class APDataProvider : IDisposable
    {
        #region Public Events

        /// <summary>
        /// Raised after each scan, once AccessPoints holds its results.
        /// </summary>
        public event EventHandler ScanCompleted;

        #endregion

        #region Private Fields

        /// <summary>
        /// Time between the end of one scan and the start of the next, in milliseconds.
        /// </summary>
        private const int ScanInterval = 3000;

        private INetworkScanner _scanner;
        private Control _parent;
        private AdapterVendors _vendors;
        private BindingCollection<AccessPoint> _accessPoints;
        private WirelessAdapter _selectedAdapter = null;
        private System.Threading.Timer _timer;
        private volatile bool _disposed = false;
        /// <summary>
        /// Guards changes to AccessPoints made off the parent's thread.
        /// </summary>
        private readonly object _updateLock = new object();

        private delegate void ApplyScanHandler(WirelessAdapter adapter, IList<AccessPoint> found);

        #endregion

        #region Constructors

        /// <param name="scanner">Lists the adapters and scans them.</param>
        /// <param name="parent">The control on whose thread AccessPoints changes (may be null).</param>
        /// <param name="vendors">Names the vendor of each access point (may be null).</param>
        public APDataProvider(INetworkScanner scanner, Control parent, AdapterVendors vendors)
        {
            if (null == scanner)
            {
                throw new ArgumentNullException("scanner");
            }
            _scanner = scanner;
            _parent = parent;
            _vendors = vendors;
            _accessPoints = new BindingCollection<AccessPoint>(parent);
            _timer = new System.Threading.Timer(new TimerCallback(OnTimer), null, Timeout.Infinite, Timeout.Infinite);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The wireless adapters present now.
        /// </summary>
        public IList<WirelessAdapter> Adapters
        {
            get { return _scanner.Adapters; }
        }

        /// <summary>
        /// The adapter being scanned, or null for none. Setting another adapter empties
        /// AccessPoints and starts scanning the new one at once; null stops scanning.
        /// </summary>
        public WirelessAdapter SelectedAdapter
        {
            get { return _selectedAdapter; }
            set
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }
                if (value == _selectedAdapter)
                {
                    return;
                }
                lock (_updateLock)
                {
                    _selectedAdapter = value;
                    _accessPoints.Clear();
                }
                if (null != value)
                {
                    _timer.Change(0, Timeout.Infinite);
                }
                else
                {
                    _timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// The access points the last scan of the selected adapter found.
        /// </summary>
        public BindingCollection<AccessPoint> AccessPoints
        {
            get { return _accessPoints; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Scans the selected adapter once and brings AccessPoints up to date before returning
        /// (on the parent's thread when it has a handle). Does nothing when no adapter is selected.
        /// </summary>
        /// <exception cref="System.IO.IOException">The adapter could not be scanned.</exception>
        public void Scan()
        {
            WirelessAdapter adapter = _selectedAdapter;
            if (_disposed || null == adapter)
            {
                return;
            }
            IList<AccessPoint> found = _scanner.Scan(adapter);
            if (null != _parent && _parent.IsHandleCreated && _parent.InvokeRequired)
            {
                _parent.Invoke(new ApplyScanHandler(ApplyScan), new object[] { adapter, found });
            }
            else
            {
                ApplyScan(adapter, found);
            }
        }

        /// <summary>
        /// Stops scanning.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            _timer.Dispose();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs one scan, then schedules the next; a scan that fails is skipped.
        /// </summary>
        private void OnTimer(object state)
        {
            if (_disposed)
            {
                return;
            }
            try
            {
                Scan();
            }
            catch (Exception)
            {
                // The adapter could not be scanned, or the parent went away: skip this round.
            }
            if (!_disposed && null != _selectedAdapter)
            {
                try
                {
                    _timer.Change(ScanInterval, Timeout.Infinite);
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Brings AccessPoints up to date with one scan's results and raises ScanCompleted. The
        /// results of a scan of an adapter that is no longer selected are dropped.
        /// </summary>
        private void ApplyScan(WirelessAdapter adapter, IList<AccessPoint> found)
        {
            lock (_updateLock)
            {
                if (_disposed || adapter != _selectedAdapter)
                {
                    return;
                }

                Dictionary<string, AccessPoint> foundByMac = new Dictionary<string, AccessPoint>(found.Count);
                foreach (AccessPoint ap in found)
                {
                    foundByMac[ap.MacAddress] = ap;
                }

                // Drops the access points this scan did not hear.
                for (int i = _accessPoints.Count - 1; i >= 0; i--)
                {
                    AccessPoint known = (AccessPoint)_accessPoints[i];
                    if (!foundByMac.ContainsKey(known.MacAddress))
                    {
                        _accessPoints.RemoveAt(i);
                    }
                }

                foreach (AccessPoint ap in found)
                {
                    if (foundByMac[ap.MacAddress] != ap)
                    {
                        // A later sighting of the same MAC in this scan wins.
                        continue;
                    }
                    int index = IndexOfMac(ap.MacAddress);
                    if (index >= 0)
                    {
                        AccessPoint known = (AccessPoint)_accessPoints[index];
                        known.Update(ap);
                        // Assigning the item back raises ItemChanged, so bound grids redraw it.
                        _accessPoints[index] = known;
                    }
                    else
                    {
                        ap.Vendor = (null != _vendors) ? _vendors.GetVendor(ap.MacAddress) : string.Empty;
                        _accessPoints.Add(ap);
                    }
                }
            }
            OnScanCompleted();
        }

        private int IndexOfMac(string macAddress)
        {
            for (int i = 0; i < _accessPoints.Count; i++)
            {
                if (((AccessPoint)_accessPoints[i]).MacAddress == macAddress)
                {
                    return i;
                }
            }
            return -1;
        }

        private void OnScanCompleted()
        {
            EventHandler handler = ScanCompleted;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
