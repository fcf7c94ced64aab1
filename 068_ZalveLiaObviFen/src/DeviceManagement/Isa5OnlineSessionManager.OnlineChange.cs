/*
 * Drives a target runtime through an OPC DA session (Softing OPC Toolbox) by reading and writing
 * single items whose IDs are a lowercased configuration or resource name followed by a command
 * suffix. In multiple-project mode the whole full name is used; otherwise the text after the first
 * dot is used. Writes carry build-folder paths, flags or command strings. Most failures come back
 * as a returned InvalidOperationException rather than a thrown one. The target-alive,
 * resource-active and table-download methods call InitDaSession first, while the online change,
 * agreement, accept, offline download and EtherCAT methods use DaSession as it already is, so a
 * session must have been set up before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using System.IO;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using System.Diagnostics;
using System.Security;
using Microsoft.Win32;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Fieldbus.Monitor;
using System.Data.Common;
using System.Threading;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Acf.Fieldbus.Aam.Monitor;
using ZalveLia.Statistics.Util;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Online session manager for ZalveLia 5 downloads.
    /// </summary>
	public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {
        //Online Change call

        protected Exception OnlineChange(IAcfResource resource, String configFullName, String resourceFullName)
        {
            // Null means success. Each step below that fails replaces this value, so the caller
            // sees the last recorded failure.
            Exception ex = null;
            // These one-element arrays are shared by every single-item write in this method.
            string[] resultString = new string[1];
            int[] resultInt;
            ValueQT[] writeValue = new ValueQT[1];

            try
            {
                // First step: the resource's build folder path is written to the resource's
                // online-change-configure item.
                writeValue[0] = new ValueQT(((Isa5Resource)resource).GetFileSystemPath(AcfFileSystemBindingKind.Build).FullName, EnumQuality.NOT_SET, DateTime.MinValue);
                // Failure is either the call's result code or a nonzero per-item code at index 0.
                // The short-circuit || reads resultInt only after the call itself did not fail.
                if (ResultCode.FAILED(DaSession.Write(new string[1] { resourceFullName + Onlinechangeconfigure.ToLower() }, resultString, writeValue, out resultInt, null)) || resultInt[0] != 0)
                {
                    // There is no return here. The embedded and "To Download" steps still run, a
                    // later failure overwrites ex, and if they succeed this exception is what gets
                    // returned.
                    ex = new InvalidOperationException(Globalization.DeviceManagement.OnlineChangeConfigureFailed);
                }
                // Sends user files only for Embedded
                if (((Isa5Resource)resource).IsEmbeddingSource)
                {
                    // For embedded-source resources, the file path comes from Isa5Utility and is
                    // written to the configuration-level download-user-files item.
                    var sourceFile = Isa5Utility.GetTargetFileFullPathForDownload((Isa5Resource)resource);
                    writeValue[0] = new ValueQT(sourceFile, EnumQuality.NOT_SET, DateTime.MinValue);
                    // Only the call's result code is tested for this write; resultInt is not
                    // consulted.
                    if (ResultCode.FAILED(DaSession.Write(new string[1] { configFullName + Downloaduserfiles.ToLower() }, resultString, writeValue, out resultInt, null)))
                    {
                        ex = new InvalidOperationException(Globalization.DeviceManagement.DownloadEmbbedSourceFailed);
                        // Returning here skips the "To Download" step below.
                        return ex;
                    }
                    logger.Info("DOWNLOADUSERFILES (Embedded) succeeded for resource : " + ((Isa5Resource)resource).Number);
                }

                // This part is for jmx Files (For targets with integrated JavaVM with J3D features)
                Isa5Configuration conf = (Isa5Configuration)((Isa5Resource)resource).Parent;

                // The resource is compared by reference with the first entry of its parent
                // configuration's resource list, so the configuration-wide files are sent only
                // when the first resource is processed. The cast requires Resources to implement
                // IList.
                if (((IList<IAcfResource>)conf.Resources)[0] == resource)
                {
                    // Builds the "To Download" folder under the configuration's build folder, e.g.
                    // a build folder C:\Build\Conf1 gives C:\Build\Conf1\To Download.
                    var J3dPath = Path.Combine(conf.GetFileSystemPath(AcfFileSystemBindingKind.Build).FullName, "To Download");

                    // Checking Exists first avoids DirectoryNotFoundException from GetFiles.
                    // GetFiles without options counts only top-level files, so a folder holding
                    // only subfolders is skipped.
                    if (Directory.Exists(J3dPath) && Directory.GetFiles(J3dPath).Length > 0)
                    {
                        writeValue[0] = new ValueQT(J3dPath, EnumQuality.NOT_SET, DateTime.MinValue);
                        // The folder path, not each file, is written to the same item used for the
                        // embedded source.
                        if (ResultCode.FAILED(DaSession.Write(new string[1] { configFullName + Downloaduserfiles.ToLower() }, resultString, writeValue, out resultInt, null)))
                        {
                            ex = new InvalidOperationException(Globalization.DeviceManagement.DownloadUserFilesFailed);
                            return ex;
                        }
                        if (resultInt[0] != 0)
                        {
                            ex = new InvalidOperationException(Globalization.DeviceManagement.DownloadUserFilesFailed);
                            return ex;
                        }
                        logger.Info("DOWNLOADUSERFILES (To Download) succeeded for resource : " + ((Isa5Resource)resource).Number);
                    }
                }
            }
            catch (SecurityException e)
            {
                // Only SecurityException is caught; casts and other exceptions from the OPC calls
                // reach the caller. After logging, whatever ex held before the throw is returned.
                Log(e);
            }
            return ex;
        }

        //OC get_agreement
        public Exception GetAgreement(IAcfResource resource)
        {
            Exception ex = null;
            string itemName;
            int[] retVal;
            ValueQT[] value;
            string resultString;
            uint oc_ret;
            try
            {
                
                // Example: "Proj.Conf1.Res1" gives "conf1.res1" when not in multiple-project mode.
                // A name with no dot makes IndexOf return -1, so Substring(0) keeps the whole
                // name.
                itemName = multipleProjectMode ? (((IAcfNamedPart)resource).FullName.ToLower()) : (((IAcfNamedPart)resource).FullName).Substring(((IAcfNamedPart)resource).FullName.IndexOf(".") + 1).ToLower();
                // The Read API takes an array of item IDs, so the single agreement item is wrapped
                // in a one-element array.
                string[] itemResult = { itemName + Onlinechangegetagreement.ToLower() };
                //Read method requires a string[] as first parameter.  A return of false means
                //that an error occured.

                if (ResultCode.FAILED(DaSession.Read(0, itemResult, new string[1], out value, out retVal, null)) || retVal[0] != 0)
                {
                    // Raised when the read call fails or the per-item code is nonzero. The ||
                    // order means retVal is inspected only after a successful call.
                    InvalidOperationException newException = new InvalidOperationException("Error while executing ONLINECHANGEGETAGREEMENT");
                    ex = newException;
                    return newException;
                }
                // This unboxing cast requires Data to hold a boxed uint. Any other type throws
                // InvalidCastException, which the SecurityException handler does not catch.
                oc_ret = (uint)value[0].Data;
                // Zero means the target agreed, and the method falls through to return null.
                if (oc_ret != 0)
                {
                    // A nonzero code is cast to the returned-check enum even if no member matches,
                    // and its display text is looked up.
                    OPC.Globalization.IsaReturnedCheck enumReturn = (OPC.Globalization.IsaReturnedCheck)oc_ret;
                    resultString = OPC.Globalization.TargetReturnedCodeManager.GetTargetReturnedCodeText(enumReturn);

                    // Null or empty text for the code falls back to the generic message below.
                    if (!String.IsNullOrEmpty(resultString))
                    {
                        Exception newException = new InvalidOperationException(resultString);
                        return newException;
                    }
                    Exception exp = new InvalidOperationException("Error while executing ONLINCHANGEGETAGREEMENT");
                    return exp;
                }
            }
            catch (SecurityException e)
            {
                Log(e);
            }

            return ex;
        }

        /// <summary>
        /// Writes the caller's boolean to the resource's online-change-accept item and returns an
        /// exception only when the write call or its per-item code reports failure.
        /// </summary>
        public Exception OnlineChangeAccept(IAcfResource resource, bool realizeUpdate)
        {
            Exception ex = null;
            string itemName;
            string[] resultString = new string[1];
            int[] resultInt;
            ValueQT[] value;
            try
            {
                
                itemName = multipleProjectMode ? (((IAcfNamedPart)resource).FullName.ToLower()) : (((IAcfNamedPart)resource).FullName).Substring(((IAcfNamedPart)resource).FullName.IndexOf(".") + 1).ToLower();
                value = new ValueQT[1];
                // The flag itself is the written value; true and false go to the same item.
                value[0] = new ValueQT(realizeUpdate, EnumQuality.NOT_SET, DateTime.MinValue);

                // As elsewhere, the per-item code is read only after the call itself succeeded.
                if (ResultCode.FAILED(DaSession.Write(new string[1] { itemName + Onlinechangeaccept.ToLower() }, resultString, value, out resultInt, null)) || resultInt[0] != 0)
                {  
                    InvalidOperationException newException = new InvalidOperationException(Globalization.DeviceManagement.RealizeUpdateError);
                    ex = newException;
                    return newException;
                }
            }
            catch (SecurityException e) { Log(e); }
            return ex;
        }

        /// <summary>
        /// Tests if target is alive.
        /// </summary>
        /// <param name="config"></param>
        /// <param name="download">specifies if we want to test before download or after.</param>
        /// <returns></returns>
        public bool IsTargetAlive(IAcfConfiguration config, bool download = false)
        {
            // A null configuration returns false without touching the session.
            if (config != null)
            {
                // A null session only adds this debug line; InitDaSession below runs either way.
                if (DaSession == null)
                {
                    // FirstOrDefault returns null for a configuration with no resources, and .Name
                    // then throws NullReferenceException.
                    logger.Debug("Start OPC connection for " + config.Resources.FirstOrDefault().Name + " IsTargetAlive");
                }

                // The session is set up for the configuration's first resource, passing whether
                // this check comes before a download.
                InitDaSession(config.Resources.FirstOrDefault(), download);
                string itemName;
                if (multipleProjectMode)
                {
                    itemName = ((IAcfNamedPart)config).FullName.ToLower();
                }
                else
                {
                    itemName = ((IAcfNamedPart)config).FullName.Substring(((IAcfNamedPart)config).FullName.IndexOf(".") + 1).ToLower();
                }

                string[] retVal = { itemName + Targetalive.ToLower() };
                ValueQT[] value = null;
                int[] res = null;

                logger.Debug("Start reading from " + itemName + Targetalive.ToLower());
                // The timer is reported on both the true and the false path so each check is
                // measured.
                TimeTracker timeTracker = TimeTracker.StartNew(TimeTracker.Level.Low, "OnlineSessionManager");

                // All four must hold: the call succeeded, an entry exists, its quality is GOOD and
                // its data is non-null. The per-item codes in res are not checked. The && order
                // keeps value[0] from being read after a failed call.
                if (ResultCode.SUCCEEDED(DaSession.Read(0, retVal, new string[1], out value, out res, null)) && value[0] != null && value[0].Quality == EnumQuality.GOOD && value[0].Data != null)
                {
                    timeTracker.Report("Is Target Alive TRUE", false);
                    // The data is turned into text and parsed, so "True" or "false" in any case
                    // works. Other text throws FormatException, and this method has no catch.
                    // Returning true skips the FALSE report and end log.
                    if (bool.Parse(value[0].Data.ToString()))
                        return true;
                }
                else
                {
                    // A failed read is logged as an error; a read that succeeds but holds false is
                    // not.
                    logger.Error(Globalization.DeviceManagement.TargetAliveError);
                }
                // Reached when the read failed, the quality was not GOOD, or the value parsed as
                // false.
                timeTracker.Report("Is Target Alive FALSE", false);
                logger.Debug("End reading from " + itemName + Targetalive.ToLower());
            }
            return false;
        }

        public bool IsResourceActive(IAcfConfiguration config, int resNumber, bool download)
        {
            if (config != null)
            {
                if (DaSession == null)
                {
                    logger.Debug("Start OPC connection for " + config.Resources.FirstOrDefault().Name + " IsResourceActive");
                }

                // As in IsTargetAlive, the session is set up for the first resource before the
                // read.
                InitDaSession(config.Resources.FirstOrDefault(), download);
                string itemName;
                if (multipleProjectMode)
                {
                    itemName = ((IAcfNamedPart)config).FullName.ToLower();
                }
                else
                {
                    itemName = ((IAcfNamedPart)config).FullName.Substring(((IAcfNamedPart)config).FullName.IndexOf(".") + 1).ToLower();
                }

                string[] retVal = { itemName + Getactiveresourcelist.ToLower() };
                ValueQT[] value = null;
                int[] res = null;

                logger.Debug("Start reading from " + itemName + Getactiveresourcelist.ToLower());
                // Only the call's result code is checked. Quality and per-item codes are ignored,
                // and value[0] is read directly.
                if (ResultCode.SUCCEEDED(DaSession.Read(0, retVal, new string[1], out value, out res, null)))
                {
                    // Builds a search token, e.g. resNumber 3 gives "Res=3,".
                    int id = resNumber;
                    string param = "Res=";
                    param += id.ToString();
                    param += ",";

                    // Data must be a string or null; other types throw InvalidCastException.
                    String resList = (String)value[0].Data;
                    
                    // The trailing comma keeps "Res=3," from matching "Res=31,". The "Res=" prefix
                    // keeps it from matching "Res=13,". A null list counts as inactive.
                    if (resList != null && resList.IndexOf(param) >= 0)
                        return true;
                }
                else
                {
                    logger.Error(Globalization.DeviceManagement.GetActiveResourceListError);
                }
                logger.Debug("End reading from " + itemName + Getactiveresourcelist.ToLower());

                // Reached when the read failed or the number is not in the list.
                return false;
            }
            return false;
        }

        /// <summary>
        /// Downloads the configuration's routing table at the path supplied by user.
        /// </summary>
        /// <returns></returns>
        public bool DownloadRoutingTable(Isa5Configuration configuration)
        {
            try
            {
                // The flag is set before any session work, so it stays true even when the write
                // below fails or throws.
                configuration.IsRoutingTableDownloaded = true;
                // Passes true as the download argument, the same as the symbol table download.
                InitDaSession(configuration.Resources.FirstOrDefault(), true);
                string itemName;
                if (multipleProjectMode)
                {
                    itemName = configuration.FullName.ToLower();
                }
                else
                {
                    itemName = configuration.FullName.Substring(configuration.FullName.IndexOf(".") + 1).ToLower();
                }
                // The configuration's build folder path is the written value.
                string path = configuration.GetFileSystemPath(AcfFileSystemBindingKind.Build).FullName;
                string[] itemResult = { itemName + Routingtable.ToLower() };
                string[] errors = new string[1];
                ValueQT[] value = new ValueQT[1] { new ValueQT(path, EnumQuality.NOT_SET, DateTime.MinValue) };
                int[] resultError;

                // Success needs both a successful call and a zero per-item code; anything else
                // falls through to false.
                if (ResultCode.SUCCEEDED(DaSession.Write(itemResult, errors, value, out resultError, null)) && resultError[0] == 0)
                {
                    return true;
                }
            }
            catch (ArgumentOutOfRangeException e) { Log(e); }
            catch (ArgumentNullException e) { Log(e); }
            catch (ArgumentException e) { Log(e); }
            catch (InvalidOperationException e) { Log(e); }
            catch (NotSupportedException e) { Log(e); }
            catch (InvalidCastException e) { Log(e); }
            catch (SecurityException e) { Log(e); }
            // False covers both a failed write and any listed exception, which is logged, not
            // rethrown. ArgumentOutOfRangeException and ArgumentNullException derive from
            // ArgumentException, so they must come before it; C# rejects a catch that an earlier
            // one already covers.
            return false;
        }

        /// <summary>
        /// Downloads the resource's symbol table at the path supplied by user.
        /// </summary>
        /// <returns></returns>
        public bool DownloadSymbolTable(IAcfResource resource)
        {
            try
            {
                // Unlike the routing table, the session is set up for this resource itself.
                InitDaSession(resource, true);
                string itemName;
                if (multipleProjectMode)
                {
                    itemName = ((IAcfNamedPart)resource).FullName.ToLower();
                }
                else
                {
                    itemName = ((IAcfNamedPart)resource).FullName.Substring(((IAcfNamedPart)resource).FullName.IndexOf(".") + 1).ToLower();
                }
                // The resource's own build folder path is written to its symbol-table item.
                string path = ((Isa5Resource)resource).GetFileSystemPath(AcfFileSystemBindingKind.Build).FullName;
                string[] itemResult = { itemName + Symboltable.ToLower() };
                string[] errors = new string[1];
                ValueQT[] value = new ValueQT[1] { new ValueQT(path, EnumQuality.NOT_SET, DateTime.MinValue) };
                int[] resultError;

                if (ResultCode.SUCCEEDED(DaSession.Write(itemResult, errors, value, out resultError, null)) && resultError[0] == 0)
                {
                    return true;
                }
            }
            catch (ArgumentOutOfRangeException e) { Log(e); }
            catch (ArgumentNullException e) { Log(e); }
            catch (ArgumentException e) { Log(e); }
            catch (InvalidOperationException e) { Log(e); }
            catch (NotSupportedException e) { Log(e); }
            catch (InvalidCastException e) { Log(e); }
            catch (SecurityException e) { Log(e); }
            // Returns false on a failed write or any caught exception.
            return false;
        }

        /// <summary>
        /// Perform a offline download.
        /// </summary>
        /// <param name="resource">Ressource object</param>
        /// <param name="configFullName">Main configuration ressource name</param>
        /// <param name="resourceFullName">Specified ressource name</param>
        /// <param name="save"></param>
        /// <param name="start">If true will start ressource execution</param>
        /// <param name="created">Specifies if resource is created</param>
        /// <returns>Exception if any.</returns>
        protected Exception OfflineDownload(IAcfResource resource, String configFullName, String resourceFullName, bool save, bool start, bool created)
        {
            // Null on success. Otherwise holds the exception for the step that stopped the
            // sequence.
            Exception ex = null;
            string[] resultString = new string[1];
            int[] resultInt;
            Isa5Configuration conf;
            ValueQT[] writeValue;

            try
            {
                // Blocks the calling thread for two seconds before any command is sent.
                Thread.Sleep(2000);

                // The resource's parent must be an Isa5Configuration; otherwise
                // InvalidCastException is caught and logged below.
                conf = (Isa5Configuration)((Isa5Resource)resource).Parent;

                // When the target declares EtherCAT, the master is stopped before the
                // configuration-wide files are sent. Each way out of the block below issues the
                // restart.
                if (ConfigurationSupportsEthercat(conf))
                {
                    EtherCatMasterManagement(conf, IsaSrvCmdRqEcatStop);
                }

                // As in OnlineChange, the "To Download" files are sent only for the
                // configuration's first resource.
                if (((IList<IAcfResource>)conf.Resources)[0] == resource)
                {
                    var J3dPath = Path.Combine(conf.GetFileSystemPath(AcfFileSystemBindingKind.Build).FullName, "To Download");

                    if (Directory.Exists(J3dPath) && Directory.GetFiles(J3dPath).Length > 0)
                    {
                        writeValue = new ValueQT[1];
                        writeValue[0] = new ValueQT(J3dPath, EnumQuality.NOT_SET, DateTime.MinValue);
                        // A failed write call and a nonzero per-item code are checked separately,
                        // but both restart EtherCAT and return the same error.
                        if (ResultCode.FAILED(DaSession.Write(new string[1] { configFullName + Downloaduserfiles.ToLower() }, resultString, writeValue, out resultInt, null)))
                        {
                            ex = new InvalidOperationException(Globalization.DeviceManagement.DownloadUserFilesFailed);
                            // The EtherCAT master is restarted before this early return, so it
                            // does not stay stopped when sending the user files fails.
                            if (ConfigurationSupportsEthercat(conf))
                            {
                                EtherCatMasterManagement(conf, IsaSrvCmdRqEcatRestart);
                            }
                            return ex;
                        }
                        // A nonzero per-item code is treated as failure even though the call
                        // itself succeeded.
                        if (resultInt[0] != 0)
                        {
                            ex = new InvalidOperationException(Globalization.DeviceManagement.DownloadUserFilesFailed);
                            if (ConfigurationSupportsEthercat(conf))
                            {
                                EtherCatMasterManagement(conf, IsaSrvCmdRqEcatRestart);
                            }
                            return ex;
                        }

                        // Logged only when the folder was sent. Skipping an empty or absent folder
                        // is silent.
                        logger.Info("DOWNLOADUSERFILES (To Download) succeeded for resource : " + ((Isa5Resource)resource).Number);
                    }
                }

                // The restart here runs whether the files were sent or skipped, so every stop
                // above is paired with a restart.
                if (ConfigurationSupportsEthercat(conf))
                {
                    EtherCatMasterManagement(conf, IsaSrvCmdRqEcatRestart);
                }

                // Sends user files only for Embedded
                if (((Isa5Resource)resource).IsEmbeddingSource)
                {
                    // Embedded-source resources also send their source file. Unlike the step
                    // above, this happens after EtherCAT is running again.
                    var sourceFile = Isa5Utility.GetTargetFileFullPathForDownload((Isa5Resource)resource);
                    writeValue = new ValueQT[1];
                    writeValue[0] = new ValueQT(sourceFile, EnumQuality.NOT_SET, DateTime.MinValue);
                    // The embedded source goes to the same configuration-level item as the "To
                    // Download" folder.
                    if (ResultCode.FAILED(DaSession.Write(new string[1] { configFullName + Downloaduserfiles.ToLower() }, resultString, writeValue, out resultInt, null)))
                    {
                        ex = new InvalidOperationException(Globalization.DeviceManagement.DownloadEmbbedSourceFailed);
                        return ex;
                    }
                    if(resultInt[0] != 0)
                    {
                        ex = new InvalidOperationException(Globalization.DeviceManagement.DownloadEmbbedSourceFailed);
                        return ex;
                    }

                    logger.Info("DOWNLOADUSERFILES (Embedded) succeeded for resource : " + ((Isa5Resource)resource).Number);
                }

                // This part is to embed project symbol table on target if the Resource property (Fieldbus) is checked.
                if (((Isa5Resource)resource).IsTableEmbedded)
                {
                    // DownloadSymbolTable re-initialises the session for this resource and returns
                    // a bool that is not used here, so its outcome does not change this method's
                    // result.
                    DownloadSymbolTable(resource);
 
                }
                if (save)
                {
                    writeValue = new ValueQT[1];
                    // The resource's build folder path is written to the download-and-save item
                    // for that resource.
                    writeValue[0] = new ValueQT(((Isa5Resource)resource).GetFileSystemPath(AcfFileSystemBindingKind.Build).FullName, EnumQuality.NOT_SET, DateTime.MinValue);
                    if (ResultCode.FAILED(DaSession.Write(new string[1] { resourceFullName + Offlinedownloadandsave.ToLower() }, resultString, writeValue, out resultInt, null)) || resultInt[0] != 0)
                    {
                        // When created is true, the resource is killed after a failed save before
                        // the error is returned.
                        if (created)
                        {
                            // we could not continue, so cleanup...
                            KillResource((Isa5Resource)resource);
                        }
                         
                        ex = new InvalidOperationException(Globalization.DeviceManagement.OfflineDownloadSaveFailed);
                        return ex;
                    }
                    logger.Info("OFFLINEDOWNLOADANDSAVE succeeded for resource : " + ((Isa5Resource)resource).Number);
                }

                if (start)
                {
                    writeValue = new ValueQT[1];
                    // The START member of EnumRunningActions is written to the resource's
                    // running-status item.
                    writeValue[0] = new ValueQT(Isa5OnlineSessionManager.EnumRunningActions.START, EnumQuality.NOT_SET, DateTime.MinValue);
                    // Cleared before the write so no value from an earlier step can be mistaken
                    // for this result.
                    resultInt = null;
                    if (ResultCode.FAILED(DaSession.Write(new string[1] { resourceFullName + Runningstatus.ToLower() }, resultString, writeValue, out resultInt, null)))
                    {
                        ex = new InvalidOperationException(Globalization.DeviceManagement.StartResourceFailed);
                        return ex;                                                
                    }
                    // A nonzero per-item code after a successful call also counts as a failed
                    // start.
                    if (resultInt[0] != 0)
                    {
                        ex = new InvalidOperationException(Globalization.DeviceManagement.StartResourceFailed);
                        return ex;
                    }
                    logger.Info("RUNNINGSTATUS (START) succeeded for resource : " + ((Isa5Resource)resource).Number);
                }
            }
            catch (ArgumentOutOfRangeException e) { Log(e); }
            catch (ArgumentNullException e) { Log(e); }
            catch (ArgumentException e) { Log(e); }
            catch (NotSupportedException e) { Log(e); }
            catch (InvalidCastException e) { Log(e); }
            catch (SecurityException e) { Log(e); }
            // Null when every step passed. It is also null when a caught exception is thrown
            // before any failure was recorded, since the handlers only log.
            return ex;
        }

        /// <summary>
        /// Request to write a command for the EtherCAT master management.
        /// </summary>
        /// <param name="conf"></param>
        /// <param name="command"></param>
        /// <returns>Exception if any problem occures.</returns>
        private Exception EtherCatMasterManagement(IIsa5Configuration conf, int command)
        {
            Exception ex = null;
            int[] retVal = null;
            string[] errors = new string[1];
            // Item naming follows the same multiple-project rule as the other methods.
            string itemName = string.Empty;

            //Write method requires a string[] as first parameter.  A return of false means
            //that an error occured.
            if (multipleProjectMode)
            {
                itemName = ((IAcfNamedPart)conf).FullName.ToLower();
            }
            else
            {
                itemName = ((IAcfNamedPart)conf).FullName.Substring(((IAcfNamedPart)conf).FullName.IndexOf(".") + 1).ToLower();
            }

            // The command number is sent as text, e.g. a command of 7 gives "C=7".
            ValueQT[] value = new ValueQT[1] { new ValueQT("C=" + command, EnumQuality.NOT_SET, DateTime.MinValue) };
            
            // Only the call's result code is checked; retVal is not read, so a nonzero per-item
            // code still returns null.
            if (ResultCode.FAILED(DaSession.Write(new string[1] { itemName + Customcommand.ToLower() }, errors, value, out retVal, null)))
            {
                return new InvalidOperationException(Globalization.DeviceManagement.WriteCustomCommandError);
            }

            // Null here means the write call succeeded.
            return ex;
        }

        private bool ConfigurationSupportsEthercat(Isa5Configuration conf)
        {
            // Stays false when no target information is found.
            bool isEthercatSupported = false;
            // Returns null when conf is null or its Info is not an IIsa5Target; both cases are
            // logged there.
            IIsa5Target target = GetIsa5Target(conf);
            if (target != null)
            {
                // Any one custom field is enough: its name must contain the network marker and its
                // value the EtherCAT marker, both as substrings. A field with a null Name or Value
                // throws NullReferenceException.
                isEthercatSupported = target.CustomFields.Any(g => g.Name.Contains(CustomFieldNetwork) && g.Value.Contains(CustomFieldEthercat));
            }
            else
            {
                // A second warning follows the one from GetIsa5Target, and the configuration is
                // treated as having no EtherCAT.
                logger.Warn("Object IIsa5Target is null.");
            }

            return isEthercatSupported;
        }

        private IIsa5Target GetIsa5Target(Isa5Configuration conf)
        {
            IIsa5Target target = null;
            // This is a plain reference conversion, so isa5Config is null only when conf is null.
            IIsa5Configuration isa5Config = conf;
            if (isa5Config != null)
            {
                // The "as" cast yields null instead of throwing when Info is missing or has
                // another type.
                target = isa5Config.Info as IIsa5Target;
                if (target == null)
                {
                    logger.Warn("Object IIsa5Target is null.");
                }
            }
            else
            {
                logger.Warn("Object IAcfConfiguration is null because it is not an IIsa5Configuration");
            }
            // The caller must handle a null result; ConfigurationSupportsEthercat does so by
            // returning false.
            return target;
        }
	}
}
