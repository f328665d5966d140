/*
 * Holds the frequency markers placed on a display and raises MarkerCollectionChanged when a marker
 * is added, removed or reports its own change. Toggling by frequency removes the marker within
 * tolerance if one exists; otherwise it creates a new marker and gives it the next of seven
 * colours in turn. Most members lock on the instance, and because C# locks are re-entrant, public
 * methods can call the private Add and Remove while already holding it.
 */
using System;
using System.Drawing;

namespace Cohiba
{
    public class MarkerCollection
    {
        /// <summary>
        /// Colours are handed out in this order and wrap round, so the eighth marker added reuses
        /// the first colour.
        /// </summary>
        private static readonly Color[] _colors = new Color[] {
								Color.FromArgb( 255,   0,   0),
								Color.FromArgb( 255, 106,   0),
								Color.FromArgb( 224, 224,   0),
								Color.FromArgb( 251, 170, 208),
								Color.FromArgb( 158, 243, 173),
								Color.FromArgb(   0, 165, 165),
								Color.FromArgb( 201,  86, 255)};
        private RalnoVan.Utils.BindingCollection<Marker> _markers = new RalnoVan.Utils.BindingCollection<Marker>(null);
        private int _colorIndex = 0;
        /// <summary>
        /// Stored and exposed only; no member of this class reads it.
        /// </summary>
        private float _maxFreqMHz;
        /// <summary>
        /// Half-width of the match window, in MHz, used by FindByFrequency and so by toggling.
        /// </summary>
        private float _toleranceMHz = 2;

        public event EventHandler<MarkerEventArgs> MarkerCollectionChanged;

        // Constructors
        // ------------
        public MarkerCollection(float maxFreqMHz)
        {
            _maxFreqMHz = maxFreqMHz;
        }

        public MarkerCollection()
        {
            _maxFreqMHz = 0;
        }

        // Public Properties
        // -------------------------
        public RalnoVan.Utils.BindingCollection<Marker> Markers
        {
            get
            {
                return _markers;
            }
        }

        public float MaxFrequency
        {
            get
            {
                return _maxFreqMHz;
            }
            set
            {
                _maxFreqMHz = value;
            }
        }

        public float Tolerance
        {
            get
            {
                return _toleranceMHz;
            }
            set
            {
                _toleranceMHz = value;
            }
        }

        public int Count
        {
            get
            {
                lock (this)
                {
                    return _markers.Count;
                }
            }
        }
        
        public Marker this[int index]
        {
            get
            {
                lock (this)
                {
                    return (Marker)_markers[index];
                }
            }
            set
            {
                lock (this)
                {
                    _markers[index] = value;
                }
            }
        }

        /// <summary>
        /// Returns the first marker in list order that reports IsInMotion, or null.
        /// </summary>
        public Marker MarkerInMotion
        {
            get
            {
                lock (this)
                {
                    foreach (Marker marker in _markers)
                    {
                        if (marker.IsInMotion)
                        {
                            return marker;
                        }
                    }
                }
                return null;
            }
        }
        
        //Public Methods
        //--------------
        public void ToggleMarkerVisibility(float freqMhz)
        {
            lock (this)
            {
                Marker marker = FindByFrequency(freqMhz);
                if (marker != null)
                {
                    Remove(marker);
                }
                else
                {
                    // The marker is built with a reference to this collection, and Add then
                    // assigns its colour.
                    Marker newMarker = new Marker(this, freqMhz);
                    Add(newMarker);
                }
            }
        }

        public void StopAllMotion()
        {
            lock (this)
            {
                foreach (Marker marker in _markers)
                {
                    marker.IsInMotion = false;
                }
            }
        }

        public Marker FindByFrequency(float freqMhz)
        {
            lock (this)
            {
                foreach (Marker marker in _markers)
                {
                    // Bounds are inclusive: with the default tolerance of 2, a search at 2440
                    // matches any marker from 2438 to 2442, and the first such marker in list
                    // order wins.
                    if (marker.Frequency >= (freqMhz - _toleranceMHz) &&
                        marker.Frequency <= (freqMhz + _toleranceMHz))
                    {
                        return marker;
                    }
                }
            }
            return null;
        }

        public Marker FindById(int id)
        {
            lock (this)
            {
                foreach (Marker marker in _markers)
                {
                    // Matches on the marker's Index property, not its position in the list.
                    if (marker.Index == id)
                    {
                        return marker;
                    }
                }
            }
            return null;
        }

        public void Clear()
        {
            lock (this)
            {
                // Colour assignment continues from the current index after clearing.
                _markers.Clear();
            }
        }

        public bool Contains(Marker marker)
        {
            lock (this)
            {
                return _markers.Contains(marker);
            }
        }

        //Private Methods
        //--------------
        private bool Add(Marker marker)
        {
            bool ret = false;
            lock (this)
            {
                // A marker already in the list keeps its colour, no event is raised, and Add
                // returns false.
                if (!(_markers.Contains(marker)))
                {
                    marker.Color = _colors[_colorIndex];
                    _colorIndex++;
                    _colorIndex %= _colors.Length;
                    _markers.Add(marker);
                    // Edits to the marker are passed on as collection changes until Remove
                    // detaches this handler.
                    marker.MarkerChanged +=MarkerChanged;
                    ret = true;                    
                    // Add raises the event while still holding the lock, whereas Remove raises it
                    // after releasing the lock.
                    OnMarkerCollectionChanged(marker);
                }
            }
            return ret;
        }

        private void Remove(Marker marker)
        {
            lock (this)
            {
                _markers.Remove(marker);
                marker.MarkerChanged -= MarkerChanged;
            }
            // Raised even when the marker was not in the list.
            OnMarkerCollectionChanged(marker);
        }
        
        private void MarkerChanged(object sender, MarkerEventArgs e)
        {
            OnMarkerCollectionChanged(e.marker);
        }
        
        private void OnMarkerCollectionChanged(Marker marker)
        {
            if (MarkerCollectionChanged != null)
            {
                MarkerCollectionChanged(this, new MarkerEventArgs(marker));
            }
        }
    }
}
