// Stand-in for SevenZipSharp (namespace SevenZip), the managed wrapper of the 7-Zip library that
// no package registry serves. Only the members that the callers use; each hands on to the served
// SharpSevenZip package, which wraps the same native 7z library (7z.dll must be beside the program).
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace SevenZip
{
    public enum OutArchiveFormat
    {
        SevenZip = SharpSevenZip.OutArchiveFormat.SevenZip
    }

    public enum CompressionLevel
    {
        None = SharpSevenZip.CompressionLevel.None,
        Fast = SharpSevenZip.CompressionLevel.Fast,
        Low = SharpSevenZip.CompressionLevel.Low,
        Normal = SharpSevenZip.CompressionLevel.Normal,
        High = SharpSevenZip.CompressionLevel.High,
        Ultra = SharpSevenZip.CompressionLevel.Ultra
    }

    public enum CompressionMethod
    {
        Default = SharpSevenZip.CompressionMethod.Default
    }

    /// <summary>An entry of an archive.</summary>
    public struct ArchiveFileInfo
    {
        public string FileName { get; set; }
        public bool Encrypted { get; set; }
        public bool IsDirectory { get; set; }
        public ulong Size { get; set; }
        public DateTime LastWriteTime { get; set; }
    }

    [Serializable]
    public class SevenZipException : Exception
    {
        public SevenZipException(string message, Exception inner) : base(message, inner) { }
        protected SevenZipException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public abstract class SevenZipBase
    {
        public static void SetLibraryPath(string libraryPath)
        {
            SharpSevenZip.SharpSevenZipBase.SetLibraryPath(libraryPath);
        }

        internal static T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (SharpSevenZip.Exceptions.SharpSevenZipException e)
            {
                throw new SevenZipException(e.Message, e);
            }
        }
    }

    public sealed class SevenZipExtractor : IDisposable
    {
        private readonly SharpSevenZip.SharpSevenZipExtractor _extractor;

        public SevenZipExtractor(string archiveFullName)
        {
            _extractor = SevenZipBase.Run(() => new SharpSevenZip.SharpSevenZipExtractor(archiveFullName));
        }

        public SevenZipExtractor(string archiveFullName, string password)
        {
            _extractor = SevenZipBase.Run(() => new SharpSevenZip.SharpSevenZipExtractor(archiveFullName, password));
        }

        public ReadOnlyCollection<ArchiveFileInfo> ArchiveFileData
        {
            get
            {
                return SevenZipBase.Run(() => _extractor.ArchiveFileData.Select(info => new ArchiveFileInfo
                {
                    FileName = info.FileName,
                    Encrypted = info.Encrypted,
                    IsDirectory = info.IsDirectory,
                    Size = info.Size,
                    LastWriteTime = info.LastWriteTime
                }).ToList().AsReadOnly());
            }
        }

        public ReadOnlyCollection<string> ArchiveFileNames
        {
            get { return SevenZipBase.Run(() => _extractor.ArchiveFileNames); }
        }

        public void ExtractFile(string fileName, Stream stream)
        {
            SevenZipBase.Run(() => { _extractor.ExtractFile(fileName, stream); return 0; });
        }

        public void ExtractArchive(string directory)
        {
            SevenZipBase.Run(() => { _extractor.ExtractArchive(directory); return 0; });
        }

        public void Dispose()
        {
            _extractor.Dispose();
        }
    }

    public class SevenZipCompressor
    {
        public OutArchiveFormat ArchiveFormat { get; set; }
        public CompressionLevel CompressionLevel { get; set; }
        public CompressionMethod CompressionMethod { get; set; }
        public long VolumeSize { get; set; }

        public void CompressDirectory(string directory, string archiveName)
        {
            CompressDirectory(directory, archiveName, string.Empty);
        }

        public void CompressDirectory(string directory, string archiveName, string password)
        {
            var compressor = new SharpSevenZip.SharpSevenZipCompressor
            {
                ArchiveFormat = (SharpSevenZip.OutArchiveFormat)ArchiveFormat,
                CompressionLevel = (SharpSevenZip.CompressionLevel)CompressionLevel,
                CompressionMethod = (SharpSevenZip.CompressionMethod)CompressionMethod,
                VolumeSize = VolumeSize
            };
            SevenZipBase.Run(() => { compressor.CompressDirectory(directory, archiveName, password); return 0; });
        }
    }
}
