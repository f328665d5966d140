/*
 * Carries a new data window length, as a TimeSpan, to handlers of a window-size change event.
 */
using System;

namespace Ralnovan.Core.IO
{
    public class DataWindowSizeEventArgs : EventArgs
    {
        private TimeSpan _windowSize;
        public TimeSpan WindowSize
        {
            get { return _windowSize; }
        }

        public DataWindowSizeEventArgs(TimeSpan windowSize)
        {
            _windowSize = windowSize;
        }
    }
}
