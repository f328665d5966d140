using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using RalnoVan.Utils;

namespace Ralnovan.Core.IO
{
    /// <summary>
    /// Reads what DataWriter writes: the header, then per sweep a big-endian count of seconds
    /// since SweepData.Epoch, a big-endian count of microseconds and Header.Samples bytes. The
    /// sweep count follows the stream's length, so a file that is still being written grows.
    /// </summary>
    public class DataReader : IIterable<SweepData>, IEnumerable<SweepData>, IDisposable
    {
        private const int TimeSizeInBytes = 8;

        private Stream _stream;
        private BinaryReader _reader;
        private DataHeader _header = new DataHeader();

        public DataReader(Stream inputStream)
        {
            if (null == inputStream)
            {
                throw new ArgumentNullException("inputStream");
            }
            _stream = inputStream;
            _reader = new BinaryReader(_stream);
            lock (_stream)
            {
                _stream.Seek(0, SeekOrigin.Begin);
                _header.LoadFromStream(_stream);
            }
        }

        public DataHeader Header
        {
            get { return _header; }
        }

        private int SweepSize
        {
            get { return TimeSizeInBytes + _header.Samples; }
        }

        public int SweepCount
        {
            get
            {
                Stream stream = (Stream)Lock;
                lock (stream)
                {
                    return (int)((stream.Length - DataHeader.SizeInBytes) / SweepSize);
                }
            }
        }

        public DateTime ReadDateTime(long position)
        {
            lock (Lock)
            {
                Seek(position);
                return ReadTime();
            }
        }

        public SweepData ReadSweep(long position)
        {
            lock (Lock)
            {
                Seek(position);
                DateTime timestamp = ReadTime();
                byte[] data = _reader.ReadBytes(_header.Samples);
                return new SweepData(timestamp, data);
            }
        }

        public IIterator<SweepData> GetIterator()
        {
            return new SweepIterator(this, 0);
        }

        public IEnumerator<SweepData> GetEnumerator()
        {
            return new SweepIterator(this, -1);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Stream stream = _stream;
            if (null != stream)
            {
                lock (stream)
                {
                    _stream = null;
                    stream.Close();
                }
            }
        }

        private object Lock
        {
            get
            {
                Stream stream = _stream;
                if (null == stream)
                {
                    throw new ObjectDisposedException("DataReader");
                }
                return stream;
            }
        }

        private void Seek(long position)
        {
            _stream.Seek(DataHeader.SizeInBytes + position * SweepSize, SeekOrigin.Begin);
        }

        private DateTime ReadTime()
        {
            uint seconds = ByteEncoder.BigEndian(_reader.ReadUInt32());
            uint microseconds = ByteEncoder.BigEndian(_reader.ReadUInt32());
            return SweepData.Epoch.AddSeconds(seconds).AddTicks(microseconds * 10L);
        }

        /// <summary>
        /// Walks the sweeps there are, forward and backward; Current reads the sweep at Position.
        /// </summary>
        private class SweepIterator : IIterator<SweepData>
        {
            private DataReader _owner;
            private int _start;
            private int _position;

            public SweepIterator(DataReader owner, int start)
            {
                _owner = owner;
                _start = start;
                _position = start;
            }

            public int Position
            {
                get { return _position; }
                set { _position = value; }
            }

            public SweepData Current
            {
                get { return _owner.ReadSweep(_position); }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                if (_position + 1 < _owner.SweepCount)
                {
                    _position++;
                    return true;
                }
                return false;
            }

            public bool MovePrev()
            {
                if (_position > 0)
                {
                    _position--;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                _position = _start;
            }

            public void Dispose()
            {
            }
        }
    }
}
