/*
 * Sends a compiled project, or one optional module file, from the local disk to a controller
 * resource in chunked packets over the thread's open network stream. DownloadProject checks its
 * preconditions and reads DwlOrder.txt to choose which POUs go down. It then runs abort, prepare,
 * config packets, POU alloc, POU packets and link in that order, and each step runs only if the
 * step before it succeeded and the command was not killed. DownloadOptionalModule sends a single
 * symbols or monitoring file as an init followed by packets. Both report progress into two
 * hashtables owned by myCmgThread, keyed by resource number, mostly through UpdateProgressInfo.
 */
namespace ZalveLia.OPC.DA
{
    using System;
    using System.IO;
    using System.Net.Sockets;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    internal abstract partial class IsaComResThread : IsaComThread
    {

        /// <summary>
        /// Download project to the ConneX controller
        /// </summary>
        /// <param name="theRequest">ZalveLia server request</param>
        /// <param name="saveAfterDownload">If true, we save unless it's restriced written</param>
        /// <returns>true if it's successfull</returns>
        private bool DownloadProject(IsaRequest theRequest, bool saveAfterDownload)
        {
            // Checked before anything else, so a missing redistributable fails the call with no
            // file access and no network traffic.
            if (Form1.opcRedistributableInstalled == false)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Cannot Download Project, OPC Foundation redistributable not installed");
                return false;
            }
            // Only target code type 1 is accepted. Any other value ends the download before any
            // packet is sent.
            if (this.myResInfo.TargetCodeType != 1)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", Cannot Download Project, Target is not in TIC code mode");
                return false;
            }
            
		    // Get the config full path name from the server
	        string configFullPathName = (string)theRequest.Value.Data;
			
			// Extract the path
			string configPathName = configFullPathName;
			// Every NUL character is removed, not just a trailing one, so "dir\0" becomes "dir".
			// All later file names are built on this cleaned directory.
			configPathName = configPathName.Replace("\0", "");

            // Extract the config name (check if it contains a zero at the end)
			string configName = configPathName;
			// The config file name is built as <dir>\<ResName>_Conf.xtc. configFileName keeps only
			// the short name, which is later shown as the progress label.
			configName += @"\";
			string configFileName = this.ResName;	
						
			configFileName += "_Conf.xtc";
			configName += configFileName;

            // Check if the config exists to avoid exception
            FileInfo configInfo = new FileInfo(configName);
            // A missing config file fails the download before the order file is read or any packet
            // is sent.
            if (!configInfo.Exists)
            {
                Form1.OPCLog.Error("IsaComResThread: DOWNLOAD PROJECT ERROR, config file not found:" + configName);
                return false;
            }
						
		    // Extract the path from the config file
	        string dwlOrderFullPathName = configPathName + @"\DwlOrder.txt";
            // Check if the file exists to avoid exception
            FileInfo infoDwlOrder = new FileInfo(dwlOrderFullPathName);
            // Holds the lower-cased POU names read from DwlOrder.txt, in file order. Duplicates
            // are kept, but only membership is used later.
            ArrayList pouToDownload = new ArrayList();
            // Check if the file exists to avoid exception
            if (infoDwlOrder.Exists)
            {
                // Each line is taken as one POU name. Lines equal to "<UNUSED>" in any letter case
                // are skipped, and names are lower-cased so the match against the symbol loader's
                // names ignores case.
                StreamReader readerDwlOrder = File.OpenText(dwlOrderFullPathName);

                string nextLine = "";
                while ((nextLine = readerDwlOrder.ReadLine()) != null)
                {
                    if (string.Compare(nextLine, "<UNUSED>", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        nextLine = nextLine.ToLower();
                        pouToDownload.Add(nextLine);
                    }
                }
                readerDwlOrder.Close();
            }
            else
            {
                // Without the order file the method logs a warning and returns false, and nothing
                // has been sent yet.
                Form1.OPCLog.Warn("IsaComResThread: DOWNLOAD PROJECT ERROR, file not found:" + dwlOrderFullPathName);
                return false;
            }


            // Read the blocks from the project
            Hashtable allPouToDownload = mySymbolLoader.GetResourcePouListForTarget(this.resourceNumber);

            // Keep only the block that we need to Download
            Hashtable pouToDownloadByResNum = new Hashtable();


            // Loop to check the pou name
            

            foreach (uint key in allPouToDownload.Keys.Cast<uint>().ToList())
            {
                // Keeps only the symbol loader's entries (key to POU name) whose lower-cased name
                // appears in the order file. Listed names that have no matching key are silently
                // ignored.
                string pouName = (string)allPouToDownload[key];
                pouName = pouName.ToLower();
                if (pouToDownload.Contains(pouName))
                {
                    pouToDownloadByResNum.Add(key, pouName);
                }
            }
            

            // The byte total starts with the config file length and grows by each POU file length
            // in the loop below. In overall mode it is the denominator for progress.
            bool atLeastOnePouAreDownloaded = false;

            long totalFileSizeToDownload = configInfo.Length;
            long totalFileDownloaded = 0;

            // Loop to check if the pou files are there
            SortedDictionary<uint,string> dicPouFile = new SortedDictionary<uint,string>();

            // Every selected POU must have its file <dir>\<ResName>_pou_<name>.xtc. One missing
            // file fails the whole download before the abort is sent. The SortedDictionary keeps
            // keys ascending, which fixes the order POUs are sent later.
            foreach (uint key in pouToDownloadByResNum.Keys.Cast<uint>().ToList())
            {
                string pouName = (string)pouToDownloadByResNum[key];
                pouName = pouName.ToLower();

                string pouFileName = configPathName;
                pouFileName += @"\";
                string pouPartialFileName = this.ResName;
                pouPartialFileName += "_pou_";
                pouPartialFileName += pouName;
                pouPartialFileName += ".xtc";

                pouFileName += pouPartialFileName;

                if (File.Exists(pouFileName))
                {
                    Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadProject : POU to download : " + pouName);
                    dicPouFile.Add(key, pouName);
                    atLeastOnePouAreDownloaded = true;

                    FileInfo info = new FileInfo(pouFileName);
                    totalFileSizeToDownload += info.Length;
                }
                else
                {
                    Form1.OPCLog.Error("IsaComResThread: DOWNLOAD PROJECT ERROR, POU file not found:" + pouFileName);
                    return false;
                }
            }

            // Send Abord download to cancel a pending download
            EtcpDownloadAbort abortDwl = new EtcpDownloadAbort();
            // Send it for the moment
            abortDwl.SendDownloadAbort(MyNetStream, netRd, this.notificationID);
            // The abort result is not checked, so the sequence goes on to prepare whatever the
            // controller answered.
            Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadProject : Sent download ABORT");

            // These are myCmgThread's shared progress tables. Writes for this resource's key
            // replace the entry other code reads through those properties.
            Hashtable pgrFileName = myCmgThread.CurrentDownloadedResourceFileNames;
            Hashtable pgrPercent = myCmgThread.CurrentDownloadedResourceFilePercents;

            bool prepareSent = false;
            EtcpDownloadPrepare downloadPrepareProj = new EtcpDownloadPrepare();
            // Prepare announces the config size. Its MaxPacketSize reply also caps the chunk size
            // for the POU packets later. If prepare fails, DoNextStep stays false, so alloc, POUs
            // and link are all skipped and the method returns false.
            if (downloadPrepareProj.SendDownloadPrepare(MyNetStream, netRd, (uint)configInfo.Length, this.notificationID) == true)
            {
                Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadProject : Sent PREPARE config successfully");
                prepareSent = true;
            }
            else
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DOWNLOAD PREPARE ERROR: " + downloadPrepareProj.RetCheck);
            }

            bool DoNextStep = false;

            if (prepareSent == true )
            {
                bool aNetworkReadError = false;

                uint offset = 0;
                uint numberOfBytesLeft = (uint)configInfo.Length;
                uint thisPacketNumberOfBytesToRead = 0;

                EtcpDownloadConfigPacket downloadConfigPacket = new EtcpDownloadConfigPacket();

                // The whole config file is read into memory and wrapped in an ArrayList. Each
                // chunk is then copied out of that list by offset.
                byte[] configFileContent = new byte[configInfo.Length];
                BinaryReader fileRd = new BinaryReader(configInfo.OpenRead());
                fileRd.Read(configFileContent, 0, (int)configInfo.Length);

                ArrayList bytesToRead = new ArrayList(configFileContent);

                // Resets this resource's progress to 0. The file label is set only in per-file
                // progress mode, so overall mode keeps whatever label was there.
                if (pgrFileName.ContainsKey(this.resourceNumber) == true)
                {
                    if (myCmgThread.UserParams.DownloadProgressByFile == true)
                    {
                        pgrFileName[this.resourceNumber] = configFileName;
                    }
                    pgrPercent[this.resourceNumber] = 0f;
                }
                else
                {
                    if (myCmgThread.UserParams.DownloadProgressByFile == true)
                    {
                        pgrFileName.Add(this.resourceNumber, configFileName);
                    }
                    pgrPercent.Add(this.resourceNumber, 0f);
                }


                // The size we can send must be < of what has been returned by the
                // resource plus its header (6 bytes), 2 bytes to determines resource number
                // and the size of the packet must be <= to the size received for the client
                uint fileChunkMaxSize = this.clientToServerMaxSize - 12;
                // For the buffer sent we need to deduct the size of download config header
                fileChunkMaxSize -= this.GetNetworkHeaderSize();
                fileChunkMaxSize -= this.GetNetworkFooterSize();

                uint fileChunkValue = Math.Min(fileChunkMaxSize, downloadPrepareProj.MaxPacketSize);

                while (numberOfBytesLeft > 0 && aNetworkReadError == false)
                {
                    // Example: a 1300-byte config with 512-byte chunks goes out at offsets 0, 512
                    // and 1024, carrying 512, 512 and 276 bytes. The offset tells the controller
                    // where each chunk belongs.
                    thisPacketNumberOfBytesToRead = Math.Min(numberOfBytesLeft, fileChunkValue);
                    byte[] bytesToReadConv = new byte[thisPacketNumberOfBytesToRead];
                    bytesToRead.CopyTo((int)offset, bytesToReadConv, 0, (int)thisPacketNumberOfBytesToRead);

                    if (downloadConfigPacket.SendDownloadConfigPacket(MyNetStream, netRd, offset, bytesToReadConv, this.notificationID) == true)
                    {
                        numberOfBytesLeft -= thisPacketNumberOfBytesToRead;
                        offset += thisPacketNumberOfBytesToRead;

                        // totalFileDownloaded is still 0 here, so progress is the config offset
                        // out of the full config-plus-POU total.
                        UpdateProgressInfo(pgrFileName, pgrPercent, configFileName, totalFileDownloaded + offset, totalFileSizeToDownload);
                    }
                    else
                    {
                        // The first refused packet stops the loop. Setting numberOfBytesLeft to 0
                        // also ends it, and the error flag blocks every later step.
                        aNetworkReadError = true;
                        numberOfBytesLeft = 0;
                        Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DOWNLOAD CONFIG PACKET ERROR: " + downloadConfigPacket.RetCheck);
                    }
                }

                DoNextStep = !aNetworkReadError;
                // In overall mode the config length is added to the running total, so POU progress
                // carries on from where the config ended. In per-file mode each POU restarts its
                // own count.
                if (myCmgThread.UserParams.DownloadProgressByFile == false)
                {
                    totalFileDownloaded += configInfo.Length;
                }

                if (DoNextStep == true)
                {
                    Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadProject : Downloaded config file successfully");
                }

                fileRd.Close();
            }

            // The kill status is checked only between steps, after the config, the alloc and the
            // POUs. A kill during a packet loop takes effect at the next check, which clears the
            // current success flag.
            if (this.opcRequestVarList.CommandStatus == ThreadCommandStatus.KILLED)
            {
                DoNextStep = false;
            }
            
            bool AllocSuccessful = false;
            if (DoNextStep == true)
            {
                EtcpDownloadPouAlloc downloadPouAlloc = new EtcpDownloadPouAlloc();
                // Alloc is sent only after the whole config was accepted. ISA_RC_BADTGTNAME means
                // the project's target name does not match the controller's, and it gets its own
                // message.
                if (downloadPouAlloc.SendDownloadPouAlloc(MyNetStream, netRd, this.notificationID) == false)
                {
                    if (downloadPouAlloc.RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_BADTGTNAME)
                    {
                        Form1.OPCLog.Error("IsaComResThread: DownloadProject : Project target name: " + this.myCmgThread.TargetName + " not the same as the target one");
                    }
                    else
                    {
                        Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DOWNLOAD POU ALLOC ERROR: " + downloadPouAlloc.RetCheck);
                    }
                }
                else
                {
                    Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadProject : Sent POU ALLOC successfully");
                    AllocSuccessful = true;
                }
            }

            if (this.opcRequestVarList.CommandStatus == ThreadCommandStatus.KILLED)
            {
                AllocSuccessful = false;
            }


            bool AllPouDownloaded = false;

            if (AllocSuccessful == true)
            {
                if (atLeastOnePouAreDownloaded == true)
                {
                    bool errorPouDownl = false;

                    // POUs go down in ascending key order, and each packet carries the key cast to
                    // ushort. errorPouDownl is shared across POUs, so after a failure the
                    // remaining POUs send no packets. Their files are still opened, and their
                    // lengths are still counted in overall mode.
                    foreach (uint key in dicPouFile.Keys.Cast<uint>().ToList())
                    {


                        // The name is looked up again from pouToDownloadByResNum. dicPouFile holds
                        // the same keys and names, so the file name rebuilt here matches the one
                        // checked earlier.
                        string pouName = (string)pouToDownloadByResNum[key];
                        pouName = pouName.ToLower();

                        string pouFileName = configPathName;
                        pouFileName += @"\";
                        string pouPartialFileName = this.ResName;
                        pouPartialFileName += "_pou_";
                        pouPartialFileName += pouName;
                        pouPartialFileName += ".xtc";

                        pouFileName += pouPartialFileName;

                        FileInfo infoPou = new FileInfo(pouFileName);

                        uint pouOffset = 0;
                        uint pouTotalBytesToSend = (uint)infoPou.Length;
                        uint pouNumberOfBytesToSendForThisPaquet = 0;


                        byte[] pouFileContent = new byte[infoPou.Length];
                        BinaryReader pouFileRd = new BinaryReader(infoPou.OpenRead());
                        pouFileRd.Read(pouFileContent, 0, (int)infoPou.Length);

                        ArrayList pouBytesToBeSent = new ArrayList(pouFileContent);

                        EtcpDownloadPouPacket downloadPouPacket = new EtcpDownloadPouPacket();

                        if (myCmgThread.UserParams.DownloadProgressByFile == true)
                        {
                            // In per-file mode the denominator becomes this POU's length, and the
                            // label and percent are reset for it. Overall mode keeps the
                            // cumulative total set before the abort.
                            totalFileSizeToDownload = infoPou.Length;
                            pgrFileName[this.resourceNumber] = pouName;
                            pgrPercent[this.resourceNumber] = 0f;
                        }

                        uint fileChunkMaxSizePou = this.clientToServerMaxSize - 12;
                        fileChunkMaxSizePou -= this.GetNetworkHeaderSize();
                        fileChunkMaxSizePou -= this.GetNetworkFooterSize();

                        // Uses the same prepare reply's MaxPacketSize as the config chunks, so
                        // config and POU chunks have the same size limit.
                        uint fileChunkValuePou = Math.Min(fileChunkMaxSizePou, downloadPrepareProj.MaxPacketSize);

                        while (pouTotalBytesToSend > 0 && errorPouDownl == false)
                        {
                            pouNumberOfBytesToSendForThisPaquet = Math.Min(pouTotalBytesToSend, fileChunkValuePou);
                            byte[] bytesToSendConv = new byte[pouNumberOfBytesToSendForThisPaquet];
                            pouBytesToBeSent.CopyTo((int)pouOffset, bytesToSendConv, 0, (int)pouNumberOfBytesToSendForThisPaquet);

                            if (downloadPouPacket.SendDownloadPouPacket(MyNetStream, netRd, (ushort)key, pouOffset, bytesToSendConv, this.notificationID) == true)
                            {
                                pouTotalBytesToSend -= pouNumberOfBytesToSendForThisPaquet;
                                pouOffset += pouNumberOfBytesToSendForThisPaquet;

                                // Progress adds this POU's offset to the bytes already counted,
                                // for example 1300 config bytes plus an offset of 512 gives 1812.
                                UpdateProgressInfo(pgrFileName, pgrPercent, pouName, totalFileDownloaded + pouOffset, totalFileSizeToDownload);
                            }
                            else
                            {
                                pouTotalBytesToSend = 0;
                                errorPouDownl = true;
                                Form1.OPCLog.Error("IsaComResThread: IP: " + this.hostName + " R:" + this.resourceNumber + ", DOWNLOAD POU PACKET ERROR: " + downloadPouPacket.RetCheck);
                            }
                        }


                        pouFileRd.Close();

                        if (errorPouDownl == false)
                        {
                            Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadProject : Downloaded successfully POU : " + pouName);
                        }

                        // Count the total number of bytes downloaded if download progress isn't individually for each file download
                        if (myCmgThread.UserParams.DownloadProgressByFile == false)
                        {
                            totalFileDownloaded += infoPou.Length;
                        }

                    }

                    // True only if no POU packet was refused. It stays false when there were no
                    // POUs, which the link condition handles separately.
                    AllPouDownloaded = !errorPouDownl;
                }
            }

            if (this.opcRequestVarList.CommandStatus == ThreadCommandStatus.KILLED)
            {
                AllPouDownloaded = false;
            }

            // Progress is cleared and set to 100 on every path that gets this far, success or
            // failure. The Hashtable indexer adds the entry if prepare failed before it was
            // created.
            pgrFileName[this.resourceNumber] = String.Empty;
            pgrPercent[this.resourceNumber] = 100f;

            if (atLeastOnePouAreDownloaded == false)
            {
                Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadProject : There is no POU to download in this project");
            }
            

            bool ProjectSuccessfullyDownload = false;
            // Link is sent either when every POU went down, or when alloc succeeded and the order
            // file selected no POU. A kill after alloc clears both paths.
            if ((AllPouDownloaded == true && atLeastOnePouAreDownloaded == true) ||  (AllocSuccessful == true && atLeastOnePouAreDownloaded == false))
            {
                EtcpDownloadLink downloadLinkProj = new EtcpDownloadLink();
                if (saveAfterDownload == false)
                {
                    // Only a false saveAfterDownload changes SaveOptions, to 0. Otherwise
                    // EtcpDownloadLink's own default applies.
                    downloadLinkProj.SaveOptions = 0;
                }

                if (downloadLinkProj.SendDownloadLink(MyNetStream, netRd, this.notificationID) == false)
                {
                    if (downloadLinkProj.RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_BADTGTNAME)
                    {
                        Form1.OPCLog.Error("IsaComResThread: DownloadProject : Project target name: " + this.myCmgThread.TargetName + " not the same as the target one");
                    }
                    else
                    {
                        Form1.OPCLog.Error("IsaComResThread: IP: " + this.hostName + " R:" + this.resourceNumber + ", LINK DOWNLOAD ERROR: " + downloadLinkProj.RetCheck);
                    }
                }
                else
                {
                    Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadProject : Sent Download LINK successfully");
                    ProjectSuccessfullyDownload = true;
                }
            }

            // True only when the controller accepted the link. Every earlier failure leaves this
            // false.
            return ProjectSuccessfullyDownload;
        }


        /// <summary>
        /// Stores myCmgThread's text and percent for current out of total under this resource's
        /// key. The indexer replaces the entry or adds it if missing.
        /// </summary>
        private void UpdateProgressInfo(Hashtable resourceFileNames, Hashtable resourceFilePercent, string fileName, long current, long total)
        {
            // Assign the Current filename of each resource
            resourceFileNames[this.resourceNumber] = this.myCmgThread.GetProgressText(fileName, current, total);
            resourceFilePercent[this.resourceNumber] = this.myCmgThread.GetProgressPercent(current, total);
        }

        /// <summary>
        /// Download optional module (symbols or monitoring string) to the ConneX controller
        /// </summary>
        /// <param name="theRequest">ZalveLia server request</param>
        /// <param name="theModuleType">The type of optional module</param>
        /// <returns>true if it's successful</returns>
        private bool DownloadOptionalModule(IsaRequest theRequest, IsaOptionalModuleType theModuleType)
        {

            // The progress tables are fetched up front but are written only if the module file
            // exists.
            Form1.OPCLog.Info("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadOptionalModule");
            Hashtable pgrFileName = myCmgThread.CurrentDownloadedResourceFileNames;
            Hashtable pgrPercent = myCmgThread.CurrentDownloadedResourceFilePercents;

            string filePath = (string)theRequest.Value.Data;
            // Check if the file name contains a unwanted \0 at the end
            if (filePath.Contains("\0"))
            {
                // Removes every NUL from the request path before the file name is appended.
                filePath = filePath.Replace("\0", "");
            }

			filePath+=@"\";
            String resAbbreviation = "";

            // The symbols module uses <ResName>_SymbolsTarget.xtc. Any other module type uses
            // "IDS", then the resource number in upper-case hex padded to at least three digits,
            // then "03". Resource 10 gives "IDS00A03", and resource 4096 gives "IDS100003" with no
            // padding.
            if (theModuleType == IsaOptionalModuleType.ISA_DSA_RESSYM)
            {
                resAbbreviation = this.ResName;
                resAbbreviation += "_SymbolsTarget.xtc";
            }
            else
            {
                resAbbreviation = "IDS" + this.resourceNumber.ToString("X").PadLeft(3, '0') + "03";
            }

			filePath += resAbbreviation;

            FileInfo fileInfo = new FileInfo(filePath);

            EtcpDownloadOptionalModuleInit downloadOptionalModuleInit = new EtcpDownloadOptionalModuleInit(theModuleType);
            // The init is sent only when the file exists; a missing file is reported below.
            if (fileInfo.Exists && downloadOptionalModuleInit.SendDownloadOptionalModuleInit(MyNetStream, netRd, (uint)fileInfo.Length, this.notificationID) == false)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadOptionalModule : INIT ERROR: " + downloadOptionalModuleInit.RetCheck);
            }
            else if (fileInfo.Exists)
            {
                Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadOptionalModule : INIT sent");
            }

            bool OneMonitoringFileConverted = false;
            // The packets below are sent whenever the file exists, even if the init was refused.
            // The init result only decides which message was logged.
            if (fileInfo.Exists)
            {
                bool errorPouDownl = false;

                uint offset = 0;
                uint totalBytesToSend = (uint)fileInfo.Length;
                uint numberOfBytesToSendForThisPaquet = 0;


                // The whole module file is read into memory and wrapped in an ArrayList. Each
                // chunk is copied out of it by offset.
                byte[] fileContent = new byte[fileInfo.Length];
                BinaryReader fileRd = new BinaryReader(fileInfo.OpenRead());
                fileRd.Read(fileContent, 0, (int)fileInfo.Length);

                ArrayList bytesToBeSent = new ArrayList(fileContent);

                EtcpDownloadOptionalModulePacket downloadOptionalModulePacket = new EtcpDownloadOptionalModulePacket(theModuleType);

                // Unlike DownloadProject, a new entry always gets the file label, even outside
                // per-file mode. An existing entry gets the label only in per-file mode.
                if (pgrFileName.ContainsKey(this.resourceNumber) == true)
                {
                    if (myCmgThread.UserParams.DownloadProgressByFile == true)
                    {
                        pgrFileName[this.resourceNumber] = resAbbreviation;
                    }
                    pgrPercent[this.resourceNumber] = 0f;
                }
                else
                {
                    pgrFileName.Add(this.resourceNumber, resAbbreviation);
                    pgrPercent.Add(this.resourceNumber, 0f);
                }

                uint fileChunkMaxSize = this.clientToServerMaxSize - 12;
                fileChunkMaxSize -= this.GetNetworkHeaderSize();
                fileChunkMaxSize -= this.GetNetworkFooterSize();

                // Chunks are capped by the init reply's MaxPacketSize and the same 12-byte, header
                // and footer limit used for project packets.
                uint fileChunkValue = Math.Min(fileChunkMaxSize, downloadOptionalModuleInit.MaxPacketSize);
                long fileTotalSize = fileInfo.Length;

                while (totalBytesToSend > 0 && errorPouDownl == false)
                {
                    numberOfBytesToSendForThisPaquet = Math.Min(totalBytesToSend, fileChunkValue);
                    byte[] bytesToSendConv = new byte[numberOfBytesToSendForThisPaquet];
                    bytesToBeSent.CopyTo((int)offset, bytesToSendConv, 0, (int)numberOfBytesToSendForThisPaquet);

                    if (downloadOptionalModulePacket.SendDownloadOptionalModulePacket(MyNetStream, netRd, offset, bytesToSendConv, this.notificationID) == false)
                    {
                        // A refused packet ends the loop at once and marks the module as failed.
                        totalBytesToSend = 0;
                        Form1.OPCLog.Info("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadOptionalModule : DOWNLOAD PACKET ERROR: " + downloadOptionalModulePacket.RetCheck);
                        errorPouDownl = true;
                    }
                    else
                    {
                        totalBytesToSend -= numberOfBytesToSendForThisPaquet;
                        offset += numberOfBytesToSendForThisPaquet;
                        OneMonitoringFileConverted = true;
                        // Progress counts only this file's bytes, for example an offset of 512 of
                        // a 1300-byte file.
                        UpdateProgressInfo(pgrFileName, pgrPercent, resAbbreviation, offset, fileTotalSize);
                    }
                }

                // The result is overwritten here, so it is true only if every packet was accepted.
                // A zero-length file sends no packets and still returns true.
                OneMonitoringFileConverted = !errorPouDownl;
                if (OneMonitoringFileConverted == true)
                {
                    Form1.OPCLog.Info("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber + ", DownloadOptionalModule successfully");
                }

                fileRd.Close();
            }
            else
            {
                // With no file, nothing is sent, progress is left untouched, and the method
                // returns false.
                Form1.OPCLog.Warn("IsaComResThread: DownloadOptionalModule ERROR, file not found:" + filePath);
            }

		    return OneMonitoringFileConverted;
        }

    }
}
