// Stand-in for the radio acquisition service: the file an event of FileManager is about.

using System;
using Ralnovan.Core.IO;

namespace Ralnovan.WiSpy
{
    public class FileEventArgs : EventArgs
    {
        private IFile _file;

        public FileEventArgs(IFile file)
        {
            _file = file;
        }

        public IFile File
        {
            get { return _file; }
        }
    }
}
