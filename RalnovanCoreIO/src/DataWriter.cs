/*
 * Writes a recording to a caller-supplied stream: a DataHeader at the start, then one record per
 * sweep made of an 8-byte timestamp followed by the sweep's raw bytes. WriteHeader seeks to offset
 * 0, saves the header, then returns to the end so that WriteData keeps appending. WriteHeader
 * therefore belongs before the first WriteData, or the header would overwrite earlier records.
 * Every write is flushed at once. Dispose flushes and closes the stream, and only the first call
 * does so.
 */
using System;
using System.Text;
using System.IO;
using RalnoVan.Utils;

namespace Ralnovan.Core.IO
{
    public class DataWriter : IDisposable
    {
        #region private fields
        private Stream _outputStream; //没有关闭的文件流
        private DataHeader _header; //录制文件的头部分
        #endregion

        #region public implemenatations
        public DataHeader Header
        {
            get { return _header; }
        }
        #endregion

        #region private fields
        private bool _disposed = false; //是否关闭了
        #endregion

        #region 构造与分析

        public DataWriter(Stream outputStream)
        {
            if (null == outputStream)
            {
                throw new ArgumentNullException("outputStrem");
            }
            else
            {
                _outputStream = outputStream;
                // A fresh header is made for each writer. Callers fill it through Header before
                // calling WriteHeader.
                _header = new DataHeader();
            }
        }

        #endregion

        #region 公共方法
        public void WriteHeader()
        {
            // The header lives at offset 0, so it can be rewritten after data has been appended,
            // but the stream must support seeking. Later sweeps are appended after the data.
            _outputStream.Seek(0, SeekOrigin.Begin);
            _header.SaveToStream(_outputStream);
            _outputStream.Seek(0, SeekOrigin.End);
            _outputStream.Flush();
        }

        public void WriteData(SweepData sweepData)
        {
            //最终存储的格式为 时间戳 + 数据
            WriteTime(sweepData.Timestamp);

            byte[] data = sweepData.Data;
            _outputStream.Write(data, 0, data.Length);
            _outputStream.Flush();
        }
        #endregion

        #region 私有方法
        private void WriteTime(DateTime timestamp)
        {
            TimeSpan time = timestamp - SweepData.Epoch;
            // Example: a timestamp 1.5 s after Epoch gives seconds 1 and microseconds 500000. The
            // casts truncate, and any time finer than a millisecond is lost.
            uint seconds = (uint)time.TotalSeconds;
            uint microseconds = (uint)(time.Milliseconds * 1000);

            byte[] timeBytes = BitConverter.GetBytes(seconds);
            // BitConverter uses the host's byte order, so reversing it gives big-endian bytes only
            // on little-endian hosts.
            Array.Reverse(timeBytes);
            _outputStream.Write(timeBytes, 0, timeBytes.Length);

            timeBytes = BitConverter.GetBytes(microseconds);
            Array.Reverse(timeBytes);
            _outputStream.Write(timeBytes, 0, timeBytes.Length);
            _outputStream.Flush();

        }
        #endregion

        #region IDispose
        public void Dispose()
        {
            // The flag makes a repeated Dispose call do nothing.
            if (!_disposed && null != _outputStream)
            {
                _outputStream.Flush();
                _outputStream.Close();
                _outputStream.Dispose();
                _disposed = true;
            }
        }
        #endregion

    }
}
