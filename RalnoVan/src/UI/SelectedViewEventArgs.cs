using System;
using Cohiba.Core.UI;

namespace RalnoVan.UI
{
    /// <summary>
    /// Carries the view a panel now shows.
    /// </summary>
    public class SelectedViewEventArgs : EventArgs
    {
        private IChanalyzerView _view;

        public SelectedViewEventArgs(IChanalyzerView view)
        {
            _view = view;
        }

        public IChanalyzerView View
        {
            get { return _view; }
        }
    }
}
