/*
 * Sets up log4net from an XML configuration file kept in a log directory, with an embedded default
 * as the fallback. LogPath picks that directory once. It is the LogPath registry value under
 * Acf.RegistryRootKeyname if that directory can be created and written to, otherwise the folder of
 * the executing assembly. ConfigureXmlLogger writes the default configuration there when no file
 * exists, checks that the file can be read, and configures log4net either from the watched file or
 * from the default bytes in memory. changeLogFilePath then moves each matching file appender into
 * the log directory, or into the temp folder in the fallback case, and deletes the empty file left
 * at the old location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;

namespace ZalveLia.Setup
{
    public static class Log
    {
        /// <summary>
        /// Required ending of the configuration file name, checked ignoring case; for example
        /// SetupLogConfig.xml passes and Setup.xml is rejected.
        /// </summary>
        public const string FILE_CONFIG_SUFFIX = "LogConfig.xml";
        public const string FILE_EXTENSION = ".log";
        /// <summary>
        /// Name of the registry value that initLogPath reads under Acf.RegistryRootKeyname.
        /// </summary>
        public const string RegistryLogPath = @"LogPath";

        private const string ErrorMsgForException = "Exception during logger initialization: ";
        /// <summary>
        /// Cached log directory, filled by initLogPath on the first read of LogPath.
        /// </summary>
        private static string _logPath;


        public static string LogPath
        {
            get { return _logPath ?? initLogPath(); }
        }

        /// <summary>
        /// Throws ArgumentNullException for an empty name or null default bytes, and
        /// ArgumentException when the config name lacks the LogConfig.xml ending. The file errors
        /// caught below are traced rather than thrown.
        /// </summary>
        public static void ConfigureXmlLogger(string logConfigfileName, string logFileNameWithoutExtension, byte[] defaultConfig)
        {
            if (string.IsNullOrEmpty(logConfigfileName))
            {
                throw new ArgumentNullException("logConfigfileName");
            }

            if (string.IsNullOrEmpty(logFileNameWithoutExtension))
            {
                throw new ArgumentNullException("logFileNameWithoutExtension");
            }

            if (defaultConfig == null)
            {
                throw new ArgumentNullException("defaultConfig");
            }

            if (!logConfigfileName.EndsWith(FILE_CONFIG_SUFFIX, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid log file name");
            }

            // Example: Setup.log becomes Setup; the extension test is exact, so Setup.LOG is left
            // unchanged and is then compared with its extension included.
            if (Path.GetExtension(logFileNameWithoutExtension) == FILE_EXTENSION)
            {
                logFileNameWithoutExtension = Path.GetFileNameWithoutExtension(logFileNameWithoutExtension);
            }

            FileInfo logConfigFileInfo = null;

            // Reading LogPath here runs initLogPath on first use, which may create the directory
            // named in the registry.
            string logConfigFullPath = Path.Combine(LogPath, logConfigfileName);

            bool useDefaultLogConfigFilePath = false;
            try
            {
                // A missing file is created from the default bytes, but an existing file is never
                // overwritten, so local edits to it are kept.
                if (!File.Exists(logConfigFullPath))
                {
                    File.WriteAllBytes(logConfigFullPath, defaultConfig);
                }

                // Opening for read, while sharing read and write, only proves the file can be
                // read; the stream is closed straight away.
                FileStream fileStream = File.Open(logConfigFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                fileStream.Dispose();

                // Reached only when none of the caught exceptions occurred; any of them leaves the
                // in-memory default as the configuration.
                useDefaultLogConfigFilePath = true;
            }
            catch (ArgumentException argEx)
            {
                System.Diagnostics.Trace.TraceError(ErrorMsgForException + argEx);
            }
            catch (PathTooLongException pathEx)
            {
                System.Diagnostics.Trace.TraceError(ErrorMsgForException + pathEx);
            }
            catch (DirectoryNotFoundException dirNotFoundEx)
            {
                System.Diagnostics.Trace.TraceError(ErrorMsgForException + dirNotFoundEx);
            }
            catch (IOException ioEx)
            {
                System.Diagnostics.Trace.TraceError(ErrorMsgForException + ioEx);
            }
            catch (UnauthorizedAccessException uaEx)
            {
                System.Diagnostics.Trace.TraceError(ErrorMsgForException + uaEx);
            }
            catch (NotSupportedException nsEx)
            {
                System.Diagnostics.Trace.TraceError(ErrorMsgForException + nsEx);
            }

            if (useDefaultLogConfigFilePath)
            {
                logConfigFileInfo = new FileInfo(logConfigFullPath);
            }

            bool isValid;
            if (logConfigFileInfo != null)
            {
                XmlConfigurator.ConfigureAndWatch(logConfigFileInfo);
                // Appender files are redirected into LogPath, so the logs sit beside the
                // configuration file.
                isValid = changeLogFilePath(LogPath, logFileNameWithoutExtension);
            }
            else
            {
                using (MemoryStream memStream = new MemoryStream(defaultConfig))
                {
                    XmlConfigurator.Configure(memStream);
                }

                // With the embedded default, the matching log is written to the user's temp folder
                // instead of LogPath.
                isValid = changeLogFilePath(Path.GetTempPath(), logFileNameWithoutExtension);
            }

            if (!isValid && logConfigFileInfo != null)
            {
                logConfigFileInfo.Length.ToString();
            }
        }

        /// <summary>
        /// Returns true when at least one FileAppender's file name, without its extension, equals
        /// the given name ignoring case. Each match is moved, and appenders that do not match keep
        /// their configured paths.
        /// </summary>
        private static bool changeLogFilePath(string logDirectory, string logFileNameWithoutExtension)
        {
            bool isFileFound = false;

            IAppender[] appenderList = LogManager.GetRepository().GetAppenders();

            IEnumerable<IAppender> fileAppenderList = appenderList.Where(iAppender => iAppender is FileAppender);
            foreach (IAppender iAppender in fileAppenderList)
            {
                FileAppender fileAppender = (FileAppender)iAppender;
                // Directory and extension are ignored here; for example, an appender file
                // logs\Setup.txt matches the name setup.
                if (string.Compare(Path.GetFileNameWithoutExtension(fileAppender.File), logFileNameWithoutExtension, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    isFileFound = true;

                    string previousFilePath = fileAppender.File;
                    // Only the file name is kept; for example, logs\Setup.log with the directory
                    // C:\Logs becomes C:\Logs\Setup.log.
                    fileAppender.File = Path.Combine(logDirectory, Path.GetFileName(fileAppender.File) ?? string.Empty);
                    // The new path takes effect only after ActivateOptions, which makes the
                    // appender open the file at that path.
                    fileAppender.ActivateOptions();

                    // Activation with the configured path may already have created an empty file
                    // there. It is deleted only when its length is zero, so an old log with
                    // content is kept.
                    if (File.Exists(previousFilePath))
                    {
                        try
                        {
                            long fileInfoLength;
                            using (FileStream fs = File.OpenRead(previousFilePath))
                            {
                                fileInfoLength = fs.Length;
                            }

                            if (fileInfoLength == 0)
                            {
                                File.Delete(previousFilePath);
                            }
                        }
                        catch (ArgumentException argEx)
                        {
                            System.Diagnostics.Trace.TraceError(ErrorMsgForException + argEx);
                        }
                        catch (PathTooLongException pathTooLongEx)
                        {
                            System.Diagnostics.Trace.TraceError(ErrorMsgForException + pathTooLongEx);
                        }
                        catch (DirectoryNotFoundException dirNotFoundEx)
                        {
                            System.Diagnostics.Trace.TraceError(ErrorMsgForException + dirNotFoundEx);
                        }
                        catch (UnauthorizedAccessException uaEx)
                        {
                            System.Diagnostics.Trace.TraceError(ErrorMsgForException + uaEx);
                        }
                        catch (FileNotFoundException fileNotFoundEx)
                        {
                            System.Diagnostics.Trace.TraceError(ErrorMsgForException + fileNotFoundEx);
                        }
                        catch (NotSupportedException ioEx)
                        {
                            System.Diagnostics.Trace.TraceError(ErrorMsgForException + ioEx);
                        }
                        catch (IOException ioEx)
                        {
                            System.Diagnostics.Trace.TraceError(ErrorMsgForException + ioEx);
                        }
                    }
                }
            }

            return isFileFound;
        }

        /// <summary>
        /// Recomputes only while no directory is cached, and caches the fallback as well, so a
        /// later fix to the registry value is not seen during this process.
        /// </summary>
        private static string initLogPath()
        {
            if (string.IsNullOrEmpty(_logPath))
            {
                bool useDefaultLogDir = true;
                string defaultLogDir = RegistryUtility.ReadRegistryPath(Acf.RegistryRootKeyname, RegistryLogPath);

                if (!string.IsNullOrEmpty(defaultLogDir))
                {
                    // A missing directory is created. A failure is traced, and the Exists check
                    // below then skips the write probe.
                    if (!Directory.Exists(defaultLogDir))
                    {
                        try
                        {
                            Directory.CreateDirectory(defaultLogDir);
                        }
                        catch (ArgumentException argEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during folder {0} creation: {1}", defaultLogDir, argEx);
                        }
                        catch (PathTooLongException pathTooLongEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during folder {0} creation: {1}", defaultLogDir, pathTooLongEx);
                        }
                        catch (DirectoryNotFoundException dirNotFoundEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during folder {0} creation: {1}", defaultLogDir, dirNotFoundEx);
                        }
                        catch (IOException ioEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during folder {0} creation: {1}", defaultLogDir, ioEx);
                        }
                        catch (UnauthorizedAccessException uaEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during folder {0} creation: {1}", defaultLogDir, uaEx);
                        }
                        catch (NotSupportedException nsEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during folder {0} creation: {1}", defaultLogDir, nsEx);
                        }
                    }

                    if (Directory.Exists(defaultLogDir))
                    {
                        try
                        {
                            // The probe draws random names until one is unused, creates that file
                            // with exclusive read/write access and deletes it, so no existing file
                            // is ever touched.
                            string fullPath = Path.Combine(defaultLogDir, Path.GetRandomFileName());
                            while (File.Exists(fullPath))
                            {
                                fullPath = Path.Combine(defaultLogDir, Path.GetRandomFileName());
                            }
                            FileStream fileStream = File.Open(fullPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                            fileStream.Dispose();
                            File.Delete(fullPath);
                            useDefaultLogDir = false;
                        }
                        catch (ArgumentException argEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", RegistryLogPath, argEx);
                        }
                        catch (PathTooLongException pathTooLongEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", RegistryLogPath, pathTooLongEx);
                        }
                        catch (DirectoryNotFoundException dirNotFoundEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", RegistryLogPath, dirNotFoundEx);
                        }
                        catch (IOException ioEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", RegistryLogPath, ioEx);
                        }
                        catch (UnauthorizedAccessException uaEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", RegistryLogPath, uaEx);
                        }
                        catch (NotSupportedException nsEx)
                        {
                            System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", RegistryLogPath, nsEx);
                        }
                    }
                }

                _logPath = useDefaultLogDir ? Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) : defaultLogDir;
            }

            return _logPath;
        }
    }
}
