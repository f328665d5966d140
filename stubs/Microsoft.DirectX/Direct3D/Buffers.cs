// Stand-in for the DirectX managed library: vertex and index buffers, which keep the data written into them.

using System;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// A buffer of vertices of one type. It keeps what SetData or a locked stream writes into it.
    /// Created is raised when its device is reset (the contents then count as lost and are to be
    /// written again).
    /// </summary>
    public class VertexBuffer : IDisposable
    {
        private BufferStorage _storage;

        public event EventHandler Created;

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            _storage = new BufferStorage(typeVertexType, numVerts, device, new EventHandler(Device_Resetting));
        }

        public bool Disposed
        {
            get { return _storage.Disposed; }
        }

        /// <summary>
        /// Copies the array data into the buffer, from the byte offset lockAtOffset on.
        /// </summary>
        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
            _storage.SetData(data, lockAtOffset);
        }

        /// <summary>
        /// A stream that writes into the buffer from byte offsetToLock on, sizeToLock bytes long
        /// (0: to the end). Throws InvalidOperationException if the buffer is already locked or
        /// disposed.
        /// </summary>
        public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags)
        {
            return _storage.Lock(offsetToLock, sizeToLock);
        }

        public void Unlock()
        {
            _storage.Unlock();
        }

        public void Dispose()
        {
            _storage.Dispose();
        }

        private void Device_Resetting(object sender, EventArgs e)
        {
            if (null != Created)
            {
                Created(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A buffer of vertex indices (of type short, int or uint). It keeps what SetData or a locked
    /// stream writes into it. Created is raised when its device is reset.
    /// </summary>
    public class IndexBuffer : IDisposable
    {
        private BufferStorage _storage;

        public event EventHandler Created;

        public IndexBuffer(Type typeIndexType, int numberIndices, Device device, Usage usage, Pool pool)
        {
            _storage = new BufferStorage(typeIndexType, numberIndices, device, new EventHandler(Device_Resetting));
        }

        public bool Disposed
        {
            get { return _storage.Disposed; }
        }

        /// <summary>
        /// Copies the array data into the buffer, from the byte offset lockAtOffset on.
        /// </summary>
        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
            _storage.SetData(data, lockAtOffset);
        }

        public void Dispose()
        {
            _storage.Dispose();
        }

        private void Device_Resetting(object sender, EventArgs e)
        {
            if (null != Created)
            {
                Created(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The storage of one buffer: an array of its element type, written by SetData or through a
    /// locked GraphicsStream. Offsets and sizes are in bytes, as the buffers take them.
    /// </summary>
    internal sealed class BufferStorage
    {
        private Array _data;
        private int _elementSize;
        private Device _device;
        private EventHandler _resetHandler;
        private GraphicsStream _lockStream = null;
        private bool _disposed = false;

        public BufferStorage(Type elementType, int count, Device device, EventHandler resetHandler)
        {
            if (null == elementType)
            {
                throw new ArgumentNullException("elementType");
            }
            if (null == device)
            {
                throw new ArgumentNullException("device");
            }
            if (count <= 0)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            _data = Array.CreateInstance(elementType, count);
            _elementSize = Marshal.SizeOf(elementType);
            _device = device;
            _resetHandler = resetHandler;
            _device.Resetting += _resetHandler;
        }

        public bool Disposed
        {
            get { return _disposed; }
        }

        public void SetData(object data, int offsetInBytes)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("buffer");
            }
            Array array = data as Array;
            if (null == array)
            {
                throw new ArgumentException("The data must be an array.", "data");
            }
            if (array.GetType().GetElementType() != _data.GetType().GetElementType())
            {
                throw new ArgumentException("The data is not of the buffer's element type.", "data");
            }
            int first = ElementIndex(offsetInBytes);
            if (first + array.Length > _data.Length)
            {
                throw new ArgumentException("The data does not fit in the buffer.", "data");
            }
            Array.Copy(array, 0, _data, first, array.Length);
        }

        public GraphicsStream Lock(int offsetInBytes, int sizeInBytes)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("buffer");
            }
            if (null != _lockStream)
            {
                throw new InvalidOperationException("The buffer is already locked.");
            }
            int first = ElementIndex(offsetInBytes);
            int end = (0 == sizeInBytes) ? _data.Length : first + ElementIndex(sizeInBytes);
            if (end > _data.Length)
            {
                throw new ArgumentOutOfRangeException("sizeInBytes");
            }
            _lockStream = new GraphicsStream(_data, first, end);
            return _lockStream;
        }

        public void Unlock()
        {
            if (null != _lockStream)
            {
                _lockStream.Close();
                _lockStream = null;
            }
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                Unlock();
                _device.Resetting -= _resetHandler;
                _disposed = true;
            }
        }

        private int ElementIndex(int offsetInBytes)
        {
            if (offsetInBytes < 0 || offsetInBytes > _data.Length * _elementSize)
            {
                throw new ArgumentOutOfRangeException("offsetInBytes");
            }
            return offsetInBytes / _elementSize;
        }
    }
}
