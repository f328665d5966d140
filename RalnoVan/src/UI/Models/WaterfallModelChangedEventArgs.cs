/*
 * Event data for a waterfall change: one SpectralLine and a Rebuild flag, both fixed at
 * construction and read-only. SpectralPresenter pushes lines to its view only when Rebuild is
 * false.
 */
using System;

namespace RalnoVan.UI.Models
{
    public class WaterfallModelChangedEventArgs : EventArgs
    {
        private SpectralLine _line;
        private bool _rebuild;

        public WaterfallModelChangedEventArgs(SpectralLine line,
                                              bool rebuild)
        {
            _line = line;
            _rebuild = rebuild;
        }

        public SpectralLine Line
        {
            get
            {
                return _line;
            }
        }

        public bool Rebuild
        {
            get
            {
                return _rebuild;
            }
        }
    }
}
