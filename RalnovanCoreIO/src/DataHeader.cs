/*
 * Holds the fixed 34-byte header of a recording and converts it to and from a stream. The nine
 * private fields are exposed through plain get/set properties. SaveToStream seeks to offset 0 and
 * writes each field in declaration order with its bytes reversed. LoadFromStream reads the fields
 * back in the same order and widths, passing each value through ByteEncoder.SwapBytes. The two
 * methods share only the field values, so a field that is added or moved must change in both and
 * in SizeInBytes.
 */
using System;
using System.Text;
using System.IO;
using RalnoVan.Utils;

namespace Ralnovan.Core.IO
{
    /// <summary>
    /// Byte offsets in the header are Version 0, HardwareVersion 4, Frequency 6, Resolution 10,
    /// Samples 14, AmpOffset 16, AmpResolution 20, MaxRssi 24 and NotePosition 26, ending at 34.
    /// </summary>
    public class DataHeader
    {
        #region 属性
        /// <summary>
        /// 4+2+4+4+2+4+4+2+8 = 34 bytes, the sum of the fields below in big-endian form.
        /// </summary>
        public const int SizeInBytes = 34;

        public uint Version
        {
            get { return _version; }
            set { _version = value; }
        }
        public ushort HardwareVersion
        {
            get { return _hardwareVersion; }
            set { _hardwareVersion = value; }
        }
        public uint Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }
        public uint Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }
        public ushort Samples
        {
            get { return _samples; }
            set { _samples = value; }
        }
        public int AmpOffset
        {
            get { return _ampOffset; }
            set { _ampOffset = value; }
        }
        public uint AmpResolution
        {
            get { return _ampResolution; }
            set { _ampResolution = value; }
        }
        public ushort MaxRssi
        {
            get { return _maxRssi; }
            set { _maxRssi = value; }
        }
        /// <summary>
        /// The only 64-bit field, which fills the last 8 bytes of the header.
        /// </summary>
        public long NotePosition
        {
            get { return _notePosition; }
            set { _notePosition = value; }
        }



        #endregion

        #region 成员变量
        /// <summary>
        /// Each field's C# type fixes how many bytes it takes in the header, so changing a type
        /// shifts the offsets of every later field.
        /// </summary>
        private uint _version;
        private ushort _hardwareVersion;
        private uint _frequency;
        private uint _resolution;
        private ushort _samples;
        private int _ampOffset;
        private uint _ampResolution;
        private ushort _maxRssi;
        private long _notePosition;
        #endregion

        #region 公共方法
        /// <summary>
        /// Reads the fields in the same order and widths as SaveToStream, from the current
        /// position, so the caller must seek to 0 first.
        /// </summary>
        public virtual void LoadFromStream(Stream inputStream)
        {
            // The reader is not disposed here, which leaves the caller's stream open.
            BinaryReader reader = new BinaryReader(inputStream);
            // BinaryReader always reads in little-endian order, so each value passes through
            // SwapBytes before it is stored.
            _version = ByteEncoder.SwapBytes(reader.ReadUInt32());
            _hardwareVersion = ByteEncoder.SwapBytes(reader.ReadUInt16());
            _frequency = ByteEncoder.SwapBytes(reader.ReadUInt32());
            _resolution = ByteEncoder.SwapBytes(reader.ReadUInt32());
            _samples = ByteEncoder.SwapBytes(reader.ReadUInt16());
            // Signed offset, read as a big-endian 32-bit value.
            _ampOffset = ByteEncoder.SwapBytes(reader.ReadInt32());
            _ampResolution = ByteEncoder.SwapBytes(reader.ReadUInt32());
            _maxRssi = ByteEncoder.SwapBytes(reader.ReadUInt16());
            // When reading starts at 0, this read consumes bytes 26 to 33 and leaves the stream at
            // position 34, where the data that follows begins.
            _notePosition = ByteEncoder.SwapBytes(reader.ReadInt64());
        }


        /// <summary>
        /// The stream must be seekable. The position is left just after the header and no flush is
        /// done here; DataWriter.WriteHeader seeks to the end and flushes afterwards.
        /// </summary>
        public virtual void SaveToStream(Stream outputStream)
        {
            // Always writes from offset 0, overwriting whatever the header area held before.
            outputStream.Seek(0, SeekOrigin.Begin);

            // Every field is reversed to big-endian; adding or reordering a field changes
            // SizeInBytes and breaks files that already exist.
            byte[] bytes = BitConverter.GetBytes(_version);
            // On a little-endian host, a Version of 1 becomes the bytes 00 00 00 01.
            Array.Reverse(bytes);
            outputStream.Write(bytes, 0, bytes.Length);

            bytes = BitConverter.GetBytes(_hardwareVersion);
            Array.Reverse(bytes);
            outputStream.Write(bytes, 0, bytes.Length);

            bytes = BitConverter.GetBytes(_frequency);
            Array.Reverse(bytes);
            outputStream.Write(bytes, 0, bytes.Length);

            bytes = BitConverter.GetBytes(_resolution);
            Array.Reverse(bytes);
            outputStream.Write(bytes, 0, bytes.Length);

            // Samples is a ushort, so BitConverter yields 2 bytes here, not 4.
            bytes = BitConverter.GetBytes(_samples);
            Array.Reverse(bytes);
            outputStream.Write(bytes, 0, bytes.Length);

            bytes = BitConverter.GetBytes(_ampOffset);
            Array.Reverse(bytes);
            outputStream.Write(bytes, 0, bytes.Length);

            bytes = BitConverter.GetBytes(_ampResolution);
            Array.Reverse(bytes);
            outputStream.Write(bytes, 0, bytes.Length);

            bytes = BitConverter.GetBytes(_maxRssi);
            Array.Reverse(bytes);
            outputStream.Write(bytes, 0, bytes.Length);

            // After this write the stream position is 34, which equals SizeInBytes.
            bytes = BitConverter.GetBytes(_notePosition);
            Array.Reverse(bytes);
            outputStream.Write(bytes, 0, bytes.Length);
        }
        #endregion
    }

}
