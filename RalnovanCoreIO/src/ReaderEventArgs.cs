using System;

namespace Ralnovan.Core.IO
{
    /// <summary>
    /// Carries the sweep a FileReader added or removed.
    /// </summary>
    public class ReaderEventArgs : EventArgs
    {
        private SweepData _sweep;

        public ReaderEventArgs(SweepData sweep)
        {
            _sweep = sweep;
        }

        public SweepData Sweep
        {
            get { return _sweep; }
        }
    }
}
