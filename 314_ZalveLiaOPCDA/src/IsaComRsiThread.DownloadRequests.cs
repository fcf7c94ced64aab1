/*
 * Serves OPC requests against one target resource: reading the running project and version,
 * reading POU information, freezing and restoring hot-restart data, downloading projects and
 * optional modules, and fetching breakpoint and lock lists. Each handler casts the request's
 * address space element to get a resource number, which keys the per-resource tables for RSI
 * channel, capability, name, version match, caches and stored results. Requests to the target go
 * over the shared myRsiStream and netRd, and the outcome is written into theRequest.Value with
 * GOOD or BAD quality. Some reads are split into a "set to get" write that fetches and stores a
 * result, and a later get that only returns what was stored.
 */
namespace ZalveLia.OPC.DA
{
    using Softing.OPCToolbox;
    using Softing.OPCToolbox.Server;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    internal partial class IsaComRsiThread : IsaComThread
    {

        /// <summary>
        /// Answers with the running project's name, taken from the resource's info cache. The
        /// target is queried only when the cache has expired. An unknown resource number or a
        /// failed refresh answers 0 with BAD quality.
        /// </summary>
        private void ExecuteGetRunningProject(IsaRequest theRequest)
        {
            ZalveLiaDaAddressSpaceElement addressSpaceElement = (ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement;
            ushort isaResNb = (ushort) addressSpaceElement.IsaTargetResNb;
            // The resource number keys both the channel table and the info cache, so the same
            // number must be registered in both.
            ushort rsiChannel = (ushort) this.resourcesRsiChannel[isaResNb];
            if (this.resourcesInfoCache.Contains(isaResNb))
            {
                ResourceInfoCache cache = (ResourceInfoCache) this.resourcesInfoCache[isaResNb];
                // Records a failed refresh, so the stale cache content is not used to answer and
                // the BAD value set below stays in place.
                bool flag = false;
                // An unexpired cache answers from memory with no network round trip.
                if (cache.IsExpired())
                {
                    RsiResourceGetInfo rri = new RsiResourceGetInfo();
                    if (!rri.SendResourceGetInfo(this.myRsiStream, this.netRd, isaResNb, isaResNb, rsiChannel))
                    {
                        theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + isaResNb + ", Get RESOURCE INFO ERROR: " + rri.RetCheck);
                        flag = true;
                    }
                    else
                    {
                        // A successful reply is copied into the cache, so later reads within the
                        // expiry window reuse it.
                        cache.UpdateContent(rri);
                    }
                }
                if (!flag)
                {
                    // Only the text before the first backslash is returned; for example,
                    // "Proj\Res1" gives "Proj".
                    int index = cache.ResourceName.IndexOf(@"\");
                    string resName = cache.ResourceName.Substring(0, index);
                    theRequest.Value = new ValueQT(resName, EnumQuality.GOOD, DateTime.UtcNow);
                    return;
                }
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: Unknown Resource Number : " + isaResNb);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Uses the same cache refresh and failure handling as ExecuteGetRunningProject, but
        /// answers with the cached compile version instead of a name.
        /// </summary>
        private void ExecuteGetRunningVersion(IsaRequest theRequest)
        {
            ZalveLiaDaAddressSpaceElement addressSpaceElement = (ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement;
            ushort isaResNb = (ushort) addressSpaceElement.IsaTargetResNb;
            ushort rsiChannel = (ushort) this.resourcesRsiChannel[isaResNb];
            if (this.resourcesInfoCache.Contains(isaResNb))
            {
                ResourceInfoCache cache = (ResourceInfoCache) this.resourcesInfoCache[isaResNb];
                bool flag = false;
                if (cache.IsExpired())
                {
                    RsiResourceGetInfo rri = new RsiResourceGetInfo();
                    if (!rri.SendResourceGetInfo(this.myRsiStream, this.netRd, isaResNb, isaResNb, rsiChannel))
                    {
                        theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + isaResNb + ", Get RESOURCE INFO ERROR: " + rri.RetCheck);
                        flag = true;
                    }
                    else
                    {
                        cache.UpdateContent(rri);
                    }
                }
                if (!flag)
                {
                    theRequest.Value = new ValueQT(cache.CompileVersion, EnumQuality.GOOD, DateTime.UtcNow);
                    return;
                }
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: Unknown Resource Number : " + isaResNb);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Reads the POU number from the element and delegates the target query to DoGetPouInfo.
        /// S_OK maps to GOOD quality and any other result to BAD. Even on failure, the text
        /// DoGetPouInfo produced, such as "Message Error", is passed on as the value.
        /// </summary>
        private EnumResultCode ExecuteGetPouInfo(IsaRequest theRequest)
        {
            // Keeps a value to report if DoGetPouInfo is never reached.
            string outStr = "Unknown";
            EnumResultCode serverResult = EnumResultCode.S_OK;
            try
            {
                ZalveLiaDaAddressSpaceElement addressSpaceElement = (ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement;
                uint pouNumber = addressSpaceElement.IsaResPouNb;
                serverResult = this.DoGetPouInfo(theRequest, pouNumber, out outStr);
                if (serverResult == EnumResultCode.S_OK)
                {
                    theRequest.Value = new ValueQT(outStr, EnumQuality.GOOD, DateTime.UtcNow);
                }
                else
                {
                    theRequest.Value = new ValueQT(outStr, EnumQuality.BAD, DateTime.UtcNow);
                }
            }
            catch (Exception theException)
            {
                string msg = "Exception Occured";
                // The resource number is re-read here only for the log line, because the try
                // block's local is out of scope.
                ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
                theRequest.Value = new ValueQT(msg, EnumQuality.BAD, DateTime.UtcNow);
                serverResult = EnumResultCode.E_FAIL;
                Form1.OPCLog.Error("IsaComRsiThread: R:" + isaResNb + ", Could not get POU info", theException);
                // Each catch site in this class appends its own suffix to the dump name, so dumps
                // from different handlers can be told apart.
                OpcCrashDump.CreateMiniDump(base.ToString() + '3');
            }
            // No path returns early in this method, so the command status goes back to idle after
            // both success and exception.
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return serverResult;
        }

        /// <summary>
        /// Sends one POU-info request for the given POU number. On failure it logs the reply check,
        /// sets pouInfo to "Message Error" and returns E_FAIL. On success it formats the POU
        /// number, module CRC, module size and modified flag into pouInfo. It neither sets the
        /// request value nor the command status; both callers do that themselves.
        /// </summary>
        private EnumResultCode DoGetPouInfo(IsaRequest theRequest, uint pouNumber, out string pouInfo)
        {
            pouInfo = "Unknown";
            ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
            ushort rsiChannel = (ushort) this.resourcesRsiChannel[isaResNb];
            RsiResourceGetPouInfo rrpi = new RsiResourceGetPouInfo();
            if (!rrpi.SendResourceGetPouInfo(this.myRsiStream, this.netRd, isaResNb, pouNumber, rsiChannel))
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + isaResNb + ", Get POU INFO ERROR: " + rrpi.RetCheck);
                pouInfo = "Message Error";
                return EnumResultCode.E_FAIL;
            }
            // The array order is number, CRC, size, modified flag; the format string's
            // placeholders must follow the same order.
            pouInfo = string.Format(ZalveLia.Opc.Api.PouInfo.Isa5PouInfoFormat, new object[] { pouNumber, rrpi.ModuleCrc, rrpi.ModuleSize, rrpi.IsModified});
            Form1.OPCLog.Debug("IsaComRsiThread: Get Pou Info successfully");
            return EnumResultCode.S_OK;
        }

        /// <summary>
        /// Saves the resource's hot-restart data under the name given by the written value. It
        /// first sends a backup request, then a save request, and sends the save only if the backup
        /// succeeded. A resource without a matched version returns E_FAIL at once, with the value
        /// and command status left unchanged.
        /// </summary>
        private EnumResultCode ExecuteHotRestartFreeze(IsaRequest theRequest)
        {
            ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
            ushort rsiChannel = (ushort) this.resourcesRsiChannel[isaResNb];
            EnumResultCode serverResult = EnumResultCode.S_OK;
            // The table holds boxed bools, so a missing key here yields null and the unbox throws
            // before the try block.
            bool matchedVersion = (bool) this.resourcesHasMatchedVersion[isaResNb];
            if (!matchedVersion)
            {
                return EnumResultCode.E_FAIL;
            }
            try
            {
                bool outputError = false;
                // The written value must be a string; any other type throws InvalidCastException,
                // which the catch below handles.
                string data = (string) theRequest.Value.Data;
                RsiHotRestartBackup rhrb = new RsiHotRestartBackup();
                if (!rhrb.SendHotRestartBackup(this.myRsiStream, this.netRd, isaResNb, rsiChannel))
                {
                    outputError = true;
                    Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", SendHotRestartBackup ERROR: ", rhrb.RetCheck }));
                }
                // Skips the save when the backup failed, so the save is never attempted on a
                // failed backup.
                if (!outputError)
                {
                    RsiHotRestartSave hrsave = new RsiHotRestartSave();
                    if (!hrsave.SendHotRestartSave(this.myRsiStream, this.netRd, data, isaResNb, rsiChannel))
                    {
                        outputError = true;
                        Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", SendHotRestartSave ERROR: ", hrsave.RetCheck }));
                    }
                }
                if (!outputError)
                {
                    string val = "empty";
                    // On success the value is replaced by the literal "empty" rather than echoing
                    // the name.
                    theRequest.Value = new ValueQT(val, EnumQuality.GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", Freeze HOT target data to ", data, " successfully" }));
                }
                else
                {
                    // On failure the written data is echoed back with BAD quality, so the client
                    // can see which name was tried.
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", Could not Freeze HOT target data" }));
                    serverResult = EnumResultCode.E_FAIL;
                }
            }
            catch (Exception theException)
            {
                string msg = "Exception Occured";
                theRequest.Value = new ValueQT(msg, EnumQuality.BAD, DateTime.UtcNow);
                Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", Could not freeze HOT data" }), theException);
                serverResult = EnumResultCode.E_FAIL;
                OpcCrashDump.CreateMiniDump(base.ToString() + '4');
            }
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return serverResult;
        }

        /// <summary>
        /// Restores hot-restart data named by the written value through a fixed sequence: load the
        /// data, put the resource into frozen mode, check, restore, then return to real-time mode.
        /// Each step runs only if all earlier steps succeeded. The version check and outcome
        /// handling are the same as in ExecuteHotRestartFreeze.
        /// </summary>
        private EnumResultCode ExecuteHotRestartRestore(IsaRequest theRequest)
        {
            ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
            uint resourceCapability = (uint) this.resourcesCapability[isaResNb];
            string resourceName = (string) this.resourcesName[isaResNb];
            ushort rsiChannel = (ushort) this.resourcesRsiChannel[isaResNb];
            EnumResultCode serverResult = EnumResultCode.S_OK;
            bool matchedVersion = (bool) this.resourcesHasMatchedVersion[isaResNb];
            if (!matchedVersion)
            {
                return EnumResultCode.E_FAIL;
            }
            try
            {
                bool outputError = false;
                string data = (string) theRequest.Value.Data;
                RsiHotRestartLoad hrl = new RsiHotRestartLoad();
                if (!hrl.SendHotRestartLoad(this.myRsiStream, this.netRd, data, isaResNb, rsiChannel))
                {
                    outputError = true;
                    Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", EtcpHotRestartLoad ERROR: ", hrl.RetCheck }));
                }
                if (!outputError)
                {
                    // The check and restore are sent only while the resource is in frozen mode.
                    if (this.PutResourceToFrozenMode(isaResNb))
                    {
                        RsiHotRestartCheck hc = new RsiHotRestartCheck();
                        if (!hc.SendHotRestartCheck(this.myRsiStream, this.netRd, 2, isaResNb, rsiChannel))
                        {
                            outputError = true;
                            Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", EtcpHotRestartCheck ERROR: ", hc.RetCheck }));
                        }
                        if (!outputError)
                        {
                            RsiHotRestartRestore hr = new RsiHotRestartRestore();
                            if (!hr.SendHotRestartRestore(this.myRsiStream, this.netRd, true, isaResNb, rsiChannel))
                            {
                                outputError = true;
                                Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", EtcpHotRestartRestore ERROR: ", hr.RetCheck }));
                            }
                        }
                        // The || short-circuits, so the switch back to real-time mode is attempted
                        // only when both check and restore succeeded. If either failed, the
                        // resource is left as that step left it.
                        if (!(outputError || this.PutResourceToRealTimeMode(isaResNb)))
                        {
                            outputError = true;
                            Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", PutResourceToRealTimeMode ERROR" }));
                        }
                    }
                    else
                    {
                        outputError = true;
                        Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", PutResourceToFrozenMode ERROR" }));
                    }
                }
                if (!outputError)
                {
                    string val = "empty";
                    // As in the freeze handler, success reports "empty" and failure echoes the
                    // written data with BAD quality.
                    theRequest.Value = new ValueQT(val, EnumQuality.GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", Restored HOT target data from ", data, " successfully" }));
                }
                else
                {
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", Could not Restore HOT target data" }));
                    serverResult = EnumResultCode.E_FAIL;
                }
            }
            catch (Exception theException)
            {
                string msg = "Exception Occured";
                theRequest.Value = new ValueQT(msg, EnumQuality.BAD, DateTime.UtcNow);
                Form1.OPCLog.Error(string.Concat(new object[] { "IsaComRsiThread: ", this.hostName, " R:", isaResNb, ", Could not freeze HOT data" }), theException);
                serverResult = EnumResultCode.E_FAIL;
                OpcCrashDump.CreateMiniDump(base.ToString() + '5');
            }
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return serverResult;
        }

        /// <summary>
        /// Downloads a whole project after CheckDownloadCapability approves this resource's name,
        /// the target's targetRdcc and the resource capability mask. saveAfterDownload is passed
        /// straight to DownloadProject. Both a refused capability and a failed download return
        /// E_INVALIDARG. A refusal logs nothing here.
        /// </summary>
        private EnumResultCode ExecuteDownloadProject(IsaRequest theRequest, bool saveAfterDownload)
        {
            string tmpStr;
            ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
            uint resourceCapability = (uint) this.resourcesCapability[isaResNb];
            string resourceName = (string) this.resourcesName[isaResNb];
            // The initial E_FAIL is never returned, because each branch below overwrites it.
            EnumResultCode serverResult = EnumResultCode.E_FAIL;
            if (this.CheckDownloadCapability(theRequest, resourceName, this.targetRdcc, resourceCapability))
            {
                if (this.DownloadProject(theRequest, this.opcRequestVarList, saveAfterDownload))
                {
                    tmpStr = "empty";
                    theRequest.Value = new ValueQT(tmpStr, EnumQuality.GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Info("isaComRsiThread, R:" + isaResNb + ": DownloadProject : Completed successfully");
                    serverResult = EnumResultCode.S_OK;
                }
                else
                {
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("isaComRsiThread, R:" + isaResNb + ", Could not make a DOWNLOAD project");
                    serverResult = EnumResultCode.E_INVALIDARG;
                }
            }
            else
            {
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                serverResult = EnumResultCode.E_INVALIDARG;
            }
            // The status is reset on every path, since this method has no early return.
            this.opcRequestVarList.CommandStatus =
ThreadCommandStatus.IDLE;
            return serverResult;
        }

        /// <summary>
        /// Mirrors ExecuteDownloadProject, but calls DownloadModification for a project change
        /// instead of a full project. It uses the same capability gate and returns the same result
        /// codes.
        /// </summary>
        private EnumResultCode ExecuteDownloadModification(IsaRequest theRequest, bool saveAfterDownload)
        {
            string tmpStr;
            ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
            uint resourceCapability = (uint) this.resourcesCapability[isaResNb];
            string resourceName = (string) this.resourcesName[isaResNb];
            EnumResultCode serverResult = EnumResultCode.E_FAIL;
            if (this.CheckDownloadCapability(theRequest, resourceName, this.targetRdcc, resourceCapability))
            {
                if (this.DownloadModification(theRequest, this.opcRequestVarList, saveAfterDownload))
                {
                    tmpStr = "empty";
                    theRequest.Value = new ValueQT(tmpStr, EnumQuality.GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("isaComRsiThread: R:" + isaResNb + ", Downloaded a project modification successfully");
                    serverResult = EnumResultCode.S_OK;
                }
                else
                {
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("isaComRsiThread: R:" + isaResNb + ", Could not make a DOWNLOAD MODIFICATION");
                    serverResult = EnumResultCode.E_INVALIDARG;
                }
            }
            else
            {
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                serverResult = EnumResultCode.E_INVALIDARG;
            }
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return serverResult;
        }

        /// <summary>
        /// Downloads the resource symbol table as an optional module of type ISA_DSA_RESSYM. It
        /// makes no version or capability check of its own and returns E_FAIL when the download
        /// fails.
        /// </summary>
        private EnumResultCode ExecuteDownloadSymbolTable(IsaRequest theRequest)
        {
            string tmpStr;
            EnumResultCode serverResult = EnumResultCode.S_OK;
            if (this.DownloadOptionalModule(theRequest, IsaOptionalModuleType.ISA_DSA_RESSYM))
            {
                tmpStr = "empty";
                theRequest.Value = new ValueQT(tmpStr, EnumQuality.GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("isaComRsiThread: Download Symbol Table successfully");
            }
            else
            {
                // The resource number is fetched only to tag the error log.
                ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                Form1.OPCLog.Error("isaComRsiThread: R:" + isaResNb + ", Could not make a DOWNLOAD symbol table");
                serverResult = EnumResultCode.E_FAIL;
            }
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return serverResult;
        }

        /// <summary>
        /// Same as ExecuteDownloadSymbolTable, but the optional module type is ISA_DSA_RESEZS, the
        /// embedded ZIP source.
        /// </summary>
        private EnumResultCode ExecuteDownloadEmbeddedSourceFile(IsaRequest theRequest)
        {
            string tmpStr;
            EnumResultCode serverResult = EnumResultCode.S_OK;
            if (this.DownloadOptionalModule(theRequest, IsaOptionalModuleType.ISA_DSA_RESEZS))
            {
                tmpStr = "empty";
                theRequest.Value = new ValueQT(tmpStr, EnumQuality.GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("isaComRsiThread: Downloaded Embedded ZIP Source successfully");
            }
            else
            {
                ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                Form1.OPCLog.Error("isaComRsiThread: R:" + isaResNb + ", Could not make a DOWNLOAD Embedded ZIP Source");
                serverResult = EnumResultCode.E_FAIL;
            }
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return serverResult;
        }

        /// <summary>
        /// Handles a write whose data has the form "key=N", where N is the page size to request. It
        /// pages through the target's breakpoint list and builds text of the form "POU=p,LINE=s,"
        /// for each breakpoint. The text is stored in resourcesBreakpointList only when no error
        /// occurred, where ExecuteGetBreakpointList later reads it. A mismatched version or missing
        /// capability returns E_FAIL before any request is sent.
        /// </summary>
        private EnumResultCode ExecuteSetToGetBreakpointList(IsaRequest theRequest)
        {
            EnumResultCode serverResult = EnumResultCode.S_OK;
            bool outputError = false;
            ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
            bool matchedVersion = (bool) this.resourcesHasMatchedVersion[isaResNb];
            // Starts from the stored list. The first page received replaces it: "No Breakpoint" if
            // the page is empty, otherwise an empty string that is then extended.
            string breakpointList = (string) this.resourcesBreakpointList[isaResNb];
            if (!matchedVersion)
            {
                return EnumResultCode.E_FAIL;
            }
            uint resourceCapability = (uint) this.resourcesCapability[isaResNb];
            // Bit 0 of the capability mask gates breakpoint support; ExecuteGetBreakpointList
            // applies the same test.
            if ((resourceCapability & 1) == 0)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + isaResNb + ", Request GetBreakpointList is not supported by the target");
                return EnumResultCode.E_FAIL;
            }
            try
            {
                string end;
                ushort rsiChannel = (ushort) this.resourcesRsiChannel[isaResNb];
                string data = (string) theRequest.Value.Data;
                // The non-short-circuit & evaluates both operands. Data without '=' or a
                // targetRdcc below 5 takes the error branch, and nothing is stored.
                if ((data.Contains("=") & (this.targetRdcc >= 5)))
                {
                    // The request size budget is the server-to-client maximum less the network
                    // header and footer. For example, 1024 - 16 - 4 gives 1004.
                    uint rsiDebugGetBreakListSize = this.serverToClientMaxSize;
                    rsiDebugGetBreakListSize -= (uint) this.GetNetworkHeaderSize();
                    rsiDebugGetBreakListSize -= (uint) this.GetNetworkFooterSize();
                    RsiDebugGetBreakList rdgbl = new RsiDebugGetBreakList(rsiDebugGetBreakListSize);
                    // Seeds the loop counter so the first request can go out. After each reply the
                    // counter is recomputed from the target's total.
                    ushort breakpointsLeftCount = rdgbl.BreakpointMaxCountInList;
                    ushort breakpointsCurrentIndex = 0;
                    ushort maxPageSize = 0;
                    // Only the text after the first '=' is parsed; for example, "SIZE=20" gives
                    // 20. Text that is not a number, or a value above 65535, throws inside the try
                    // block.
                    end = data.Substring(data.IndexOf("=") + 1);
                    maxPageSize = Convert.ToUInt16(end);
                    while ((breakpointsLeftCount > 0) & !outputError)
                    {
                        // Each request asks for up to maxPageSize entries, starting at
                        // breakpointsCurrentIndex.
                        if (!rdgbl.SendDebugGetBreakList(this.myRsiStream, this.netRd, breakpointsCurrentIndex, maxPageSize, isaResNb, rsiChannel))
                        {
                            Form1.OPCLog.Error("isaComRsiThread: R:" + isaResNb + ", Get BREAKPOINT LIST ERROR: " + rdgbl.RetCheck);
                            breakpointsLeftCount = 0;
                            outputError = true;
                            serverResult = EnumResultCode.E_FAIL;
                        }
                        else
                        {
                            ushort countInBlock = rdgbl.BreakpointCountInList;
                            if (countInBlock == 0)
                            {
                                // An empty page replaces the list with "No Breakpoint". Each
                                // non-empty page extends the text built from earlier pages.
                                breakpointList = "No Breakpoint";
                            }
                            else
                            {
                                // Only the first page clears the text; later pages at a nonzero
                                // index append to it.
                                if (breakpointsCurrentIndex == 0)
                                {
                                    breakpointList = "";
                                }
                                while (countInBlock > 0)
                                {
                                    // Each read yields the next entry of the current page, once
                                    // per counted entry.
                                    Str_breakpoint bp = rdgbl.NextBreakpoint;
                                    breakpointList = breakpointList + "POU=";
                                    breakpointList = breakpointList + bp.pouNumber.ToString();
                                    breakpointList = breakpointList + ",";
                                    breakpointList = breakpointList + "LINE=";
                                    breakpointList = breakpointList + bp.stepID.ToString();
                                    breakpointList = breakpointList + ",";
                                    countInBlock = (ushort) (countInBlock - 1);
                                }
                            }
                            // countInBlock was counted down to zero, so the page size is read
                            // again from the reply.
                            breakpointsCurrentIndex = (ushort) (breakpointsCurrentIndex + rdgbl.BreakpointCountInList);
                            // Remaining is the target's total minus the breakpoints received so
                            // far. A total of 25 with 10 received gives 15.
                            breakpointsLeftCount = (ushort) (rdgbl.BreakpointTotalCount - breakpointsCurrentIndex);
                        }
                    }
                }
                else
                {
                    // Marks the request as malformed or unsupported, so the finally block reports
                    // E_FAIL and keeps the previous list.
                    outputError = true;
                }
            }
            catch (Exception theException)
            {
                Form1.OPCLog.Error("isaComRsiThread: R:" + isaResNb + ", Get BREAKPOINT LIST ERROR", theException);
                outputError = true;
                OpcCrashDump.CreateMiniDump(base.ToString() + '6');
            }
            finally
            {
                // Runs after both the normal path and the catch. The stored list is replaced only
                // when every page arrived without error.
                if (outputError)
                {
                    serverResult = EnumResultCode.E_FAIL;
                    Form1.OPCLog.Debug("isaComRsiThread: Get Resource Breakpoint List ERROR");
                }
                else
                {
                    this.resourcesBreakpointList[isaResNb] = breakpointList;
                    Form1.OPCLog.Debug("isaComRsiThread: Get Resource Breakpoint List successfully");
                }
            }
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return serverResult;
        }

        /// <summary>
        /// Handles a write of the form "key=N": it parses N, queries that POU through DoGetPouInfo
        /// and stores the outcome in resourcesPouInfo for ExecuteGetPouInfoByNumber. After the
        /// version check passes, the finally block always stores pouInfoReturned. A malformed
        /// request or a failed query therefore replaces any earlier result with the
        /// default-constructed value.
        /// </summary>
        private EnumResultCode ExecuteSetToGetPouInfoByNumber(IsaRequest theRequest)
        {
            global::EvvoLor.ReturnedValue<string> pouInfoReturned = new global::EvvoLor.ReturnedValue<string>();
            EnumResultCode serverResult = EnumResultCode.S_OK;
            bool outputError = false;
            ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
            bool matchedVersion = (bool) this.resourcesHasMatchedVersion[isaResNb];
            if (!matchedVersion)
            {
                return EnumResultCode.E_FAIL;
            }
            string data = (string) theRequest.Value.Data;
            // new char[1] holds a single '\0', so trailing NUL characters are trimmed; for
            // example, "POU=7\0\0" becomes "POU=7".
            string pouNumberStr = data.TrimEnd(new char[1]);
            Form1.OPCLog.InfoFormat("IsaComRsiThread: R:{0} , Set to Get POU info by number ({1})", isaResNb, pouNumberStr);
            try
            {
                if (pouNumberStr.Contains("="))
                {
                    string pouNumberStripped = pouNumberStr.Substring(pouNumberStr.IndexOf("=") + 1);
                    // uint.Parse throws on non-numeric or negative text; the catch below handles
                    // it.
                    uint pouNumber = uint.Parse(pouNumberStripped);
                    string pouInfoStr = "Unknown";
                    // A failed query does not set outputError, so the method still returns S_OK
                    // and stores the default value.
                    if (this.DoGetPouInfo(theRequest, pouNumber, out pouInfoStr) == EnumResultCode.S_OK)
                    {
                        pouInfoReturned = new global::EvvoLor.ReturnedValue<string>(pouInfoStr);
                    }
                }
                else
                {
                    outputError = true;
                }
            }
            catch (Exception theException)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + isaResNb + ", Set to Get POU info by number ERROR", theException);
                outputError = true;
                OpcCrashDump.CreateMiniDump(base.ToString() + "10");
            }
            finally
            {
                if (outputError)
                {
                    serverResult = EnumResultCode.E_FAIL;
                    Form1.OPCLog.Debug("IsaComRsiThread: Set to Get POU info by number ERROR");
                }
                else
                {
                    Form1.OPCLog.Debug("IsaComRsiThread: Set to Get POU info by number successfully");
                }
                // Inserts the result on first use and overwrites it afterwards, so only the latest
                // result per resource is kept.
                if (this.resourcesPouInfo.ContainsKey(isaResNb))
                {
                    this.resourcesPouInfo[isaResNb] = pouInfoReturned;
                }
                else
                {
                    this.resourcesPouInfo.Add(isaResNb, pouInfoReturned);
                }
            }
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return serverResult;
        }

        /// <summary>
        /// Returns the POU info stored by ExecuteSetToGetPouInfoByNumber without contacting the
        /// target. A stored error gives "Error" with BAD quality, and no stored entry gives
        /// "Unknown" with BAD quality. After the version check it always returns S_OK, whatever the
        /// quality.
        /// </summary>
        private EnumResultCode ExecuteGetPouInfoByNumber(IsaRequest theRequest)
        {
            ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
            bool matchedVersion = (bool) this.resourcesHasMatchedVersion[isaResNb];
            if (!matchedVersion)
            {
                return EnumResultCode.E_FAIL;
            }
            if (this.resourcesPouInfo.ContainsKey(isaResNb))
            {
                global::EvvoLor.ReturnedValue<string> retVal = this.resourcesPouInfo[isaResNb];
                if (retVal.Error)
                {
                    theRequest.Value = new ValueQT("Error", EnumQuality.BAD, DateTime.UtcNow);
                }
                else
                {
                    theRequest.Value = new ValueQT(this.resourcesPouInfo[isaResNb].Value, EnumQuality.GOOD, DateTime.UtcNow);
                }
            }
            else
            {
                theRequest.Value = new ValueQT("Unknown", EnumQuality.BAD, DateTime.UtcNow);
            }
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return EnumResultCode.S_OK;
        }

        /// <summary>
        /// Returns the breakpoint text last stored by ExecuteSetToGetBreakpointList, with no
        /// request to the target. It applies the same version and capability checks as the setter.
        /// </summary>
        private EnumResultCode ExecuteGetBreakpointList(IsaRequest theRequest)
        {
            ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
            bool matchedVersion = (bool) this.resourcesHasMatchedVersion[isaResNb];
            if (!matchedVersion)
            {
                return EnumResultCode.E_FAIL;
            }
            uint resourceCapability = (uint) this.resourcesCapability[isaResNb];
            if ((resourceCapability & 1) == 0)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + isaResNb + ", Request GetBreakpointList is not supported by the target");
                return EnumResultCode.E_FAIL;
            }
            theRequest.Value = new ValueQT(this.resourcesBreakpointList[isaResNb], EnumQuality.GOOD, DateTime.UtcNow);
            Form1.OPCLog.Debug("isaComRsiThread: Get Resource Breakpoint List successfully");
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return EnumResultCode.S_OK;
        }

        /// <summary>
        /// Returns the resource's lock list from its LockCache. RefreshLockFlag is called first
        /// when the cache is older than the element's update rate.
        /// </summary>
        private EnumResultCode ExecuteGetLockList(IsaRequest theRequest)
        {
            ushort isaResNb = (ushort) ((ZalveLiaDaAddressSpaceElement) theRequest.AddressSpaceElement).IsaTargetResNb;
            bool matchedVersion = (bool) this.resourcesHasMatchedVersion[isaResNb];
            LockCache cacheInfo = (LockCache) this.myLockCacheTable[isaResNb];
            if (!matchedVersion)
            {
                return EnumResultCode.E_FAIL;
            }
            bool outputError = false;
            long ms = theRequest.AddressSpaceElement.UpdateRate;
            // A zero or negative update rate forces a refresh on every read, rather than comparing
            // against a meaningless age.
            if ((ms == 0L) || (ms < 0L))
            {
                outputError = true;
            }
            // For example, with a 500 ms update rate, a cache 700 ms old is refreshed, while one
            // 300 ms old is served as is.
            TimeSpan diffTs = DateTime.UtcNow - cacheInfo.Timestamp;
            if ((diffTs.TotalMilliseconds > ms) || outputError)
            {
                this.RefreshLockFlag(isaResNb);
            }
            string resultValues = "";
            // Each item is followed by a comma, so two items "A" and "B" give "A,B,", and an empty
            // collection gives an empty string.
            foreach (string lockItem in cacheInfo.ValuesCollection)
            {
                resultValues = resultValues + lockItem;
                resultValues = resultValues + ",";
            }
            // The answer always has GOOD quality, whether or not a refresh ran.
            theRequest.Value = new ValueQT(resultValues, EnumQuality.GOOD, DateTime.UtcNow);
            this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            Form1.OPCLog.Debug("IsaComRsiThread: GetLockList Answered, R:" + isaResNb);
            return EnumResultCode.S_OK;
        }
    }
}
