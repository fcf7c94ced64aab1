/*
 * Drives controller-side operations for an online session, mostly by writing or reading single
 * named OPC DA items on the shared DaSession. Each item name is a lowercased configuration or
 * resource full name followed by a command suffix. The public StartSystemEvents replays the
 * existing event log files into an output pane and records each file's length as a per-file
 * offset. The private overload then creates a FileSystemWatcher on the event folder and writes
 * that folder path to the target, and a 30-second timer repeats it; the watcher's Changed handler
 * prints only the bytes past each stored offset, and StopSystemEvents tears the timer and watcher
 * down. Password checks, restricted access, cycle time, reconnect and storage cleaning are
 * one-item writes or reads, while online-change availability and single-member locking are read
 * from local INI and XML files.
 */
using System;
using System.Linq;
using System.Text;
using Softing.OPCToolbox.Client;
using Softing.OPCToolbox;
using System.IO;
using ZalveLia.ObviFen.Aam;
using System.Timers;
using ZalveLia.Acf;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Globalization;
using System.Threading;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Build;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Fieldbus.Aam.Monitor;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.Acf.Fieldbus.Monitor;
using System.Xml;
using ZalveLia.Acf.Fieldbus.Aam;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading.Tasks;
using ZalveLia.Setup;
using Isa5DeviceManagerGlobalization = ZalveLia.ObviFen.Globalization.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {
        #region Api

        /// <summary>
        /// Maps each event log file name, compared without case, to the byte offset already
        /// printed. StartSystemEvents fills it and the watcher handler reads and advances it, and
        /// both run on different threads, so every access takes a lock on the dictionary itself.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, long> systemEventsFileOffsets = new System.Collections.Generic.Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Writes the boolean true to the configuration's CleanStorage item and reports a failed
        /// write in the output window. The resource's parent must be an Isa5Configuration;
        /// otherwise the resulting InvalidCastException is caught and logged like the other listed
        /// exceptions.
        /// </summary>
        public void CleanController(Isa5Resource resource)
        {
            try
            {
                string[] itemPaths = new string[1];
                int[] results = null;
                string configFullName;
                Softing.OPCToolbox.ValueQT[] valueList = new Softing.OPCToolbox.ValueQT[1];
                valueList[0] = new Softing.OPCToolbox.ValueQT(true, Softing.OPCToolbox.EnumQuality.QUALITY_NOT_SET, new System.DateTime());

                if (multipleProjectMode)
                {
                    configFullName = ((Isa5Configuration)resource.Parent).FullName.ToLower();
                }
                else
                {
                    // In single-project mode, everything up to and including the first '.' is
                    // dropped, so "Proj.Conf1" becomes "conf1". With no '.', IndexOf returns -1,
                    // the substring starts at 0 and the whole name is kept and lowercased.
                    configFullName = ((Isa5Configuration)resource.Parent).FullName.Substring(((Isa5Configuration)resource.Parent).FullName.IndexOf(".") + 1).ToLower();
                }
                // Only the overall result code of the one-item write is checked here; the per-item
                // results array is not inspected.
                if (Softing.OPCToolbox.ResultCode.FAILED(DaSession.Write(new string[] { configFullName + CleanStorage.ToLower() }, itemPaths, valueList, out results, null)))
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(Isa5DeviceManagerGlobalization.Failed);
                }
            }
            #region catch
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log(e);
            }
            catch (ArgumentException e)
            {
                Log(e);
            }
            catch (InvalidCastException e)
            {
                Log(e);
            }
            catch (InvalidOperationException e)
            {
                Log(e);
            }
            catch (NotSupportedException e)
            {
                Log(e);
            }
            #endregion
        }

        //system Events
        public void StartSystemEvents(Isa5Configuration configuration)
        {
            try
            {
                // The replay reads from an event folder beside the configuration document's file,
                // created here if it is absent.
                string directory = System.IO.Path.GetDirectoryName(configuration.Document.Moniker);
                string pathFileSystemEventsLogger = System.IO.Path.Combine(directory, Eventslogger);
                // The configuration is stored because the private overload and the watcher handler
                // read this field and have no parameter of their own.
                this.configuration = configuration;
                AcfOutputUtility.OutputService.ClearOutputWindow(Eventslogger + " " + configuration.FullName);
                AcfOutputUtility.OutputService.PrintToOutputWindow(Isa5DeviceManagerGlobalization.StartEventsLogger + pathFileSystemEventsLogger, true, Eventslogger + " " + configuration.FullName);
                // While first is true, every non-empty line is printed, header lines included. It
                // is cleared after the first file, so later files and later watcher reads skip
                // lines that start with "Date" after leading spaces, or with "----". If the folder
                // holds no files, first stays true and the watcher prints headers as well.
                first = true;
                if (System.IO.Directory.Exists(pathFileSystemEventsLogger) == false)
                {
                    System.IO.Directory.CreateDirectory(pathFileSystemEventsLogger);
                }

                // Offsets from an earlier session are cleared here so a restarted logger does not
                // skip or misplace data in files that were rotated or rewritten in the meantime.
                this.systemEventsFilelength = 0;
                lock (this.systemEventsFileOffsets)
                {
                    this.systemEventsFileOffsets.Clear();
                }
                foreach (string directoryEntry in System.IO.Directory.GetFiles(pathFileSystemEventsLogger))
                {
                    foreach (string line in System.IO.File.ReadAllLines(directoryEntry))
                    {
                        if (line.Length > 0)
                        {
                            // For example, with first false, "  Date Time Event" and "------" are
                            // dropped and "12:00 Start" is printed; with first true, all three are
                            // printed.
                            if (first || (first == false && !line.TrimStart().StartsWith("Date") && !line.StartsWith("----")))
                            {
                                AcfOutputUtility.OutputService.PrintToOutputWindow(line.TrimEnd(System.Environment.NewLine.ToCharArray()), true, Eventslogger + " " + configuration.FullName);
                            }
                        }
                    }
                    // The size of this file is stored for it, which is where the watcher resumes
                    // reading this file.
                    System.IO.FileStream fs = System.IO.File.Open(directoryEntry, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    // Seeking to the end returns the file length in bytes. Opening with
                    // FileShare.ReadWrite lets this succeed while a writer still holds the file
                    // open.
                    this.systemEventsFilelength = fs.Seek(0, SeekOrigin.End);
                    fs.Close();
                    lock (this.systemEventsFileOffsets)
                    {
                        // The key is the bare file name rather than the full path, which matches
                        // how the watcher handler looks it up.
                        this.systemEventsFileOffsets[System.IO.Path.GetFileName(directoryEntry)] = this.systemEventsFilelength;
                    }
                    if (first)
                    {
                        first = false;
                    }
                }
                // The private overload is called right away, so the watcher and the folder write
                // do not wait for the first timer tick.
                StartSystemEvents();
                // A second call to the public overload stops and releases the earlier timer
                // before this field is replaced.
                if (this.systemEventsTimer != null)
                {
                    this.systemEventsTimer.Stop();
                    this.systemEventsTimer.Elapsed -= new ElapsedEventHandler(systemEventsTimer_Elapsed);
                    this.systemEventsTimer.Dispose();
                }
                // 30000 ms is 30 seconds. System.Timers.Timer repeats by default, and its Elapsed
                // event runs on a thread-pool thread.
                this.systemEventsTimer = new System.Timers.Timer(30000);
                this.systemEventsTimer.Elapsed += new ElapsedEventHandler(systemEventsTimer_Elapsed);
                this.systemEventsTimer.Start();
            }
            #region catch
            catch (System.IO.DirectoryNotFoundException e)
            {
                Log(e);
            }
            catch (System.IO.FileNotFoundException e)
            {
                Log(e);
            }
            catch (System.IO.PathTooLongException e)
            {
                Log(e);
            }
            catch (System.IO.IOException e)
            {
                Log(e);
            }
            catch (System.UnauthorizedAccessException e)
            {
                Log(e);
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (ArgumentException e)
            {
                Log(e);
            }
            catch (PlatformNotSupportedException e)
            {
                Log(e);
            }
            catch (NotSupportedException e)
            {
                Log(e);
            }
            catch (FormatException e)
            {
                Log(e);
            }
            catch (ObjectDisposedException e)
            {
                Log(e);
            }
            #endregion
        }

        /// <summary>
        /// Each tick re-runs the private overload, which replaces the watcher and sends the folder
        /// path to the target again.
        /// </summary>
        private void systemEventsTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            StartSystemEvents();
        }


        /// <summary>
        /// Sets the started flag, makes sure the project's event folder exists, replaces any
        /// existing watcher with a new one on that folder, and writes the folder path to the
        /// configuration's Getsystemevents item. A failed write is reported in the output window,
        /// and the listed exceptions are logged without being rethrown.
        /// </summary>
        private void StartSystemEvents()
        {
            try
            {
                // The flag is set before any work, so StopSystemEvents prints its stop message
                // even if a later step here threw.
                this.isSystemEventsStarted = true;

                string[] itemPaths = new string[1];
                int[] results = null;
                string configFullName;
                string value;
                Softing.OPCToolbox.ValueQT[] valueList = new Softing.OPCToolbox.ValueQT[1];
                // This folder comes from the configuration's project file-system binding.
                // CreateDirectory does nothing when the folder already exists, so the Exists check
                // passes unless creation failed without an exception.
                string mySystemEventFolder = System.IO.Path.Combine(this.configuration.GetFileSystemPath(AcfFileSystemBindingKind.Prj).FullName, Eventslogger);
                System.IO.Directory.CreateDirectory(mySystemEventFolder);
                if (System.IO.Directory.Exists(mySystemEventFolder))
                {
                    // Without disabling, unsubscribing and disposing the earlier watcher, each
                    // 30-second tick would add another live watcher, and every file change would
                    // be printed once per watcher.
                    if (this.systemEventsFileWatcher != null)
                    {
                        this.systemEventsFileWatcher.EnableRaisingEvents = false;
                        this.systemEventsFileWatcher.Changed -= new System.IO.FileSystemEventHandler(systemEventsFileWatcher_Changed);
                        this.systemEventsFileWatcher.Dispose();
                    }
                    this.systemEventsFileWatcher = new System.IO.FileSystemWatcher(mySystemEventFolder);
                    this.systemEventsFileWatcher.EnableRaisingEvents = true;
                    this.systemEventsFileWatcher.Changed += new System.IO.FileSystemEventHandler(systemEventsFileWatcher_Changed);
                    // The value written is the folder path string, with no quality and a default
                    // timestamp.
                    valueList[0] = new Softing.OPCToolbox.ValueQT(mySystemEventFolder, Softing.OPCToolbox.EnumQuality.QUALITY_NOT_SET, new System.DateTime());
                    if (multipleProjectMode)
                    {
                        configFullName = this.configuration.FullName.ToLower();
                    }
                    else
                    {
                        configFullName = this.configuration.FullName.Substring(this.configuration.FullName.IndexOf(".") + 1).ToLower();
                    }
                    logger.Debug("Start writing in " + configFullName + Getsystemevents.ToLower());
                    if (Softing.OPCToolbox.ResultCode.FAILED(DaSession.Write(new string[] { configFullName + Getsystemevents.ToLower() }, itemPaths, valueList, out results, null)))
                    {
                        AcfOutputUtility.OutputService.PrintToOutputWindow(Isa5DeviceManagerGlobalization.GetSystemEventsFailed);
                    }
                    logger.Debug("End writing in " + configFullName + Getsystemevents.ToLower());
                }
            }
            #region catch
            catch (System.IO.DirectoryNotFoundException e)
            {
                Log(e);
            }
            catch (System.IO.FileNotFoundException e)
            {
                Log(e);
            }
            catch (System.IO.PathTooLongException e)
            {
                Log(e);
            }
            catch (System.IO.IOException e)
            {
                Log(e);
            }
            catch (System.UnauthorizedAccessException e)
            {
                Log(e);
            }
            catch (ArgumentNullException e)
            {
                Log(e);
            }
            catch (ArgumentException e)
            {
                Log(e);
            }
            catch (PlatformNotSupportedException e)
            {
                Log(e);
            }
            catch (NotSupportedException e)
            {
                Log(e);
            }
            catch (FormatException e)
            {
                Log(e);
            }
            catch (ObjectDisposedException e)
            {
                Log(e);
            }
            #endregion
        }

        /// <summary>
        /// Prints a stop message if the logger was started, then stops, unsubscribes and disposes
        /// the timer and the watcher. Both fields are set to null so a later start creates them
        /// fresh. The offset dictionary is kept here and is cleared by the next public
        /// StartSystemEvents.
        /// </summary>
        public void StopSystemEvents()
        {
            try
            {
                if (this.isSystemEventsStarted)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(Isa5DeviceManagerGlobalization.StopEventsLogger, true, (Eventslogger + " " + this.configuration) ?? this.configuration.FullName);
                }
                this.isSystemEventsStarted = false;
                if (this.systemEventsTimer != null)
                {
                    this.systemEventsTimer.Stop();
                    this.systemEventsTimer.Elapsed -= new ElapsedEventHandler(systemEventsTimer_Elapsed);
                    this.systemEventsTimer.Dispose();
                    this.systemEventsTimer = null;
                }

                if (this.systemEventsFileWatcher != null)
                {
                    this.systemEventsFileWatcher.EnableRaisingEvents = false;
                    this.systemEventsFileWatcher.Changed -= new System.IO.FileSystemEventHandler(systemEventsFileWatcher_Changed);
                    // Stop receiving Events Logger
                    this.systemEventsFileWatcher.Dispose();
                    this.systemEventsFileWatcher = null;
                }

            }
            #region catch
            catch (System.ObjectDisposedException e)
            {
                Log(e);
            }
            catch (System.PlatformNotSupportedException e)
            {
                Log(e);
            }
            catch (System.IO.FileNotFoundException e)
            {
                Log(e);
            }
            catch (System.ArgumentException e)
            {
                Log(e);
            }
            #endregion
        }

        /// <summary>
        /// Runs on a watcher thread for each change event in the event folder. Events for paths
        /// that no longer exist are ignored. The file is read from its stored offset with
        /// FileShare.ReadWrite so the writer is not blocked.
        /// </summary>
        private void systemEventsFileWatcher_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            if (System.IO.File.Exists(e.FullPath))
            {
                try
                {
                    using (System.IO.FileStream fs = System.IO.File.Open(e.FullPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        // The read is capped at 5000 bytes. If 7000 bytes are appended at offset
                        // 1200, this event prints 5000 and stores 6200, and the remaining 2000
                        // wait for the next Changed event on that file.
                        byte[] temp = new byte[5000];
                        // Each log file has its own stored offset. A file not seen before is
                        // read from its start.
                        string fileKey = System.IO.Path.GetFileName(e.FullPath);
                        long offset;
                        lock (this.systemEventsFileOffsets)
                        {
                            // TryGetValue leaves offset at 0 when the key is absent, so a file
                            // that appeared after the replay is printed from its first byte.
                            this.systemEventsFileOffsets.TryGetValue(fileKey, out offset);
                        }
                        fs.Seek(offset, SeekOrigin.Begin);
                        int read = fs.Read(temp, 0, temp.Length);
                        // For example, an offset of 1200 and a read of 300 bytes store 1500, the
                        // next starting position for that file. systemEventsFilelength only
                        // mirrors the last value; positioning comes from the dictionary.
                        this.systemEventsFilelength = offset + read;
                        lock (this.systemEventsFileOffsets)
                        {
                            this.systemEventsFileOffsets[fileKey] = offset + read;
                        }
                        // The buffer is freshly allocated and zero-filled, so decoding as ASCII
                        // and trimming trailing '\0' characters removes the unused part after the
                        // bytes actually read.
                        string text = System.Text.Encoding.ASCII.GetString(temp);
                        text = text.TrimEnd('\0');
                        // Splitting on '\n' and then trimming the characters of
                        // Environment.NewLine also removes a trailing '\r', so CRLF lines print
                        // without stray characters. Lines are filtered with the same first flag as
                        // the replay.
                        foreach (string line in text.Split('\n'))
                        {
                            if (line.TrimEnd(System.Environment.NewLine.ToCharArray()).Length > 0)
                            {
                                if (first || (first == false && !line.TrimStart().StartsWith("Date") && !line.StartsWith("----")))
                                {
                                    AcfOutputUtility.OutputService.PrintToOutputWindow(line.TrimEnd(System.Environment.NewLine.ToCharArray()), true, Eventslogger + " " + configuration.FullName);
                                }
                            }
                        }
                    }
                }
                #region catch
                catch (System.ArgumentNullException ex)
                {
                    Log(ex);
                }
                catch (System.ArgumentOutOfRangeException ex)
                {
                    Log(ex);
                }
                catch (ArgumentException ex)
                {
                    Log(ex);
                }
                catch (System.IO.DirectoryNotFoundException ex)
                {
                    Log(ex);
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    Log(ex);
                }
                catch (System.IO.PathTooLongException ex)
                {
                    Log(ex);
                }
                catch (System.IO.IOException ex)
                {
                    Log(ex);
                }
                catch (System.UnauthorizedAccessException ex)
                {
                    Log(ex);
                }
                catch (NotSupportedException ex)
                {
                    Log(ex);
                }
                #endregion
            }
        }

        /// <summary>
        /// Writes the cycleTiming string to the resource's Cycletime item. With a null resource,
        /// the name part stays empty and the item name is the lowercased suffix alone. A failed
        /// write is reported in the debug output window together with the item name.
        /// </summary>
        public void CycleTiming(IAcfResource resource, string cycleTiming)
        {
            try
            {
                string[] itemPaths = new string[1];
                int[] results = null;
                string configFullName = string.Empty;
                if (resource != null)
                {
                    if (multipleProjectMode)
                    {
                        configFullName = resource.FullName.ToLower();
                    }
                    else
                    {
                        configFullName = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                    }
                }
                Softing.OPCToolbox.ValueQT[] valueList = new Softing.OPCToolbox.ValueQT[1];
                valueList[0] = new Softing.OPCToolbox.ValueQT(cycleTiming, Softing.OPCToolbox.EnumQuality.QUALITY_NOT_SET, new System.DateTime());
                if (Softing.OPCToolbox.ResultCode.FAILED(DaSession.Write(new string[] { configFullName + Cycletime.ToLower() }, itemPaths, valueList, out results, null)))
                {
                    AcfOutputUtility.OutputService.PrintToDebugOutputWindow(Isa5DeviceManagerGlobalization.WriteError + configFullName + Cycletime.ToLower() + ".", true);
                }
            }
            #region catch
            catch (System.ArgumentNullException e)
            {
                Log(e);
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                Log(e);
            }
            #endregion
        }

        /// <summary>
        /// Returns true only when a resource, its first configuration and that configuration's
        /// first library all exist, none of the three has a Name different from its OriginalName,
        /// and the link report file contains the value "Y". Every other path returns false.
        /// </summary>
        public static bool IsOnlineChangeAvailable(Isa5Resource resource)
        {
            if (resource != null)
            {
                var cfg = resource.GetThreadElements<Isa5Configuration>().FirstOrDefault();
                if (cfg != null)
                {
                    var lib = cfg.GetThreadElements<Isa5Library>().FirstOrDefault();
                    if (lib != null)
                    {
                        if (resource.OriginalName.Equals(resource.Name) &&
                            cfg.OriginalName.Equals(cfg.Name) &&
                            lib.OriginalName.Equals(lib.Name))
                        {
                            // For a resource named "Res1", this builds "Res1_MdfLinkReport.mtc"
                            // inside the resource's Ctf file-system folder.
                            string onLineReport = string.Format("{0}_MdfLinkReport.mtc", resource.Name);
                            string onLineReportPath = Path.Combine(resource.GetFileSystemPath(AcfFileSystemBindingKind.Ctf).FullName, onLineReport);
                            if (File.Exists(onLineReportPath))
                            {
                                StringBuilder sb = new StringBuilder(255);
                                // GetPrivateProfileString reads an INI-style key (section RESULT,
                                // key ON_LINE) into a 255-character buffer and returns the number
                                // of characters copied, so 0 means missing or empty. The
                                // comparison with "Y" is exact and case-sensitive.
                                if (ZalveLia.Setup.NativeMethods.GetPrivateProfileString(RESULT, ON_LINE, "", sb, 255, onLineReportPath) > 0)
                                {
                                    if (sb.ToString().Equals("Y"))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Returns false for a null configuration, a failed read, or a value that is not true. It
        /// throws InvalidOperationException naming the configuration when IsTargetAlive reports the
        /// target as not alive.
        /// </summary>
        public bool IsPasswordProtected(Isa5Configuration conf)
        {
            if (conf != null)
            {
                if (IsTargetAlive(conf, true))
                {
                    string confFullName;
                    if (multipleProjectMode)
                    {
                        confFullName = conf.FullName.ToLower();
                    }
                    else
                    {
                        confFullName = conf.FullName.Substring(conf.FullName.IndexOf(".") + 1).ToLower();
                    }
                    // For OPC communication
                    string[] itemName = new string[1];
                    Softing.OPCToolbox.ValueQT[] readValues;
                    int[] results;
                    logger.Debug("Start reading from " + confFullName + Ispasswordprotected.ToLower());
                    if (Softing.OPCToolbox.ResultCode.SUCCEEDED(DaSession.Read(0, new string[] { confFullName + Ispasswordprotected.ToLower() }, itemName, out readValues, out results, null)))
                    {
                        // bool.Parse accepts "True" or "False" in any case. Any other text throws
                        // FormatException, which is not caught in this method.
                        if (readValues[0].Data != null && bool.Parse(readValues[0].Data.ToString()) == true)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        logger.Error(Isa5DeviceManagerGlobalization.IsPasswordProtectedError);
                    }
                    logger.Debug("End reading from " + confFullName + Ispasswordprotected.ToLower());
                }
                else
                {
                    throw new System.InvalidOperationException(string.Concat(Isa5DeviceManagerGlobalization.TargetRunningDevice +
                        conf.Name +
                        Isa5DeviceManagerGlobalization.IsNotAlive));
                }
            }
            return false;
        }

        /// <summary>
        /// Opens a DA session through the configuration's first resource and writes the password to
        /// its Enterpassword item. Success needs both the overall result and the first per-item
        /// result to be 0. The value returned by InitDaSession decides whether the session is
        /// disconnected afterwards, on both the success and the failure path.
        /// </summary>
        public bool ValidateTargetPassword(Isa5Configuration conf, string password)
        {
            if (conf != null)
            {
                var sessionIsOpen = InitDaSession(((Isa5Configuration)conf).Resources.FirstOrDefault(), false);
                string confFullName;
                if (multipleProjectMode)
                {
                    confFullName = conf.FullName.ToLower();
                }
                else
                {
                    confFullName = conf.FullName.Substring(conf.FullName.IndexOf(".") + 1).ToLower();
                }
                // For OPC communication
                string[] itemName = new string[1];
                Softing.OPCToolbox.ValueQT[] writeValues = new Softing.OPCToolbox.ValueQT[1];
                writeValues[0] = new Softing.OPCToolbox.ValueQT(password, Softing.OPCToolbox.EnumQuality.QUALITY_NOT_SET, new System.DateTime());
                int[] results;
                logger.Debug("Start reading from " + confFullName + Enterpassword.ToLower());
                if (Softing.OPCToolbox.ResultCode.SUCCEEDED(DaSession.Write(new string[] { confFullName + Enterpassword.ToLower() }, itemName, writeValues, out results, null)) && results[0] == 0)
                {
                    if (sessionIsOpen)
                    {
                        DisconnectDaSession();
                    }
                    return true;
                }
                else
                {
                    logger.Error(Isa5DeviceManagerGlobalization.WrongPasswordError);
                    if (sessionIsOpen)
                    {
                        DisconnectDaSession();
                    }
                }
                logger.Debug("End reading from " + confFullName + Enterpassword.ToLower());
            }
            return false;
        }

        /// <summary>
        /// The old and new passwords are sent as one string, for example "old=abc, new=xyz". An
        /// unreachable target or a failed write becomes an InvalidOperationException that is caught
        /// here, shown in the status bar and the output window, and then turned into a false
        /// return.
        /// </summary>
        public virtual bool ChangePassword(Isa5Configuration conf, string oldPassword, string newPassword)
        {
            try
            {
                string confFullName;
                if (multipleProjectMode)
                {
                    confFullName = conf.FullName.ToLower();
                }
                else
                {
                    confFullName = conf.FullName.Substring(conf.FullName.IndexOf(".") + 1).ToLower();
                }
                string[] itemName = new string[1];
                Softing.OPCToolbox.ValueQT[] writeValues = new Softing.OPCToolbox.ValueQT[1];
                writeValues[0] = new Softing.OPCToolbox.ValueQT(string.Format("old={0}, new={1}", oldPassword, newPassword), Softing.OPCToolbox.EnumQuality.QUALITY_NOT_SET, new System.DateTime());
                int[] results;
                if (IsTargetAlive(conf, true))
                {
                    logger.Debug("Start reading from " + confFullName + Changepassword.ToLower());
                    if (Softing.OPCToolbox.ResultCode.SUCCEEDED(DaSession.Write(new string[] { confFullName + Changepassword.ToLower() }, itemName, writeValues, out results, null)) && results[0] == 0)
                    {
                        logger.Debug("End reading from " + confFullName + Changepassword.ToLower());
                        return true;
                    }
                    else
                    {
                        throw new System.InvalidOperationException(Isa5DeviceManagerGlobalization.PasswordError);
                    }
                }
                else
                {
                    throw new System.InvalidOperationException(Isa5DeviceManagerGlobalization.ChangePasswordAborted);
                }

            }
            #region catch
            catch (InvalidOperationException e)
            {
                AcfOutputUtility.OutputService.WriteToStatusBar(e.Message);
                AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
            }
            #endregion
            // This point is reached only after a failure. When the debugger is in run mode, the DA
            // session is disconnected whether or not DaSession is set; the null check guards only
            // the log line.
            if (DebuggerListener.Instance.DebugMode == AcfDBGMODE.DBGMODE_Run)
            {
                if (DaSession != null)
                {
                    logger.Debug("Stop OPC connection for " + ((Isa5Configuration)conf).Resources.FirstOrDefault().Name + " ChangePassword");
                }
                DisconnectDaSession();
            }
            return false;
        }

        /// <summary>
        /// With no DA session, this returns true without writing. Otherwise it writes the integer 1
        /// to the Reconnect item and returns true only when both the overall result and the first
        /// per-item result succeed. The name is computed before the session check, so a
        /// configuration that is not an IAcfNamedPart throws even without a session.
        /// </summary>
        public virtual bool Reconnect(IIsa5Configuration conf)
        {
            string configFullName;

            if (multipleProjectMode)
            {
                configFullName = ((IAcfNamedPart)conf).FullName.ToLower();
            }
            else
            {
                configFullName = ((IAcfNamedPart)conf).FullName.Substring(((IAcfNamedPart)conf).FullName.IndexOf(".") + 1).ToLower();
            }

            if (DaSession == null)
            {
                return true;
            }

            string[] itemName = new string[1];
            Softing.OPCToolbox.ValueQT[] writeValues = new Softing.OPCToolbox.ValueQT[1];
            writeValues[0] = new Softing.OPCToolbox.ValueQT(1, Softing.OPCToolbox.EnumQuality.QUALITY_NOT_SET, new System.DateTime());
            int[] results;
            if (Softing.OPCToolbox.ResultCode.SUCCEEDED(DaSession.Write(new string[] { configFullName + OPCReconnect.ToLower() },
                itemName, writeValues, out results, null)) && results[0] == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the OPC configuration XML through the Logpath value under the base registry key
        /// and reports whether the single-member locking node contains "True", compared without
        /// case. A missing key, root element or node is logged and gives false. Exceptions from
        /// Load are not caught here.
        /// </summary>
        internal static bool IsSingleMemberLockingActive()
        {
            bool isSingleMemberLocking = false;
            RegistryKey regKey = null;
            regKey = RegistryUtility.OpenSubKeyRecursive(BaseRegistryKeyname);
            if (regKey != null)
            {
                string logPath = (string)regKey.GetValue(Logpath, string.Empty);
                string opcConfigPath = Path.Combine(logPath, Opcconfig);
                XmlDocument doc = new XmlDocument();
                // With XmlResolver set to null, Load does not resolve the document's external
                // references.
                doc.XmlResolver = null;
                doc.Load(opcConfigPath);
                if (doc.DocumentElement != null)
                {
                    var valueNode = doc.DocumentElement.SelectSingleNode(OpcLockingSingleMemberNodeXpath);
                    if (valueNode != null)
                    {
                        isSingleMemberLocking = valueNode.InnerXml.Equals("True", StringComparison.OrdinalIgnoreCase);
                    }
                    else
                    {
                        Log(new System.Exception(Isa5DeviceManagerGlobalization.OpcConfigurationFileError));
                    }
                }
                else
                {
                    Log(new System.Exception(Isa5DeviceManagerGlobalization.OpcConfigurationFileError));
                }
            }
            else
            {
                Log(new System.Exception(Isa5DeviceManagerGlobalization.OPCServerRegistryError));
            }
            return isSingleMemberLocking;
        }

        public IAcfUploadSession StartResourceUpload(IAcfResource resource)
        {
            return StartResourceUploadCore(resource);
        }

        public IAcfUploadSession StartResourceUploadAsync(IAcfResource resource)
        {
            return StartResourceUploadAsyncCore(resource);
        }

        /// <summary>
        /// The download session is created with a null third argument; only the manager and the
        /// download type are supplied.
        /// </summary>
        public Isa5DownloadSession CreateDownloadSession(Isa5OnlineSessionManager.EnumDownloadTypes type)
        {
            return new Isa5DownloadSession(this, type, null);
        }

        public string GetBaseRegistryKeyname()
        {
            return BaseRegistryKeyname;
        }

        #region Restricted Access
        private string GetRestrictedAccessUser()
        {
            string accessUser = Isa5Settings.Current.RestrictedAccessUser;
            if (!String.IsNullOrEmpty(accessUser))
                return accessUser;

            System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();

            if (identity == null)
            {
                throw new InvalidOperationException(Isa5DeviceManagerGlobalization.GetUserNameError);
            }
            string userName = identity.Name;
            int nameStart = userName.LastIndexOf('\\');
            if (nameStart >= 0)
            {
                userName = identity.Name.Substring(nameStart + 1);
            }

            string machineName = System.Environment.MachineName;
            return machineName + "\\" + userName;
        }

        /// <summary>
        /// Errors are returned rather than thrown: null means all three writes succeeded, an
        /// InvalidOperationException means one of them failed or timed out, and a caught exception
        /// is logged and returned. The same user string is written, in order, to the resource item,
        /// then the configuration's Getcmg item, then its Getixd item, and the method stops at the
        /// first failure.
        /// </summary>
        public Exception GetRestrictedAccess(IAcfResource resource)
        {
            Exception exception = null;
            try
            {
                string accessUser = GetRestrictedAccessUser();
                string resourceFullName = multipleProjectMode
                     ? resource.FullName.ToLower()
                     : resource.FullName.Substring(resource.FullName.IndexOf('.') + 1).ToLower();
                var itemPaths = new string[1];
                // results starts as an empty array and is replaced by each write. When a wait
                // times out, resultValue is set to true, and the || short-circuit keeps results[0]
                // from being read on an array the write never filled.
                var results = new int[0];
                var valueList = new Softing.OPCToolbox.ValueQT[1];
                valueList[0] = new Softing.OPCToolbox.ValueQT(accessUser, Softing.OPCToolbox.EnumQuality.QUALITY_NOT_SET, new System.DateTime());
                // This local logger hides the class's logger field for the rest of the method.
                var logger = log4net.LogManager.GetLogger(typeof(Isa5OnlineSessionManager));
                bool resultValue = false;
                Task<bool> asyncOpcCall = Task.Factory.StartNew(
                    () =>
                    {
                        bool t = Softing.OPCToolbox.ResultCode.FAILED(DaSession.Write(new string[]
                        {
                            resourceFullName + Getresourcerestrictedaccess.ToLower()
                        }, itemPaths, valueList, out results,  null));
                        resultValue = t;
                        return t;
                    });
                // Each write runs on a task, and the call waits at most _readTimeout for it. A
                // timeout counts as a failure even if the write might still complete later.
                if (!asyncOpcCall.Wait(_readTimeout))
                    resultValue = true;

                if (resultValue || results[0] != 0)
                {
                    return new InvalidOperationException(Isa5DeviceManagerGlobalization.GetRestrictedAccessFailed);
                }

                logger.Info("GETRESTRICTEDACCESS succeeded for resource : " + ((Isa5Resource)resource).Number);

                // The configuration items are addressed through the nearest Isa5Configuration
                // above the resource, with the same single-project prefix stripping as the
                // resource name.
                var configuration = AcfUtility.SearchInParent<Isa5Configuration>(resource);
                string configFullName;
                if (multipleProjectMode)
                {
                    configFullName = configuration.FullName.ToLower();
                }
                else
                {
                    configFullName = configuration.FullName.Substring(configuration.FullName.IndexOf(".") + 1).ToLower();
                }

                asyncOpcCall = Task.Factory.StartNew(() =>
                    {
                        bool t = Softing.OPCToolbox.ResultCode.FAILED(DaSession.Write(new string[] { configFullName + Getcmgrestrictedaccess.ToLower() }, itemPaths, valueList, out results, null));
                        resultValue = t;
                        return t;
                    });
                if (!asyncOpcCall.Wait(_readTimeout))
                    resultValue = true;

                if (resultValue || results[0] != 0)
                {
                    return new InvalidOperationException(Isa5DeviceManagerGlobalization.GetRestrictedAccessFailed);
                }

                // ixd 
                asyncOpcCall = Task.Factory.StartNew(() =>
                {
                    bool t = Softing.OPCToolbox.ResultCode.FAILED(DaSession.Write(new string[] { configFullName + Getixdrestrictedaccess.ToLower() }, itemPaths, valueList, out results, null));
                    resultValue = t;
                    return t;
                });
                if (!asyncOpcCall.Wait(_readTimeout))
                    resultValue = true;

                if (resultValue || results[0] != 0)
                {
                    return new InvalidOperationException(Isa5DeviceManagerGlobalization.GetRestrictedAccessFailed);
                }

                logger.Info("GETRESTRICTEDACCESS succeeded for configMgt : " + configuration.Name);

            }
            catch (NullReferenceException e)
            {
                Log(e);
                exception = e;
            }
            catch (ArgumentNullException e)
            {
                Log(e);
                exception = e;
            }
            catch (ArgumentOutOfRangeException e)
            {
                Log(e);
                exception = e;
            }
            catch (ArgumentException e)
            {
                Log(e);
                exception = e;
            }
            catch (PathTooLongException e)
            {
                Log(e);
                exception = e;
            }
            return exception;
        }

        #endregion
    }
    #endregion
}
