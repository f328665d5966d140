/*
 * Describes a file source of one of three kinds (recording, device or network) that can open
 * streams over itself, copy itself and close. IFileHandler holds one such file and is disposable.
 */
using System;
using System.IO;

namespace Ralnovan.Core.IO
{
    public enum FileType
    {
        Recording,
        Device,
        Network
    }

    public interface IFile
    {
        FileType FileType { get; }
        string Name { get; }
        string FullName { get; }

        Stream CreateStream(bool deleteOnClose);
        Stream CreateStream(bool deleteOnClose, bool readOnly);
        Stream CreateStream(int bufferSize, bool deleteOnClose);
        void CopyTo(string target);
        void Close();
    }


    public interface IFileHandler:IDisposable
    {
        IFile File { get; set; }
        
    }

}
