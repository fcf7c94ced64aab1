/*
 * Builds and sends an online-change download from a project folder to a resource's target, and
 * uploads up to three files from the target back into a folder, all over the shared MyNetStream
 * and netRd connection. DownloadModificationForAgreement reads the link report and queues
 * configuration or constants, the POU .xtc files whose CRC differs from the target, and the change
 * pack. It then streams each file as one ONLINE_CHANGE_NEW packet followed by data packets, and
 * leaves its outcome in onlineChangeStatus. ExecuteUploadFiles pulls SYM, UDAT and EZS chunk by
 * chunk and writes each to disk. Two helpers write the resource-mode system variable. Both
 * transfers report failure codes through lastIxlRcError or an EnumResultCode, and both log with
 * hostName and resourceNumber.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Softing.OPCToolbox;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Base class allowing a project resource on TCP/IP network
    /// Inherits from IsaComThread
    /// </summary>
    internal abstract partial class IsaComResThread : IsaComThread
    {
        /// <summary>
        /// Runs in gated phases: CLEAN, optional CRC ADD, RDCC check, POU CRC comparison, file
        /// transfer, then AGREEMENT. Each phase runs only when the one before it succeeded. It
        /// returns false only when the redistributable is missing, the target code type is not 1,
        /// or DwlOrder.txt is missing. Every other path returns true, and callers must read
        /// onlineChangeStatus for the actual result.
        /// </summary>
        private bool DownloadModificationForAgreement(IsaRequest theRequest)
        {
            // fileList and fileClassList are parallel lists: the path at index i pairs with the
            // class byte at index i. Entries are always added in pairs and removed together from
            // the front, so their order is also the send order.
            System.Collections.ArrayList   fileList       = new System.Collections.ArrayList();
            System.Collections.ArrayList   fileClassList  = new System.Collections.ArrayList();
            // Both CRCs default to 0. If the report has neither CRC key, they stay equal and the
            // CRC ADD packet is skipped.
            uint                           crcBeforeUpdate    = 0;
            uint                           crcAfterUpdate     = 0;

            // Reset so that, on failure, onlineChangeStatus receives a code produced by this run
            // only. Each later packet overwrites it with its own RetCheck, whether that packet
            // succeeded or failed.
            lastIxlRcError               = 0;
            // completeSize is the progress denominator and completedSize the bytes already
            // finished. In total-size mode they span all queued files; in per-file mode both are
            // reset at the start of each file.
            long   completeSize  = 0;
            long   completedSize = 0;

            string               projectLocation;
            string               projectConfigurationFile;
            string               projectConstantsFile;
            string               projectLinkReportFile;
            string               projectOlacPackFile;
            bool                 resultIsOK     = false;
            System.IO.FileInfo   mdlLogFile;
            StringBuilder        lpBuffer;

            // Checked before any target traffic, so a missing redistributable sends nothing and
            // returns false.
            if (false == Form1.opcRedistributableInstalled)
            {
                // Log error
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Cannot Download Modification, OPC Foundation redistributable not installed");
                return false;
            }

            //1. analyse the modification type
            // configuration has changed  ==> downloading files
            // constants have changed     ==> downloading files
            // POUs have changed          ==> download files and
            //                                       analyse them
            //                                    and download only modified POUs
            // then, analyse the other thread state

            if (myResInfo.TargetCodeType != 1)
            {
                // Log error
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Cannot Download Modification, Target is not in TIC code mode");
                // Only target code type 1 is accepted. Any other value ends the method before the
                // request value is read.
                return false;
            }

            // Log info
            Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Downloading Modification");
            
            //find information about the modification

            //get project location
            projectLocation = (String)((ValueData)theRequest.Value).Data;
            
            //Delete 0x00 at end of filepath if found
            if(projectLocation.Contains("\0")) projectLocation = projectLocation.Replace("\0", "");

            // Each path is the request's folder, with NUL characters already stripped, plus a
            // backslash, ResName and a fixed suffix. For example, folder D:\Proj and ResName R1
            // give D:\Proj\R1_Conf.xtc.
            projectConfigurationFile = projectLocation;
            projectConfigurationFile += "\\";
            projectConfigurationFile += ResName;
            projectConfigurationFile += "_Conf.xtc";

            projectConstantsFile = projectLocation;
            projectConstantsFile += "\\";
            projectConstantsFile += ResName;
            projectConstantsFile += "_Constants.xtc";

            projectLinkReportFile = projectLocation;
            projectLinkReportFile += "\\";
            projectLinkReportFile += ResName;
            projectLinkReportFile += "_MdfLinkReport.mtc";

            projectOlacPackFile = projectLocation;
            projectOlacPackFile += "\\";
            projectOlacPackFile += ResName;
            projectOlacPackFile += "_MdfUpdate.xtc";

            //get modification number
            resultIsOK        = false;
            // The link report is read as an INI file through GetPrivateProfileString. If it is
            // missing, resultIsOK stays false, so CLEAN and every later phase are skipped. The
            // method still goes on to check DwlOrder.txt and may return false there.
            mdlLogFile        = new System.IO.FileInfo(projectLinkReportFile);
            if (mdlLogFile.Exists)
            {
                // GetPrivateProfileString returns the number of characters copied. With an empty
                // default, a result above 0 means the key exists and holds text. At most 254
                // characters fit in the 255-character buffer.
                lpBuffer = new StringBuilder(255);
                if (GetPrivateProfileString("RESULT", "ON_LINE", "", lpBuffer, 255, projectLinkReportFile) > 0)
                {
                    // Ordinal, case-sensitive match. Only an exact "Y" counts as a modification;
                    // "y" or "YES" aborts with the logged error.
                    if (String.Equals(lpBuffer.ToString(), "Y"))
                    {
                        resultIsOK = true;
                    }
                    else
                    {
                        Form1.OPCLog.Error("IsaComResThread: DOWNLOAD MODIFICATION ABORTED, no modification occured");
                    }
                }

                if (resultIsOK)
                {
                    //get configuration and constants information
                    if (GetPrivateProfileString("RESULT", "TBL_CONF", "", lpBuffer, 255, projectLinkReportFile) > 0)
                    {
                        // When TBL_CONF is "Y", the configuration file is queued. Any other value
                        // queues the constants file instead. If the key is missing, neither is
                        // queued, and the list may end up holding only POUs and the pack.
                        if (String.Equals(lpBuffer.ToString(), "Y"))
                        {
                            fileList.Add(projectConfigurationFile);
                            fileClassList.Add((byte)(3)); //IXL_MDF_CLASS_CONF_PRJ

                            // In total-size mode, each queued file's length is added as it is
                            // queued, so progress spans every file. In per-file mode the size is
                            // taken later, at send time.
                            if (false == myCmgThread.UserParams.DownloadProgressByFile)
                            {
                                System.IO.FileInfo confToDownload = new System.IO.FileInfo(projectConfigurationFile);
                                completeSize += confToDownload.Length;
                            }
                        }
                        else
                        {
                            fileList.Add(projectConstantsFile);
                            fileClassList.Add((byte)(2));   //IXL_MDF_CLASS_CONST_PRJ

                            if (false == myCmgThread.UserParams.DownloadProgressByFile)
                            {
                                System.IO.FileInfo constToDownload = new System.IO.FileInfo(projectConstantsFile);
                                completeSize += constToDownload.Length;
                            }
                        }
                    }

                    //get CRC information
                    if (GetPrivateProfileString("RESULT", "CRC_OLD", "", lpBuffer, 255, projectLinkReportFile) > 0)
                    {
                        // CRC values are stored as hexadecimal text. For example, "1A2B" parses to
                        // 6699. Text that is not hexadecimal makes Convert throw a
                        // FormatException.
                        crcBeforeUpdate = Convert.ToUInt32(lpBuffer.ToString(), 16);
                    }

                    if (GetPrivateProfileString("RESULT", "CRC_NEW", "", lpBuffer, 255, projectLinkReportFile) > 0)
                    {
                        crcAfterUpdate   = Convert.ToUInt32(lpBuffer.ToString(), 16);
                    }
                }            
            }
            else
            {
                Form1.OPCLog.Error("IsaComResThread: DOWNLOAD MODIFICATION ERROR, file not found : " + projectLinkReportFile);
            }

            // A CommandStatus of 0 stops the run. The same check is repeated between phases, so a
            // zero seen at any point stops the target steps that follow it.
            if (0 == opcRequestVarList.CommandStatus)
            {
                resultIsOK = false;
            }

            bool modificationDone = false;
            EtcpOnLineChangeClean olacCleanPacket;
            if (resultIsOK)
            {
                //clean previous on line change
                olacCleanPacket = new EtcpOnLineChangeClean();
                // CLEAN is the first packet sent to the target. Only a successful send sets
                // modificationDone; a failure is logged and everything downstream is skipped.
                if (false == olacCleanPacket.SendOnLineChangeClean(MyNetStream, netRd, notificationID))
                {
                    //Error
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeClean ERROR: " + olacCleanPacket.RetCheck);
                }
                else
                {
                    //read the answer
                    modificationDone = true;
                    Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", DownloadModification : CLEAN sent successfully");
                }
                // Stored whether CLEAN succeeded or failed, so a later failure path can report the
                // last code the target returned.
                lastIxlRcError = olacCleanPacket.RetCheck;                     
            }

            if (0 == opcRequestVarList.CommandStatus)
            {
                modificationDone = false;
            }

            bool downloadProjectPhase1IsOK = false;
            if (modificationDone )
            {
                // Phase 1 passes as soon as CLEAN succeeded and fails only if a CRC ADD is needed
                // and rejected. Equal CRCs, including both being 0, skip CRC ADD entirely.
                downloadProjectPhase1IsOK = true;

                //Add the CRC after modification
                if (crcAfterUpdate != crcBeforeUpdate)
                {
                    // Sends the new CRC read from CRC_NEW; the old CRC is used only in the
                    // inequality test.
                    EtcpOnLineChangeCrcAdd olacCrcAddPacket = new EtcpOnLineChangeCrcAdd();
                    if (false == olacCrcAddPacket.SendOnLineChangeCrcAdd(MyNetStream, netRd, crcAfterUpdate, notificationID))
                    {
                        //Error
                        downloadProjectPhase1IsOK = false;
                        Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeCrcAdd ERROR: " + olacCrcAddPacket.RetCheck);
                    }
                    else
                    {
                        //read the answer
                        Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", DownloadModification : CRC ADD sent successfully");
                    }
                    lastIxlRcError = olacCrcAddPacket.RetCheck;
                }
            }

            //retrieve RDCC from modification Pack
            bool downloadProjectPhase2IsOK = false;
            uint olacPackRdcc = 0;
            if (downloadProjectPhase1IsOK)
            {
                // The RDCC is always read from the _Conf.xtc path, even when TBL_CONF caused the
                // constants file to be queued. A result of 0 leaves phase 2 false without logging
                // anything.
                olacPackRdcc = GetRdccFromBinaryFile(projectConfigurationFile, targetIsBigEndian);

                if (0 != olacPackRdcc)
                {
                    //OK
                    downloadProjectPhase2IsOK = true;
                }
            }

            //Check RDCC compatibility: target RDCC >= register RDCC 
            bool downloadProjectPhase3IsOK = false;
            // Both conditions must hold. For example, a pack RDCC of 7 against a resource RDCC of
            // 6 logs "too old" and fails. A pack RDCC of 4 fails the first test silently, with no
            // warning logged.
            if ((downloadProjectPhase2IsOK) && (olacPackRdcc >= 5))
            {
                if (resRdcc >= olacPackRdcc)
                {
                    downloadProjectPhase3IsOK = true;
                }
                else
                {
                    Form1.OPCLog.Warn("IsaComResThread: DOWNLOAD MODIFICATION FAILED, target RDCC too old:" + resRdcc);
                }
            }

            //Retrieve the list of the POUs in current Isa project's POU to download
            string              projectPouOrderFile  = projectLocation + "\\DwlOrder.txt";
            // DwlOrder.txt lists the POU names allowed for download, one per line. A missing file
            // returns false even though CLEAN and CRC ADD may already have been sent to the
            // target.
            System.IO.FileInfo  pouOrderFile         = new System.IO.FileInfo(projectPouOrderFile);
            ArrayList pouNamesForDownload = new System.Collections.ArrayList();

            if (pouOrderFile.Exists)
            {
                // Lines are read as UTF-8 text. Entries equal to "<UNUSED>" in any casing are
                // dropped, and the rest are lowercased so later matches ignore case.
                System.IO.StreamReader sr = System.IO.File.OpenText(projectPouOrderFile);
                string s                  = "";
                while ((s = sr.ReadLine()) != null)
                {
                    if (0 != String.Compare(s, "<UNUSED>", StringComparison.OrdinalIgnoreCase))
                    {
                        s = s.ToLower();
                        pouNamesForDownload.Add(s);
                    }
                }
            }
            else
            {
                Form1.OPCLog.Warn("IsaComResThread: DOWNLOAD PROJECT ERROR, file not found:" + projectPouOrderFile);
                return false;
            }

            //Retrieve the list of the current POUs on resource and filter it with the list of POUs to download
            Hashtable myResourcePouList      = mySymbolLoader.GetResourcePouListForTarget(resourceNumber);
            // Keeps only the target's POUs whose lowercased name appears in the order list. The
            // key is the POU number used in GET POU INFO. Names listed in DwlOrder.txt but absent
            // from the resource list are never queued. This filtering runs even when phase 3
            // failed, but its result is used only inside phase 3.
            Hashtable myResourcePouToProcess = new Hashtable();
            foreach (UInt32 key in myResourcePouList.Keys.Cast<UInt32>().ToList())
            {
                string pouName = (string)myResourcePouList[key];
                pouName        = pouName.ToLower();
                if (pouNamesForDownload.Contains(pouName))
                {
                    myResourcePouToProcess.Add(key, pouName);
                }
            }

            bool compareIsOK     = false;
            bool compareHasError = false;
            // POU comparison needs target traffic, so it runs only after CLEAN, CRC ADD and the
            // RDCC check have all passed.
            if (downloadProjectPhase3IsOK)
            {
                //There is no error for now
                compareHasError       = false;

                //sort the POUs by key
                SortedDictionary<uint, string> myResourcePouToProcess_Sorted = new SortedDictionary<uint, string>();
                // A Hashtable has no defined order, so the POUs are copied into a
                // SortedDictionary. This queues them by ascending POU number; for example, keys
                // 12, 3 and 7 are processed as 3, 7, 12.
                foreach (UInt32 key in myResourcePouToProcess.Keys.Cast<UInt32>().ToList())
                {
                    myResourcePouToProcess_Sorted.Add(key, (string)myResourcePouToProcess[key]);
                }

                //Compare the CRC from target POUs with the CRC from POUs Xtc file
                foreach (uint keyItem in myResourcePouToProcess_Sorted.Keys.Cast<uint>().ToList())
                {
                    string pouName = (string)myResourcePouToProcess_Sorted[keyItem];
                    pouName        = pouName.ToLower();

                    UInt32 targetModuleCrc  = 0;
                    UInt32 projectModuleCrc = 0;

                    //Get information in pou.xtc file                    
                    string pouXtcFileName;
                    // The POU file is folder\ResName_pou_<lowercased name>.xtc. For example, a POU
                    // named Main in resource R1 gives R1_pou_main.xtc.
                    pouXtcFileName  = projectLocation;
                    pouXtcFileName += "\\";
                    pouXtcFileName += ResName;
                    pouXtcFileName += "_pou_";
                    pouXtcFileName += pouName;
                    pouXtcFileName += ".xtc";

                    //Get POU module CRC on target through etCP
                    EtcpResourceGetPouInfo getPouInfetcp = new EtcpResourceGetPouInfo();
                    // If the target cannot report the POU, it is treated as new to the target. It
                    // is queued when its .xtc file exists and is counted as an error otherwise.
                    if (false == getPouInfetcp.SendResourceGetPouInfo(MyNetStream, netRd, resourceNumber, keyItem, notificationID))
                    {
                        if (System.IO.File.Exists(pouXtcFileName))
                        {
                            fileList.Add(pouXtcFileName);
                            fileClassList.Add((byte)(1)); //IXL_MDF_CLASS_POU

                            Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", New POU to download : " + pouName);

                            if (false == myCmgThread.UserParams.DownloadProgressByFile)
                            {
                                System.IO.FileInfo pouXtcFileToDownload = new System.IO.FileInfo(pouXtcFileName);
                                completeSize += pouXtcFileToDownload.Length;
                            }
                        }
                        else
                        {
                            compareHasError = true;
                            Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Cannot get info from target for POU: " + pouName);
                            // The loop keeps going after an error, so every POU is checked and
                            // logged. compareHasError then blocks the whole transfer.
                            lastIxlRcError = getPouInfetcp.RetCheck;
                        }
                    }
                    else
                    {
                        targetModuleCrc = getPouInfetcp.ModuleCrc;

                        //Get CRC in the file pou.xtc
                        projectModuleCrc = GetModuleCrcFromBinaryFile(pouXtcFileName, targetIsBigEndian);
                        if (0 == projectModuleCrc)
                        {
                            compareHasError = true;
                            Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Bad project POU CRC for POU: " + pouName);
                            lastIxlRcError = IsaReturnedCheck.ISA_RC_CORRUPTMODULE;
                        }
                        else
                        {
                            //Check CRC
                            if (projectModuleCrc != targetModuleCrc)
                            {
                                fileList.Add(pouXtcFileName);
                                fileClassList.Add((byte)(1)); //IXL_MDF_CLASS_POU

                                Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Modified POU to download : " + pouName);

                                if (false == myCmgThread.UserParams.DownloadProgressByFile)
                                {
                                    System.IO.FileInfo pouXtcFileToDownload = new System.IO.FileInfo(pouXtcFileName);
                                    completeSize += pouXtcFileToDownload.Length;
                                }
                            }
                        }
                    }
                }

                // A single POU error leaves compareIsOK false. Nothing queued so far is sent, and
                // the run ends with lastIxlRcError.
                if (false == compareHasError)
                {
                    compareIsOK = true;
                }
            }

            if (0 == opcRequestVarList.CommandStatus)
            {
                compareIsOK = false;
            }

            if (compareIsOK)
            {
                // The change pack is appended after configuration or constants and all POUs, so it
                // is always the last file sent. If it is missing, it is skipped without any log
                // entry.
                System.IO.FileInfo    olac_olp      = new System.IO.FileInfo(projectOlacPackFile);
                if (olac_olp.Exists)
                {
                    fileList.Add(projectOlacPackFile);
                    fileClassList.Add((byte)(4)); //IXL_MDF_CLASS_OLP

                    if (false == myCmgThread.UserParams.DownloadProgressByFile)
                    {
                        System.IO.FileInfo olac_olpToDownload = new System.IO.FileInfo(projectOlacPackFile);
                        completeSize += olac_olpToDownload.Length;
                    }
                }
            }

            bool downloadProjectPhase4IsOK = false;
            if (compareIsOK)
            {
                downloadProjectPhase4IsOK     = true;
                // These shared tables are keyed by resourceNumber. This method writes the current
                // file name and resets progress in them, while UpdateProgressInfo refreshes the
                // progress during each file.
                Hashtable myFilenameChecker  = myCmgThread.CurrentDownloadedResourceFileNames;
                Hashtable myCurrentProgresss = myCmgThread.CurrentDownloadedResourceFilePercents;

                //send packets
                // 1st: send configuration: Could be configuration, constants + Modified POUs
                // 2nd: send POU
                // last: send OLC PACK  (the POUs + project + constants) in one ONLINE CHANGE PACKET file

                EtcpOnLineChangeNew   olacNewPacket;
                EtcpOnLineChangePacket olacPacket;
                // A single NEW packet object is reused for every file. Its DeltaID and
                // MaxPacketSize come from the most recent NEW reply, and the data packets for that
                // file depend on both.
                olacNewPacket = new EtcpOnLineChangeNew();
                olacPacket    = new EtcpOnLineChangePacket();

                //Send ONLINE CHANGE NEW (Project, constants and internal POU modifications)
                while (fileList.Count > 0)
                {
                    // Take first file
                    string fileNameForDownload        = (string)fileList[0];
                    System.IO.FileInfo fileInfo       = new System.IO.FileInfo(fileNameForDownload);
                    // The path and the class are each removed at index 0 so that the two lists
                    // stay aligned for the next iteration.
                    fileList.RemoveAt(0);
                    
                    // Get info
                    byte olacFileClass = (byte)fileClassList[0];
                    fileClassList.RemoveAt(0);                       

                    // Send ONLINE_CHANGE_NEW packet
                    if (false == olacNewPacket.SendOnLineChangeNew(MyNetStream, netRd, olacFileClass, (uint)fileInfo.Length, notificationID))
                    {
                        // After a NEW failure the flag stays false. The outer loop still sends NEW
                        // for each remaining file, but every data loop is skipped because it
                        // requires the flag.
                        downloadProjectPhase4IsOK = false;
                        Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangeNew ERROR: " + olacNewPacket.RetCheck);
                        lastIxlRcError = olacNewPacket.RetCheck; 
                        continue;
                    }

                    // Read file
                    byte[] rawfile  = new byte[fileInfo.Length];
                    FileStream fs   = fileInfo.OpenRead();
                    BinaryReader r  = new BinaryReader(fs);
                    r.Read(rawfile, 0, (int)fileInfo.Length);
                    ArrayList transferedByteArray = new ArrayList(rawfile);

                    // Init values
                    UInt32 binPosInSendArray      = 0;
                    UInt32 remainingByteCount     = (uint)fileInfo.Length;
                    UInt32 olacCurrentPacketsSize = 0;
                    UInt32 maxPacketSize          = olacNewPacket.MaxPacketSize;
                    // Removing up to the last backslash keeps the backslash itself. For example,
                    // D:\Proj\R1_Conf.xtc becomes \R1_Conf.xtc, which is the name stored for
                    // progress display.
                    string currentFileName        = fileNameForDownload.Remove(0, fileNameForDownload.LastIndexOf("\\"));

                    //update progress information
                    if (myCmgThread.UserParams.DownloadProgressByFile)
                    {
                        // In per-file mode the progress restarts for each file, with the file's
                        // own length as the total.
                        completedSize = 0;
                        completeSize  = fileInfo.Length;
                    }
                    // The progress entry for this resource is either created or overwritten and
                    // set to 0 at the start of every file. The file name is stored only in
                    // per-file mode.
                    if (myFilenameChecker.ContainsKey(resourceNumber))
                    {
                        if (myCmgThread.UserParams.DownloadProgressByFile)
                        {
                            myFilenameChecker[resourceNumber] = currentFileName;
                        }
                        myCurrentProgresss[resourceNumber] = (float)(0.00);
                    }
                    else
                    {
                        if (myCmgThread.UserParams.DownloadProgressByFile)
                        {
                            myFilenameChecker.Add(resourceNumber, currentFileName);
                        }
                        myCurrentProgresss.Add(resourceNumber, (float)(0.00));
                    }

                    // Send file
                    while ((remainingByteCount > 0) && (downloadProjectPhase4IsOK))
                    {
                        //evaluate  packet size
                        if ((remainingByteCount > clientToServerMaxSize) || (remainingByteCount > maxPacketSize))
                        {
                            // Each chunk is the smaller of the connection limit and the target's
                            // limit while either is exceeded; otherwise it is the remainder. For
                            // example, limits 1000 and 800 with a 2000-byte file give chunks of
                            // 800, 800 and 400.
                            olacCurrentPacketsSize = Math.Min(clientToServerMaxSize, maxPacketSize);
                        }
                        else
                        {
                            olacCurrentPacketsSize = remainingByteCount;
                        }

                        //extract data
                        byte[] newPacketData = new byte[olacCurrentPacketsSize];
                        // Copies olacCurrentPacketsSize bytes, starting at the current file
                        // offset, into a new array for this packet.
                        transferedByteArray.CopyTo((int)binPosInSendArray, newPacketData, 0, (int)olacCurrentPacketsSize);

                        //go for transfer
                        if (false == olacPacket.SendOnLineChangePacket(MyNetStream, netRd, olacNewPacket.DeltaID, binPosInSendArray, newPacketData, notificationID))
                        {
                            //Packet error
                            remainingByteCount         = 0;
                            // A data-packet failure ends this file's loop and leaves the flag
                            // false. Remaining files then get only their NEW packet.
                            downloadProjectPhase4IsOK  = false;
                            Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpOnLineChangePacket ERROR: " + olacPacket.RetCheck);
                            lastIxlRcError             = olacPacket.RetCheck;

                        }
                        else
                        {
                            //update informations
                            remainingByteCount -= olacCurrentPacketsSize;
                            // The offset sent with each packet is the byte position in the file.
                            // Progress is (completedSize + offset) / completeSize, where
                            // completedSize counts earlier files in total-size mode and is 0 in
                            // per-file mode.
                            binPosInSendArray  += olacCurrentPacketsSize;

                            UpdateProgressInfo(myFilenameChecker, myCurrentProgresss, currentFileName, completedSize + binPosInSendArray, completeSize);
                        }
                    }

                    //Verify that the target did not encounter an error (downLoad Cpt was lost or some file where not allocated)
                    if ((remainingByteCount <= 0) && (downloadProjectPhase4IsOK))
                    {
                        // Logged only when every byte of the file was accepted.
                        Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Downloaded successfully file : " + Path.GetFileName(fileNameForDownload));
                    }
                    
                    // Close File
                    r.Close();

                    //update size
                    if (false == myCmgThread.UserParams.DownloadProgressByFile)
                    {
                        // In total-size mode the full length is added even if this file failed
                        // part-way.
                        completedSize += fileInfo.Length;
                    }
                }
            }

            if (0 == opcRequestVarList.CommandStatus)
            {
                downloadProjectPhase4IsOK = false;
            }

            // AGREEMENT is requested only when every queued file was sent and no cancel was seen.
            // Its reply becomes onlineChangeStatus; otherwise onlineChangeStatus takes the last
            // RetCheck.
            if (downloadProjectPhase4IsOK)
            {
                //PostAction ONLINE_CHANGE_AGREEMENT
                onlineChangeStatus = GetOnlineChangeAgreement(MyNetStream, netRd, notificationID);
            }
            else //error
            {
                onlineChangeStatus = lastIxlRcError;
            }

            if (0 == opcRequestVarList.CommandStatus)
            {
                // A cancel seen at the very end overrides any result, including a successful
                // AGREEMENT.
                onlineChangeStatus = IsaReturnedCheck.ISA_RC_RQFAILED;
            }
            // Reached on every path past the DwlOrder.txt check, so true does not mean the change
            // was accepted.
            return true;
        }

        #region Services functions
        /// <summary>
        /// Specific function to transfer automatically datas from ISaTarget target to
        /// ISaTarget Host (upload or download symbols, modicom mapping or ISaTarget web page)
        /// </summary>
        /// <param name="theRequest">the basic request object</param>
        /// <returns>a value indicating a success or a failure of the function</returns>
        private EnumResultCode ExecuteUploadFiles(IsaRequest theRequest)
        {
            // downloadIsOK is used as a stop flag. It is set true when a chunk request fails,
            // which ends the current loop, skips writing that file, and makes the method return
            // E_BADDATA before the next file is requested.
            bool                downloadIsOK        = false;
            EnumResultCode      retCode             = EnumResultCode.S_OK;
            EtcpUploadFilePacket uploadFilePacket    = new EtcpUploadFilePacket();
            ArrayList            uploadFileContent   = new ArrayList();

            //max packet size
            uint uploadFileMaxPacketSize             = serverToClientMaxSize - 45;
            // The chunk limit is serverToClientMaxSize minus 45 minus the network header and
            // footer sizes. For example, 1024 - 45 - 8 - 4 gives 967 bytes per request.
            uploadFileMaxPacketSize                 -= GetNetworkHeaderSize();
            uploadFileMaxPacketSize                 -= GetNetworkFooterSize();

            Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Uploading Files from target");

            //get project location
            string projectUploadLocation = (String)((ValueData)theRequest.Value).Data;

            //Delete 0x00 at end of filepath if found
            if (projectUploadLocation.Contains("\0")) projectUploadLocation = projectUploadLocation.Replace("\0", "");

            //upload SYM

            bool uploadSymIsOK = true;

            // This first request asks for 0 bytes at offset 0 and only probes for the file,
            // filling FileSize. If it fails, the problem is logged as a warning, that file is
            // skipped, and the result is not an error.
            if (false == uploadFilePacket.SendUploadFilePacket(MyNetStream, netRd, resourceNumber, "SYM", 0, 0, notificationID))
            {
                uploadSymIsOK = false;
                Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", UploadFilesRequest : No SYMBOLS file on target");
            }

            uint currentPosInServerFile;
            uint remainingBytesCount;
            uint currentPacketSize;

            if (uploadSymIsOK)
            {
                currentPosInServerFile = 0;
                // Chunks of up to the limit are requested at increasing offsets, and each reply's
                // FileData is appended in order. A FileSize of 0 skips the loop and writes an
                // empty file.
                remainingBytesCount    = (uint)uploadFilePacket.FileSize;
                currentPacketSize      = 0;
                uploadFileContent.Clear();

                while ((remainingBytesCount > 0) && (!downloadIsOK))
                {
                    //evaluate  packet size
                    currentPacketSize = Math.Min(remainingBytesCount, uploadFileMaxPacketSize);

                    if (false == uploadFilePacket.SendUploadFilePacket(MyNetStream, netRd, resourceNumber, "SYM", currentPacketSize, currentPosInServerFile, notificationID))
                    {
                        downloadIsOK = true;
                        remainingBytesCount = 0;
                        Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpUploadFilePacket ERROR: " + uploadFilePacket.RetCheck);
                        // The E_BADDATA code passes through an unchecked int cast so the enum
                        // keeps its full 32-bit value.
                        retCode = (EnumResultCode)(unchecked((int)EnumResultCode.E_BADDATA));
                    }
                    else
                    {
                        remainingBytesCount -= currentPacketSize;
                        currentPosInServerFile += currentPacketSize;

                        uploadFileContent.AddRange(uploadFilePacket.FileData);
                    }
                }
            }

            if ((uploadSymIsOK) && (false == downloadIsOK))
            {
                string projectSymFile;
                // The SYM file is saved as folder\ResName_IDS + the resource number in hex, padded
                // to 3 digits, + "01". For example, resource 26 gives R1_IDS01A01. Numbers above
                // 0xFFF give longer names because PadLeft never truncates.
                projectSymFile = projectUploadLocation;
                projectSymFile += "\\";
                projectSymFile += ResName;
                projectSymFile += "_IDS";
                projectSymFile += resourceNumber.ToString("X").PadLeft(3, '0');
                projectSymFile += "01";

                //create uploaded file
                System.IO.FileInfo transferFile;
                System.IO.FileStream transferFileStream;
                System.IO.BinaryWriter transferFileWriter;
                byte[] transferFileContentArray;

                transferFile       = new System.IO.FileInfo(projectSymFile);
                // FileInfo.Create creates the file or truncates an existing one. Closing the
                // writer also closes the stream.
                transferFileStream = transferFile.Create();
                transferFileWriter = new System.IO.BinaryWriter(transferFileStream);

                transferFileContentArray = new byte[uploadFileContent.Count];
                uploadFileContent.CopyTo(transferFileContentArray);

                transferFileWriter.Write(transferFileContentArray);

                transferFileWriter.Close();

                Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Uploaded successfully file : " + projectSymFile);
            }

            // A chunk failure while reading SYM returns immediately, so UDAT and EZS are never
            // requested.
            if (downloadIsOK)
            {
                return retCode;
            }

            //upload UDAT

            bool uploadUdatIsOK = true;

            // UDAT follows the same probe, chunk and write steps as SYM. A missing file is again
            // only a warning.
            if (false == uploadFilePacket.SendUploadFilePacket(MyNetStream, netRd, resourceNumber, "UDAT", 0, 0, notificationID))
            {
                uploadUdatIsOK = false;
                Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", UploadFilesRequest : No USER DATA file on target");
            }

            if (uploadUdatIsOK)
            {
                currentPosInServerFile = 0;
                remainingBytesCount = (uint)uploadFilePacket.FileSize;
                currentPacketSize = 0;
                uploadFileContent.Clear();

                while ((remainingBytesCount > 0) && (!downloadIsOK))
                {
                    //evaluate  packet size
                    currentPacketSize = Math.Min(remainingBytesCount, uploadFileMaxPacketSize);

                    if (false == uploadFilePacket.SendUploadFilePacket(MyNetStream, netRd, resourceNumber, "UDAT", currentPacketSize, currentPosInServerFile, notificationID))
                    {
                        downloadIsOK = true;
                        remainingBytesCount = 0;
                        Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpUploadFilePacket ERROR: " + uploadFilePacket.RetCheck);
                        retCode = (EnumResultCode)(unchecked((int)EnumResultCode.E_BADDATA));
                    }
                    else
                    {
                        remainingBytesCount -= currentPacketSize;
                        currentPosInServerFile += currentPacketSize;

                        uploadFileContent.AddRange(uploadFilePacket.FileData);
                    }
                }
            }

            if ((uploadUdatIsOK) && (false == downloadIsOK))
            {
                string projectUdatFile;
                projectUdatFile = projectUploadLocation;
                projectUdatFile += "\\";
                projectUdatFile += ResName;
                projectUdatFile += "_IDS";
                projectUdatFile += resourceNumber.ToString("X").PadLeft(3, '0');
                // The UDAT file uses suffix "02" on the same name pattern as SYM.
                projectUdatFile += "02";

                //create uploaded file
                System.IO.FileInfo transferFile;
                System.IO.FileStream transferFileStream;
                System.IO.BinaryWriter transferFileWriter;
                byte[] transferFileContentArray;

                transferFile       = new System.IO.FileInfo(projectUdatFile);
                transferFileStream = transferFile.Create();
                transferFileWriter = new System.IO.BinaryWriter(transferFileStream);

                transferFileContentArray = new byte[uploadFileContent.Count];
                uploadFileContent.CopyTo(transferFileContentArray);

                transferFileWriter.Write(transferFileContentArray);

                transferFileWriter.Close();

                Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Uploaded successfully file : " + projectUdatFile);
            }

            // A chunk failure while reading UDAT returns before EZS is requested.
            if (downloadIsOK)
            {
                return retCode;
            }

            //upload EZS

            bool uploadEzsIsOK = true;

            // EZS is the last file and uses the same probe and chunk steps, with its own local
            // counters.
            if (false == uploadFilePacket.SendUploadFilePacket(MyNetStream, netRd, resourceNumber, "EZS", 0, 0, notificationID))
            {
                uploadEzsIsOK = false;
                Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", UploadFilesRequest : No EMBEDDED ZIPPED SOURCE file on target");
            }

            if (uploadEzsIsOK)
            {
                uint ezsProjectPos     = 0;
                uint ezsProjectSize    = uploadFilePacket.FileSize;
                uint ezsProjectPackSZ  = 0;
                uploadFileContent.Clear();


                while ((ezsProjectSize > 0) && (!downloadIsOK))
                {
                    //evaluate  packet size
                    ezsProjectPackSZ = Math.Min(ezsProjectSize, uploadFileMaxPacketSize);

                    if (false == uploadFilePacket.SendUploadFilePacket(MyNetStream, netRd, resourceNumber, "EZS", ezsProjectPackSZ, ezsProjectPos, notificationID))
                    {
                        downloadIsOK   = true;
                        ezsProjectSize = 0;
                        Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", EtcpUploadFilePacket ERROR: " + uploadFilePacket.RetCheck);
                        retCode        = (EnumResultCode)(unchecked((int)EnumResultCode.E_BADDATA));
                    }
                    else
                    {
                        ezsProjectSize -= ezsProjectPackSZ;
                        ezsProjectPos  += ezsProjectPackSZ;
                        uploadFileContent.AddRange(uploadFilePacket.FileData);
                    }
                }
            }


            if ((uploadEzsIsOK) && (false == downloadIsOK))
            {
                string projectEzsFile;
                projectEzsFile = projectUploadLocation;
                projectEzsFile += "\\";
                projectEzsFile += ResName;
                projectEzsFile += "_IDS";
                projectEzsFile += resourceNumber.ToString("X").PadLeft(3, '0');
                // The EZS file uses suffix "03" on the same name pattern.
                projectEzsFile += "03";

                //create uploaded file
                System.IO.FileInfo transferFile = new System.IO.FileInfo(projectEzsFile);
                System.IO.FileStream transferFileStream = transferFile.Create();
                System.IO.BinaryWriter transferFileWriter = new System.IO.BinaryWriter(transferFileStream);

                byte[] transferFileContentArray = new byte[uploadFileContent.Count];
                uploadFileContent.CopyTo(transferFileContentArray);

                transferFileWriter.Write(transferFileContentArray);

                transferFileWriter.Close();

                Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Uploaded successfully file : " + projectEzsFile);
            }
            // Returns S_OK unless a chunk failed. This includes the case where none of the three
            // files existed on the target.
            return retCode;
        }

        /// <summary>
        /// Put Resource to FROZEN Mode
        /// </summary>
        /// <returns>True if OK, False otherwise.</returns>
        private bool PutResourceToFrozenMode()
        {
            // Writes one USINT, IsaResModeReady, to the resource-mode system variable through a
            // single-entry table keyed by the variable's address. Block write is used when bit
            // 0x00000004 of resCapabilities is set. On failure it logs RetCheck and returns false.
            Hashtable hashWriteRequest = new Hashtable();

            ReadWriteRequest rwr        = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUsint);
            rwr.VA                      = ISA_SYSVA_RESMODE;

            rwr.ValueByte               = (byte)IsaResourceMode.IsaResModeReady;
            hashWriteRequest.Add(rwr.VA, rwr);

            bool useBlockWrite = false;
            // Only this single capability bit decides between a block write and a plain write
            // request.
            if ((resCapabilities & 0x00000004) != 0)
            {
                useBlockWrite = true;
            }

            if (false == myWriteRequest.SendRequest(MyNetStream, netRd, hashWriteRequest, useBlockWrite))
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", PutResourceToFrozenMode : WRITE ERROR with the target: " + myWriteRequest.RetCheck);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Put Resource to Real Time Mode
        /// </summary>
        /// <returns>True if OK, False otherwise.</returns>
        private bool PutResourceToRealTimeMode()
        {
            // Same single write as the frozen-mode helper, but with the value IsaResModeRealTime.
            // It returns false after logging RetCheck when the write is rejected.
            Hashtable hashWriteRequest = new Hashtable();

            ReadWriteRequest rwr        = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUsint);
            rwr.VA                      = ISA_SYSVA_RESMODE;

            rwr.ValueByte               = (byte)IsaResourceMode.IsaResModeRealTime;
            hashWriteRequest.Add(rwr.VA, rwr);

            bool useBlockWrite = false;
            if ((resCapabilities & 0x00000004) != 0)
            {
                useBlockWrite = true;
            }

            if (false == myWriteRequest.SendRequest(MyNetStream, netRd, hashWriteRequest, useBlockWrite))
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", PutResourceToRealTimeMode : WRITE ERROR with the target: " + myWriteRequest.RetCheck);
                return false;
            }
            return true;
        }
        #endregion
    }
}
