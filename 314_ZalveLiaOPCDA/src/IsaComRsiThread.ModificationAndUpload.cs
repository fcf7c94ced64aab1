/*
 * Carries out two file transfers over the RSI link for one target resource, each driven by a
 * request whose value holds a local directory path. DownloadModification reads a link report from
 * that directory, then runs a fixed sequence of online-change requests: CLEAN, an optional CRC
 * ADD, an RDCC check, a per-POU CRC comparison, the chunked sending of every queued file, and
 * finally ACCEPT, or a second CLEAN when a started change is not completed. Each step runs only
 * when the one before it set its flag, and a KILLED command status clears the flag between steps.
 * ExecuteUploadFiles pulls three files from the target in chunks and writes each one into the
 * directory. Both methods use the class's stream, reader, channel table and resource-name table.
 */
using System;
using System.Collections;
using System.Text;
using Softing.OPCToolbox;
using SELDALOR.PipeBase;
using SELDALOR.PipeClient;
using ZalveLia.Opc.Api;
using log4net;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalveLia.Opc.ProductInfo.Api;

namespace ZalveLia.OPC.DA
{
    internal partial class IsaComRsiThread : IsaComThread
    {
        #region ZalveLia calls from .NET
        // manage download of modifications from upper layer
        private bool DownloadModification(IsaRequest theRequest,
                IsaComList opcRequestVarList,
                bool saveAfterDownload)
        {

            // Returns true only when the target accepts the change. fileList and fileNatureList
            // are parallel queues: step 5 pops index 0 from both together, so every Add to one
            // must be paired with an Add to the other, in send order.
            ArrayList fileList = new ArrayList();
            ArrayList fileNatureList = new ArrayList();

            // The resource number selects this resource's RSI channel and loader name from the
            // class tables; unboxing a missing entry into ushort throws, so resId must already be
            // registered in both.
            ushort resId = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            ushort currentRsiChannel = (ushort)resourcesRsiChannel[resId];
            string srcIsaLdrName = (string)resourcesName[resId];

            // Both CRCs stay 0 unless the report supplies them, so a report without CRC_OLD and
            // CRC_NEW leaves them equal and step 2 skips CRC ADD.
            uint oldTargetCrc = 0;
            uint newTargetCrc = 0;

            // check OPC foundation redistributable installed
            if (!Form1.opcRedistributableInstalled)
            {
                Form1.OPCLog.Error("isaComRsiThread: R:" + resId + ", Cannot Download Modification, OPC Foundation redistributable not installed");
                return false;
            }

            ResourceDescriptor resDes = GetResourceDescriptor(resId);
            if (resDes == null)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + resId + ", Cannot Download Project, cannot get ResourceDescriptor, Internal Error");
                return false;
            }

            // check TIC code mode for target
            if (resDes.TargetCodeType != 1)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + resId + ", Cannot Download Modification, Target is not in TIC code mode");
                return false;
            }

            // From here on a failure no longer returns early; each step instead clears a flag so
            // the later steps are skipped.
            Log.InfoFine(Form1.OPCLog, "isaComRsiThread: R:" + resId + ", Downloading Modification");

            // The request value carries the source directory as a string; every NUL character is
            // stripped, not only a trailing one, before the string is used to build paths.
            string directoryToUpload = (string)((ValueData)theRequest.Value).Data;
            // removing the \0 at the end of string
            if (directoryToUpload.Contains("\0"))
                directoryToUpload = directoryToUpload.Replace("\0", "");

            // get the list of modification files
            string fileToRead = directoryToUpload;
            // All four paths follow <directory>\<loader name><suffix>, e.g. directory D:\mdf and
            // name RES1 give D:\mdf\RES1_Conf.xtc. The _Conf file is also the one the RDCC is read
            // from after CRC ADD.
            fileToRead += "\\";
            fileToRead += srcIsaLdrName;
            fileToRead += "_Conf.xtc";
            string fileConstantsToRead = directoryToUpload;
            fileConstantsToRead += "\\";
            fileConstantsToRead += srcIsaLdrName;
            fileConstantsToRead += "_Constants.xtc";
            string fileReportToRead = directoryToUpload;
            fileReportToRead += "\\";
            fileReportToRead += srcIsaLdrName;
            fileReportToRead += "_MdfLinkReport.mtc";
            string fileUpdateToRead = directoryToUpload;
            fileUpdateToRead += "\\";
            fileUpdateToRead += srcIsaLdrName;
            fileUpdateToRead += "_MdfUpdate.xtc";

            // Stays false unless the report exists and its ON_LINE key is exactly "Y"; while it is
            // false every later step is skipped and the method returns false without sending
            // anything to the target.
            bool lineChangeOn = false;

            // check MTC report
            FileInfo reportFile = new FileInfo(fileReportToRead);
            StringBuilder returnedValue;
            if (reportFile.Exists)
            {
                // GetPrivateProfileString reads an INI-style key into this 255-character buffer
                // and returns the number of characters copied, so a result above 0 means the key
                // exists with a nonempty value; the same buffer is reused for every key below.
                returnedValue = new StringBuilder(255);
                // lineChangeOn
                if (GetPrivateProfileString("RESULT", "ON_LINE", "", returnedValue, 255, fileReportToRead) > 0)
                {
                    // The comparison is ordinal and case-sensitive, so "y" or "Yes" is treated as
                    // no modification.
                    if (string.Equals(returnedValue.ToString(), "Y"))
                        lineChangeOn = true;
                    else
                        Form1.OPCLog.Error("IsaComRsiThread: DOWNLOAD MODIFICATION ABORTED, no modification occured");
                }
                if (lineChangeOn)
                {
                    // constant table modified or not
                    if (GetPrivateProfileString("RESULT", "TBL_CONF", "", returnedValue, 255, fileReportToRead) > 0)
                    {
                        // TBL_CONF decides which table file is queued first: "Y" queues the full
                        // _Conf.xtc with nature 3, any other value queues _Constants.xtc with
                        // nature 2, and a missing key queues neither.
                        if (string.Equals(returnedValue.ToString(), "Y"))
                        {
                            fileList.Add(fileToRead);
                            fileNatureList.Add((byte)3);
                        }
                        else
                        {
                            fileList.Add(fileConstantsToRead);
                            fileNatureList.Add((byte)2);
                        }
                    }
                    // CRC old and new
                    if (GetPrivateProfileString("RESULT", "CRC_OLD", "", returnedValue, 255, fileReportToRead) > 0)
                    {
                        // Both CRCs are parsed as hexadecimal, e.g. "1A2B" gives 6699; a value
                        // that is not hex makes Convert throw FormatException out of this method.
                        oldTargetCrc = Convert.ToUInt32(returnedValue.ToString(), 16);
                    }
                    if (GetPrivateProfileString("RESULT", "CRC_NEW", "", returnedValue, 255, fileReportToRead) > 0)
                    {
                        newTargetCrc = Convert.ToUInt32(returnedValue.ToString(), 16);
                    }
                }
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: DOWNLOAD MODIFICATION ERROR, file not found : " + fileReportToRead);
            }
            // A kill before step 1 clears lineChangeOn, so nothing at all is sent to the target.
            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.KILLED)
                lineChangeOn = false;

            // step 1 : ON_LINE_CHANGE_CLEAN
            bool lineChangeStarted = false;
            if (lineChangeOn)
            {
                // CLEAN opens the online change; only its success sets lineChangeStarted, which
                // gates step 2 and also decides whether step 6 sends a closing CLEAN when the
                // change is not accepted.
                RsiOnLineChangeClean myRsiOnLineChangeClean = new RsiOnLineChangeClean();
                if (!myRsiOnLineChangeClean.SendOnLineChangeClean(myRsiStream, netRd, resId, currentRsiChannel))
                {
                    Form1.OPCLog.Error("isaComRsiThread: R:" + resId + ", EtcpOnLineChangeClean ERROR: " + myRsiOnLineChangeClean.RetCheck);
                }
                else
                {
                    lineChangeStarted = true;
                    Log.InfoFine(Form1.OPCLog, "isaComRsiThread: R:" + resId + ", DownloadModification : CLEAN sent successfully");
                }
            }
            // Clearing lineChangeStarted here skips steps 2 to 6 entirely, including the closing
            // CLEAN of step 6, even though a CLEAN was already sent.
            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.KILLED)
                lineChangeStarted = false;

            // step 2 : ON_LINE_CHANGE_CRC_ADD
            bool needToDownload = false;
            if (lineChangeStarted)
            {
                // needToDownload is set as soon as CLEAN succeeded; CRC ADD is sent only when the
                // report's CRCs differ, and only its failure clears the flag again.
                needToDownload = true;
                if (newTargetCrc != oldTargetCrc)
                {
                    RsiOnLineChangeCrcAdd myRsiOnLineChangeCrcAdd = new RsiOnLineChangeCrcAdd();
                    if (!myRsiOnLineChangeCrcAdd.SendOnLineChangeCrcAdd(myRsiStream, netRd, newTargetCrc, resId, currentRsiChannel))
                    {
                        needToDownload = false;
                        Form1.OPCLog.Error("isaComRsiThread: R:" + resId + ", EtcpOnLineChangeCrcAdd ERROR: " + myRsiOnLineChangeCrcAdd.RetCheck);
                    }
                    else
                    {
                        Log.InfoFine(Form1.OPCLog, "isaComRsiThread: R:" + resId + ", DownloadModification : CRC ADD sent successfully");
                    }
                }
            }

            bool binaryOk = false;
            uint newRdcc = 0;
            if (needToDownload)
            {
                // The RDCC is read from the _Conf.xtc binary whichever table file was queued;
                // targetIsBigEndian gives the reader the byte order, and a result of 0 is treated
                // as an unreadable file.
                newRdcc = GetRdccFromBinaryFile(fileToRead, targetIsBigEndian);
                if (newRdcc != 0)
                    binaryOk = true;
            }

            bool rdccOk = false;
            // The file's RDCC must be at least 5 and no higher than the target's. For example, a
            // target RDCC of 7 accepts a file value of 6, while a target of 5 with a file value of
            // 6 logs the warning; a file value from 1 to 4 fails without a log entry.
            if (binaryOk && newRdcc >= 5)
            {
                if (targetRdcc >= newRdcc)
                    rdccOk = true;
                else
                    Form1.OPCLog.Warn("IsaComRsiThread: DOWNLOAD MODIFICATION FAILED, target RDCC too old:" + targetRdcc);
            }

            // Set only when every retained POU is accounted for and DwlOrder.txt exists; it gates
            // both step 4 and step 5.
            bool needToDownloadNewPou = false;
            // step 3 : Check the modified PoU if the RDCC check and if the change is Online
            if (rdccOk)
            {
                // DwlOrder.txt lists one POU name per line; names are lowercased so the match
                // against the symbol loader's names below ignores case, and lines equal to
                // <UNUSED> in any case are dropped.
                string dwlOrderFileToRead = directoryToUpload + "\\DwlOrder.txt";
                FileInfo dwlOrderFile = new FileInfo(dwlOrderFileToRead);
                ArrayList pouRetainedToDLModify = new ArrayList();
                if (dwlOrderFile.Exists)
                {
                    System.IO.StreamReader file = System.IO.File.OpenText(dwlOrderFileToRead);
                    string line = "";
                    while ((line = file.ReadLine()) != null)
                    {
                        if (string.Compare(line, "<UNUSED>", StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            line = line.ToLower();
                            pouRetainedToDLModify.Add(line);
                        }
                    }
                    file.Close();
                }
                else
                {
                    Form1.OPCLog.Warn("IsaComResThread: DOWNLOAD PROJECT ERROR, file not found:" + dwlOrderFileToRead);
                }

                // The symbol loader maps POU keys to names for this resource; only POUs whose
                // lowercased name appears in DwlOrder.txt are kept, so a listed name with no
                // matching key is ignored.
                Hashtable astPrimary = mySymbolLoader.GetResourcePouListForTarget(resId);
                Hashtable astPrimaryRetainedToDL = new Hashtable();

                foreach (uint key in astPrimary.Keys.Cast<uint>().ToList()) // list all PoU
                {
                    // List all the PoU that was modified
                    string astPouName = (string)astPrimary[key];
                    astPouName = astPouName.ToLower();
                    if (pouRetainedToDLModify.Contains(astPouName))
                        astPrimaryRetainedToDL.Add(key, astPouName);
                }

                bool poufileMissing = false;

                // Copying into a SortedDictionary makes the POUs get checked, and hence queued, in
                // ascending key order, e.g. keys 9, 2, 5 are queued as 2, 5, 9.
                SortedDictionary<uint, string> sortedAstPrimaryRetainedToDL = new SortedDictionary<uint, string>();
                foreach (uint key in astPrimaryRetainedToDL.Keys.Cast<uint>().ToList())
                {
                    sortedAstPrimaryRetainedToDL.Add(key, (string)astPrimaryRetainedToDL[key]);
                }

                foreach (uint key in sortedAstPrimaryRetainedToDL.Keys.ToList()) // list all PoU
                {
                    // The name is fetched from the unsorted table, which holds the same entries as
                    // the sorted copy.
                    string astPouName = (string)astPrimaryRetainedToDL[key];
                    astPouName = astPouName.ToLower();

                    uint newPouCrcInTargetFileHeaderBigEndian = 0;
                    uint oldPouCrcInTargetFileHeader = 0;

                    // get PoU bin file
                    string fileToCheck = directoryToUpload;
                    // The POU binary path is <directory>\<loader name>_pou_<lowercased POU
                    // name>.xtc.
                    fileToCheck += "\\";
                    fileToCheck += srcIsaLdrName;
                    fileToCheck += "_pou_";
                    fileToCheck += astPouName;
                    fileToCheck += ".xtc";

                    // get Crc from target
                    RsiResourceGetPouInfo myRsiResGetPouInfo = new RsiResourceGetPouInfo();

                    // A failed POU-info request is read as the POU not existing on the target: its
                    // file is queued as new with nature 1 if it is present, otherwise
                    // poufileMissing blocks the whole download.
                    if (!myRsiResGetPouInfo.SendResourceGetPouInfo(myRsiStream, netRd, resId, key, currentRsiChannel))
                    {
                        if (File.Exists(fileToCheck))
                        {
                            fileList.Add(fileToCheck);
                            fileNatureList.Add((byte)1);
                            Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + resId + ", New POU to download : " + astPouName);
                        }
                        else
                        {
                            poufileMissing = true;
                            Form1.OPCLog.Error("IsaComRsiThread: R:" + resId + ", POU file not found: " + fileToCheck);
                        }
                    }
                    else
                    {
                        // get Crc from bin file
                        newPouCrcInTargetFileHeaderBigEndian = myRsiResGetPouInfo.ModuleCrc;
                        // The CRC the target reports is compared with the one in the local file
                        // header; a header value of 0 counts as a missing file and blocks the
                        // download, and equal CRCs mean the POU is unchanged and not queued.
                        oldPouCrcInTargetFileHeader = GetModuleCrcFromBinaryFile(fileToCheck, targetIsBigEndian);

                        if (oldPouCrcInTargetFileHeader == 0)
                        {
                            poufileMissing = true;
                        }
                        else
                        {
                            if (oldPouCrcInTargetFileHeader != newPouCrcInTargetFileHeaderBigEndian)
                            {
                                fileList.Add(fileToCheck);
                                fileNatureList.Add((byte)1);
                                Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + resId + ", Modified POU to download : " + astPouName);
                            }
                        }
                    }
                }

                // Without DwlOrder.txt no POU is checked and the flag stays false, so a missing
                // order file stops the download here although CLEAN and CRC ADD were already sent.
                if (!poufileMissing && dwlOrderFile.Exists)
                    needToDownloadNewPou = true;
            }
            // A kill here leaves lineChangeStarted set, so step 6 still sends the closing CLEAN.
            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.KILLED)
                needToDownloadNewPou = false;

            // step 4 : Check the datamap modification if the PoU check is OK
            if (needToDownloadNewPou)
            {
                // get mdf bin file
                FileInfo mdfFileExists = new FileInfo(fileUpdateToRead);
                // The _MdfUpdate.xtc file is appended last with nature 4 when present; its absence
                // does not block the download.
                if (mdfFileExists.Exists)
                {
                    fileList.Add(fileUpdateToRead);
                    fileNatureList.Add((byte)4);
                }
            }
            bool allFileInDownloadLineList = false;
            // step 5 : Send all the files, if downloadLine true and dataMap present
            if (needToDownloadNewPou)
            {
                // errorDetected is shared across all files: after a NEW or packet request fails,
                // later files still get a NEW request but their packet loop no longer runs, and
                // the outcome is judged once after the loop.
                bool errorDetected = false;
                RsiOnLineChangeNew myRsiLineChangeNew = new RsiOnLineChangeNew();
                    RsiOnLineChangePacket myEtcpWriteFilePacket = new RsiOnLineChangePacket();

                    while (fileList.Count > 0)
                    {
                        // get a file
                        string filePathToSend = (string)fileList[0];
                        FileInfo fileItem = new FileInfo(filePathToSend);
                        fileList.RemoveAt(0);

                        // get a file nature
                        byte fileNature = (byte)fileNatureList[0];
                        fileNatureList.RemoveAt(0);

                        // NEW announces the file's nature and total byte length; after it
                        // succeeds, its DeltaID is passed with every packet of this file.
                        if (!myRsiLineChangeNew.SendOnLineChangeNew(myRsiStream, netRd, fileNature, (uint)fileItem.Length, resId, currentRsiChannel))
                        {
                            errorDetected = true;
                            Form1.OPCLog.Error("IsaComRsiThread: R:" + resId + ", RsiOnLineChangeNew ERROR: " + myRsiLineChangeNew.RetCheck);
                        }
                        else
                        {
                            // The whole file is read into memory and wrapped in an ArrayList so
                            // that slices can be copied out by offset.
                            byte[] fileData = new byte[fileItem.Length];
                            FileStream fileStream = fileItem.OpenRead();
                            BinaryReader fileReader = new BinaryReader(fileStream);
                            int count = fileReader.Read(fileData, 0, (int)fileItem.Length);
                            ArrayList fileDataAsArrayList = new ArrayList(fileData);

                            uint index = 0;
                            uint remainingLen = (uint)fileItem.Length;
                            uint dataLenToSend = 0;

                            // get served file name
                            string pathToSend = filePathToSend.Remove(0, filePathToSend.LastIndexOf("\\"));

                            // init percent of sent file
                            if (currentDownloadedResourceFileNames.ContainsKey(resId))
                            {
                                // The per-resource name and percent entries are reset for each
                                // file; the name kept is the path from its last backslash onward,
                                // e.g. D:\mdf\RES1_Conf.xtc is tracked as \RES1_Conf.xtc.
                                currentDownloadedResourceFileNames[resId] = pathToSend;
                                currentDownloadedResourceFilePercents[resId] = 0f;
                            }
                            else
                            {
                                // First file for this resource: the entries are created rather
                                // than overwritten.
                                currentDownloadedResourceFileNames.Add(resId, pathToSend);
                                currentDownloadedResourceFilePercents.Add(resId, 0f);
                            }

                            // Packet payload size is the client-to-server limit less 12, less the
                            // network header and footer, then capped by the MaxPacketSize held by
                            // the NEW object.
                            uint FreeSpaceForDataFragmentation = (clientToServerMaxSize - 12);
                            FreeSpaceForDataFragmentation -= GetNetworkHeaderSize();
                            FreeSpaceForDataFragmentation -= GetNetworkFooterSize();
                            uint dataSizePacket = (uint)Math.Min(FreeSpaceForDataFragmentation, myRsiLineChangeNew.MaxPacketSize);

                            while ((remainingLen > 0) && (errorDetected == false))
                            {
                                // A 2500-byte file with a 1000-byte payload size goes out as
                                // packets at offsets 0, 1000 and 2000 of 1000, 1000 and 500 bytes,
                                // and the percent reads 40, 80, then 100.
                                dataLenToSend = Math.Min((uint)remainingLen, dataSizePacket);
                                byte[] dataPacketForRsi = new byte[dataLenToSend];

                                fileDataAsArrayList.CopyTo((int)index, dataPacketForRsi, 0, (int)dataLenToSend);

                                if (!myEtcpWriteFilePacket.SendOnLineChangePacket(myRsiStream, netRd, myRsiLineChangeNew.DeltaID, index, dataPacketForRsi, resId, currentRsiChannel))
                                {
                                    // Zeroing remainingLen and setting errorDetected ends this
                                    // file's loop; the percent keeps its last successful value.
                                    remainingLen = 0;
                                    errorDetected = true;
                                    Form1.OPCLog.Error("IsaComRsiThread: " + hostName + " R:" + resId + ", RsiOnLineChangePacket ERROR: " + myEtcpWriteFilePacket.RetCheck);
                                }
                                else
                                {
                                    remainingLen -= dataLenToSend;
                                    index += dataLenToSend;
                                    currentDownloadedResourceFilePercents[resId] = ((float)index) / fileItem.Length * 100;
                                }
                            }
                            if (errorDetected == false)
                            {
                                Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + resId + ", Downloaded successfully file : " + Path.GetFileName(filePathToSend));
                            }

                            // Closing the reader also closes the underlying FileStream.
                            fileReader.Close();
                        }
                    }
                    // True only when every queued file's NEW and packets all succeeded; an empty
                    // queue also counts as success and leads to ACCEPT.
                    allFileInDownloadLineList = !errorDetected;
            }
            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.KILLED)
                allFileInDownloadLineList = false;
            // step 6 : ACCEPT modifications on target if DLModify retained or CLEAN modifications if DLModify NOT retained and line change in progress
            bool downloadSuccess = false;
            // ACCEPT commits the change; with saveAfterDownload false SaveOptions is set to 0,
            // otherwise the object's default is kept. Only a successful ACCEPT makes the method
            // return true.
            if (allFileInDownloadLineList)                // if DLModify retained
            {
                RsiOnLineChangeAccept myRsiOnLineChangeAccept = new RsiOnLineChangeAccept();
                if (saveAfterDownload == false)
                {
                    myRsiOnLineChangeAccept.SaveOptions = 0;
                }

                if (!myRsiOnLineChangeAccept.SendOnLineChangeAccept(myRsiStream, netRd, resId, currentRsiChannel))
                {
                    // A BADRDBCRC reply is reported as a target name mismatch and any other
                    // failure logs the raw return check; no CLEAN follows a failed ACCEPT.
                    if (myRsiOnLineChangeAccept.RetCheck == IsaReturnedCheck.ISA_RC_BADRDBCRC)
                        Form1.OPCLog.Error("isaComRsiThread: DownloadModification : Project target name: " + targetName + " not the same as the target one");
                    else
                        Form1.OPCLog.Error("IsaComRsiThread: " + hostName + " R:" + resId + ", EtcpOnLineChangeAccept ERROR: " + myRsiOnLineChangeAccept.RetCheck);
                }
                else
                {
                    downloadSuccess = true;
                    Form1.OPCLog.Info("IsaComRsiThread: R:" + resId + ", Download modifications accepted successfully");
                }
            }
            else if (lineChangeStarted)                   // DLModify not retained and line change in progress
            {
                // Reached when CLEAN succeeded but a later step failed or was stopped; a second
                // CLEAN closes the pending change, and the method returns false whatever this call
                // returns.
                RsiOnLineChangeClean myRsiOnLineChangeClean = new RsiOnLineChangeClean();
                if (!myRsiOnLineChangeClean.SendOnLineChangeClean(myRsiStream, netRd, resId, currentRsiChannel))
                {
                    Form1.OPCLog.Error("IsaComRsiThread: R:" + resId + ", EtcpOnLineChangeClean ERROR: " + myRsiOnLineChangeClean.RetCheck);
                }
                else
                {
                    Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + resId + ", DownloadModification : CLEAN sent successfully after prior error");
                }
            }

            return downloadSuccess;
        }
        #endregion ZalveLia calls from .NET

        #region detailedZalveLia calls from .NET
        // manage upload files from upper layer
        private EnumResultCode ExecuteUploadFiles(IsaRequest theRequest)
        {
            // Uploads up to three target files, tagged SYM, UDAT and EZS, into the request's
            // directory in that order. For each, a request with length and offset 0 yields
            // FileSize, then chunks are requested by offset and appended to a buffer that is
            // written to disk only once the whole file has arrived. A file the target lacks is
            // only warned about.
            ushort resId = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            ushort rsiChannel = (ushort)resourcesRsiChannel[resId];
            string IsaLdrName = (string)resourcesName[resId];

            bool errorDetected = false;

            RsiUploadFilePacket myRsiUploadFilePacket = new RsiUploadFilePacket();

            // One buffer serves all three files and is cleared before each transfer.
            ArrayList fileDataAsArrayList = new ArrayList();

            EnumResultCode uploadReturnedValue = EnumResultCode.S_OK;

            // Chunk size is the server-to-client limit less 45, less the network header and
            // footer.
            uint maxDataSizePacket = (uint)serverToClientMaxSize - 45;
            maxDataSizePacket -= GetNetworkHeaderSize();
            maxDataSizePacket -= GetNetworkFooterSize();

            Form1.OPCLog.Info("IsaComRsiThread: R:" + resId + ", Uploading Files from target");

            string directoryToUpload = (string)((ValueData)theRequest.Value).Data;
            // removing the \0 at the end of string
            if (directoryToUpload.Contains("\0"))
                directoryToUpload = directoryToUpload.Replace("\0", "");

            #region Uploading SYM file
            bool noError = true;

            // The zero-length, zero-offset request probes for the file; its failure is taken as
            // the file being absent, and on success FileSize holds the byte count to fetch.
            if (!myRsiUploadFilePacket.SendUploadFilePacket(myRsiStream, netRd, resId, "SYM", 0, 0, resId, rsiChannel))
            {
                noError = false;
                Form1.OPCLog.Warn("IsaComRsiThread: R:" + resId + ", UploadFilesRequest : No SYMBOL file on target");
            }

            if (noError)
            {
                uint offset = 0;
                uint remainingLen = myRsiUploadFilePacket.FileSize;
                uint lenToRead = 0;
                fileDataAsArrayList.Clear();

                // Each step asks for min(remaining, chunk size) bytes at the running offset, e.g.
                // 2500 bytes with a 1000-byte chunk reads at offsets 0, 1000 and 2000. A FileSize
                // of 0 skips the loop and an empty file is written.
                while ((remainingLen > 0) && (errorDetected == false))
                {
                    lenToRead = Math.Min(remainingLen, maxDataSizePacket);
                    if (!myRsiUploadFilePacket.SendUploadFilePacket(myRsiStream, netRd, resId, "SYM", lenToRead, offset, resId, rsiChannel))
                    {
                        errorDetected = true;
                        remainingLen = 0;
                        Form1.OPCLog.Error("IsaComRsiThread: R:" + resId + ", RsiUploadFilePacket ERROR: " + myRsiUploadFilePacket.RetCheck);
                        uploadReturnedValue = unchecked((EnumResultCode)0xC0040205);  //cannot upload
                    }
                    else
                    {
                        remainingLen -= lenToRead;
                        offset += lenToRead;
                        fileDataAsArrayList.AddRange(myRsiUploadFilePacket.FileData);

                    }
                }
            }
            if (noError && !errorDetected)
            {
                // The local name is <loader name>_IDS, the resource number in hex padded to three
                // digits, then 01 for SYM, 02 for UDAT or 03 for EZS; e.g. resource 10 with name
                // RES1 gives RES1_IDS00A01. FileInfo.Create overwrites an existing file.
                string fileToWrite = directoryToUpload;
                fileToWrite += "\\";
                fileToWrite += IsaLdrName;
                fileToWrite += "_IDS";
                fileToWrite += resId.ToString("X").PadLeft(3, '0');
                fileToWrite += "01";
                FileInfo fileItem = new FileInfo(fileToWrite);
                FileStream fileStream = fileItem.Create();
                BinaryWriter fileWriter = new BinaryWriter(fileStream);
                byte[] fileData = new byte[fileDataAsArrayList.Count];
                fileDataAsArrayList.CopyTo(fileData);
                fileWriter.Write(fileData);
                fileWriter.Close();
                Form1.OPCLog.Info("IsaComRsiThread: R:" + resId + ", Uploaded successfully file : " + fileToWrite);
            }
            // A failed SYM chunk ends the method here, so UDAT and EZS are not attempted.
            if (errorDetected)
                return unchecked((EnumResultCode)0xC0040205);  //cannot upload
            #endregion

            #region Uploading USER DATA file
            // Same probe-then-chunk sequence as for SYM, applied to the UDAT file.
            bool userDataNoError = true;

            if (!myRsiUploadFilePacket.SendUploadFilePacket(myRsiStream, netRd, resId, "UDAT", 0, 0, resId, rsiChannel))
            {
                userDataNoError = false;
                Form1.OPCLog.Warn("IsaComRsiThread: R:" + resId + ", UploadFilesRequest : No USER DATA file on target");
            }

            if (userDataNoError)
            {
                uint offset = 0;
                uint remainingLen = myRsiUploadFilePacket.FileSize;
                uint lenToRead = 0;
                fileDataAsArrayList.Clear();

                while ((remainingLen > 0) && (errorDetected == false))
                {
                    lenToRead = Math.Min(remainingLen, maxDataSizePacket);
                    if (!myRsiUploadFilePacket.SendUploadFilePacket(myRsiStream, netRd, resId, "UDAT", lenToRead, offset, resId, rsiChannel))
                    {
                        errorDetected = true;
                        remainingLen = 0;
                        Form1.OPCLog.Error("IsaComRsiThread: " + hostName + " R:" + resId + ", RsiUploadFilePacket ERROR: " + myRsiUploadFilePacket.RetCheck);
                        uploadReturnedValue = unchecked((EnumResultCode)0xC0040205);  //cannot upload
                    }
                    else
                    {
                        remainingLen -= lenToRead;
                        offset += lenToRead;
                        fileDataAsArrayList.AddRange(myRsiUploadFilePacket.FileData);
                    }
                }
            }
            if (userDataNoError && !errorDetected)
            {
                string fileToWrite = directoryToUpload;
                fileToWrite += "\\";
                fileToWrite += IsaLdrName;
                fileToWrite += "_IDS";
                fileToWrite += resId.ToString("X").PadLeft(3, '0');
                fileToWrite += "02";
                FileInfo fileItem = new FileInfo(fileToWrite);
                FileStream fileStream = fileItem.Create();
                BinaryWriter fileWriter = new BinaryWriter(fileStream);
                byte[] fileData = new byte[fileDataAsArrayList.Count];
                fileDataAsArrayList.CopyTo(fileData);
                fileWriter.Write(fileData);
                fileWriter.Close();
                Form1.OPCLog.Info("IsaComRsiThread: R:" + resId + ", Uploaded successfully file : " + fileToWrite);
            }
            // A failed UDAT chunk likewise ends the method before EZS.
            if (errorDetected)
                return unchecked((EnumResultCode)0xC0040205);  //cannot upload
            #endregion

            #region Uploading PROJECT SOURCE file
            // Same sequence for the EZS file; a failed chunk here is reported through
            // uploadReturnedValue, set in the loop, rather than by an early return.
            bool sourceNoError = true;

            if (!myRsiUploadFilePacket.SendUploadFilePacket(myRsiStream, netRd, resId, "EZS", 0, 0, resId, rsiChannel))
            {
                sourceNoError = false;
                Form1.OPCLog.Warn("IsaComRsiThread: R:" + resId + ", UploadFilesRequest : No EMBEDDED ZIPPED SOURCE file on target");
            }
            if (sourceNoError)
            {
                uint offset = 0;
                uint remainingLen = myRsiUploadFilePacket.FileSize;
                uint lenToRead = 0;
                fileDataAsArrayList.Clear();

                while ((remainingLen > 0) && (errorDetected == false))
                {
                    lenToRead = Math.Min(remainingLen, maxDataSizePacket);
                    if (!myRsiUploadFilePacket.SendUploadFilePacket(myRsiStream, netRd, resId, "EZS", lenToRead, offset, resId, rsiChannel))
                    {
                        errorDetected = true;
                        remainingLen = 0;
                        Form1.OPCLog.Error("IsaComRsiThread: R:" + resId + ", RsiUploadFilePacket ERROR: " + myRsiUploadFilePacket.RetCheck);
                        uploadReturnedValue = unchecked((EnumResultCode)0xC0040205);  //cannot upload
                    }
                    else
                    {
                        remainingLen -= lenToRead;
                        offset += lenToRead;
                        fileDataAsArrayList.AddRange(myRsiUploadFilePacket.FileData);
                    }
                }
            }

            if (sourceNoError && !errorDetected)
            {
                string fileToWrite = directoryToUpload;
                fileToWrite += "\\";
                fileToWrite += IsaLdrName;
                fileToWrite += "_IDS";
                fileToWrite += resId.ToString("X").PadLeft(3, '0');
                fileToWrite += "03";
                FileInfo fileItem = new FileInfo(fileToWrite);
                FileStream fileStream = fileItem.Create();
                BinaryWriter fileWriter = new BinaryWriter(fileStream);
                byte[] fileData = new byte[fileDataAsArrayList.Count];
                fileDataAsArrayList.CopyTo(fileData);
                fileWriter.Write(fileData);
                fileWriter.Close();
                Form1.OPCLog.Info("IsaComRsiThread: R:" + resId + ", Uploaded successfully file : " + fileToWrite);
            }

            // Missing files fail the upload only when all three are absent; e.g. SYM present with
            // UDAT and EZS absent still returns S_OK.
            if (!sourceNoError && !userDataNoError && !noError)
            {
                uploadReturnedValue = unchecked((EnumResultCode)0xC0040205);  //cannot upload
            }
            #endregion
            return uploadReturnedValue;
        }
        #endregion detailedZalveLia calls from .NET
    }
}
