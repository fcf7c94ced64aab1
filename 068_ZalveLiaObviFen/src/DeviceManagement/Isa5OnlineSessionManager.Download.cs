/*
 * Runs the download of a compiled resource to a target device over an OPC DA session and reports
 * its progress. StartDownloadCore runs the transfer inline and StartDownloadAsyncCore queues it on
 * a pool. Both call Download and then PostDownload. Download checks that the project is built and
 * the target is alive, then opens a per-download subscription. It registers the session in
 * downloadHashtable under downloadSync, so that download_DataChanged can map incoming percentage
 * and file-name items back to their session. The shared OnlineSessionManagerState moves to
 * DOWNLOAD while a transfer runs and is set back to IDLE in Download's finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

#region Domain Microsoft .NET namespaces
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;
using log4net;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf;
using TRSDialogs;
#endregion Domain Microsoft .NET namespaces
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Core.Authoring;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using ZalveLia.ObviFen.Control.Iec61131;
using Amib.Threading;
using ZalveLia.ObviFen.Globalization;
using ResultCode = Softing.OPCToolbox.ResultCode;
using ZalveLia.ObviFen.Control;
using Action = Amib.Threading.Action;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {
        /// <summary>
        /// Pads a dimension index text on the left to the width of the upper bound of the array's
        /// last dimension. The loop keeps only the last Upper it sees. For dimensions 0..9 and
        /// 0..120, upper is "120", so currentDim "5" becomes "  5". With no dimensions, upper stays
        /// empty and currentDim is returned unpadded. dataType must be an IAcfArrayType. On a
        /// logged exception the result is the empty string.
        /// </summary>
        private string GetSpacesString(IAcfDataType dataType, string currentDim)
        {
            var s = string.Empty;
            try
            {
                var upper = string.Empty;
                foreach (var arrayIndex in ((IAcfArrayType)dataType).ArrayDimensions)
                {
                    upper = string.Format("{0}", arrayIndex.Upper);
                }

                s = currentDim.PadLeft(upper.Length);
            }
            catch(ArgumentNullException argNullEx)
            {
                Log(argNullEx);
            }
            catch(FormatException formatEx)
            {
                Log(formatEx);
            }
            catch(ArgumentOutOfRangeException argOutOfRngEx)
            {
                Log(argOutOfRngEx);
            }

            return s;
        }

        /// <summary>
        /// Runs the whole download on the caller's thread and returns the session once it has
        /// finished. An exception returned by Download is rethrown, which skips PostDownload. Only
        /// ArgumentNullException is logged here. Any other exception, including
        /// InvalidOperationException from Download, reaches the caller.
        /// </summary>
        protected override IAcfDownloadSession StartDownloadCore(IAcfResource resource, bool isTransacted, bool save, bool start, int type)
        {
            var session = new Isa5DownloadSession(this, (EnumDownloadTypes)type, (Isa5Resource)resource);

            // Only this synchronous path attaches the status bar handler. The async path below
            // does not, so its progress shows only through the session's own event.
            session.DownloadProgressChanged += DownloadSessionDownloadProgressChanged;

            try
            {
                Exception ex = Download(resource, save, start, type, session);

                if (ex != null) throw ex;

                ex = PostDownload(resource);

                if (ex != null) throw ex;
            }
            catch(ArgumentNullException argNullEx)
            {
                Log(argNullEx);
            }

            return session;
        }

        /// <summary>
        /// Mirrors session progress into the shell status bar as a 0..100 bar. The shared cookie
        /// field is passed by reference so that successive calls update the same progress slot.
        /// e.UserState must be non-null, because its text is the bar label.
        /// </summary>
        private static void DownloadSessionDownloadProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var statusBar = Package.GetGlobalService(typeof(SVsStatusbar)) as IVsStatusbar;

            if (statusBar != null)
            {
                statusBar.Progress(ref cookie, 1, e.UserState.ToString(), (uint)e.ProgressPercentage, 100);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031")]
        protected override IAcfDownloadSession StartDownloadAsyncCore(IAcfResource resource, bool isTransacted, bool save, bool start, int type)
        {
            {
                var session = new Isa5DownloadSession(this, (EnumDownloadTypes)type, (Isa5Resource)resource);
                try
                {
                    ThreadPool.QueueWorkItem(() =>
                        {
                            try
                            {
                                Exception ex = Download(resource, save, start, type, session);
                                if (ex == null) ex = PostDownload(resource);
                                session.NotifyCompleted(ex, false, null);
                            }
                            catch (Exception ex)
                            {
                                IAcfUIShell shellService = _library.GetService(typeof (SAcfUIShell)) as IAcfUIShell;

                                if (shellService != null)
                                {
                                    shellService.ReportError("Download Thread Error", ex, GetType());
                                }
                            }
                            return;
                        });
                }
                catch(ArgumentNullException argNullEx)
                {
                    Log(argNullEx);
                }
                catch(InvalidOperationException invalidOpEx)
                {
                    Log(invalidOpEx);
                }
                catch(ThreadStateException threadStateEx)
                {
                    Log(threadStateEx);
                }
                catch(OutOfMemoryException outOfMemEx)
                {
                    Log(outOfMemEx);
                }

                return session;
            }
        }

        /// <summary>
        /// Builds the list of step IDs that can take a stop breakpoint for a POU. It reads the
        /// ".stp" file that sits beside the POU body document. The list is empty when the context
        /// is not an Isa5Pou, the document is not an Isa5PouBodyDocument, or the file is missing.
        /// Duplicates are kept in file order.
        /// </summary>
        protected override IList GetDocumentLocationTable(IAcfPou context)
        {
            var checkListAvailableStopBps = new List<int>();

            try
            {
                var pou = context as Isa5Pou;

                if (pou != null)
                {
                    var document = pou.Document as Isa5PouBodyDocument;

                    if (document != null)
                    {
                        var location = document.Moniker;

                        // Replace swaps every ".stf" in the moniker, not only the extension.
                        location = location.Replace(".stf", ".stp");

                        if (File.Exists(location))
                        {
                            string log = File.ReadAllText(location);

                            // Each match is "<number>, <whitespace><StepId>". Only the second
                            // number is kept.
                            const string regex = @"\d+,\s+(?<StepId>\d+)";

                            MatchCollection m = Regex.Matches(log, regex);

                            foreach (Group g in m)
                            {
                                // Example: the match "12,   34" loses its whitespace to give
                                // "12,34". The split gives ["12","34"], and 34 is added. A step ID
                                // of 0 is skipped.
                                var matchingString = Regex.Replace(g.Value, @"\s", "");

                                string[] result = matchingString.Split(',');

                                if (result.Any())
                                {
                                    int lastAvailableBP = Convert.ToInt32(result.Last());

                                    if (lastAvailableBP != 0)
                                    {
                                        checkListAvailableStopBps.Add(lastAvailableBP);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(ArgumentNullException argNullEx)
            {
                Log(argNullEx);
            }
            catch(ArgumentException argEx)
            {
                Log(argEx);
            }

            return checkListAvailableStopBps;
        }

        /// <summary>
        /// Validates the environment and pushes one resource to the target. Failures found before
        /// the transfer are reported through downloadSession.NotifyCompleted and leave the return
        /// value null, so the caller still runs PostDownload. Transfer errors come back as the
        /// returned exception. An InvalidOperationException thrown here is not among the caught
        /// types and propagates to the caller. The finally block still resets the state to IDLE.
        /// </summary>
        protected virtual Exception Download(IAcfResource resource, bool save, bool start, int type, Isa5DownloadSession downloadSession)
        {
            Exception ex = null;

            try
            {
                // The DTE is used only to caption the "already running" dialog.
                var dte = (EnvDTE80.DTE2)Package.GetGlobalService(typeof(EnvDTE.DTE));

                if ((DaSession == null))
                {
                    logger.Debug("Start OPC connection for " + resource.Name + " Download");
                }

                // Runs whether or not a session already exists. The null check above only decides
                // the debug log line.
                InitDaSession(resource, true);
               
                
                var configuration = AcfUtility.SearchInParent<Isa5Configuration>(resource);

                // NetworkConf.xtc in the directory of the user store acts as the sign that the
                // project has been built. Without it, the session completes with
                // ProjectNotBuiltError.
                var targetFolder = Path.GetDirectoryName(_library.GetFileSystemPath(AcfFileSystemBindingKind.UserStore).FullName);
                if (targetFolder != null)
                {
                    var fileNameNetworkConf = Path.Combine(targetFolder, @"NetworkConf.xtc");

                    if (File.Exists(fileNameNetworkConf))
                    {
                        if (IsTargetAlive(configuration, true))
                        {
                            // A full download skips the online-change availability check. An
                            // online change proceeds only when the resource reports it is
                            // available.
                            var isOnlineChange = type == (int)EnumDownloadTypes.ONLINE_CHANGE;

                            if (!isOnlineChange || IsOnlineChangeAvailable((Isa5Resource)resource))
                            {
                                string configPath, psPath;

                                // OPC item paths are lowercased configuration and resource names.
                                // Outside multiple-project mode, everything up to and including
                                // the first '.' is dropped. "Proj.Config1" becomes "config1", and
                                // a name with no '.' is kept whole, since IndexOf returns -1 and
                                // +1 gives 0.
                                if (this.multipleProjectMode)
                                {
                                    configPath = configuration.FullName.ToLower();
                                    psPath = resource.FullName.ToLower();
                                }
                                else
                                {
                                    configPath = configuration.FullName.Substring(configuration.FullName.IndexOf(".") + 1).ToLower();
                                    psPath = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();
                                }

                                // Changes to DOWNLOAD only from a state other than IDLE. The
                                // finally block below sets the state back to IDLE.
                                if (OnlineSessionManagerState != EnumOnlineSessionManagerState.IDLE)
                                    OnlineSessionManagerState = EnumOnlineSessionManagerState.DOWNLOAD;

                                downloadSession.DaSubscription = new DaSubscription(100, DaSession)
                                {
                                    Name = "DOWNLOAD " + resource.FullName
                                };

                               
                                // The table is shared with download_DataChanged and with other
                                // downloads, so every access here is taken under downloadSync.
                                lock (downloadSync)
                                {
                                    downloadHashtable.Add(downloadSession.DaSubscription, downloadSession);
                                }

                                if (downloadSession.DaSubscription.Valid)
                                {
                                    downloadSession.DaSubscription.DataChanged += download_DataChanged;
                                }
                                else
                                {
                                    throw new InvalidOperationException(
                                        Globalization.DeviceManagement.InvalidSubscription);
                                }

                                // Project-wide progress items are created only for the first
                                // resource of the configuration. Every resource gets its own
                                // resource percentage and file items.
                                if (configuration.Resources.FirstOrDefault().Equals(resource))
                                {
                                    downloadSession.DownloadingProjectPercentage = new DaItem(psPath + Downloadingprojectpercentage.ToLower(), downloadSession.DaSubscription);
                                    downloadSession.DownloadingProjectFile = new DaItem(psPath + Downloadingprojectfile.ToLower(), downloadSession.DaSubscription);
                                }

                                downloadSession.DownloadingResourcePercentage = new DaItem(psPath + Downloadingresourcepercentage.ToLower(), downloadSession.DaSubscription);
                                downloadSession.DownloadingResourceFile = new DaItem(psPath + Downloadingresourcefile.ToLower(), downloadSession.DaSubscription);

                                var downloadName = downloadSession.DaSubscription.Name;

                                switch ((EnumDownloadTypes)type)
                                {
                                    case EnumDownloadTypes.FULL_DEBUG:

                                        // serverItemIDs is one null slot, matching the single item
                                        // path passed to each Read and Write call below.
                                        string[] serverItemIDs = new string[1];

                                        ValueQT[] actives;

                                        int[] daResults;

                                        if (ResultCode.SUCCEEDED(DaSession.Read(0,
                                                                                new[] { configPath + Getactiveresourcelist.ToLower() },
                                                                                serverItemIDs,
                                                                                out actives,
                                                                                out daResults,
                                                                                null)))
                                        {
                                            ValueQT[] newValues;

                                            var resourceNumber = ((Isa5Resource)resource).Number;
                                            // The trailing comma avoids false matches. For
                                            // resource 2, the search text is "Res=2,", which
                                            // matches "Res=1,Res=2," but not "Res=21,".
                                            string resourceString = "Res=";
                                            resourceString += resourceNumber.ToString();
                                            resourceString += ",";

                                            string data = (string)actives[0].Data;
                                            if ((data != null) && (data.IndexOf(resourceString) >= 0))
                                            {
                                                MemoryBoxResult result;
                                                // The lock serializes the shared MemoryBoxDialog, so
                                                // that concurrent downloads cannot overwrite each
                                                // other's label or result. YesToAll counts the same
                                                // as Yes here.
                                                lock (downloadSync)
                                                {
                                                    MemoryBoxDialog.LabelText = Globalization.DeviceManagement.Resource + resource.FullName +
                                                                                Globalization.DeviceManagement.AlreadyRunning;
                                                    MemoryBoxDialog.Text = dte.MainWindow.Caption;
                                                    result = MemoryBoxDialog.ShowMemoryDialog();
                                                }

                                                if (result == MemoryBoxResult.Yes || result == MemoryBoxResult.YesToAll)
                                                {
                                                    newValues = new ValueQT[1];
                                                    // Stops the running resource by writing STOP to its
                                                    // running-status item before the transfer.
                                                    newValues[0] = new ValueQT(EnumRunningActions.STOP,
                                                                               EnumQuality.QUALITY_NOT_SET,
                                                                               DateTime.MinValue);

                                                    if (ResultCode.SUCCEEDED(DaSession.Write(new[] { psPath + Runningstatus.ToLower() },
                                                                                    serverItemIDs,
                                                                                    newValues,
                                                                                    out daResults,
                                                                                    null)))
                                                    {
                                                        if (ResultCode.FAILED(downloadSession.DaSubscription.Connect(true, true, null)))
                                                        {
                                                            throw new InvalidOperationException(Globalization.DeviceManagement.SubscriptionConnectError + downloadName);
                                                        }

                                                        // Gives the target time to act on the STOP write
                                                        // before the routing table and file transfer start.
                                                        Thread.Sleep(400);

                                                        // The routing table is downloaded only once per
                                                        // configuration. A failed routing download ends the
                                                        // session without any transfer.
                                                        if (configuration.IsRoutingTableDownloaded || DownloadRoutingTable(configuration))
                                                        {
                                                            // The last argument is false here, where the
                                                            // resource already existed. It is true below, where
                                                            // the resource was first created.
                                                            ex = OfflineDownload(resource, configPath, psPath, save, start, false);
                                                        }
                                                        else
                                                        {
                                                            downloadSession.NotifyCompleted(
                                                                new InvalidOperationException(
                                                                Globalization.DeviceManagement.RoutingTableDownloadError +
                                                                configuration.Name + "."), false, null);
                                                        }
                                                    }
                                                }
                                                else ex = new InvalidOperationException(Globalization.DeviceManagement.DownloadAborted);

                                            }
                                            else
                                            {
                                                // The resource is not active on the target. It is
                                                // created by writing its number to the
                                                // configuration's create-resource item, then
                                                // downloaded.
                                                ValueQT[] serverItemValues =
                                                {
                                                    new ValueQT(((Isa5Resource)resource).Number, EnumQuality.QUALITY_NOT_SET, DateTime.MinValue)
                                                };

                                                Thread.Sleep(100);

                                                if (configuration.IsRoutingTableDownloaded || DownloadRoutingTable(configuration))
                                                {
                                                    if (
                                                        ResultCode.SUCCEEDED(
                                                            DaSession.Write(new[] { configPath + Createresource.ToLower() },
                                                                            serverItemIDs,
                                                                            serverItemValues,
                                                                            out daResults,
                                                                            null)))
                                                    {
                                                        if (ResultCode.FAILED(downloadSession.DaSubscription.Connect(true, true, null)))
                                                        {
                                                            throw new InvalidOperationException(Globalization.DeviceManagement.SubscriptionConnectError + downloadName);
                                                        }

                                                        ex = OfflineDownload(resource, configPath, psPath, save, start, true);
                                                    }
                                                }
                                                else
                                                {
                                                    downloadSession.NotifyCompleted(
                                                        new InvalidOperationException(
                                                        Globalization.DeviceManagement.RoutingTableDownloadError +
                                                        configuration.Name + "."), false, null);
                                                }
                                            }

                                        }
                                        else
                                        {
                                            ex = new InvalidOperationException(Globalization.DeviceManagement.GetActiveResourceListError);
                                        }

                                        // For a full download, the IEC 61850 step runs only when
                                        // the configuration supports it and the resource enables
                                        // it. SupportIEC61850 starts or stops the service
                                        // depending on whether the ICD file exists.
                                        if (configuration.SupportIEC61850 && Is1850Enabled(resource))
                                        {
                                            var targetFolderPath = Path.Combine(configuration.GetFileSystemPath(AcfFileSystemBindingKind.UserStore).FullName, "To Download");

                                            ex = SupportIEC61850(Path.Combine(targetFolderPath, Zalveliaicd), configPath);
                                        }

                                        break;

                                    case EnumDownloadTypes.ONLINE_CHANGE:
                                        // Unlike the full download, this branch does not test
                                        // Is1850Enabled before the IEC 61850 step. It uses the
                                        // online-change file name instead.
                                        ex = OnlineChange(resource, configPath, psPath);

                                        // Resources whose symbol table is embedded need it sent
                                        // again after an online change.
                                        if(((Isa5Resource)resource).IsTableEmbedded) DownloadSymbolTable(resource);

                                        if (configuration.SupportIEC61850)
                                        {
                                            var targetFolderPath = Path.Combine(configuration.GetFileSystemPath(AcfFileSystemBindingKind.UserStore).FullName, "To Download");

                                            ex = SupportIEC61850(Path.Combine(targetFolderPath, Isponl), configPath);
                                        }

                                        break;
                                }
                            }
                            else
                            {
                                // The resource does not allow an online change.
                                downloadSession.NotifyCompleted(
                                    new InvalidOperationException(
                                        Globalization.DeviceManagement.OnlineChange + Globalization.DeviceManagement.Error + resource.Name + "."), false, null);
                            }
                        }
                        else
                        {
                            downloadSession.NotifyCompleted(
                                new InvalidOperationException(
                                    Globalization.DeviceManagement.TargetRunningDevice + configuration.Name + Globalization.DeviceManagement.IsNotAlive), false, null);
                        }
                    }
                    else
                    {
                        downloadSession.NotifyCompleted(
                            new InvalidOperationException(Globalization.DeviceManagement.ProjectNotBuiltError), false, null);
                    }
                }

            }
            catch(NullReferenceException nullRefEx)
            {
                Log(nullRefEx);
            }
            catch(ArgumentNullException argNullEx)
            {
                Log(argNullEx);
            }
            catch(ArgumentOutOfRangeException argOutOfRngEx)
            {
                Log(argOutOfRngEx);
            }
            catch(ArgumentException argEx)
            {
                Log(argEx);
            }
            catch( PathTooLongException pathTooLgEx)
            {
                Log(pathTooLgEx);
            }
            finally
            {
                if (OnlineSessionManagerState != EnumOnlineSessionManagerState.IDLE)
                    OnlineSessionManagerState = EnumOnlineSessionManagerState.IDLE;
            }

            return ex;
        }

        /// <summary>
        /// Reads the configuration's active resource list as text, using the same path rule as
        /// Download. It needs both a successful call and a per-item result of 0. Otherwise it
        /// throws instead of returning a value.
        /// </summary>
        public string GetActiveResourceList(Isa5Configuration conf)
        {
            ValueQT[] actives;

            string[] serverItemIDs = new string[1];

            int[] daResults;

            string psPath = multipleProjectMode ? conf.FullName.ToLower() : conf.FullName.Substring(conf.FullName.IndexOf(".") + 1).ToLower();

            if (ResultCode.SUCCEEDED(DaSession.Read(0,
                                                    new[] { psPath + Getactiveresourcelist.ToLower() },
                                                    serverItemIDs,
                                                    out actives,
                                                    out daResults,
                                                    null)) && daResults.FirstOrDefault() == 0)
            {
                return actives[0].Data.ToString();
            }

            throw new InvalidOperationException(Globalization.DeviceManagement.GetActiveResourceListError);
        }

        /// <summary>
        /// Handles value updates on a download subscription. Each item's ValueQT is updated first,
        /// so file-name items keep their latest text. Percentage items for a registered
        /// subscription then raise progress on the matching session, but only with non-null data of
        /// GOOD quality. Items are handled in order, so a file name that arrives later in the same
        /// batch affects only the next label.
        /// </summary>
        protected void download_DataChanged(DaSubscription aDaSubscription, DaItem[] items, ValueQT[] values, int[] results)
        {
            try
            {
                for (int i = 0; i < items.Length; i++)
                {
                    items[i].ValueQT = values[i];

                    if (this.downloadHashtable != null && this.downloadHashtable.ContainsKey(aDaSubscription) &&
                        items[i] != null &&
                        (items[i] != null) && values[i].Data != null && values[i].Quality == EnumQuality.GOOD)
                    {
                        var session = this.downloadHashtable[aDaSubscription];

                        if (items[i].Id.EndsWith(Downloadingresourcepercentage.ToLower()))
                        {
                            // The percentage is parsed as a float and truncated when cast, so
                            // "57.9" reports 57.
                            var value = Single.Parse(values[i].Data.ToString());

                            var label = string.Empty;

                            // A label is built only when the server names a file other than
                            // "None". Otherwise progress is reported with an empty label.
                            if (!string.IsNullOrEmpty(session.DownloadingResourceFile.ValueToString) && !session.DownloadingResourceFile.ValueToString.Equals("None"))
                            {
                                label = Globalization.DeviceManagement.DownloadingResource + session.Resource.Number + Globalization.DeviceManagement.DownloadingFile + session.DownloadingResourceFile.ValueToString;
                            }
                            session.NotifyProgressChanged((int)value, label);

                        }
                        else if (items[i].Id.EndsWith(Downloadingprojectpercentage.ToLower()))
                        {
                            var value = Single.Parse(values[i].Data.ToString());

                            var label = string.Empty;

                            if (!string.IsNullOrEmpty(session.DownloadingProjectFile.ValueToString) && !session.DownloadingProjectFile.ValueToString.Equals("None"))
                            {
                                // When the application's product name contains the given text, the
                                // label leaves out the project root name.
                                if (System.Windows.Forms.Application.ProductName.Contains("Connected Components Workbench"))
                                {
                                    label = Globalization.DeviceManagement.DownloadingProject + Globalization.DeviceManagement.DownloadingFile + session.DownloadingProjectFile.ValueToString;
                                }
                                else
                                {
                                    label = Globalization.DeviceManagement.DownloadingProject + ((IAcfNamedPart)session.Resource.Root).Name + Globalization.DeviceManagement.DownloadingFile + session.DownloadingProjectFile.ValueToString;
                                }
                            }
                            session.NotifyProgressChanged((int)value, label);
                        }
                    }
                }
            }
            catch(NullReferenceException nullRefEx)
            {
                ZalveLia.Acf.VsxBase.Utility.Utilities.ReportLocalError(GetType(), Assembly.GetExecutingAssembly().GetName().Name, "Important crash in: " + MethodBase.GetCurrentMethod().Name, nullRefEx);
                Log(nullRefEx);
            }
        }

        /// <summary>
        /// Starts the IEC 61850 service on the target when filePath exists and stops it when it
        /// does not. It does this by writing a "C="-prefixed command to the configuration's
        /// custom-command item. Errors come back as the return value instead of being thrown, and
        /// null means the write succeeded.
        /// </summary>
        protected Exception SupportIEC61850(string filePath, string configFullName)
        {
            string[] serverItemIDs = new string[1];
            int[] results;

            if (File.Exists(filePath))
            {
                ValueQT[] newValues = { new ValueQT("C=" + IsaSrvCmdRqIec61850Start, EnumQuality.QUALITY_NOT_SET, DateTime.MinValue) };

                if (ResultCode.FAILED(DaSession.Write(new[] { configFullName + Customcommand.ToLower() }, serverItemIDs, newValues, out results, null)))
                {
                    return new InvalidOperationException(Globalization.DeviceManagement.WriteCustomCommandError);
                }
            }
            else
            {
                ValueQT[] newValues = { new ValueQT("C=" + IsaSrvCmdRqIec61850Stop, EnumQuality.QUALITY_NOT_SET, DateTime.MinValue) };

                if (ResultCode.FAILED(DaSession.Write(new[] { configFullName + Customcommand.ToLower() }, serverItemIDs, newValues, out results, null)))
                {
                    return new InvalidOperationException(Globalization.DeviceManagement.WriteCustomCommandError);
                }
            }

            return null;
        }

        /// <summary>
        /// Backs up the downloaded files into the resource's materialization folder, with the same
        /// folder as source and destination. It then deletes the link report named from this
        /// manager's Name. Every caught I/O or path failure is only logged, and ex is never
        /// assigned, so the result is null on every path shown.
        /// </summary>
        protected Exception PostDownload(IAcfResource resource)
        {
            Exception ex = null;
            
            try
            {
                var res = resource as Isa5Resource;

                if (res != null)
                {
                    // The trailing backslash is kept because both backup arguments receive this
                    // directory string as is.
                    string destinationDir = ((IAcfFileSystemBound)resource).GetFileSystemPath(AcfFileSystemBindingKind.Materialization).FullName + @"\";
                    res.BackupDownloadFiles(destinationDir, destinationDir, null);

                    // File.Delete does not throw when the file is absent, so a missing report is
                    // not an error.
                    File.Delete(Path.Combine(destinationDir, Name + @"_MdfLinkReport.mtc"));
                }
            }
            catch(ArgumentNullException argNullEx)
            {
                Log(argNullEx);
            }
            catch(ArgumentException argEx)
            {
                Log(argEx);
            }
            catch(DirectoryNotFoundException directNotFoundEx)
            {
                Log(directNotFoundEx);
            }
            catch(PathTooLongException pathTooLgEx)
            {
                Log(pathTooLgEx);
            }
            catch(IOException ioEx)
            {
                Log(ioEx);
            }
            catch(NotSupportedException notSuppEx)
            {
                Log(notSuppEx);
            }
            catch(UnauthorizedAccessException unauthorizedAccessEx)
            {
                Log(unauthorizedAccessEx);
            }
            catch(System.Security.SecurityException secEx)
            {
                Log(secEx);
            }

            return ex;
        }
    }
}
