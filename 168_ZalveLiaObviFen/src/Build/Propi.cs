/*
 * Drives the external PhoenixClientProPi.exe compiler and the DTstIXL and ETCP tools as child
 * processes, and turns their output into MSBuild log entries through a TaskLoggingHelper.
 * StartBuild writes the UI language into a per-user ini file, then Build collects compiler
 * messages in one of two ways: it reads lines from a pipe while the process runs, or it watches
 * *.err files under the project directory, reads their new tails as they grow and drains them
 * after exit. Every collected line goes through ParseErrorLine, which dispatches on its numeric
 * prefix to regex-based readers that log errors, warnings or plain messages. Warnings whose code
 * is in the configured suppress list are downgraded and counted by LogWarning. StartDownload and
 * the static simulate and post-download helpers launch their tools and report exit codes.
 */
using System;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Acf.Core.Rights;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using ZalveLia.Workbench.Controls.BlockLibrary;
using System.Windows.Forms;

namespace ZalveLia.ObviFen.Build
{
	/// <summary>
	/// ObviFen Build class, responsible to launch the ZalveLia PHOENIX client compiler (PhoenixClientProPi.exe)
	/// </summary>
	public class Propi
	{
        /// <summary>
        /// Warning codes to downgrade, loaded from Config.SuppressCompilerMessage. The value counts
        /// how many times LogWarning has met that code: 0 means not yet seen, and only the first
        /// occurrence is echoed as a message.
        /// </summary>
        private readonly Dictionary<String, int> _compilerSuppressMessages = new Dictionary<string, int>();
	    /// <summary>
	    /// Last message text seen for each suppressed code. LogWarning fills it, and Build uses it
	    /// as the title of the end-of-build summary warning.
	    /// </summary>
	    private readonly Dictionary<String, String> _compilerMessageDescriptions = new Dictionary<string, string>(); 

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="projDir">The Project Directory full path</param>
		/// <param name="projName">The Project Name</param>
        /// <param name="resPaths">The User Defined Libraries Paths</param>
		/// <param name="log">Logger object</param>
        public Propi(string projDir, string projName, string resPaths, TaskLoggingHelper log)
        {
            _projectDir = projDir;
            _projectName = projName;
            
            _taskLoggingHelper = log;
            // _errorFiles maps each .err file path to the byte offset already parsed.
            // _stackErrorFiles holds the files that must be drained after the compiler exits.
            _errorFiles = new Dictionary<String, long>();
            _stackErrorFiles = new Stack<String>();
            _mainThreadUICulture = Thread.CurrentThread.CurrentUICulture;

            // Chinese, Japanese, Russian and Korean UIs get their own legacy code pages, and every
            // other language falls back to 1252. The same encoding is passed to the pipe reader
            // and is used to decode .err file tails.
            if (_mainThreadUICulture.TwoLetterISOLanguageName.Equals("ZH", StringComparison.InvariantCultureIgnoreCase))
            {
                _encoding = System.Text.Encoding.GetEncoding("GB18030");
            }
            else if (_mainThreadUICulture.TwoLetterISOLanguageName.Equals("JA", StringComparison.InvariantCultureIgnoreCase))
            {
                _encoding = System.Text.Encoding.GetEncoding(932);
            }
            else if (_mainThreadUICulture.TwoLetterISOLanguageName.Equals("RU", StringComparison.InvariantCultureIgnoreCase))
            {
                _encoding = System.Text.Encoding.GetEncoding(1251);
            }
            else if (_mainThreadUICulture.TwoLetterISOLanguageName.Equals("KO", StringComparison.InvariantCultureIgnoreCase))
            {
                _encoding = System.Text.Encoding.GetEncoding(949);
            }
            else
            {
                _encoding = System.Text.Encoding.GetEncoding(1252);
            }

            // Spaces are stripped before splitting on ';', so a setting such as "1234-5678;
            // 1234-5679" yields two codes. Empty entries from a trailing or doubled ';' are
            // skipped by the check below.
            string list = Config.SuppressCompilerMessage().Replace(" ", "");
            List<string> messageCodeList = new List<string>(list.Split(';'));

            foreach (string messageCode in messageCodeList)
            {
                if (!String.IsNullOrEmpty(messageCode))
                {
                    // Dictionary.Add throws ArgumentException on a duplicate key, so a code listed
                    // twice is kept once and the exception is swallowed.
                    try
                    {
                        this._compilerSuppressMessages.Add(messageCode, 0);
                    }
                    catch (ArgumentException)
                    {
                        ;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the pipe or the file-watcher transport from the Config singleton. Only on the
        /// pipe path, after the compiler has exited, one summary warning is logged for each
        /// suppressed code whose counter is above zero, titled with the last message text recorded
        /// for it. The watcher path logs no such summary.
        /// </summary>
        ClientPropiErrorCode Build()
		{
			ClientPropiErrorCode res = ClientPropiErrorCode.PropiInitfailed;

            if (Singleton<Config>.Instance.UsePipe)
            {
                res = BuildUsingPipe();

                foreach (KeyValuePair<String, int> entry in _compilerSuppressMessages)
                {
                    if (entry.Value > 0)
                    {
                        String warningIgnoredLabel = Globalization.Build.WarningIgnored;
                        String title = String.Empty;

                        // A counter above zero means LogWarning also stored a description. The
                        // lookup is still guarded, so a missing entry leaves the title empty.
                        if (_compilerMessageDescriptions.ContainsKey(entry.Key))
                        {
                            title = _compilerMessageDescriptions[entry.Key];
                        }

                        _taskLoggingHelper.LogWarning(null, null, null, " ", 0, 0, 0, 0, warningIgnoredLabel + " " + entry.Key + " : " + title, Globalization.Build.CompilerWarningKeyword);
                    }
                }
            }
            else
            {
                res = BuildUsingWatcher();
            }

            return res;
		}

        /// <summary>
        /// Returns PropiInitfailed without starting anything when the install home is invalid or
        /// the project directory is absent. Example: with _argument "Pou", resource "2" and project
        /// "Demo", the arguments become /pou "&lt;ini path&gt;" "&lt;project dir&gt;" "2" "Demo"
        /// /pipe &lt;pipe name&gt;.
        /// </summary>
        ClientPropiErrorCode BuildUsingPipe()
        {
            ClientPropiErrorCode res = ClientPropiErrorCode.PropiInitfailed;
            string home = null;

            if (Home.IsValid)
            {
                home = Home.InstallPath;
            }

            if (null != home && Directory.Exists(_projectDir))
            {
                Process p = new Process()
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(Path.Combine(home, "Bin"), "PhoenixClientProPi.exe"),
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                        CreateNoWindow = true,
                        WorkingDirectory = Path.Combine(home, "Bin"),
                        Arguments = "/" + _argument.ToLowerInvariant() + " \"" + Isa5Registry.DiamondIniPath + "\"" + " \"" + _projectDir + "\""
                    }
                };

                // These comparisons are case-sensitive. "Resource" adds the resource number, "Pou"
                // adds the resource number and project name, and "Project" or any other value
                // passes only the two paths.
                if (_argument.Equals("Resource"))
                {
                    p.StartInfo.Arguments += " \"" + _resourceNumber + "\"";
                }
                else if (_argument.Equals("Pou"))
                {
                    p.StartInfo.Arguments += " \"" + _resourceNumber + "\"";
                    p.StartInfo.Arguments += " \"" + _projectName + "\"";
                }//if

                // The pipe is created before the process starts so that its name can be appended
                // to the arguments. It is disposed only after WaitForExit has returned.
                using (PropiPipe pf = new PropiPipe(p, _encoding))
                {
                    String line;
                    p.StartInfo.Arguments += " /pipe " + pf.Win32Name;

                    try
                    {
                        p.Start();
                    }
                    catch (System.ComponentModel.Win32Exception e)
                    {
                        MessageBox.Show(String.Format(
                        Globalization.Build.ErrorMissingPropi, e.Message));

                        // When the executable cannot be launched, the user sees a message box and
                        // the initial PropiInitfailed code is returned; the using block still
                        // disposes the pipe.
                        return res;
                    }

                    // Lines are read until Read yields null. Each line is parsed on this thread,
                    // so this path does not need the lock used by the watcher callbacks.
                    while (null != (line = pf.Read()))
                    {
                        this.ParseErrorLine(line, String.Empty);
                    }//while

                    //wait until propi end
                    p.WaitForExit();
                }//using

                // The compiler's exit code is cast directly to ClientPropiErrorCode. A value
                // outside the enum still casts and reaches the default branch in StartBuild.
                res = (ClientPropiErrorCode)p.ExitCode;
                p.Close();
            }//if

            return res;
        }

		/// <summary>
		/// Builds the same command line as the pipe path, without /pipe, and takes messages from
		/// *.err files the compiler writes anywhere under the project directory. A
		/// FileSystemWatcher reports size changes, OnErrorFileChanged reads each new tail while the
		/// build runs, and after exit every file seen is drained to its end on this thread.
		/// </summary>
		ClientPropiErrorCode BuildUsingWatcher()
		{
			ClientPropiErrorCode res = ClientPropiErrorCode.PropiInitfailed;
			string home = null;

			if (Home.IsValid)
			{
				home = Home.InstallPath;
			}

			if (null != home && Directory.Exists(_projectDir))
			{
                Process p = new Process()
				{
					StartInfo =
					{
						FileName = Path.Combine(Path.Combine(home, "Bin"), "PhoenixClientProPi.exe"),
						UseShellExecute = false,
						RedirectStandardInput = true,
						CreateNoWindow = true,
						WorkingDirectory = Path.Combine(home, "Bin"),
						Arguments = "/" + _argument.ToLowerInvariant() + " \"" + Isa5Registry.DiamondIniPath + "\"" + " \"" + _projectDir + "\""
					}
				};
				if (_argument.Equals("Resource"))
				{
					p.StartInfo.Arguments += " \"" + _resourceNumber + "\"";
				}
				else if (_argument.Equals("Pou"))
				{
                    p.StartInfo.Arguments += " \"" + _resourceNumber + "\"";
                    p.StartInfo.Arguments += " \"" + _projectName + "\"";
				}

				// setting the watcher for the .err file
				FileSystemWatcher fileSystemWatcher = new FileSystemWatcher()
				{
					Path = _projectDir,
					IncludeSubdirectories = true,
					NotifyFilter = NotifyFilters.Size,
					Filter = "*.err",
                    
				};
				// The handler is attached and event raising is enabled before Start, so writes
				// made right after the compiler launches still raise events.
				fileSystemWatcher.Changed += OnErrorFileChanged;
				fileSystemWatcher.EnableRaisingEvents = true;
                
				try
				{
					// reading propi's result
					_buildFinished = false;
					p.Start();
				}
				catch (System.ComponentModel.Win32Exception e)
				{
                    MessageBox.Show(String.Format(
                    Globalization.Build.ErrorMissingPropi, e.Message));
           
                    return res;
				}

				// wait until propi end
				p.WaitForExit();
                
				// at this point propi has finished
				_buildFinished = true;
				// disabling the files watcher
				fileSystemWatcher.EnableRaisingEvents = false;
				// Once _buildFinished is true and the handler is detached, late callbacks do
				// nothing, so the drain loop below is the only reader of whatever the compiler
				// wrote last.
				fileSystemWatcher.Changed -= OnErrorFileChanged;

				// retrieving error code
				res = (ClientPropiErrorCode)p.ExitCode;

				// terminating propi process
				p.Close();

				// we handle all the messages ouput in an synchronize methode
				// the error files waiting to be read
				while (_stackErrorFiles.Count > 0)
				{
					// Popping returns files in the reverse order of their first change. Each file
					// is read until ReadLastErrorLines stops reporting Done.
					ReadEndOfErrorFile(_stackErrorFiles.Pop());
				}
			}

			return res;
		}

		/// <summary>
		/// Handle for the ocurence of all error files
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnErrorFileChanged(object source, FileSystemEventArgs e)
		{
			// Runs on a watcher thread. Applying the main thread's UI culture makes the localized
			// resources used while parsing, such as the warning keyword, resolve as they do on the
			// build thread. A path is queued only once, and its new tail is read at once under the
			// lock in ReadErrorFile.
			Thread.CurrentThread.CurrentUICulture = this._mainThreadUICulture;

			//we handle all the messages ouput
            if (!_buildFinished)
            {
                if (!_stackErrorFiles.Contains(e.FullPath))
                {
                    _stackErrorFiles.Push(e.FullPath);
                }

                ReadErrorFile(e.FullPath);
            }//if
		}

        /// <summary>
        /// Launch the ZalveLia client compiler in batch mode to compile a project
        /// </summary>
        /// <param name="arg">The project type to compile, "Project", "Resource", "Pou"</param>
        /// <param name="resNumber">The resource number</param>
        /// <returns>True when the client compiler executed without error</returns>
		public bool StartBuild(String arg, String resNumber)
		{
			// Returns true only when nothing has logged an error. That covers errors from parsed
			// compiler lines as well as the exit-code checks below.
			bool res = false;

			// Path.GetDirectoryName returns null for a null or root path. That makes StartBuild
			// log the install error before any language is written.
			String iniPath = Path.GetDirectoryName(Isa5Registry.DiamondIniPath);
            res = (null != iniPath);
            if (res)
            {
                #region Specify language name in diamond.ini
                // The UI language is written as a decimal LCID under [WORKSPACE] UILanguage in
                // <ini folder>\User\<Windows user name>.ini, before the compiler is launched.
                var strFolderPathUserIni = Path.Combine(iniPath, "User");
                var strPathUserIniFile = Path.Combine(strFolderPathUserIni, System.Environment.UserName + ".ini");
                var language = Thread.CurrentThread.CurrentUICulture;
                // Example: for en-GB (LCID 2057) the parent is the neutral en culture (LCID 9), so
                // 9 is written. A neutral culture such as fr has the invariant culture as its
                // parent and keeps its own LCID.
                int id = language.LCID;
                if (language.Parent.LCID != 0x7F)  // 0x7F is the invariant culture
                {
                    id = language.Parent.LCID;   // this returns en for all English variants
                }
                NativeMethods.IniWriteValue(strPathUserIniFile, @"WORKSPACE", @"UILanguage", id.ToString());
                #endregion Specify language name in diamond.ini

                // _argument and _resourceNumber are set only here and are read when Build composes
                // the command line, so Build depends on StartBuild having run this branch.
                _argument = arg;
                _resourceNumber = resNumber;
                res = Directory.Exists(Isa5Registry.DiamondIniPath);
            }//if

			if (!res)
			{
                // No process is started on this branch; the install error is logged with the
                // requested argument and project name.
                _taskLoggingHelper.LogError(Globalization.Build.ErrorInstall, _argument, _projectName);
			}
			else
			{
                _taskLoggingHelper.LogMessage(MessageImportance.High, Globalization.Build.BuildStarted, _argument, _projectName);
				ClientPropiErrorCode err = Build();
				// PropiBuildfailed adds a generic error only when parsing has logged none, so a
				// failure already explained by compiler lines is not reported twice. Init failure
				// and internal error always log, NoErr logs nothing, and any other code is logged
				// with its enum value.
				switch (err)
				{
                    case ClientPropiErrorCode.PropiBuildfailed:
					{
						if (!_taskLoggingHelper.HasLoggedErrors)
						{
                            _taskLoggingHelper.LogError(null, null, null, _projectDir, 0, 0, 0, 0,
                                Globalization.Build.PropiBuildFailed);
						}
						break;
					}
                    case ClientPropiErrorCode.PropiInitfailed:
					{
						_taskLoggingHelper.LogError(Globalization.Build.ErrorInitPropi);
						break;
					}
                    case ClientPropiErrorCode.PropiInternalError:
					{
						_taskLoggingHelper.LogError(string.Empty, err.ToString(), string.Empty, _projectName, 1, 1, 1, 1,
                            Globalization.Build.PropiInternalError);
						break;
					}
                    case ClientPropiErrorCode.NoErr:
					{
						break;
					}
					default:
					{
                        _taskLoggingHelper.LogError(Globalization.Build.ErrorBuildFailed, err);
						break;
					}
				}

                _taskLoggingHelper.LogMessage(MessageImportance.High, Globalization.Build.BuildEnd);
			}

			return !_taskLoggingHelper.HasLoggedErrors;
		}

		/// <summary>
		/// Reads all the line of the stream by using TryReadLine due to possible Lock on the stream 
		/// </summary>
		/// <param name="filePath">Represents the error file full path</param>
		/// <returns>Return true if the operation was done with success</returns>
		private bool ReadAllErrorLines(String filePath)
		{
			// Parses a whole file in one pass. On an IOException, such as the file being held
			// open, the message is shown in a box and false is returned.
			bool res = false;

			if (File.Exists(filePath))
			{
				try
				{
					String[] tmpLines = File.ReadAllLines(filePath);
					foreach (String strLine in tmpLines)
					{
						ParseErrorLine(strLine, filePath);
					}
					res = true;
				}
				catch (IOException e)
				{
                    MessageBox.Show(e.Message);
				}
			}
			
			return res;
		}


        /// <summary>
        /// Reads the final lines of the specified file
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="previousLength"></param>
        /// <returns></returns>
        private ReadingState ReadLastErrorLines(String filePath, ref long previousLength)
        {
            // Reads at most 2048 bytes past previousLength and parses only up to the last newline
            // among them, so a line the compiler is still writing waits for the next call. Returns
            // Finished when the file length equals the saved offset, Done after a read, and
            // NotDone when the file is missing or an IOException occurs.
            ReadingState res = ReadingState.NotDone;

            if (File.Exists(filePath))
            {
                try
                {
                    // FileShare.ReadWrite lets this reader open the file while the compiler still
                    // has it open for writing.
                    using (FileStream io = File.Open(filePath, FileMode.Open, FileAccess.Read,
                        FileShare.ReadWrite))
                    {
                        // if propi opened at same time, the file has been truncated
                        // forget the previous readings, re-read the whole file from the beginning
                        if (previousLength > io.Length)
                        {
                            previousLength = 0;
                        }
                        else if (previousLength == io.Length)
                        {
                            return ReadingState.Finished;
                        }

                        // Example: previousLength 100 and file length 3000. Bytes 100 to 2147 are
                        // read, so tailLength is 2048. If the last 0x0A is at index 1500, bytes 0
                        // to 1500 are decoded and previousLength becomes 1601, leaving the partial
                        // line for the next call.
                        byte[] lineBytesMaxLength = new byte[2048];
                        // goes to the position where we were at the last reading
                        io.Seek(previousLength, SeekOrigin.Current);
                        // only assume about 1024 bytes per msg, reads less or more
                        int tailLength = io.Read(lineBytesMaxLength, 0,
                            lineBytesMaxLength.Length);

                        if (tailLength > 0)
                        {
                            // If no 0x0A is found, lastEol stays at tailLength - 1. The whole
                            // chunk is then decoded as one piece and the offset still advances by
                            // its full length.
                            int lastEol = tailLength - 1;
                            // batterie de reads non checkees a outrance:-) 
                            // mais bon, y a pas de problemes pour autant qu'il y ait un eol.
                            for (int pos = lastEol; pos >= 0; --pos)
                            {
                                if (lineBytesMaxLength[pos] == 0x0A)
                                {
                                    lastEol = pos;
                                    break;
                                }
                            }

                            // Splitting on '\n' leaves an empty last element after the final
                            // newline. ParseErrorLine ignores that element and trims the '\r' of
                            // CRLF endings.
                            String linesInTail = _encoding.GetString(lineBytesMaxLength, 0,
                                lastEol + 1);
                            previousLength += lastEol + 1;

                            foreach (String strLine in linesInTail.Split('\n'))
                            {
                                ParseErrorLine(strLine, filePath);
                            }
                        }
                    }

                    res = ReadingState.Done;
                }
                catch (IOException e)
                {
                    MessageBox.Show(e.Message);
                }
            }//if

            return res;
        }


		/// <summary>
		/// Launches once the erro file reading
		/// Register the file to be read at the end
		/// </summary>
		/// <param name="filePath"></param>
        void ReadErrorFile(String filePath)
        {
            // Locks this instance because watcher events for several .err files, or rapid changes
            // to one file, may arrive concurrently, and the offsets in _errorFiles must not
            // interleave. A file seen for the first time starts at offset 0. One chunk is read per
            // event and the new offset is stored.
            long curPosition;

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);

                curPosition = 0;
                if (!_errorFiles.TryGetValue(filePath, out curPosition))
                {
                    _errorFiles.Add(filePath, curPosition);
                }//if

                ReadLastErrorLines(filePath, ref curPosition);
                _errorFiles[filePath] = curPosition;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }//finally
        }

		/// <summary>
		/// Launch the final error reading for the specified error file
		/// </summary>
		/// <param name="filePath"></param>
		private void ReadEndOfErrorFile(String filePath)
		{
            // Only files that already have an offset in _errorFiles are drained; a path that
            // ReadErrorFile never recorded is skipped.
            long curPosition;

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);

                curPosition = 0;
                if (_errorFiles.TryGetValue(filePath, out curPosition))
                {
                    // Repeats chunk reads until the saved offset reaches the file length
                    // (Finished) or a read fails (NotDone), storing the offset after each chunk.
                    while (ReadingState.Done == ReadLastErrorLines(filePath, ref curPosition))
                    {
                        _errorFiles[filePath] = curPosition;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
		}

		/// <summary>
		/// Parsing the line of the error file
		/// </summary>
		/// <param name="strLine"></param>
		/// <param name="filePath"></param>
		private void ParseErrorLine(String strLine, String filePath)
		{
			// Dispatches on the numeric prefix: 0 is a plain message, 1 a resource-variable
			// message with a fallback to plain text, 2 and 3 located error or warning lines, 4
			// binding lines tied to the .err file, 12 project-save errors, and anything else plain
			// text. The "12:" test is not taken by the "1:" branch, because "12:" does not start
			// with "1:".
			strLine = strLine.TrimEnd('\r');
			if (string.Empty == strLine)
			{
				return;
			}

            try
            {
                int idx;
                if (strLine.StartsWith("0:"))
                {
                    // phoenix message that doesn't necessary refer to an element
                    idx = strLine.LastIndexOf("::", StringComparison.CurrentCultureIgnoreCase);
                    // Example: for "0::Compiling resource" the last "::" is at index 1, so
                    // "Compiling resource" is logged.
                    _taskLoggingHelper.LogMessage(MessageImportance.High, strLine.Substring(idx + 2));
                }
                else if (strLine.StartsWith("1:"))
                {
                    if (!ReadResourceVariableError(strLine))
                    {
                        idx = strLine.LastIndexOf("::", StringComparison.CurrentCultureIgnoreCase);
                        _taskLoggingHelper.LogMessage(MessageImportance.High, strLine.Substring(idx + 2));
                    }//if
                }
                else if (strLine.StartsWith("2:"))
                {
                    // phoenix error messages refering to an element
                    ReadError(strLine);
                }
                else if (strLine.StartsWith("3:"))
                {
                    // phoenix warning messages refering to an element
                    ReadError(strLine);
                }
                else if (strLine.StartsWith("4:"))
                {
                    // phoenix binding error messages refering to an element
                    ReadErrorBinding(strLine, filePath);
                }
                else if (strLine.StartsWith("12:"))
                {
                    // error while saving the application
                    ReadErrorProject(strLine);
                }
                else
                {
                    //for all other messages
                    idx = strLine.LastIndexOf("::");
                    // Lines without "::" are logged whole; otherwise only the text after the last
                    // "::" is kept.
                    if (idx >= 0)
                    {
                        _taskLoggingHelper.LogMessage(MessageImportance.High, strLine.Substring(idx + 2));
                    }
                    else
                    {
                        _taskLoggingHelper.LogMessage(MessageImportance.High, strLine);
                    }	
                }
            }
            catch (InvalidOperationException)
            {
            }
		}



        /// <summary>
        /// SFC, STF group, Resource variable error reading
        /// </summary>
        /// <param name="errorLine"></param>
        /// <returns></returns>
        private bool ReadResourceVariableError(String errorLine)
        {
            //Format: 1::ErrorCode::MessageKind: Message
            Regex errorRegex = new Regex("1::(?<ErrorCode>\\d{4}-\\d{4})::(?<MessageKind>\\w*)\\s?[：:](?<Message>.*)");
            // Returns true only when the line matches and its kind equals the localized error or
            // warning keyword, ignoring case; false makes the caller log the text as a plain
            // message. The separator may be an ASCII or a full-width colon. Example:
            // "1::1234-0001::Error: Bad value" gives code 1234-0001, kind Error and message "Bad
            // value" after TrimStart.
            Match errorMatch = errorRegex.Match(errorLine);
            if (!errorMatch.Success)
            {
                return false;
            }

            //match all elements
            String errorCode = errorMatch.Groups["ErrorCode"].Value;
            String message = errorMatch.Groups["Message"].Value;
            string messageKind = errorMatch.Groups["MessageKind"].Value.Trim();

            message = message.TrimStart();


            // send this to output window 
            if (messageKind.Equals(Globalization.Build.CompilerErrorKeyword, StringComparison.CurrentCultureIgnoreCase))
            {
                _taskLoggingHelper.LogError(string.Empty, errorCode, errorCode, string.Empty, 1, 1, 1, 1, message);
                return true;
            }//if
            else if (messageKind.Equals(Globalization.Build.CompilerWarningKeyword, StringComparison.CurrentCultureIgnoreCase))
            {
                // Resource warnings go straight to the task logger rather than through this
                // class's LogWarning, so the suppress list does not apply to them.
                _taskLoggingHelper.LogWarning(string.Empty, errorCode, errorCode, string.Empty, 1, 1, 1, 1, message);
                return true;
            }//if

            return false;
        }



        /// <summary>
        /// SFC and STF error reading
        /// </summary>
        /// <param name="errorLine"></param>
        private void ReadSfcError(String errorLine)
        {
            // Parses <path>:<element>:<column>,<line>:<subcategory>:<endColumn>,<endLine>:<code>:
            // <message>, where the column comes before the line. A line that does not match is
            // logged verbatim as an error.
            int endLine = 0, endColumn = 0;

            string subCategory = "", acfElement = "";

            //match SFC and STF error
            Regex errorRegex = new Regex("(?<Path>(([a-zA-Z]\\:)|(\\\\))(\\\\{1}|((\\\\{1})[^\\\\]([^/:*?<>\"|]*))+)):(?<AcfElement>.*):(?<Column>\\d+),(?<Line>\\d+):(?<SubCategory>.*):(?<EndColumn>\\d+),(?<EndLine>\\d+):(?<ErrorCode>\\d{4}-\\d{4}):+\\s*(?<Message>.*)");
            Match errorMatch = errorRegex.Match(errorLine);
            if (errorMatch.Success)
            {
                endLine = Convert.ToInt32(errorMatch.Groups["EndLine"].Value);
                endColumn = Convert.ToInt32(errorMatch.Groups["EndColumn"].Value);

                subCategory = errorMatch.Groups["SubCategory"].Value;
                acfElement = errorMatch.Groups["AcfElement"].Value;

                // An empty subcategory falls back to the element name, so the logged entry still
                // names an element.
                if (string.IsNullOrEmpty(subCategory))
                {
                    subCategory = acfElement;
                }
            }
            else
            {
                _taskLoggingHelper.LogError(errorLine);
                return;
            }


            //match all elements
            String filePath = errorMatch.Groups["Path"].Value + ".stf";
            int line = Convert.ToInt32(errorMatch.Groups["Line"].Value);
            int column = Convert.ToInt32(errorMatch.Groups["Column"].Value);
            String errorCode = errorMatch.Groups["ErrorCode"].Value;
            String message = errorMatch.Groups["Message"].Value;

            //probleme on actions SFC
            if (line == 0 && column == 0)
            {
                // When the start position is 0,0, the end coordinates become the start and the end
                // is cleared, so the entry points at a single position.
                line = endLine;
                column = endColumn;
                endLine = 0;
                endColumn = 0;
            }

            message = message.TrimStart();

            // Warning versus error is decided by whether the localized warning keyword appears
            // anywhere in the message. Warnings go through LogWarning so that suppression applies.
            if (message.Contains(Globalization.Build.CompilerWarningKeyword))
            {
                LogWarning(subCategory, errorCode, errorCode, filePath, line, column, endLine, endColumn, message);
            }//if
            else
            {
                _taskLoggingHelper.LogError(subCategory, errorCode, errorCode, filePath, line, column, endLine, endColumn, message);
            }
        }



        /// <summary>
        /// Analyzes a verbose error line
        /// </summary>
        /// <param name="errorLine"></param>
        private void ReadError(String errorLine)
        {
            //Verify if it's an SFC or STF error
            Regex sfcRegex = new Regex("(?<Path>(([a-zA-Z]\\:)|(\\\\))(\\\\{1}|((\\\\{1})[^\\\\]([^/:*?<>\"|]*))+)):(?<Error>.*)");
            // Tries three shapes in order. An SFC/STF line with element and subcategory is handed
            // to ReadSfcError. A located line <path>:[group::]<column>,<line>:<code>:
            // [name:]message is parsed here. Anything else is logged as free text against the
            // project directory.
            Match sfcMatch = sfcRegex.Match(errorLine);
            if (sfcMatch.Success)
            {
                string error = sfcMatch.Groups["Error"].Value;
                // The line counts as SFC only when text, then <column>,<line>, then a code in the
                // form dddd-dddd follow the path.
                Regex stfRegex = new Regex("((?<SfcGroup>.*):(?<Column>\\d+),(?<Line>\\d+)):(?<ErrorCode>\\d{4}-\\d{4}):+\\s*(?<Error>.*)");
                Match stfMatch = stfRegex.Match(error);
                if (stfMatch.Success)
                {
                    ReadSfcError(errorLine);
                    return;
                }
            }

            //match a verbose error
            Regex errorRegex = new Regex("(?<Path>(([a-zA-Z]\\:)|(\\\\))(\\\\{1}|((\\\\{1})[^\\\\]([^/:*?<>\"|]*))+)):(?(.*::\\S+)(?<SfcGroup>.*::)*)(?<Column>\\d+),(?<Line>\\d+):(?<ErrorCode>\\d{4}-\\d{4}):+\\s*(?<Message>((?<ErrorName>.*):)?.*)");
            Match errorMatch = errorRegex.Match(errorLine);
            if (!errorMatch.Success)
            {
                // With no recognizable shape, the text after the last "::", or the whole line, is
                // logged at the project directory without a position. It is logged as a warning
                // when it contains the warning keyword.
                int idx = errorLine.LastIndexOf("::");
                if (idx >= 0)
                {
                    errorLine = errorLine.Substring(idx + 2);

                    if (errorLine.Contains(Globalization.Build.CompilerWarningKeyword))
                    {
                        LogWarning(null, null, null, this._projectDir, 0, 0, 0, 0, errorLine);
                    }//if
                    else
                    {
                        _taskLoggingHelper.LogError(null, null, null, this._projectDir, 0, 0, 0, 0, errorLine);
                    }//else
                }
                else
                {
                    if (errorLine.Contains(Globalization.Build.CompilerWarningKeyword))
                    {
                        LogWarning(null, null, null, this._projectDir, 0, 0, 0, 0, errorLine);
                    }//if
                    else
                    {
                        _taskLoggingHelper.LogError(null, null, null, this._projectDir, 0, 0, 0, 0, errorLine);
                    }//else
                }//else

                return;
            }//if


            //match all elements
            String filePath = errorMatch.Groups["Path"].Value + ".stf";
            int line = Convert.ToInt32(errorMatch.Groups["Line"].Value);
            int column = Convert.ToInt32(errorMatch.Groups["Column"].Value);
            String errorCode = errorMatch.Groups["ErrorCode"].Value;
            String message = errorMatch.Groups["Message"].Value;
            // Because the optional group is greedy, ErrorName is the message text up to its last
            // ':'. Example: "FB_X: wrong input" gives ErrorName "FB_X".
            String fbtName = errorMatch.Groups["ErrorName"].Value.Trim();

            message = message.TrimStart();

            WbBlockShapeInfo fbtInfo;
            // ErrorName is looked up in the shared WbBlockShapeInfo.BlockShapeInfos table. If the
            // block has a display name, for example "Timer", the text before the last ':' is
            // replaced by it, turning "FB_X: wrong input" into "Timer: wrong input".
            if (!String.IsNullOrWhiteSpace(fbtName) && WbBlockShapeInfo.BlockShapeInfos.TryGetValue(fbtName, out fbtInfo))
            {
                if (fbtInfo != null && !String.IsNullOrWhiteSpace(fbtInfo.DisplayName))
                {
                    String replaceName = fbtInfo.DisplayName + @"${ErrorText}";
                    message = Regex.Replace(message, @"(.*)?(?<ErrorText>:.*)", replaceName);
                }
            }

            if (message.Contains(Globalization.Build.CompilerWarningKeyword))
            {
                // Start and end are both set to the same line and column, so the entry marks a
                // single point.
                LogWarning(String.Empty, errorCode, errorCode, filePath, line, column, line, column, message);
            }//if
			else
			{
				_taskLoggingHelper.LogError(String.Empty, errorCode, errorCode, filePath, line, column, line, column, message);
			}
		}


		/// <summary>
		/// Reading of a binding error
		/// </summary>
		/// <param name="errorLine"></param>
		/// <param name="filePath"></param>
		private void ReadErrorBinding(String errorLine, String filePath)
		{
			Regex resultErrorRegex = new Regex("4:(?<Column>\\d+)-(?<Line>\\d+):(?<Message>.*)");
			Match resultErrorMatch = resultErrorRegex.Match(errorLine);
            if (!resultErrorMatch.Success)
            {
                _taskLoggingHelper.LogError(errorLine);
                return;
            }
			
			String fileName = Path.GetFileNameWithoutExtension(filePath);
			int line = Convert.ToInt32(resultErrorMatch.Groups["Line"].Value);
			int column = Convert.ToInt32(resultErrorMatch.Groups["Column"].Value);
			String errorCode = "";
			String message = resultErrorMatch.Groups["Message"].Value;
            message = message.TrimStart();
            if (message.Contains(Globalization.Build.CompilerWarningKeyword))
            {
                LogWarning(String.Empty, errorCode, errorCode, fileName, line, column, line, column, message);
            }//if
			else
			{
                _taskLoggingHelper.LogError(String.Empty, errorCode, errorCode, fileName, line, column, line, column, message);
			}
		}

        /// <summary>
        /// Reading of an error associated to the whole project
        /// </summary>
        /// <param name="errorLine"></param>
        private void ReadErrorProject(String errorLine)
        {
            // Project-level errors keep only the text after the last "::" and are attached to the
            // project directory without a position.
            int idx = errorLine.LastIndexOf("::");
            if (idx >= 0)
            {
                errorLine = errorLine.Substring(idx + 2);
            }//if

            _taskLoggingHelper.LogError(null, null, null, this._projectDir, 0, 0, 0, 0, errorLine);
        }

        /// <summary>
        /// Analyzes a verbose warning line
        /// </summary>
        /// <param name="warningLine"></param>
        private void ReadWarning(String warningLine)
        {
            // Parses the same located shape as ReadError but always logs through LogWarning, so
            // suppression applies. Unmatched text is trimmed after the last "::" and logged as a
            // warning against the project directory.
            Regex regex = new Regex("(?<Path>(([a-zA-Z]\\:)|(\\\\))(\\\\{1}|((\\\\{1})[^\\\\]([^/:*?<>\"|]*))+)):(?(.*::\\S+)(?:.*::)*)(?<Column>\\d+),(?<Line>\\d+):(?<ErrorCode>\\d{4}-\\d{4}):+\\s*(?<Message>.*)");
            Match match = regex.Match(warningLine);

            if (match.Success)
            {
                //match all elements
                String filePath = match.Groups["Path"].Value + ".stf";
                int line = Convert.ToInt32(match.Groups["Line"].Value);
                int column = Convert.ToInt32(match.Groups["Column"].Value);
                String errorCode = match.Groups["ErrorCode"].Value;
                String message = match.Groups["Message"].Value;
                LogWarning(String.Empty, errorCode, errorCode, filePath, line, column, line, column, message);
            }//if
            else
            {
                int idx = warningLine.LastIndexOf("::");
                if (idx >= 0)
                {
                    warningLine = warningLine.Substring(idx + 2);
                }

                LogWarning(null, null, null, this._projectDir, 0, 0, 0, 0, warningLine);
            }//else
        }

		/// <summary>
		/// Launches a project or resource download
		/// </summary>
		/// <param name="ip"></param>
		public void StartDownload(String ip)
		{
			// _ip must be set first, because StartResource and Download send it to DTstIXL. The
			// steps run in order and stop at the first failure: launch ETCP, start the resource,
			// then download.
			_ip = ip;
            _taskLoggingHelper.LogMessage(MessageImportance.High, Globalization.Build.DownloadStarted, _projectName, ip);
			
			int result;
			// A StartResource result of -14 is let through to the download just like 0. Any
			// nonzero result that reaches the check below also logs the generic error, in addition
			// to a step-specific error logged here.
			if (0 != (result = StartEtcp()))
			{
                _taskLoggingHelper.LogError(Globalization.Build.ErrorETCP, result);
			}
			else if ((0 != (result = StartResource(this._projectDir))) && (-14 != result))
			{
                _taskLoggingHelper.LogError(Globalization.Build.ErrorStartingResource, result);
			}
			else
			{
				result = Download(this._projectDir);
			}

			if (0 == result)
			{
                _taskLoggingHelper.LogMessage(MessageImportance.High, Globalization.Build.DownloadSuccess, _projectName);
			}
			else
			{
                _taskLoggingHelper.LogError(Globalization.Build.Error, result);
			}

            _taskLoggingHelper.LogMessage(MessageImportance.High, Globalization.Build.DownloadEnd);
		}

        /// <summary>
        /// Launch the ZalveLia client compiler in batch after download mode 
        /// </summary>
        /// <param name="resNumber">The resource number</param>
        public static void StartPostDownload(String resNumber)
        {
            // Runs the post-download compiler step only when DiamondIniPath exists as a directory.
            // The exit code from PostDownload is discarded.
            bool res = false;

            res = Directory.Exists(Isa5Registry.DiamondIniPath);  
            if (res)
            {
                PostDownload(resNumber);
            }
        }

        static int PostDownload(String resNumber)
        {
            // Returns -1 without launching when the install home is invalid, -12 when the
            // executable fails to start, and otherwise the compiler's exit code after blocking
            // until it exits. The arguments are /postDownload "<ini path>" "<resource number>".
            int res = -1;
            string home = null;

            if (Home.IsValid)
            {
                home = Home.InstallPath;
            }
            if (null != home)
            {
                Process p = new Process()
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(Path.Combine(home, "Bin"), "PhoenixClientProPi.exe"),
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                        CreateNoWindow = true,
                        WorkingDirectory = Path.Combine(home, "Bin"),
                        Arguments = "/postDownload "+ '\"' + Isa5Registry.DiamondIniPath + '\"' ,
                    }
                };//Process
                p.StartInfo.Arguments += " \"" + resNumber + "\"";

                #region Executing the command
                try
                {
                    // starting propi
                    p.Start();

      
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    MessageBox.Show(String.Format(
                    Globalization.Build.ErrorMissingPropi, e.Message));

                    res = -12;
                    return res;
                }

                // wait until propi end
                p.WaitForExit();

                // retrieving error code
                res = p.ExitCode;

                // terminating propi process
                p.Close();

                #endregion  Executing the command
            }//if

            return res;
        }

        /// <summary>
        /// Launches the simulation of a project
        /// </summary>
        /// <param name="projectDir"></param>
        public static int Simulate(String projectDir)
        {
            // Uses the same convention as PostDownload: -1 when there is no valid home, -12 when
            // the launch fails, otherwise the exit code. It blocks until the simulator command
            // ends and passes /simulate with the quoted ini path and project directory.
            int res = -1;
            string home = null;

            if (Home.IsValid)
            {
                home = Home.InstallPath;
            }
            
            if (null != home)
            {
                Process p = new Process()
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(Path.Combine(home, "Bin"), "PhoenixClientProPi.exe"),
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                        CreateNoWindow = true,
                        WorkingDirectory = Path.Combine(home, "Bin"),
                        Arguments = "/simulate " + "\"" + Isa5Registry.DiamondIniPath + "\"" + " \"" + projectDir + "\"",
                    }
                };//Process
              
                #region Executing the command
                try
                {
                    // starting propi
                    p.Start();
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    MessageBox.Show(String.Format(
                    Globalization.Build.ErrorMissingPropi, e.Message));

                    res = -12;
                    return res;
                }

                // wait until propi end
                p.WaitForExit();

                // retrieving error code
                res = p.ExitCode;

                // terminating propi process
                p.Close();

                #endregion  Executing the command
            }//if

            return res;
        }

        public static int StopSimulate()
        {
            // Sends /stopsimulate with the ini path and uses the same -1, -12 or exit-code
            // convention. It blocks until the command ends.
            int res = -1;
            string home = null;

            if (Home.IsValid)
            {
                home = Home.InstallPath;
            }

            if (null != home)
            {

                Process p = new Process()
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(Path.Combine(home, "Bin"), "PhoenixClientProPi.exe"),
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                        CreateNoWindow = true,
                        WorkingDirectory = Path.Combine(home, "Bin"),
                        Arguments = "/stopsimulate " + "\"" + Isa5Registry.DiamondIniPath
                    }
                };//Process

                #region Executing the command
                try
                {
                    // starting propi
                    p.Start();
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    MessageBox.Show(String.Format(
                    Globalization.Build.ErrorMissingPropi, e.Message));

                    res = -12;
                    return res;
                }

                // wait until propi end
                p.WaitForExit();

                // retrieving error code
                res = p.ExitCode;

                // terminating propi process
                p.Close();

                #endregion  Executing the command
            }//if

            return res;
        }

		/// <summary>
		/// Launches ETCP.exe
        /// </summary>
        /// <returns>0 is this execution is successfull</returns>
		protected int StartEtcp()
		{
			// ETCP.exe is started by bare name, with UseShellExecute false and an empty working
			// directory. The method returns 0 as soon as the process starts, without waiting for
			// it, and -12 if it cannot start. Close frees the Process object without ending ETCP.
			Process p = new Process()
			{
				StartInfo =
				{
					WorkingDirectory = "",
					FileName = "ETCP.exe",
					UseShellExecute = false,
					RedirectStandardInput = true,
					CreateNoWindow = true
				}
			};

            int result = 0;

			try
			{
				p.Start();
			}
			catch (System.ComponentModel.Win32Exception e)
			{
                MessageBox.Show(String.Format(
                    Globalization.Build.ErrorMissingETCP, e.Message));

				result = -12;
			}

            p.Close();
			return result;
		}

		/// <summary>
		/// Starts a resource in the ObviFen client folder
		/// </summary>
		/// <param name="projectPath"></param>
		/// <returns></returns>
		protected int StartResource(String projectPath)
		{
			// Answers DTstIXL's prompts by writing one line per value to its standard input, then
			// closes the input. The order of lines is fixed, so adding or dropping one shifts
			// every later answer. Returns the exit code if the tool ends within 30 seconds, -12 if
			// it cannot start, -10 after a successful kill on timeout, and -11 if the kill throws.
			Process p = new Process()
			{
				StartInfo =
				{
					WorkingDirectory = "",
					FileName = "DTstIXL.exe",
					UseShellExecute = false,
					RedirectStandardInput = true,
					CreateNoWindow = true
				}
			};
			int result = -10;

			try
			{
				// open DTstIXL
				p.Start();
				
				#region Execution order
				System.IO.StreamWriter sws = p.StandardInput;
				
				string arg;
				// node number
				arg = "ETCP";
				sws.WriteLine(arg);
				// put your node number
				arg = " ";
				sws.WriteLine(arg);
				// timer value of 250 ms
				arg = "4095";
				sws.WriteLine(arg);
				// timer value of 250 ms
				arg = "4095";
				sws.WriteLine(arg);
				// start after reboot
				arg = "1";
				sws.WriteLine(arg);
				// port number
				arg = "3000";
				sws.WriteLine(arg);
				// ip address of the PLC
				arg = _ip;
				sws.WriteLine(arg);
				//  subnet mask of IP address on the PLC (blank)
				arg = "";
				sws.WriteLine(arg);

				// command "Start a resource code"
				arg = "16";
				sws.WriteLine(arg);
				// resource number
				arg = "1";
				sws.WriteLine(arg);
				// directory name is blank
				arg = "";
				sws.WriteLine(arg);
				// code file name is blank
				arg = "";
				sws.WriteLine(arg);
				// library file name is blank
				arg = "";
				sws.WriteLine(arg);
                // was argument (for 3.03)
                arg = "0";
				sws.WriteLine(arg);

				// end of input
				sws.Close();
				#endregion

				// wait until DTstIXL exit
				if (!p.WaitForExit(30000))
				{
					try
					{
						p.Kill();
					}
					catch (System.ComponentModel.Win32Exception)
					{
						result = -11;
					}
					catch (System.NotSupportedException)
					{
                        result = -11;
					}
					catch (System.InvalidOperationException)
					{
                        result = -11;
					}
				}
				else
				{
					result = p.ExitCode;
				}
			}
			catch (System.ComponentModel.Win32Exception e)
			{
                MessageBox.Show(String.Format(
                Globalization.Build.ErrorMissingDTSTIXL, e.Message));
				result = -12;
			}

            p.Close();
			return result;
		}

		/// <summary>
		/// Launches a project or resource download
		/// </summary>
		/// <param name="projectPath"></param>
		/// <returns></returns>
		private int Download(String projectPath)
		{
			// Uses the same prompt-answering scheme as StartResource, with command 17 and the
			// project path, and waits up to 60 seconds. Returns the exit code, -20 after a
			// successful kill on timeout, or -21 if the kill throws. Start is not inside a try
			// here.
			Process p = new Process()
			{
				StartInfo =
				{
					WorkingDirectory = String.Empty,
					FileName = "DTstIXL.exe",
					UseShellExecute = false,
					RedirectStandardInput = true,
					CreateNoWindow = true
				}
			};

			p.Start();

			#region Execution order
			System.IO.StreamWriter sws = p.StandardInput;
			string arg;

			// node number
            arg = "ETCP";
			sws.WriteLine(arg);
			// put your node number
			arg = " ";
			sws.WriteLine(arg);
			// first block starting number
			arg = "1";
			sws.WriteLine(arg);
			// last block ending number
			arg = "1";
			sws.WriteLine(arg);
			// port number
			arg = "3000";
			sws.WriteLine(arg);
			// ip address of the PLC
			arg = _ip;
			sws.WriteLine(arg);
			// subnet mask of IP address on the PLC (blank)
			arg = "";
			sws.WriteLine(arg);

			// deployment code
			arg = "17";
			sws.WriteLine(arg);
			// the project directory path
			arg = projectPath;
			sws.WriteLine(arg);
			// file name is not needed
			arg = "";
			sws.WriteLine(arg);
            // was argument (for 3.03)
            arg = "0";
			sws.WriteLine(arg);

			// end of input
			sws.Close();
			#endregion

			// wait until DTstIXL exit
			int result = -20;
			if (!p.WaitForExit(60000))
			{
				try
				{
					p.Kill();
				}
				catch (System.ComponentModel.Win32Exception)
				{
                    result = -21;
				}
				catch (System.NotSupportedException)
				{
                   result = -21;
				}
				catch (System.InvalidOperationException)
				{
                   result = -21;
				}
			}
			else
			{
				result = p.ExitCode;
			}

            p.Close();
			return result;
		}

        public void LogWarning(string subcategory, string warningCode, string helpKeyword, string file, int lineNumber, int columnNumber, int endLineNumber, int endColumnNumber, string message, params object[] messageArgs)
        {
            if (!String.IsNullOrEmpty(warningCode) && this._compilerSuppressMessages.ContainsKey(warningCode))
            {
                if (this._compilerSuppressMessages[warningCode] == 0)
                {
                    String fileName;
                    try
                    {
                        // If the path is rejected with an ArgumentException, the raw string is
                        // used instead, or an empty string for null.
                        fileName = Path.GetFileNameWithoutExtension(file);
                    }
                    catch (ArgumentException)
                    {
                        fileName = file ?? String.Empty;
                    }

                    this._taskLoggingHelper.LogMessage(MessageImportance.High, fileName + "(" + lineNumber + "," + columnNumber + "): " + warningCode + ": " + message, messageArgs); 
                }

                this._compilerSuppressMessages[warningCode]++;
                this._compilerMessageDescriptions[warningCode] = message;
            }
            else
            {
                this._taskLoggingHelper.LogWarning(subcategory, warningCode, helpKeyword, file, lineNumber, columnNumber, endLineNumber, endColumnNumber, message, messageArgs);
            }
        }//LogWarning

		#region Fields

		private readonly TaskLoggingHelper _taskLoggingHelper;
		private readonly String _projectDir;
		private readonly String _projectName;
		/// <summary>
		/// _argument and _resourceNumber are set by StartBuild and read when the compiler command
		/// line is built; _ip is set by StartDownload and sent to DTstIXL.
		/// </summary>
		private String _argument;
		private String _resourceNumber;
		private String _ip;

		
        private readonly Dictionary<String, long> _errorFiles;
        private readonly Stack<String> _stackErrorFiles;

        /// <summary>
        /// Written on the build thread and read by watcher callbacks, which do nothing once it is
        /// true.
        /// </summary>
        private Boolean _buildFinished;
        private readonly CultureInfo _mainThreadUICulture;
        private readonly System.Text.Encoding _encoding;
        #endregion Fields

        /// <summary>
        /// Exit codes of the client compiler
        /// </summary>
        internal enum ClientPropiErrorCode
        {
            /// <summary>
            /// Process exit codes are cast straight to this type, so each value stands for a
            /// numeric exit code. StartBuild handles NoErr, PropiInitfailed, PropiBuildfailed and
            /// PropiInternalError in their own branches, and all other codes in the default branch.
            /// </summary>
            NoErr = 0,
            NoCmd = 1,
            UnknownCmd = 2,
            NotEnoughArg = 3,
            ArgNotPath = 4,
            DiamondIniUnreadable = 5,
            PropiInitfailed = 6,
            PropiBuildfailed = 7,
            PropiFailedToClose = 8,
            PropiExecOrderFailed = 9,
            PropiInternalError = 10,
            NotImplemented = 11,
        }

        /// <summary>
        /// State of an error file reading
        /// </summary>
        private enum ReadingState
        {
            /// <summary>
            /// NotDone means the file is missing or the read failed, Done means a chunk was read,
            /// and Finished means the saved offset already equals the file length.
            /// </summary>
            NotDone = 0,
            Done = 1,
            Finished = 2,
        }
	}//Propi
}//namespace ZalveLia.ObviFen.Build
