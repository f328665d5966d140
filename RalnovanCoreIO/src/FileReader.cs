/*
 * Plays back a recorded sweep file as a timed stream of events. A single shared instance opens a
 * fixed recording path through a DataReader and sets up a timer that stays idle until Start. After
 * Start, each tick advances an enumerator over the reader and raises SweepAdded with the next
 * sweep. Stop pauses delivery and Dispose releases the timer and then the reader.
 */
using Ralnovan.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using System.IO;

namespace Ralnovan.Core.IO
{
    public class FileReader: IDisposable
    {
        private DataReader _reader;
        private IEnumerator<SweepData> _headIterator;
        private IEnumerator<SweepData> _tailIterator;
        private System.Timers.Timer _updateTimer;
        private static readonly int updateInterval = 200;
        /// <summary>
        /// Created lazily by Instance under a lock on the type, so concurrent first calls share one
        /// reader and one open file.
        /// </summary>
        private static FileReader _instance = null;
        /// <summary>
        /// Counts the sweeps delivered through SweepAdded since the instance was created.
        /// </summary>
        private int _sweepsInView;

        public event EventHandler<ReaderEventArgs> SweepAdded;
        public event EventHandler<ReaderEventArgs> SweepRemoved;

        /// <summary>
        /// The file is opened on the first call; if the FileStream constructor throws, for example
        /// because the file is missing, _instance stays null and the next call tries again.
        /// </summary>
        public static FileReader Instance()
        {
            lock(typeof(FileReader))
            {
                if (_instance == null)
                {
                    _instance = new FileReader(@"C:\Program Files\RalnoVan\Chanalyzer 3.0\Recordings\802.11b.wsr");
                }
                return _instance;
            }
        }

        public DataHeader Header
        {
            get { return _reader.Header; }
        }
        
        public void Start()
        {
            _updateTimer.Start();
        }

        public void Stop()
        {
            _updateTimer.Stop();
        }

        private FileReader(string fileName)
        {
            // FileShare.ReadWrite lets another process keep the recording open for writing while
            // it is read here.
            _reader = new DataReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            _headIterator = _reader.GetEnumerator();
            _tailIterator = _reader.GetEnumerator();
            _updateTimer = new System.Timers.Timer(updateInterval);
            // AutoReset makes the timer fire every interval until Stop is called, rather than only
            // once.
            _updateTimer.AutoReset = true;
            _updateTimer.Elapsed += new ElapsedEventHandler(this.readSweepFromFile);
        }

        /// <summary>
        /// Runs on a thread-pool thread every 200 ms, so SweepAdded listeners are called off the
        /// caller's thread; a call that overlaps a slow one waits for it. At the end of the file
        /// MoveNext returns false and the timer keeps firing without raising events.
        /// </summary>
        private void readSweepFromFile(Object source, ElapsedEventArgs e)
        {
            // Keeps two ticks from advancing the enumerator and the counter at the same moment.
            lock (_updateTimer)
            {
                if (_headIterator.MoveNext())
                {
                    _sweepsInView++;
                    OnSweepAdded(_headIterator.Current);
                }
            }
        }

        private void OnSweepAdded(SweepData sweep)
        {
            // Without this check, raising the event with no subscribers would throw a
            // NullReferenceException.
            if (null != SweepAdded)
            {
                SweepAdded(this, new ReaderEventArgs(sweep));
            }
        }

        private void OnSweepRemoved(SweepData sweep)
        {
            if (null != SweepRemoved)
            {
                SweepRemoved(this, new ReaderEventArgs(sweep));
            }
        }


        /// <summary>
        /// Releases the timer, then the reader.
        /// </summary>
        public void Dispose()
        {
            // The timer goes first so it schedules no further ticks against the reader.
            _updateTimer.Dispose();
            if (_reader != null)
            {
                _reader.Dispose();
            }
        }
    }
}
