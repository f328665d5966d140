using System.Collections.Generic;
using Ralnovan.Core.IO;

namespace RalnoVan.UI.Models
{
    /// <summary>
    /// The sweeps a model holds, newest at the head and oldest at the tail.
    /// </summary>
    public class SweepCollection
    {
        private LinkedList<SweepData> _sweeps = new LinkedList<SweepData>();

        public int Count
        {
            get { return _sweeps.Count; }
        }

        /// <summary>
        /// The oldest sweep, or null when there is none.
        /// </summary>
        public SweepData Tail
        {
            get { return (_sweeps.Count > 0) ? _sweeps.Last.Value : null; }
        }

        public void AddSweepToHead(SweepData sweep)
        {
            _sweeps.AddFirst(sweep);
        }

        public SweepData RemoveSweepFromTail()
        {
            SweepData sweep = _sweeps.Last.Value;
            _sweeps.RemoveLast();
            return sweep;
        }

        public void Clear()
        {
            _sweeps.Clear();
        }
    }
}
