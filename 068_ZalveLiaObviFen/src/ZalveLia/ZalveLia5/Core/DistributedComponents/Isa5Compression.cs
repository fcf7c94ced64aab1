/*
 * Packs a working directory into a 7z archive and unpacks archives into it, using the SevenZip
 * library, whose native 7z.dll path is set on first use. CompressZip and DecompressZip record the
 * archive path, run Compress or Decompress on a pool thread, and block on an AutoResetEvent until
 * the worker signals or the wait times out. The worker reports back through the shared _error and
 * _errorMessage fields. The other public methods read an archive directly on the calling thread.
 * The password properties apply to every operation except GetArchiveFileInfos.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Collections.ObjectModel;
using SevenZip;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Utilities;


namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    public class Isa5Compression : IDisposable
    {
        /// <summary>
        /// Shared by all instances; once it is true, InitSevenZipDll leaves the library path alone.
        /// </summary>
        private static bool _initializedSevenZipDll = false;
        /// <summary>
        /// The directory Compress archives and Decompress extracts into. It is null when the
        /// parameterless constructor is used.
        /// </summary>
        private readonly string _tempPath = string.Empty;
        private string _password = string.Empty;
        private bool _setpassword;
        private string _zipPath = String.Empty;
        private bool _error;
        private string _errorMessage = string.Empty;

        /// <summary>
        /// Lists entry metadata without a password, reading the collection before the extractor is
        /// disposed. A missing file raises FileNotFoundException. A SevenZip read failure is logged
        /// and rethrown as InvalidDataException with the localized format message. Other exceptions
        /// pass through.
        /// </summary>
        public static ReadOnlyCollection<ArchiveFileInfo> GetArchiveFileInfos(string zipFilePath)
        {
            if (!File.Exists(zipFilePath))  throw new FileNotFoundException(zipFilePath);
            try
            {
                InitSevenZipDll();
                using (SevenZipExtractor extractor = new SevenZipExtractor(zipFilePath))
                {
                    return extractor.ArchiveFileData;
                }
            }
            catch (SevenZipException ex)
            {
                Isa5Logger.Logger.Warn("Isa5Compression.GetArchiveFileInfos()", ex);
                throw new InvalidDataException(String.Format(ImportExport.InvalidFileFormat, zipFilePath), ex);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void InitSevenZipDll()
        {
            if (!_initializedSevenZipDll)
            {
                try
                {
                    // Prefers 7z.dll beside the executing assembly. If building that path or
                    // setting it throws, the application base directory is used instead.
                    SevenZipBase.SetLibraryPath(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "7z.dll"));
                }
                catch (Exception)
                {
                    SevenZipBase.SetLibraryPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "7z.dll"));
                }
                // Set after either branch, so the path is chosen once and never retried.
                _initializedSevenZipDll = true;
            }
        }

        public bool SetZipPassword
        {
            get { return _setpassword; }
            set { _setpassword = value; }
        }

        public string ZipPassword
        {
            get { return _password; }
            set { _password = value; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }
        #region Constructors

        public Isa5Compression()
        {
            _tempPath = null;
        }

        public Isa5Compression(string strTemp)
        {
            _tempPath = strTemp;
            // The directory is created only when FileSystem.DirectoryDeleteSync returns false.
            if (!FileSystem.DirectoryDeleteSync(_tempPath))
                Directory.CreateDirectory(_tempPath);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region PUBLIC METHODS

        public bool CompressZip(String zipPath)
        {
            // Set before queueing because the worker reads _zipPath from the field instead of
            // taking it as an argument.
            _zipPath = zipPath;
            AutoResetEvent done = new AutoResetEvent(false);
            ThreadPool.QueueUserWorkItem(Compress, done);

            // 120000 ms = 2 minutes. On timeout the worker keeps running and later sets only
            // this call's event.
            if (done.WaitOne(120000, false)) //Two mins timeouts
            {
                // The worker has finished, so _error reflects this run. When the result is false,
                // ErrorMessage holds the exception text.
                return !_error;
            }
            _errorMessage = "Timeout occured during compression";
            ZalveLia.ObviFen.Utilities.Isa5Logger.Logger.Error(_errorMessage);
            return false;
        }

        /// <summary>
        /// Same flow and timeout as CompressZip, but the worker extracts the archive into the
        /// temporary directory.
        /// </summary>
        public bool DecompressZip(String zipPath)
        {
            _zipPath = zipPath;
            AutoResetEvent done = new AutoResetEvent(false);
            ThreadPool.QueueUserWorkItem(Decompress, done);
            if (done.WaitOne(120000, false)) //Two mins timeouts
            {
                return !_error;
            }
            _errorMessage = "Timeout occured during decompression";
            ZalveLia.ObviFen.Utilities.Isa5Logger.Logger.Error(_errorMessage);
            return false;
        }

        /// <summary>
        /// Appends entry names to the caller's list without clearing it. A missing file throws
        /// FileNotFoundException, while a SevenZip failure returns false instead of throwing.
        /// </summary>
        public bool GetZippedFileNames(List<string> fileNames, string zipPath)
        {
            if (!File.Exists(zipPath)) throw new FileNotFoundException(zipPath);
            try {
                InitSevenZipDll();
                using (SevenZipExtractor extractor = SetZipPassword ? new SevenZipExtractor(zipPath, ZipPassword) : new SevenZipExtractor(zipPath)) {
                    fileNames.AddRange(extractor.ArchiveFileNames);
                }
                return true;
            } catch (SevenZipException) {
                return false;
            }
        }

        /// <summary>
        /// Extracts one entry into a new MemoryStream owned by the caller, rewound to position 0 so
        /// it reads from the start. Error handling matches GetArchiveFileInfos.
        /// </summary>
        public MemoryStream GetArchiveStream(string zipFilePath, string fileName)
        {
            if (!File.Exists(zipFilePath))  throw new FileNotFoundException(zipFilePath);
            try
            {
                InitSevenZipDll();
                using (SevenZipExtractor extractor = SetZipPassword ? new SevenZipExtractor(zipFilePath, ZipPassword) : new SevenZipExtractor(zipFilePath))
                {
                    MemoryStream ms = new MemoryStream();
                    extractor.ExtractFile(fileName, ms);
                    ms.Position = 0;
                    return ms;
                }
            }
            catch (SevenZipException ex)
            {
                Isa5Logger.Logger.Warn("Isa5Compression.GetArchiveStream()", ex);
                throw new InvalidDataException(String.Format(ImportExport.InvalidFileFormat, zipFilePath), ex);
            }
        }
        #endregion

        #region Priveate Method
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void Compress(object stateinfo)
        {
            // Reset at the start of each run so an earlier failure does not carry into this
            // result.
            _error = false;
            InitSevenZipDll();
            SevenZipCompressor compressor = new SevenZipCompressor();
            // Produces a 7z archive at Ultra level with the library's default method.
            compressor.ArchiveFormat = OutArchiveFormat.SevenZip;
            compressor.CompressionLevel = CompressionLevel.Ultra;
            compressor.CompressionMethod = CompressionMethod.Default;
            compressor.VolumeSize = 0;

            try
            {
                // With SetZipPassword on, the same ZipPassword is needed later to open the archive
                // through this class.
                if (_setpassword)
                {
                    //encrypting the file
                    compressor.CompressDirectory(_tempPath, _zipPath, ZipPassword);
                }
                else
                {
                    compressor.CompressDirectory(_tempPath, _zipPath);
                }
            }
            catch (SevenZipException ex)
            {
                _error = true;
                _errorMessage = ex.Message;
                ZalveLia.ObviFen.Utilities.Isa5Logger.Logger.Error(_errorMessage);
            }
            catch (Exception ex)
            {
                _error = true;
                _errorMessage = ex.Message;
                ZalveLia.ObviFen.Utilities.Isa5Logger.Logger.Error(_errorMessage);
            }
            // The temporary directory is removed whether compression succeeded or failed. A failed
            // delete is only logged and does not change the result. The event is signalled last,
            // so the waiting caller reads the final _error.
            if (!string.IsNullOrEmpty(_tempPath) && Directory.Exists(_tempPath))
            {
                try
                {
                    Directory.Delete(_tempPath, true);
                }
                catch (Exception ex)
                {
                    Isa5Logger.Logger.Warn("Isa5Compression.Compress()", ex);
                }
            }
            ((AutoResetEvent)stateinfo).Set();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void Decompress(object stateinfo)
        {
            _error = false;

            // A missing archive sets the error and message without logging and without throwing.
            if (File.Exists(_zipPath))
            {
                try
                {
                    InitSevenZipDll();
                    using (SevenZipExtractor extractor = SetZipPassword ? new SevenZipExtractor(_zipPath, ZipPassword) : new SevenZipExtractor(_zipPath))
                    {
                        // Extracts every entry into _tempPath, the directory given to the
                        // constructor.
                        extractor.ExtractArchive(_tempPath);
                    }
                }
                catch (SevenZipException ex)
                {
                    _error = true;
                    _errorMessage = ex.Message;
                    ZalveLia.ObviFen.Utilities.Isa5Logger.Logger.Error(_errorMessage);
                }
                catch (Exception ex)
                {
                    _error = true;
                    _errorMessage = ex.Message;
                    ZalveLia.ObviFen.Utilities.Isa5Logger.Logger.Error(_errorMessage);
                }
            }
            else
            {
                _error = true;
                _errorMessage = "File doesn't exist: " + _zipPath;
            }

            ((AutoResetEvent)stateinfo).Set();
        }

        #endregion
    }
}
