// Stand-in for the DirectX managed library: the stream a locked buffer hands out for writing.

using System;

namespace Microsoft.DirectX
{
    /// <summary>
    /// Writes elements into the storage of a locked vertex or index buffer, starting where the
    /// lock starts and moving on past each write.
    /// </summary>
    public class GraphicsStream
    {
        #region Private Fields

        private Array _target;
        private int _position;
        private int _end;

        #endregion

        #region Constructors

        /// <summary>
        /// A stream over target's elements from first up to (not including) end.
        /// </summary>
        internal GraphicsStream(Array target, int first, int end)
        {
            _target = target;
            _position = first;
            _end = end;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies data's elements into the buffer at the current position. Throws
        /// InvalidOperationException if they do not fit in the locked range or are of another
        /// element type than the buffer's.
        /// </summary>
        public void Write(Array data)
        {
            if (null == _target)
            {
                throw new InvalidOperationException("The buffer is no longer locked.");
            }
            if (null == data)
            {
                throw new ArgumentNullException("data");
            }
            if (_position + data.Length > _end)
            {
                throw new InvalidOperationException("The data does not fit in the locked range.");
            }
            if (data.GetType().GetElementType() != _target.GetType().GetElementType())
            {
                throw new InvalidOperationException("The data is not of the buffer's element type.");
            }
            Array.Copy(data, 0, _target, _position, data.Length);
            _position += data.Length;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Called by the buffer's Unlock: later writes throw.
        /// </summary>
        internal void Close()
        {
            _target = null;
        }

        #endregion
    }
}
