/*
 * Sets up log4net from an XML configuration file and creates IAcfLogger instances on request.
 * ConfigureXmlLoggerCore first makes sure the configuration file exists and can be read, writing
 * the supplied default bytes to disk when the file is missing. If that works, log4net watches the
 * file. If it fails, log4net is configured once from the default bytes and logs go to the temp
 * directory. Either way, changeLogFilePath then moves matching file appenders into the chosen
 * directory. The public members check their arguments and hand off to protected virtual Core
 * methods, which a subclass can override.
 */
namespace ZalveLia.Acf.Core.Shell
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Linq;
	using log4net;
	using log4net.Appender;
	using log4net.Config;

	public class AcfLogManager : AcfPart, IAcfLogManager
	{
		/// <summary>
		/// Prefix for every trace message written when a file step fails; the exception text is
		/// appended after it.
		/// </summary>
		private const string ErrorMsgForException = "Exception during logger initialization: ";

		/// <summary>
		/// Uses ==, so only the IAcfLogger interface type itself qualifies, not a class that
		/// implements it.
		/// </summary>
		protected virtual bool IsAllowCreatePartCore(Type objectType)
		{
			return objectType == typeof(IAcfLogger);
		}

		protected virtual IAcfLogger CreateLoggerCore(Type type)
		{
			return new AcfLogger(type);
		}

		protected virtual IAcfLogger CreateLoggerCore(string name)
		{
			return new AcfLogger(name);
		}

		public static void ConfigureXmlLoggerCore(string logPathFileNameConfigFileName, string logPathFileName, byte[] defaultConfig)
		{
			if (string.IsNullOrEmpty(logPathFileNameConfigFileName))
			{
				throw new ArgumentNullException("logPathFileNameConfigFileName");
			}
			if (string.IsNullOrEmpty(logPathFileName))
			{
				throw new ArgumentNullException("logPathFileName");
			}
			if (defaultConfig == null)
			{
				throw new ArgumentNullException("defaultConfig");
			}

			FileInfo logPathFileNameConfigFileNameInfo = null;
			bool isLogPathFileNameConfigFileNameAccessible = false;

			try
			{
				// The default bytes are written only when the file is missing, so an edited
				// configuration on disk is never overwritten.
				var shouldWriteToStream = !File.Exists(logPathFileNameConfigFileName);

				if (shouldWriteToStream)
				{
					File.WriteAllBytes(logPathFileNameConfigFileName, defaultConfig);
				}

				// Opening the file for reading, then disposing the stream at once, only proves
				// that the file can be read. FileShare.ReadWrite lets this succeed even while
				// another process has the file open.
				var stream = File.Open(logPathFileNameConfigFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				stream.Dispose();

				isLogPathFileNameConfigFileNameAccessible = true;
			}
			catch (ArgumentException exception)
			{
				// Every failure here is traced rather than thrown, and the flag stays false, so
				// the in-memory fallback below is used instead.
				Trace.TraceError(ErrorMsgForException + exception);
			}
			catch (PathTooLongException exception)
			{
				Trace.TraceError(ErrorMsgForException + exception);
			}
			catch (DirectoryNotFoundException exception)
			{
				Trace.TraceError(ErrorMsgForException + exception);
			}
			catch (IOException exception)
			{
				Trace.TraceError(ErrorMsgForException + exception);
			}
			catch (UnauthorizedAccessException exception)
			{
				Trace.TraceError(ErrorMsgForException + exception);
			}
			catch (NotSupportedException exception)
			{
				Trace.TraceError(ErrorMsgForException + exception);
			}

			if (isLogPathFileNameConfigFileNameAccessible)
			{
				logPathFileNameConfigFileNameInfo = new FileInfo(logPathFileNameConfigFileName);
			}

			if (logPathFileNameConfigFileNameInfo != null)
			{
				// ConfigureAndWatch reloads the configuration whenever the file changes.
				XmlConfigurator.ConfigureAndWatch(logPathFileNameConfigFileNameInfo);
				// The log path is resolved against the current directory, so "logs\app.log"
				// becomes directory "<cwd>\logs" and name "app.log". The ?? guards against
				// GetDirectoryName returning null for a root path.
				changeLogFilePath(Path.GetDirectoryName(Path.GetFullPath(logPathFileName)) ?? string.Empty, Path.GetFileName(logPathFileName));
			}
			else
			{
				using (var stream = new MemoryStream(defaultConfig))
				{
					XmlConfigurator.Configure(stream);
				}

				// Only the file name of the requested log path is kept; its directory is replaced
				// by the temp directory, because the configured location may not be usable.
				changeLogFilePath(Path.GetTempPath(), Path.GetFileName(logPathFileName));
			}
		}

		private static void changeLogFilePath(string logDirectory, string fileNameLogConfig)
		{
			var repository = LogManager.GetRepository();
			// Appenders are matched by file name alone, ignoring case. For example, an appender
			// writing "C:\old\App.log" matches a requested "app.log" and is moved to
			// logDirectory\App.log, keeping the appender's own casing.
			foreach (var fileAppender in from iAppender in repository.GetAppenders() where iAppender is FileAppender select (FileAppender)iAppender)
			{
				var fileName = Path.GetFileName(fileAppender.File);

				if (string.Compare(fileName, fileNameLogConfig, StringComparison.OrdinalIgnoreCase) == 0)
				{
					var existingPath = fileAppender.File;
					fileAppender.File = Path.Combine(logDirectory, fileName);
					// ActivateOptions is needed for the appender to reopen its file at the new
					// path; setting File alone does not switch the file in use.
					fileAppender.ActivateOptions();

					// The old file is removed only if it has length zero, meaning nothing was
					// logged to it before the move. A file that holds content is left in place.
					if (File.Exists(existingPath))
					{
						try
						{
							using (var existingFile = File.OpenRead(existingPath))
							{
								if (existingFile.Length == 0)
								{
									// The handle is closed before Delete because an open read
									// handle would block the deletion.
									existingFile.Close();

									// Empty file wasn't even written to yet
									File.Delete(existingPath);
								}
							}
						}
						catch (ArgumentException exception)
						{
							// Failures are traced and the loop carries on with the next appender.
							Trace.TraceError(ErrorMsgForException + exception);
						}
						catch (PathTooLongException exception)
						{
							Trace.TraceError(ErrorMsgForException + exception);
						}
						catch (DirectoryNotFoundException exception)
						{
							Trace.TraceError(ErrorMsgForException + exception);
						}
						catch (UnauthorizedAccessException exception)
						{
							Trace.TraceError(ErrorMsgForException + exception);
						}
						catch (FileNotFoundException exception)
						{
							Trace.TraceError(ErrorMsgForException + exception);
						}
						catch (NotSupportedException exception)
						{
							Trace.TraceError(ErrorMsgForException + exception);
						}
						catch (IOException exception)
						{
							Trace.TraceError(ErrorMsgForException + exception);
						}
					}
				}
			}
		}

		/// <summary>
		/// Passes the three paths and bytes straight to the static ConfigureXmlLoggerCore.
		/// </summary>
		public void ConfigureXmlLogger(IAcfLogger logger, string logPathFileNameConfigFileName, string logPathFileName, byte[] defaultConfig)
		{
			ConfigureXmlLoggerCore(logPathFileNameConfigFileName, logPathFileName, defaultConfig);
		}

		public bool IsAllowCreatePart(Type objectType)
		{
			if (objectType == null)
			{
				throw new ArgumentNullException("objectType");
			}

			return IsAllowCreatePartCore(objectType);
		}

		public IAcfLogger CreateLogger(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			return CreateLoggerCore(type);
		}

		public IAcfLogger CreateLogger(string name)
		{
			// An empty name is rejected as well as null, matching the AcfLogger constructor.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException("type");
			}

			return CreateLoggerCore(name);
		}
	}
}
