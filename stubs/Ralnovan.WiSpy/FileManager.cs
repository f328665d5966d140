// Stand-in for the radio acquisition service: where device files go, and their announcements.

using System;
using Ralnovan.Core.IO;
using RalnoVan.Utils;

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// Announces device files as data handlers make and close them. The events are raised on the
    /// handlers' threads.
    /// </summary>
    public class FileManager : Singleton<FileManager>
    {
        #region Public Events

        /// <summary>
        /// A device file holds its first sweep.
        /// </summary>
        public event EventHandler<FileEventArgs> FileAdded;

        /// <summary>
        /// A device file was closed (and so deleted).
        /// </summary>
        public event EventHandler<FileEventArgs> FileRemoved;

        #endregion

        #region Private Fields

        private string _defaultPath = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// The folder device files are made in.
        /// </summary>
        public string DefaultPath
        {
            get { return _defaultPath; }
            set { _defaultPath = value; }
        }

        #endregion

        #region Internal Methods

        internal void OnFileAdded(IFile file)
        {
            EventHandler<FileEventArgs> handler = FileAdded;
            if (null != handler)
            {
                handler(this, new FileEventArgs(file));
            }
        }

        internal void OnFileRemoved(IFile file)
        {
            EventHandler<FileEventArgs> handler = FileRemoved;
            if (null != handler)
            {
                handler(this, new FileEventArgs(file));
            }
        }

        #endregion
    }
}
