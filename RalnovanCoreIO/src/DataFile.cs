#region Using directives

using System.IO;

#endregion

namespace Ralnovan.Core.IO
{
    /// <summary>
    /// Platform-agnostic interface to a RalnoVan multi-function analysis data file
    /// </summary>
    public class DataFile : IFile
    {
        private const int BufferSize = 4*1024;
        private FileInfo _fileInfo;
        private FileType _fileType;
        private Stream _stream;
        private bool _closed = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFile"/> class.
        /// </summary>
        /// <param name="fullName">The full path</param>
        /// <param name="type">Type of the data file</param>
        public DataFile(string fullName, FileType type)
        {
            _fileInfo = new FileInfo(fullName);
            _fileType = type;

            // Device and network files hold their own stream for the whole lifetime, opened
            // read/write with DeleteOnClose. Closing it removes the file, and opening it creates
            // the file if it is missing.
            if (type == FileType.Device || type == FileType.Network)
            {
                // Have to be kept open all the time in case
                // of a wrapping event
                _stream = CreateStream(16, true);
            }
            else
            {
                // We aren't doing any writing in this instance,
                // we're only using the reader/writer
                _closed = true;
            }
        }
        #region IFile Members
        /// <summary>
        /// Gets the type of the file.
        /// </summary>
        /// <value>The type of the file.</value>
        public FileType FileType
        {
            get { return _fileType; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return Path.GetFileName(_fileInfo.FullName); }
        }

        /// <summary>
        /// Gets the name of the file (including complete path).
        /// </summary>
        /// <value>The name of the file (including complete path).</value>
        public string FullName
        {
            get { return _fileInfo.FullName; }
        }

        /// <summary>
        /// Creates a read/write stream for the file.
        /// </summary>
        /// <param name="bufferSize">Size of the buffer.</param>
        /// <param name="deleteOnClose">if set to <c>true</c> [delete on close].</param>
        /// <returns>Stream for this instance</returns>
        public Stream CreateStream(int bufferSize, bool deleteOnClose)
        {
            return CreateStream(bufferSize, deleteOnClose, false);
        }

        /// <summary>
        /// Creates a stream for the file
        /// </summary>
        /// <param name="bufferSize">Size of the buffer.</param>
        /// <param name="deleteOnClose">if set to <c>true</c> [delete on close].</param>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        /// <returns></returns>
        public Stream CreateStream(int bufferSize, bool deleteOnClose, bool readOnly)
        {
            FileStream fstream = null;

            // These options are sufficient for our needs
            FileOptions options = FileOptions.RandomAccess;
            FileAccess access = FileAccess.Read;
            // Read, Write and Delete sharing lets the reader, writer and delete-on-close handles
            // all be open on the file at the same time.
            FileShare share = FileShare.Read | FileShare.Write | FileShare.Delete;
            // In read-only mode a missing file makes the constructor throw.
            FileMode mode = FileMode.Open; // won't create the file if it doesn't exist

            // The 'SequentialScan' option is unused
            // because RandomAccess is preferred because we need/want to
            // jump around the file data a lot.

            if (deleteOnClose)
            {
                options |= FileOptions.DeleteOnClose;
            }

            // If we aren't in read only mode
            // assume we're in read/write mode
            if (!readOnly)
            {
                access |= FileAccess.Write;
                // Read/write mode creates the file if it does not exist.
                mode = FileMode.OpenOrCreate;
            }

            try
            {
                // Only an access failure is turned into a null return, so callers must check for
                // null. Other I/O errors propagate.
                fstream = new FileStream(FullName, mode, access, share, bufferSize, options);
            }
            catch (System.UnauthorizedAccessException)
            {
                // No access, no stream is returned
            }

            return fstream;
        }

        /// <summary>
        /// Creates a the stream read/write
        /// </summary>
        /// <param name="deleteOnClose">if set to <c>true</c> [delete on close].</param>
        /// <returns></returns>
        public Stream CreateStream(bool deleteOnClose)
        {
            return CreateStream(BufferSize, deleteOnClose, false);

        }

        /// <summary>
        /// Creates a stream for the file, liberal locking
        /// </summary>
        /// <param name="deleteOnClose">if set to <c>true</c> [delete on close].</param>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        /// <returns>Stream for this instance</returns>
        public Stream CreateStream(bool deleteOnClose, bool readOnly)
        {
            return CreateStream(BufferSize, deleteOnClose, readOnly);
        }

        /// <summary>
        /// Copies the file to the specified target
        /// </summary>
        /// <param name="target">The target.</param>
        public void CopyTo(string target)
        {
            // A Recording file opens no stream of its own; the target is opened read/write below
            // and emptied, so no bytes of an older, longer file remain after the copy.
            DataFile destination = new DataFile(target, FileType.Recording);

            // Read the entire file in from this position; the source is only read.
            using (BinaryReader reader = new BinaryReader(CreateStream(4906, false, true)))
            {
                using (BinaryWriter writer = new BinaryWriter(destination.CreateStream(BufferSize, false)))
                {
                    writer.BaseStream.SetLength(0);
                    byte[] data = new byte[BufferSize];
                    int read = 0;

                    // Read returns 0 only at the end of the stream. Each chunk writes only the
                    // bytes actually read.
                    while (0 != (read = reader.Read(data, 0, BufferSize)))
                    {
                        writer.Write(data, 0, read);
                    }

                    writer.Flush();
                }
            }
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            // The flag makes Close run at most once; a file that could not be opened has no
            // stream to close.
            if (!_closed)
            {
                _closed = true;
                if (null != _stream)
                {
                    _stream.Close();
                }
            }
        }
        #endregion
    }
}
