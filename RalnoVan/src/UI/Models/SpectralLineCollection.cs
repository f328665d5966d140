/*
 * Keeps a capacity-bounded list of SpectralLine items that can grow from either end. Whenever an
 * insert pushes Count above MaxLines, one line is evicted from the opposite end. Inserts, Clear
 * and the indexer share one lock object, while Head, Tail, Count and enumeration read the linked
 * list directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Ralnovan.UI;

namespace RalnoVan.UI.Models
{
    public class SpectralLineCollection : IEnumerable<SpectralLine>
    {
        private LinkedList<SpectralLine> _lineList;
        private object _lockObject = new object();
        /// <summary>
        /// Zero by default, so until MaxLines is set each added line is evicted at once and the
        /// collection stays empty.
        /// </summary>
        private int _maxLines = 0;

        public SpectralLineCollection()
        {
            _lineList = new LinkedList<SpectralLine>();
        }

        public int MaxLines
        {
            get { return _maxLines; }
            set { _maxLines = value; }
        }

        public int Count
        {
            get { return _lineList.Count; }
        }

        /// <summary>
        /// With MaxLines 3 and lines A,B,C (A at head), adding D gives D,A,B,C and then C is
        /// dropped from the tail. Only one node is removed per add, so lowering MaxLines below
        /// Count does not shrink the list.
        /// </summary>
        public void AddLineToHead(SpectralLine line)
        {
            lock (_lockObject)
            {
                _lineList.AddFirst(new LinkedListNode<SpectralLine>(line));
                if (_lineList.Count > _maxLines)
                {
                    _lineList.RemoveLast();
                }
            }
        }

        /// <summary>
        /// Appends and evicts from the head instead, so the most recently appended lines are the
        /// ones kept.
        /// </summary>
        public void AddLineToTail(SpectralLine line)
        {
            lock (_lockObject)
            {
                _lineList.AddLast(new LinkedListNode<SpectralLine>(line));
                if (_lineList.Count > _maxLines)
                {
                    _lineList.RemoveFirst();
                }
            }
        }

        public SpectralLine Head
        {
            // Throws when the collection is empty, because First is then null.
            get { return _lineList.First.Value; }
        }

        public SpectralLine Tail
        {
            get { return _lineList.Last.Value; }
        }

        public void Clear()
        {
            lock (_lockObject)
            {
                _lineList.Clear();
            }
        }

        public SpectralLine this[int index]
        {
            get
            {
                lock (_lockObject)
                {
                    Debug.Assert(index < _lineList.Count);

                    // Walks from the head, so the cost grows with index, and index 0 returns the
                    // head line.
                    LinkedListNode<SpectralLine> current = _lineList.First;
                    for (int i = 0; i < index; i++)
                    {
                        current = current.Next;
                    }

                    return current.Value;
                }
            }
        }

        #region IEnumerable<SpectralLine> Members

        public IEnumerator<SpectralLine> GetEnumerator()
        {
            return _lineList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
