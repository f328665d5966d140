using System;

namespace Ralnovan.Core.IO
{
    /// <summary>
    /// Carries the sweep now at the moved end of a data window and, for removals, the sweep that
    /// left it.
    /// </summary>
    public class DataWindowEventArgs : EventArgs
    {
        private SweepData _currentSweep;
        private SweepData _removedSweep;

        public DataWindowEventArgs(SweepData currentSweep)
            : this(currentSweep, null)
        {
        }

        public DataWindowEventArgs(SweepData currentSweep, SweepData removedSweep)
        {
            _currentSweep = currentSweep;
            _removedSweep = removedSweep;
        }

        public SweepData CurrentSweep
        {
            get { return _currentSweep; }
        }

        public SweepData RemovedSweep
        {
            get { return _removedSweep; }
        }
    }
}
