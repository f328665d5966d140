using System;

namespace Cohiba
{
    /// <summary>
    /// Carries the marker that was added, removed or changed.
    /// </summary>
    public class MarkerEventArgs : EventArgs
    {
        public Marker marker;

        public MarkerEventArgs(Marker marker)
        {
            this.marker = marker;
        }
    }
}
