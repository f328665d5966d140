#region Using directives

using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Timer = System.Timers.Timer;

#endregion

namespace Ralnovan.Core.IO
{
    /// <summary>
    /// An iterator over data from a ralnovan network (or device) file,
    /// larger than memory.
    /// </summary>
    public class DataWindow : IDisposable
    {
        #region Member variables

        /// <summary>
        /// Flag indicating whether a time is locked or simply a window
        /// </summary>
        private bool _lockedTimeSpan = true;

        /// <summary>
        /// The view time span
        /// </summary>
        private TimeSpan _windowSize = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Time of the first data point
        /// </summary>
        private DateTime _dataStart = DateTime.MinValue;

        /// <summary>
        /// Track whether we've suspended firing events or not.
        /// </summary>
        private bool _updating = false;

        /// <summary>
        /// A helpful object when thread safety is needed
        /// in Move.
        /// </summary>
        private object _readerLock = new object();

        /// <summary>
        /// Keeps track of elapsed time as the window
        /// is moved forward.
        /// </summary>
        private TimeSpan _totalTime = TimeSpan.Zero;
        #endregion

        #region Events
        /// <summary>
        /// Event that is raised when data is added to the head of the window
        /// </summary>
        public event EventHandler<DataWindowEventArgs> HeadDataAdded;
        /// <summary>
        /// Event that is raised when data is removed from the head of the window
        /// </summary>
        public event EventHandler<DataWindowEventArgs> HeadDataRemoved;

        /// <summary>
        /// Event that is raised when data is added to the tail of the window
        /// </summary>
        public event EventHandler<DataWindowEventArgs> TailDataAdded;
        /// <summary>
        /// Event that is raised when data is removed from the tail of the window
        /// </summary>
        public event EventHandler<DataWindowEventArgs> TailDataRemoved;
        #endregion
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DataWindow"/> class.
        /// </summary>
        public DataWindow(IFile dataFile)
        {
            // Initialize it so we can read the file
            _dataFile = dataFile;
            // Passing false asks the file not to delete itself when this reader's stream is
            // closed. With DataFile, this overload opens the file read/write with OpenOrCreate.
            _reader = new DataReader(_dataFile.CreateStream(false));
        }

        #region Enumeration methods
        /// <summary>
        /// The delegate for a method to receive sweep data.
        /// </summary>
        /// <param name="sweepData"></param>
        public delegate void DataHandler(SweepData sweepData);

        /// <summary>
        /// Enumerates through the items sweep data
        /// in the window using the tail as the start
        /// position and stepping towards the head, when
        /// the head is reached the enumeration is complete.
        /// </summary>
        /// <param name="dataHandler"></param>
        public void Enumerate(DataHandler dataHandler)
        {
            // The cast to object makes this a plain reference test, so no overloaded equality
            // operator is involved.
            if (null == (object)dataHandler)
            {
                throw new ArgumentNullException("dataHandler cannot be null");
            }

            // Requires Initialize to have run, because _tail and _head are only assigned there.
            IIterator<SweepData> iterator = _reader.GetIterator();
            iterator.Position = _tail.Position;
            // The head position is captured once, so the bound stays fixed even if the window
            // moves during the callbacks. The head sweep itself is excluded: with tail 3 and head
            // 7, the handler sees sweeps 3, 4, 5 and 6.
            long lastPosition = _head.Position;

            // Note that we can not use the same iterator object for the enumeration
            // since we may be moving the window while iterating through values
            // (e.g. running a real time file so that the output is always current)
            // Doing so would update the bounds in the middle of an enumeration
            // and throw off the results.
            while (iterator.Position < lastPosition)
            {
                dataHandler(iterator.Current);

                // Ends early if the reader runs out of sweeps before reaching the captured head
                // position.
                if(!iterator.MoveNext())
                {
                    // If we can't move anymore, then we're at the end of our collection
                    break;
                }
            }
        }
        #endregion

        #region Move and Initialize methods
        /// <summary>
        /// Moves the view forward or backwards in time by the specified amount
        /// </summary>
        /// <param name="amount"></param>
        public void Move(TimeSpan amount)
        {
            // A zero amount takes the forward path.
            if (amount < TimeSpan.Zero)
            {
                MoveBack(-amount);
            }
            else
            {
                MoveForward(amount);
            }
        }

        /// <summary>
        /// Initializes the tail and head pointing at the first sweep and
        /// fires the head added event for the first sweep.
        /// </summary>
        /// <remarks>Once Initialize is called you are initialized for the remainder
        /// of the lifetime of this object and there is no need to call it again.</remarks>
        public void Initialize()
        {
            // Throws ApplicationException when the file has no sweeps. After this call, every move
            // and property setter relies on _tail and _head being set.
            if (HasData)
            {
                _tail = _reader.GetIterator();
                _tail.Position = 0;
                // Both times start at the first sweep's timestamp, so the window begins with zero
                // width even though _windowSize defaults to one minute.
                _tailTime = _tail.Current.Timestamp;

                _head = _reader.GetIterator();
                _head.Position = 0;
                _headTime = _head.Current.Timestamp;

                // Only the head event is raised for the shared first sweep; no TailDataAdded is
                // fired.
                OnHeadDataAdded(_head.Current);
            }
            else
            {
                throw new ApplicationException("Initialization failed. No data available.");
            }
        }
        #endregion
        
        /// <summary>
        /// Move forward in time
        /// </summary>
        /// <param name="timeToAdd"></param>
        private void MoveForward(TimeSpan timeToAdd)
        {
            // Keep track of how much time has elapsed
            _totalTime += timeToAdd;

            // Try to update time, stop at the end of the actual data
            TimeSpan headExcess = timeToAdd;

            // Set the flags to keep looping until we are done.
            bool doneMovingHead = false;
            bool doneMovingTail = false;

            // Compare the head to the real data end
            DateTime newHeadTime = _headTime.Add(headExcess);

            // The head is clamped at the last sweep, and headExcess shrinks to match so the tail
            // moves by the same clipped amount. For example, with the head at 10:00:50, the end at
            // 10:00:55 and a 10 s move, both ends move 5 s.
            if (newHeadTime > DataEndTime)
            {
                // We went beyond the end of the stream,
                // so stop at the end of the data
                newHeadTime = DataEndTime;
                headExcess = newHeadTime.Subtract(_headTime);
            }

            _headTime = newHeadTime;

            // The tail moves only when locked and the head has already reached at least
            // _windowSize ahead of it. Before that, the window just grows from the head.
            if (_lockedTimeSpan && _headTime.Subtract(_tailTime) >= _windowSize)
            {
                // We're dealing with normal data at this point

                // Add an equal amount of time to the tailTime
                _tailTime = _tailTime.Add(headExcess);
            }
            else
            {
                // We don't need to move the tail because we're dealing
                // with less data than we can display in our window. So, we
                // only move the _headTime pointer.
                doneMovingTail = true;
            }

            // Continually loop while we're not done moving
            while (!doneMovingHead || !doneMovingTail)
            {
                // Try adding more data (don't overshoot)
                if(!doneMovingHead)
                {
                    // Each pass steps each end by at most one sweep, so head and tail events
                    // interleave. Each flag latches once its step reports that nothing more moved.
                    doneMovingHead = !AddHeadData();
                }

                // Try removing more data, only if necessary
                // Only remove if we're beyond the window
                if (!doneMovingTail)
                {
                    // The tail sweep is judged against _headTime and _windowSize, not against
                    // _tailTime.
                    doneMovingTail = !RemoveTailData();
                }
            }
            
            // This is a corner case, it shouldn't ever come out of our
            // forward moving algorithm, but it won't hurt to double check
            Debug.Assert(_tail.Position <= _head.Position);
        }

        /// <summary>
        /// Move backwards in time
        /// </summary>
        /// <param name="timeToSub"></param>
        private void MoveBack(TimeSpan timeToSub)
        {
            // Try to update time, back off to the start of the data
            TimeSpan tailExcess = timeToSub;

            // Set the flags to keep track of when we are done
            bool doneMovingHead = false;
            bool doneMovingTail = false;

            // When unlocked, only the head moves back, and it stops at the tail time, not at the
            // start of the data.
            DateTime prospectiveHeadTime = this._headTime.Subtract(tailExcess);
            if (!_lockedTimeSpan)
            {
                // We're in the initialization case so we need to only move our 
                // head time back, but not past our tail time

                if (prospectiveHeadTime < this._tailTime)
                {
                    prospectiveHeadTime = this._tailTime;
                    // tailExcess is recomputed so that the head lands exactly on the tail time.
                    tailExcess = _headTime.Subtract(prospectiveHeadTime);
                }

                // We don't need to worry about the tail at all so set it to true
                doneMovingTail = true;
            }
            else
            {
                // Otherwise we're in the normal case where we only move the 
                // head back by the amount specified, and move the tail back by an
                // equal amount

                DateTime prospectiveTailTime = this._tailTime.Subtract(tailExcess);
                if (prospectiveTailTime < this.DataStartTime)
                {
                    // The tail is clamped at the first sweep, and the head backs off by the same
                    // clipped amount so the width is kept. For example, with the tail at 10:00:05,
                    // data starting at 10:00:00 and a 10 s move back, both ends move 5 s.
                    prospectiveTailTime = this.DataStartTime;
                    tailExcess = this._tailTime.Subtract(prospectiveTailTime);
                }
                this._tailTime = prospectiveTailTime;
            }

            // In any case, we always decrement the head time the same way
            this._headTime = this._headTime.Subtract(tailExcess);
            
            // Continually loop back and forth between these two operations
            // until we've finished ('done' == true)
            while (!doneMovingTail || !doneMovingHead)
            {
                // Try adding to the tail
                if (!doneMovingTail)
                {
                    // Steps the tail back while its sweep is later than _tailTime.
                    doneMovingTail = !AddTailData();
                }

                // Try removing from the head
                if (!doneMovingHead)
                {
                    // Steps the head back while its sweep is later than _headTime, but never below
                    // the tail.
                    doneMovingHead = !RemoveHeadData();
                }
            }

            // Make sure we can't go past the tail
            Debug.Assert(_tail.Position <= _head.Position);
        }


        /// <summary>
        /// Sets the window size.
        /// </summary>
        /// <param name="windowSize"></param>
        private void SetWindowSize(TimeSpan windowSize)
        {
            // Repositions the tail directly without raising any events; the TimeSpan setter uses
            // this while an update is in progress.
            _windowSize = windowSize;
            _lockedTimeSpan = true;

            // Adjust the tail to locate the new window
            // from the head
            DateTime tPrime = _headTime.Subtract(windowSize);
            
            // If t' is before the first data point then adjust
            // it to the first data point
            if (tPrime < DataStartTime)
            {
                _tailTime = DataStartTime;
                // When the new window reaches past the start of the data, the tail is pinned to
                // the first sweep.
                _tail.Position = 0;
            }
            else
            {
                // Find the t' sweep
                long tailPosition = FindSweepPosition(tPrime);

                _tailTime = tPrime;
                // The tail goes to the first sweep at or after tPrime. The iterator position is an
                // int, so the long index is narrowed here.
                _tail.Position = (int)tailPosition;
            }
        }

        /// <summary>
        /// Change the _tail to be the right amount of time
        /// from the _head.
        /// </summary>
        /// <param name="windowSize"></param>
        private void AdjustToWindow(TimeSpan windowSize)
        {
            // Adjust the current window (from the head) to be exactly the
            // size of the specified windowSize
            _windowSize = windowSize;
            
            // Enable locked time span until the time span becomes zero again
            _lockedTimeSpan = true;

            // If it's currently less than the window size, we want to go forward
            // by that amount and fire data added at the tail end
            TimeSpan timeDifference = _headTime.Subtract(_tailTime);

            // Find the t' by subtracting the desired window size from the head time
            _tailTime = _headTime.Subtract(windowSize);

            // If t' is before the first data point then adjust
            // it to the first data point
            if (_tailTime < DataStartTime)
            {
                // Unlike SetWindowSize, this moves the tail sweep by stepping, so the add and
                // remove events fire for every sweep crossed.
                _tailTime = DataStartTime;
            }
            
            // Fix the stuff stored in the window for the tail
            if (timeDifference < windowSize)
            {
                // We need to grow the window
                // Keep adding to the tail until it gets to the right size
                while (AddTailData());
            }
            else if (timeDifference > windowSize)
            {
                // We need to shrink the window
                // Remove elements until we're smaller than windowSize
                while (RemoveTailData());
            }
        }

        #region "AddData" and "RemoveData" methods
        /// <summary>
        /// Adds more sweep data to the head
        /// </summary>
        /// <returns>True: more data was added
        /// False: no data was added (at the end)</returns>
        private bool AddHeadData()
        {
            // Advances the head only while its current sweep is earlier than _headTime. The head
            // therefore stops on the first sweep at or after _headTime, or on the last sweep. With
            // sweeps at 0, 1, 2 and 3 s and _headTime at 1.5 s, it stops on the 2 s sweep.
            bool result = false;
            // Check to see if time to add more data
            DateTime timeAdded = _head.Current.Timestamp;

            if (timeAdded < _headTime)
            {
                // Make sure there are more things to add
                if (_head.MoveNext())
                {
                    OnHeadDataAdded(_head.Current);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Adds more sweep data to the tail
        /// </summary>
        /// <returns>True: more data was added
        /// False: no data was added (at the end)</returns>
        private bool AddTailData()
        {
            bool result = false;
            DateTime timeAdded = _tail.Current.Timestamp;
            
            // The Position check keeps MovePrev from being tried on the first sweep.
            if (_tailTime < timeAdded && _tail.Position > 0)
            {

                if (_tail.MovePrev())
                {
                    OnTailDataAdded(_tail.Current);
                    result = true;
                }
            }

            // Once the tail reaches the first sweep, _tailTime snaps to the start of the data, so
            // later comparisons use the true start.
            if (_tail.Position == 0)
            {
                _tailTime = DataStartTime;
            }

            return result;
        }

        /// <summary>
        /// Removes more data from the tail
        /// </summary>
        /// <returns>True: more data removed
        /// False: no more data removed (at end)</returns>
        private bool RemoveTailData()
        {
            bool result = false;
            DateTime tailTime = _tail.Current.Timestamp;

            // The comparison is strict, so a sweep exactly _windowSize behind the head stays in
            // the window.
            if (_headTime.Subtract(tailTime) > _windowSize)
            {
                SweepData tailSweep = _tail.Current;
                // If the reader is disposed during a move, the exception is swallowed and the
                // false result ends the caller's loop.
                try
                {
                    // The tail never passes the head.
                    if (_tail.Position < _head.Position && _tail.MoveNext())
                    {
                        OnTailDataRemoved(_tail.Current, tailSweep);
                        result = true;
                    }
                }
                catch (ObjectDisposedException)
                {
                    // Bail out
                }
                
            }
            return result;
        }

        /// <summary>
        /// Removes more data from the head
        /// </summary>
        /// <returns>True: more data removed
        /// False: no more data removed (at end)</returns>
        private bool RemoveHeadData()
        {
            bool result = false;
            DateTime headTime = _head.Current.Timestamp;

            if (headTime > _headTime && _head.Position > _tail.Position)
            {
                // Save that sweep for the event
                SweepData removed = _head.Current;
                
                // Now try to move the head backwards
                if (_head.MovePrev())
                {
                    OnHeadDataRemoved(_head.Current, removed);
                    result = true;
                }
            }
            // Once the head reaches the first sweep, _headTime snaps to the start of the data.
            if (_head.Position == 0)
            {
                _headTime = DataStartTime;
            }

            return result;
        }
        #endregion
        
        #region Event handlers

        private void OnHeadDataAdded(SweepData addedData)
        {
            // No window events are raised between BeginUpdate and EndUpdate. Moves made during
            // that time are never reported afterwards.
            if (!_updating && (null != (object)HeadDataAdded))
            {
                DataWindowEventArgs e = new DataWindowEventArgs(addedData);
                EventsHelper.FireAsync(HeadDataAdded, this, e);
            }
        }

        private void OnHeadDataRemoved(SweepData currentSweep, SweepData removedSweep)
        {
            if (!_updating && (null != (object)HeadDataRemoved))
            {
                DataWindowEventArgs e = new DataWindowEventArgs(currentSweep, removedSweep);
                EventsHelper.FireAsync(HeadDataRemoved, this, e);
            }
        }

        private void OnTailDataAdded(SweepData addedData)
        {
            if (!_updating && (null != (object)TailDataAdded))
            {
                DataWindowEventArgs e = new DataWindowEventArgs(addedData);
                EventsHelper.FireAsync(TailDataAdded, this, e);
            }
        }

        private void OnTailDataRemoved(SweepData currentSweep, SweepData removedSweep)
        {
            if (!_updating && (null != (object)TailDataRemoved))
            {
                DataWindowEventArgs e = new DataWindowEventArgs(currentSweep, removedSweep);
                EventsHelper.FireAsync(TailDataRemoved, this, e);
            }
        }
        #endregion

        private IFile _dataFile;
        private DataReader _reader;
        private IIterator<SweepData> _head;
        private IIterator<SweepData> _tail;
        private DateTime _headTime;
        private DateTime _tailTime;

        #region Properties
        /// <summary>
        /// Gets the _reader.Header.
        /// </summary>
        /// <value>The _reader.Header.</value>
        public DataHeader Header
        {
            get { return _reader.Header; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="DataWindow"/> has data.
        /// </summary>
        /// <value><c>true</c> if has data; otherwise, <c>false</c>.</value>
        public bool HasData
        {
            get { return _reader.SweepCount > 0; }
        }
        
        /// <summary>
        /// Gets or sets the size of the window.
        /// </summary>
        /// <value>The size of the window.</value>
        public TimeSpan TimeSpan
        {
            get { return _windowSize; }
            set
            {
                // Zero or negative sizes throw. Setting the same size again does nothing,
                // including leaving Locked unchanged.
                if (value > TimeSpan.Zero)
                {
                    if (value != _windowSize)
                    {
                        // During an update the tail is repositioned silently; otherwise it is
                        // stepped with events. Both paths turn Locked on.
                        if (_updating)
                        {

                            SetWindowSize(value);
                        }
                        else
                        {
                            Debug.Assert(true);
                            AdjustToWindow(value);
                        }
                        
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException("WindowSize");
                }
            }
        }
        /// <summary>
        /// Gets the data end.
        /// </summary>
        /// <value>The data end.</value>
        public DateTime DataEndTime
        {
            get
            {
                // MinValue is returned after Dispose, or when the read below throws.
                DateTime end = DateTime.MinValue;

                if (null != _reader)
                {
                    try
                    {
                        // The sweep count is read on every access, so the end time follows sweeps
                        // appended to a live file.
                        int lastPos = _reader.SweepCount - 1;

                        if (lastPos >= 0)
                        {
                            end = _reader.ReadDateTime(lastPos);
                        }
                        else
                        {
                            // An empty file reports the current local time as its end.
                            end = DateTime.Now;
                        }
                    }
                    catch (NullReferenceException)
                    {
                        // This function can throw a NullReferenceException by our internal ReadDateTime
                        // for the real-time file, so protect ourselves from that.
                    }
                    catch (ObjectDisposedException)
                    {
                        // This function can throw a ObjectDisposedException by our internal ReadDateTime
                        // for the real-time file, so protect ourselves from that.
                    }
                }

                return end;

            }
        }

        /// <summary>
        /// Gets or sets the head time.
        /// </summary>
        /// <value>The head time.</value>
        public DateTime HeadTime
        {
            get { return _headTime; }
            // Adjust head based on new value, and tail
            set
            {
                DateTime desiredTailTime;
                // When locked, the tail shifts by the same delta as the head, which keeps the
                // width.
                if (_lockedTimeSpan)
                {
                    // Compute the necessary _tailTime if we're
                    // keeping the time span locked (make sure not to go
                    // further than the end of our data)
                    desiredTailTime = _tailTime.Add(value - _headTime);
                }
                else
                {
                    // just go to the current _tailTime
                    desiredTailTime = _tailTime;
                }

                // Flag to let us know if we've thrown an exception
                bool flaggedForException = false;
                // Both ends must stay within the data and keep head at or after tail; otherwise
                // nothing is changed and the setter throws. No window events are raised by this
                // setter.
                if (value >= desiredTailTime &&
                    value <= DataEndTime && desiredTailTime >= DataStartTime)
                {
                    long desiredHead = FindSweepPosition(value);

                    // Adjust Head
                    if (desiredHead >= 0)
                    {
                        _headTime = value;
                        _head.Position = (int)desiredHead;
                    }
                    else
                    {
                        flaggedForException = true;
                    }

                    if (!flaggedForException && _lockedTimeSpan)
                    {
                        // Also adjust tail
                        long desiredTail = FindSweepPosition(desiredTailTime);

                        if (desiredTail >= 0)
                        {
                            _tailTime = desiredTailTime;
                            _tail.Position = (int)desiredTail;
                        }
                        else
                        {
                            flaggedForException = true;
                        }
                    }
                }
                else
                {
                    flaggedForException = true;
                }

                // Throw when exception has been flagged
                if (flaggedForException)
                {
                    throw new ArgumentOutOfRangeException("HeadTime");
                }
            }
        }

        /// <summary>
        /// Gets the data start.
        /// </summary>
        /// <value>The data start.</value>
        public DateTime DataStartTime
        {
            get
            {
                // MinValue marks the start time as not yet read, so the first sweep's time is read
                // once and then cached.
                if (_dataStart.Equals(DateTime.MinValue))
                {
                    _dataStart = _reader.ReadDateTime(0);
                }
                
                return _dataStart;
            }
        }

        /// <summary>
        /// Gets or sets the tail time.
        /// </summary>
        /// <value>The tail time.</value>
        public DateTime TailTime
        {
            get { return _tailTime; }
            set
            {
                // When locked, this becomes a head move by the same delta. Validation and the
                // exception therefore come from HeadTime.
                if (_lockedTimeSpan)
                {
                    // Set time span locked
                    TimeSpan timeDifference = value - _tailTime;

                    HeadTime = _headTime + timeDifference;
                
                }
                else
                {
                    // Set time span free

                    // Flag to let us know if we've thrown an exception
                    bool flaggedForException = false;

                    // When unlocked, the tail must lie between the start of the data and the head.
                    if (value <= _headTime && value >= this.DataStartTime)
                    {
                        long desiredTail = FindSweepPosition(value);

                        // Adjust Tail
                        if (desiredTail >= 0)
                        {
                            _tailTime = value;
                            _tail.Position = (int)desiredTail;
                        }
                        else
                        {
                            flaggedForException = true;
                        }
                    }
                    else
                    {
                        flaggedForException = true;
                    }

                    // Throw when exception has been flagged
                    if (flaggedForException)
                    {
                        throw new ArgumentOutOfRangeException("TailTime");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DataWindow"/> is locked.
        /// 
        /// Stands for <see cref="_lockedTimeSpan"/>
        /// </summary>
        /// <value><c>true</c> if locked; otherwise, <c>false</c>.</value>
        public bool Locked
        {
            get { return _lockedTimeSpan; }
            set
            {
                // Turning the lock on freezes the current head-to-tail width as the window size;
                // right after Initialize that width is zero. Turning it off leaves _windowSize as
                // it was.
                _lockedTimeSpan = value;
                if (_lockedTimeSpan)
                {
                    // Make sure _windowSize is correct based on time difference
                    _windowSize = _headTime.Subtract(_tailTime);
                }
            }
        }
        #endregion
        
        #region Utility methods

        /// <summary>
        /// Finds the position of the first sweep at or after the desired sweep time
        /// </summary>
        /// <param name="desiredTime">The desired time.</param>
        /// <returns></returns>
        private long FindSweepPosition(DateTime desiredTime)
        {
            // This is a lower-bound binary search. It returns the first sweep whose timestamp is
            // at or after desiredTime, or the last sweep if all are earlier, and -1 when there are
            // no sweeps. It requires timestamps that never decrease. For times 0, 10, 20 and 30, a
            // desired time of 15 gives 2 and 40 gives 3.
            long lower = 0;
            long upper = _reader.SweepCount - 1;

            // Check to see if invalid sweepcount
            if (upper < 0)
            {
                return -1;
            }

            while (lower < upper)
            {
                long mid = (lower + upper) / 2;
                DateTime midTime;

                midTime = _reader.ReadDateTime(mid);

                if (midTime < desiredTime)
                {
                    lower = mid + 1;
                }
                else
                {
                    upper = mid;
                }
            }

            return lower;
        }
        #endregion

        #region Realtime Updating

        /// <summary>
        /// Disables updating of <c>DataWindow</c> internals.
        /// </summary>
        public void BeginUpdate()
        {
            // This also makes the TimeSpan setter take the silent path.
            _updating = true;
        }

        /// <summary>
        /// Enables updating of <c>DataWindow</c> internals.
        /// </summary>
        public void EndUpdate()
        {
            // Events suppressed during the update are not replayed.
            _updating = false;
        }

        #endregion Update methods

        #region IDisposable Members

        /// <summary>
        /// Closes underlying stream that the sweep data is read from
        /// </summary>
        public void Dispose()
        {
            // A second call does nothing. The IFile passed to the constructor is not closed here.
            if (null != _reader)
            {
                _reader.Dispose();
                _reader = null;


                // Prevent the object from being placed
                // onto the finalization queue since
                // we've already cleared it
                GC.SuppressFinalize(this);
            }
        }
        #endregion
    }
}
