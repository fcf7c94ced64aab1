/*
 * Sends project, network, optional-module and user files from disk to a target resource over the
 * RSI stream, with one method for each kind of download. Each method takes a path from the
 * request's string value, strips embedded NUL characters and builds file names from it. It then
 * loads each whole file into memory and sends it in chunks, each tagged with its byte offset,
 * whose size is capped by the connection's client-to-server limit less fixed overhead. All methods
 * use the shared myRsiStream and netRd fields, and they record the current file name and the
 * percentage sent in progress fields after each successful chunk. A project download runs abort,
 * prepare, configuration, POU allocation, POU files and link in that order, and each later step
 * runs only after the one before it succeeded.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Softing.OPCToolbox;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    //Communication with RX with RSI
    ///////////////////////////////////////////////////////////////
    partial class IsaComRsiThread : IsaComThread
    {
        /// <summary>
        /// Downloads a resource's configuration file and its selected POU files, then links them,
        /// and returns true only when the final link request succeeds. The local checks
        /// (redistributable, resource descriptor, code type, configuration file, download order
        /// file and every selected POU file) all run before the first request is sent. A missing
        /// file therefore fails without touching the target. When saveAfterDownload is false the
        /// link's save options are cleared; otherwise the link keeps its own default.
        /// </summary>
        bool DownloadProject(IsaRequest theRequest, IsaComList opcRequestVarList, bool saveAfterDownload)
        {
            // The resource number comes from the request's address-space element and is the key
            // into the per-resource channel and name tables and into the progress tables.
            ushort downlResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            ushort rsiChannel = (ushort)this.resourcesRsiChannel[downlResNb];
            String resourceName = (String)this.resourcesName[downlResNb];

            ResourceDescriptor targetResource = GetResourceDescriptor(downlResNb);

            if (!Form1.opcRedistributableInstalled)
            {
                Form1.OPCLog.Error("isaComRsiThread: R:" + downlResNb + ", Cannot Download Project, OPC Foundation redistributable not installed");
                return false;
            }

            // A missing descriptor and any code type other than 1 are both rejected before any
            // file is looked at.
            if (targetResource == null)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + downlResNb + ", Cannot Download Project, cannot get ResourceDescriptor, Internal Error");
                return false;
            }
            else if (targetResource.TargetCodeType != 1)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + downlResNb + ", Cannot Download Project, Target is not in TIC code mode");
                return false;
            }

            // The request value holds the source directory; embedded NUL characters are dropped so
            // they cannot end up inside the file paths built from it.
            String directoryName = (String)(((ValueData)theRequest.Value).Data);

            //remove all the /0 characters
            if (directoryName.Contains("\0"))
            {
                directoryName = directoryName.Replace("\0", "");
            }

            // The configuration path is <directory>\<resourceName>_Conf.xtc, so directory C:\prj
            // and resource R1 give C:\prj\R1_Conf.xtc.
            String sourceConfFullFilename = directoryName;
            
            sourceConfFullFilename += "\\";

            String filename = resourceName;
            filename += "_Conf.xtc";
            sourceConfFullFilename += filename;

            FileInfo confFile = new FileInfo(sourceConfFullFilename);

            if (!confFile.Exists)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + downlResNb + ", Cannot Download Project, config file not found:" + sourceConfFullFilename);
                return false;
            }

            //search in the download order file to know wich POU we can downlaod
            String downloadOrderFileName = directoryName + "\\DwlOrder.txt";
            // DwlOrder.txt lists POU names one per line and decides which of the resource's POUs
            // are sent. If it is absent, the method returns false before any request goes out.
            FileInfo downloadOrderfile = new FileInfo(downloadOrderFileName);
            ArrayList pousToDownload = new ArrayList();

            if (downloadOrderfile.Exists)
            {
                //Find the POUs in this resource
                StreamReader fileToRead = File.OpenText(downloadOrderFileName);
                String line = "";
                while ((line = fileToRead.ReadLine()) != null)
                {
                    // Lines equal to <UNUSED> in any letter case are skipped, and the rest are
                    // lowercased so that the later match against symbol names ignores case.
                    if (String.Compare(line, "<UNUSED>", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        line = line.ToLower();
                        pousToDownload.Add(line);
                    }
                }
                fileToRead.Close();
            }
            else
            {
                Form1.OPCLog.Warn("IsaComResThread: DOWNLOAD PROJECT ERROR, file not found:" + downloadOrderFileName);
                return false;//should not happen 
            }

            // The symbol loader maps POU number to name for this resource. Only POUs whose
            // lowercased name appears in the order file are kept, keyed by number, and names in
            // the order file that the resource does not know are ignored.
            Hashtable resourcePous = mySymbolLoader.GetResourcePouListForTarget(downlResNb);
            Hashtable pouFilesToDownload = new Hashtable();//we may not be able to download all the POU 
            foreach (uint pouNb in resourcePous.Keys.Cast<uint>().ToList<uint>())
            {
                String pouName = (String)resourcePous[pouNb];
                pouName = pouName.ToLower();

                if (pousToDownload.Contains(pouName))
                {
                    pouFilesToDownload.Add(pouNb, pouName);
                }
            }


            // Only the link step sets this flag, so any failure in an earlier step leaves the
            // result false.
            bool downloadProject = false;
            {
                //first Conf.xtc is downloaded, then all the POUs, then a link
                /////////////////////////////////////////////////////////////////

                /////////////////
                //Check POUs
                ////////////////

                //Search for the POU in downloaded files=that contains all POU names
                SortedDictionary<uint, string> pousToDownloadSorted = new SortedDictionary<uint, string>();

                // Sorting by POU number fixes the send order: POUs 3 "main" and 1 "init" are sent
                // as 1 then 3. hasPouToDonwload stays false when no POU was selected, and that
                // changes the link condition further down.
                bool hasPouToDonwload = false;//project can contain 0 pou ex dmmy
                foreach (UInt32 pouNb in pouFilesToDownload.Keys.Cast<uint>().ToList<uint>())
                {
                    String pouName = (String)pouFilesToDownload[pouNb];
                    pouName = pouName.ToLower();

                    String pouFullFilename = directoryName;
                    pouFullFilename += "\\";
                    String pouFilename = resourceName;
                    pouFilename += "_pou_";
                    pouFilename += pouName;
                    pouFilename += ".xtc";
                    pouFullFilename += pouFilename;

                    // Every selected POU file must exist at
                    // <directory>\<resourceName>_pou_<name>.xtc. The first missing one returns
                    // false before the abort request, so nothing has been sent to the target yet.
                    if (File.Exists(pouFullFilename))
                    {
                        Log.InfoFine(Form1.OPCLog, "isaComRsiThread: DownloadProject : POU to download : " + pouName);

                        //Add the POU in download list
                        pousToDownloadSorted.Add(pouNb, pouName);

                        hasPouToDonwload = true;
                    }
                    else
                    {
                        Form1.OPCLog.Error("IsaComRsiThread: DOWNLOAD PROJECT ERROR, POU file not found:" + pouFullFilename);
                        return false;
                    }
                }

                //sendDownload( Abort
                /////////////
                RsiDownloadAbort abortRequest = new RsiDownloadAbort();
                // Any pending download on the target is aborted first. The abort result is not
                // checked, so the sequence goes on to prepare whatever the abort returns.
                abortRequest.SendDownloadAbort(myRsiStream, netRd, downlResNb, rsiChannel);

                Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + downlResNb + ", DownloadProject : Sent download ABORT successfully");

                ////////////////////
                //Send  PREPARE
                ///////////////////
                bool preparedSent = false;
                RsiDownloadPrepare prepareRequest = new RsiDownloadPrepare();
                // Prepare announces the configuration file length and returns MaxPacketSize, which
                // caps the chunk size for both the configuration file and the POU files below. A
                // failed prepare skips every later step.
                if (!prepareRequest.SendDownloadPrepare(myRsiStream, netRd, (uint)confFile.Length, downlResNb, rsiChannel))
                {
                    Form1.OPCLog.Error("isaComRsiThread: DOWNLOAD PREPARE ERROR: " + prepareRequest.RetCheck);
                }
                else
                {
                    Log.InfoFine(Form1.OPCLog, "isaComRsiThread: R:" + downlResNb + ", DownloadProject : Sent PREPARE config successfully");
                    preparedSent = true;
                }

                //////////////
                //2) Send CONFIG XTC FILE: <projectname>_Conf.Xtc
                ///////////////
                bool confDownloaded = false;

                //if we have been able to send the prepare => we can download the config => if not stop alll
                if (preparedSent)
                {
                    //send the file
                    bool errorSendingConfFile = false;
                    uint offset = 0;
                    uint bytesTposend = (uint)confFile.Length;
                    uint nblues = 0;

                    //Take the file and write it in the pipe
                    RsiDownloadConfigPacket packetSender = new RsiDownloadConfigPacket();
                    //create an array of the exact size of the file
                    Byte[] myTable = new Byte[confFile.Length];
                    // The whole file is read into one buffer of exactly its length and wrapped in
                    // an ArrayList so that slices can be copied out by offset. The (int) casts
                    // require the file length to fit in an int.
                    BinaryReader fileToRead = new BinaryReader(confFile.OpenRead());
                    fileToRead.Read(myTable, 0, (int)(confFile.Length));
                    ArrayList myByteArrayList = new ArrayList(myTable);

                    //put its name in the attribute used to get the progress, if it does not exist
                    if (this.currentDownloadedResourceFileNames.ContainsKey(downlResNb))
                    {
                        this.currentDownloadedResourceFileNames[downlResNb] = filename;
                        this.currentDownloadedResourceFilePercents[downlResNb] = (float)0;
                    }
                    else
                    {
                        this.currentDownloadedResourceFileNames.Add(downlResNb, filename);
                        this.currentDownloadedResourceFilePercents.Add(downlResNb, (float)0);
                    }


                    //Prepare packets
                    //get networking byter overhead of the packet type and data and footer (optional ussualy 0)
                    uint rsiMaxSize = clientToServerMaxSize - 12;
                    rsiMaxSize -= this.GetNetworkHeaderSize();
                    rsiMaxSize -= this.GetNetworkFooterSize();
                    uint maxPacketDataSize = Math.Min(rsiMaxSize, prepareRequest.MaxPacketSize);

                    // Each pass sends one slice starting at offset. On failure, bytesTposend is
                    // forced to 0 and the error flag is set, so the loop ends after the first
                    // failed send. A zero-length file sends no packet and still counts as
                    // downloaded.
                    while (bytesTposend > 0 && !errorSendingConfFile)
                    {
                        //Send what we can with paket max size
                        nblues = Math.Min(bytesTposend, maxPacketDataSize);

                        Byte[] oneByteArray = new Byte[nblues];
                        myByteArrayList.CopyTo((int)offset, oneByteArray, 0, (int)nblues);

                        if (!packetSender.SendDownloadConfigPacket(myRsiStream, netRd, offset, oneByteArray, downlResNb, rsiChannel))
                        {
                            bytesTposend = 0;
                            errorSendingConfFile = true;
                            Form1.OPCLog.Error("isaComRsiThread: R:" + downlResNb + ", DOWNLOAD CONFIG PACKET ERROR: " + packetSender.RetCheck);
                        }
                        else
                        {
                            //sucess send update progress
                            bytesTposend -= nblues;
                            offset += nblues;

                            // The percentage is recomputed after each successful chunk; for the
                            // 1300-byte example it is 512/1300*100 ≈ 39.4, then 78.8, then 100.
                            this.currentDownloadedResourceFilePercents[downlResNb] = ((float)offset) / ((float)confFile.Length) * 100;
                        }
                    }

                    confDownloaded = !errorSendingConfFile;

                    if (confDownloaded)
                    {
                        Log.InfoFine(Form1.OPCLog, "isaComRsiThread: R:" + downlResNb + ", DownloadProject : Downloaded config file successfully");
                    }

                    //done
                    fileToRead.Close();
                }

                //**** Request conf reader to stop
                if (opcRequestVarList.CommandStatus == ThreadCommandStatus.KILLED)
                {
                    // A kill request is checked only between steps. A step that is already running
                    // finishes, and then its success flag is cleared so that no later step runs.
                    confDownloaded = false;
                }


                ////////////////////////////
                //3) Send POU ALLOC
                //////////////////////////
                bool updatesAllocSent = false;

                if (confDownloaded)
                {
                    RsiDownloadPouAlloc allocSender = new RsiDownloadPouAlloc();

                    // POU allocation is sent only after the whole configuration file went out.
                    // ISA_RC_BADRDBCRC is reported as a name mismatch using targetName, and any
                    // other code is logged by its value. A failure here skips both the POU step
                    // and the link step.
                    if (!allocSender.SendDownloadPouAlloc(myRsiStream, netRd, downlResNb, rsiChannel))
                    {
                        if (allocSender.RetCheck == IsaReturnedCheck.ISA_RC_BADRDBCRC)
                        {
                            Form1.OPCLog.Error("isaComRsiThread: R:" + downlResNb + ", DownloadProject : Project target name: " + targetName + " not the same as the target one");
                        }
                        else
                        {
                            Form1.OPCLog.Error("isaComRsiThread: R:" + downlResNb + ", DOWNLOAD POU ALLOC ERROR: " + allocSender.RetCheck);
                        }
                    }
                    else
                    {
                        Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + downlResNb + ", DownloadProject : Sent POU ALLOC successfully");
                        updatesAllocSent = true;
                    }


                    //done
                }

                //**** Request conf reader to stop
                if (opcRequestVarList.CommandStatus == ThreadCommandStatus.KILLED)
                {
                    updatesAllocSent = false;
                }

                ///////////////
                //4) Send POUs
                //////////////
                bool pousSent = false;

                //we can send POus only if the allocation request has been sent
                if (updatesAllocSent)
                {
                    //there may be no POU to download ex:dummy_prg
                    if (hasPouToDonwload)
                    {
                        // A failure in one POU leaves this flag set for the rest of the foreach.
                        // The remaining POUs then send no packets, and pousSent ends false.
                        bool errorSendingPouPackets = false;

                        //foreach POU=> send a POU packet
                        foreach (UInt32 pouNb in pousToDownloadSorted.Keys.Cast<uint>().ToList<uint>())
                        {
                            // The name and path are rebuilt from the resource table the same way
                            // as in the existence check above, so the file checked there is the
                            // one read here.
                            String pouName = (String)resourcePous[pouNb];
                            pouName = pouName.ToLower();

                            String pouFullFilename = directoryName;
                            pouFullFilename += "\\";
                            String pouFilename = resourceName;
                            pouFilename += "_pou_";
                            pouFilename += pouName;
                            pouFilename += ".xtc";
                            pouFullFilename += pouFilename;

                            FileInfo pouFile = new FileInfo(pouFullFilename);


                            //send the file
                            uint offset = 0;
                            uint bytesTposend = (uint)pouFile.Length;
                            uint nblues = 0;

                            //Take the file and write it in the pipe
                            //create an array of the exact size of the file
                            Byte[] myTable = new Byte[pouFile.Length];
                            BinaryReader fileToRead = new BinaryReader(pouFile.OpenRead());
                            fileToRead.Read(myTable, 0, (int)(pouFile.Length));
                            ArrayList myByteArrayList = new ArrayList(myTable);

                            //Send all the packages related to one POU

                            RsiDownloadPouPacket packetSender = new RsiDownloadPouPacket();

                            //put the name of the file we are serving in the attribute used to obtain
                            //the progress
                            this.currentDownloadedResourceFileNames[downlResNb] = pouFilename;
                            this.currentDownloadedResourceFilePercents[downlResNb] = (float)0;


                            //get networking byter overhead of the packet type and data and footer (optional ussualy 0)
                            uint rsiMaxSize = clientToServerMaxSize - 12;
                            rsiMaxSize -= this.GetNetworkHeaderSize();
                            rsiMaxSize -= this.GetNetworkFooterSize();
                            uint maxPacketDataSize = Math.Min(rsiMaxSize, prepareRequest.MaxPacketSize);


                            while (bytesTposend > 0 && !errorSendingPouPackets)
                            {
                                //Send what we can with a POU max size
                                nblues = Math.Min(bytesTposend, maxPacketDataSize);
                                Byte[] oneByteArray = new Byte[nblues];
                                myByteArrayList.CopyTo((int)offset, oneByteArray, 0, (int)nblues);

                                // Each POU packet carries the POU number, cast to ushort, and the
                                // offset within that POU's own file, so offsets restart at 0 for
                                // every POU.
                                if (!packetSender.SendDownloadPouPacket(myRsiStream, netRd, (ushort)pouNb, offset, oneByteArray, downlResNb, rsiChannel))
                                {
                                    bytesTposend = 0;
                                    errorSendingPouPackets = true;
                                    Form1.OPCLog.Error("isaComRsiThread: R:" + downlResNb + ", DOWNLOAD POU PACKET ERROR: " + packetSender.RetCheck);
                                }
                                else
                                {
                                    //success send update progress
                                    bytesTposend -= nblues;
                                    offset += nblues;

                                    this.currentDownloadedResourceFilePercents[downlResNb] = ((float)offset) / ((float)pouFile.Length) * 100;
                                }
                            }
                            //done
                            fileToRead.Close();

                            if (!errorSendingPouPackets)
                            {
                                //Log the POU sent
                                Log.InfoFine(Form1.OPCLog, "isaComRsiThread: R:" + downlResNb + ", DownloadProject : Downloaded POU : " + pouName);
                            }

                        }//foreach (UInt32 pouNb in pousToDownload.Keys)

                        pousSent = !errorSendingPouPackets;
                    }//if (hasPouToDonwload)
                }

                //Stop requested by OPC
                if (opcRequestVarList.CommandStatus == ThreadCommandStatus.KILLED)
                {
                    pousSent = false;
                }


                if (!hasPouToDonwload)
                {
                    Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + downlResNb + ", DownloadProject : There is no POU to download in this project");
                }


                /////////////////
                //5) Send LINK
                /////////////
                bool linkSent = false;

                //if there is a pou to download and pous have been sent or  if there are no pou to download
                //and updates allocs have been sent => send the link
                if ((pousSent && hasPouToDonwload)
                    || (updatesAllocSent && (!hasPouToDonwload)))
                {
                    // pousSent stays false when there are no POUs, so the condition accepts either
                    // sent POUs or, for a project without POUs, a successful allocation on its
                    // own.
                    RsiDownloadLink linkSender = new RsiDownloadLink();
                    // SaveOptions is only ever cleared here; when saveAfterDownload is true the
                    // link object's own value is sent.
                    if (!saveAfterDownload)
                    {
                        linkSender.SaveOptions = 0;
                    }

                    // On the link the same return code is read as a name mismatch, as it is for
                    // allocation.
                    if (!linkSender.SendDownloadLink(myRsiStream, netRd, downlResNb, rsiChannel))
                    {
                        if (linkSender.RetCheck == IsaReturnedCheck.ISA_RC_BADRDBCRC)
                        {
                            Form1.OPCLog.Error("isaComRsiThread: R:" + downlResNb + ", DownloadProject : Project target name: " + targetName + " not the same as the target one");
                        }
                        else
                        {
                            Form1.OPCLog.Error("isaComRsiThread: R:" + downlResNb + ", LINK DOWNLOAD ERROR: " + linkSender.RetCheck);
                        }
                    }
                    else
                    {
                        Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + downlResNb + ", DownloadProject : Sent Download LINK successfully");
                        linkSent = true;
                    }

                    //done
                }

                // The project download counts as done only when the link succeeded.
                downloadProject = linkSent;
            }

            return downloadProject;
        }

        /// <summary>
        /// Sends one optional module file for a resource: the resource symbol file for
        /// ISA_DSA_RESSYM, or a file named from the resource number for any other type. Returns
        /// true only when every chunk was sent. A missing file logs a warning and returns false.
        /// </summary>
        private bool DownloadOptionalModule(IsaRequest theRequest, IsaOptionalModuleType theModuleType)
        {
            ushort downlResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            ushort rsiChannel = (ushort)resourcesRsiChannel[downlResNb];
            String resourceName = (String)this.resourcesName[downlResNb];

            Log.InfoFine(Form1.OPCLog, "isaComRsiThread: DownloadOptionalModule, , resourceNumber: " + downlResNb);


            // The request value is the source directory, and a backslash is appended before the
            // file name.
            String sourceSymbolFullFilename = (String)(((ValueData)theRequest.Value).Data);


            //remove all the /0 characters
            if (sourceSymbolFullFilename.Contains("\0"))
            {
                sourceSymbolFullFilename = sourceSymbolFullFilename.Replace("\0", "");
            }

            sourceSymbolFullFilename += "\\";

            String filename = String.Empty;

            //Symboles = name Of the resource _Symbols.xtc
            if (theModuleType == IsaOptionalModuleType.ISA_DSA_RESSYM)
            {
                // The symbol module file is <resourceName>_SymbolsTarget.xtc in that directory.
                filename = resourceName;
                filename += "_SymbolsTarget.xtc";
            }
            else
            {
                // Other module types use IDS, then the resource number in uppercase hex
                // left-padded with zeros to three digits, then 03. Resource 10 gives IDS00A03 and
                // resource 300 gives IDS12C03. Numbers above 0xFFF give more than three hex
                // digits, since PadLeft never truncates.
                filename = "IDS" + downlResNb.ToString("X").PadLeft(3, '0') + "03";
            }

            sourceSymbolFullFilename += filename;

            FileInfo symbolFile = new FileInfo(sourceSymbolFullFilename);

            //////////////
            //1) Send Init 
            ///////////////
            RsiDownloadOptionalModuleInit initSender = new RsiDownloadOptionalModuleInit(theModuleType);

            // Init is sent only when the file exists, and it carries the file length. An init
            // failure is logged but does not stop the packet step below, so the return value
            // depends on the packets alone.
            if (symbolFile.Exists && !initSender.SendDownloadOptionalModuleInit(myRsiStream, netRd, (uint)symbolFile.Length, downlResNb, rsiChannel))
            {
                Form1.OPCLog.Error("isaComRsiThread: DownloadOptionalModule : INIT ERROR: " + initSender.RetCheck);
            }
            else if (symbolFile.Exists)
            {
                Log.InfoFine(Form1.OPCLog, "isaComRsiThread: DownloadOptionalModule : INIT sent");
            }


            /////////////////
            //2) Send Symbols
            /////////////////
            bool symbolDownloaded = false;
            if (symbolFile.Exists)
            {
                bool errorSendingPackets = false;

                uint offset = 0;
                uint bytesTposend = (uint)symbolFile.Length;
                uint nblues = 0;

                //Take the file and write it in the pipe
                //create an array of the exact size of the file
                Byte[] myTable = new Byte[symbolFile.Length];
                BinaryReader fileToRead = new BinaryReader(symbolFile.OpenRead());
                fileToRead.Read(myTable, 0, (int)(symbolFile.Length));
                ArrayList myByteArrayList = new ArrayList(myTable);

                // The packet sender is built for the same module type as the init sender, so both
                // address the same module.
                RsiDownloadOptionalModulePacket packetSender = new RsiDownloadOptionalModulePacket(theModuleType);

                //put the name of the file we are serving in the attribute used to obtain the progress
                if (this.currentDownloadedResourceFileNames.ContainsKey(downlResNb))
                {
                    this.currentDownloadedResourceFileNames[downlResNb] = filename;
                    this.currentDownloadedResourceFilePercents[downlResNb] = (float)0;
                }
                else
                {
                    this.currentDownloadedResourceFileNames.Add(downlResNb, filename);
                    this.currentDownloadedResourceFilePercents.Add(downlResNb, (float)0);
                }

                //get networking byte overhead of the packet type and data and footer (optional ussualy 0)
                uint rsiMaxSize = clientToServerMaxSize - 12;
                rsiMaxSize -= this.GetNetworkHeaderSize();
                rsiMaxSize -= this.GetNetworkFooterSize();
                // Here the chunk size is limited by the MaxPacketSize of the init request instead
                // of a prepare request.
                uint maxPacketDataSize = Math.Min(rsiMaxSize, initSender.MaxPacketSize);


                while (bytesTposend > 0 && !errorSendingPackets)
                {
                    //Send what we can with a symbol max size
                    nblues = Math.Min(bytesTposend, maxPacketDataSize);

                    Byte[] oneByteArray = new Byte[nblues];
                    myByteArrayList.CopyTo((int)offset, oneByteArray, 0, (int)nblues);

                    // A failed packet is written to the console rather than the OPC log, and it
                    // ends the loop.
                    if (!packetSender.SendDownloadOptionalModulePacket(myRsiStream, netRd, offset, oneByteArray, downlResNb, rsiChannel))
                    {
                        bytesTposend = 0;
                        Console.WriteLine("isaComRsiThread: DownloadOptionalModule : DOWNLOAD PACKET ERROR: " + packetSender.RetCheck);
                        errorSendingPackets = true;
                    }
                    else
                    {
                        //success send update progress
                        bytesTposend -= nblues;
                        offset += nblues;

                        this.currentDownloadedResourceFilePercents[downlResNb] = ((float)offset) / ((float)symbolFile.Length) * 100;
                    }
                }

                symbolDownloaded = !errorSendingPackets;

                //done
                fileToRead.Close();
                if (symbolDownloaded)
                {
                    Form1.OPCLog.Info("isaComRsiThread: DownloadOptionalModule successfully, , resourceNumber: " + downlResNb);
                }
            }
            else
            {
                Form1.OPCLog.Warn("isaComRsiThread: DOWNLOAD OPTIONAL MODULE ERROR, file not found:" + sourceSymbolFullFilename);
            }

            return symbolDownloaded;
        }

        //brief download NetworkConfig.xtc file
        bool DownloadNetworkTable(IsaRequest theRequest, ushort destResNumber, ushort rsiChannel)
        {
            if (!Form1.opcRedistributableInstalled)
            {
                Form1.OPCLog.Error("isaComRsiThread: R:" + destResNumber + ", Cannot Download NetRouting, OPC Foundation redistributable not installed");
                return false;
            }

            String sourceNetFullFilename = (String)(((ValueData)theRequest.Value).Data);

            //remove all the /0 characters
            if (sourceNetFullFilename.Contains("\0"))
            {
                sourceNetFullFilename = sourceNetFullFilename.Replace("\0", "");
            }

            // The last path segment, including its leading backslash, serves as both separator and
            // name. C:\prj\Res1 gives \Res1, then \Res1_NetworkConf.xtc, and the full path
            // C:\prj\Res1\Res1_NetworkConf.xtc. The path must contain a backslash, because
            // LastIndexOf otherwise returns -1 and Substring throws.
            String resourceName = sourceNetFullFilename.Substring(sourceNetFullFilename.LastIndexOf(@"\"));

            String filename = resourceName;
            filename += "_NetworkConf.xtc";
            sourceNetFullFilename += filename;

            FileInfo confFile = new FileInfo(sourceNetFullFilename);


            bool preparedSent = false;
            RsiDownloadPrepare prepareRequest = new RsiDownloadPrepare();

            // Abort and prepare are sent only when the file exists. A missing file leaves
            // preparedSent false, so nothing reaches the target and the method returns false.
            if (confFile.Exists)
            {
                RsiDownloadAbort abortRequest = new RsiDownloadAbort();
                abortRequest.SendDownloadAbort(myRsiStream, netRd, destResNumber, rsiChannel);

                Log.InfoFine(Form1.OPCLog, "isaComRsiThread: DownloadNetRouting ABORT sent");

                if (!prepareRequest.SendDownloadPrepare(myRsiStream, netRd, (uint)confFile.Length, destResNumber, rsiChannel))
                {
                    Form1.OPCLog.Error("isaComRsiThread: DownloadNetRouting : DOWNLOAD PREPARE ERROR: " + prepareRequest.RetCheck);
                }
                else
                {
                    preparedSent = true;
                    Log.InfoFine(Form1.OPCLog, "isaComRsiThread: DownloadNetRouting PREPARE sent");
                }
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: DOWNLOAD ROUTING TABLE ERROR, file not found:" + sourceNetFullFilename);
            }


            // confDownloaded stays false when the file was missing or prepare failed, and in
            // either case the link is skipped.
            bool confDownloaded = false;
            if (preparedSent)
            {
                //send the file
                bool errorSendingConfFile = false;
                uint offset = 0;
                uint bytesTposend = (uint)confFile.Length;
                uint nblues = 0;

                //Take the file and write it in the pipe
                //create an array of the exact size of the file
                Byte[] myTable = new Byte[confFile.Length];
                BinaryReader fileToRead = new BinaryReader(confFile.OpenRead());
                fileToRead.Read(myTable, 0, (int)(confFile.Length));
                ArrayList myByteArrayList = new ArrayList(myTable);

                RsiDownloadConfigPacket packetSender = new RsiDownloadConfigPacket();

                //put the name of the file we are serving in the attribute used to obtain the progress
                this.currentDownloadedProjectFileName = filename;
                this.currentDownloadedProjectFilePercent = (float)0;


                //get networking byter overhead of the packet type and data and footer (optional ussualy 0)
                uint rsiMaxSize = clientToServerMaxSize - 12;
                rsiMaxSize -= this.GetNetworkHeaderSize();
                rsiMaxSize -= this.GetNetworkFooterSize();
                // The chunk size follows the same rule as the project configuration file: the
                // connection limit less 12 bytes, header and footer, capped by prepare's
                // MaxPacketSize.
                uint maxPacketDataSize = Math.Min(rsiMaxSize, prepareRequest.MaxPacketSize);
                while (bytesTposend > 0 && !errorSendingConfFile)
                {
                    //Envoyer ce qu'on peut avec une Symbole max size
                    nblues = Math.Min(bytesTposend, maxPacketDataSize);

                    Byte[] oneByteArray = new Byte[nblues];
                    myByteArrayList.CopyTo((int)offset, oneByteArray, 0, (int)nblues);

                    if (!packetSender.SendDownloadConfigPacket(myRsiStream, netRd, offset, oneByteArray, destResNumber, rsiChannel))
                    {
                        bytesTposend = 0;
                        errorSendingConfFile = true;
                        Form1.OPCLog.Error("isaComRsiThread: DownloadNetRouting : DOWNLOAD CONFIG PACKET ERROR: " + packetSender.RetCheck);
                    }
                    else
                    {
                        //success send update progress
                        bytesTposend -= nblues;
                        offset += nblues;

                        this.currentDownloadedProjectFilePercent = ((float)offset) / ((float)confFile.Length) * 100;
                    }
                }

                confDownloaded = !errorSendingConfFile;


                //done
                fileToRead.Close();
            }

            bool linkSent = false;
            if (confDownloaded)
            {
                RsiDownloadLink linkSender = new RsiDownloadLink();

                // The link is sent with the link object's default save options, since SaveOptions
                // is not set on this path.
                if (!linkSender.SendDownloadLink(myRsiStream, netRd, destResNumber, rsiChannel))
                {
                    if (linkSender.RetCheck == IsaReturnedCheck.ISA_RC_BADRDBCRC)
                    {
                        Form1.OPCLog.Error("isaComRsiThread: DownloadNetRouting : Project target name: " + targetName + " not the same as the target one");

                    }
                    else
                    {
                        Form1.OPCLog.Error("isaComRsiThread: DownloadNetRouting : LINK DOWNLOAD ERROR: " + linkSender.RetCheck);
                    }
                }
                else
                {
                    linkSent = true;
                }

                //done
            }

            return linkSent;
        }


        //brief send one ore many files (from directory) also used to uplaod GUI exe file
        //with the message UserFiles,
        bool DownloadUserFiles(IsaRequest theRequest, ushort destResNumber, ushort rsiChannel)
        {
            String sourceDirectory = "";
            String sourceFull = (String)(((ValueData)theRequest.Value).Data);

            String sourceFile = "";

            //remove all the /0 characters
            if (sourceFull.Contains("\0"))
            {
                sourceFull = sourceFull.Replace("\0", "");
            }

            //Is the source a directory which contains files?
            if (!Directory.Exists(sourceFull))
            {
                //Is the source file  a file?
                if (!File.Exists(sourceFull))
                {
                    Form1.OPCLog.Warn("IsaComRsiThread: DOWNLOAD USER FILE , file or directory not found:" + sourceFull);
                    return true;
                }
                else
                {
                    sourceFile = sourceFull;
                }
            }
            else
            {
                sourceDirectory = sourceFull;
            }

            bool returncode = false;
            bool abortSending = false;

            String[] files;
            // sourceDirectory is set only when the path is an existing directory, so its length
            // selects between directory mode and single-file mode.
            if (sourceDirectory.Length > 0)
            {
                files = System.IO.Directory.GetFiles(sourceFull);

                if (files.Length == 0)
                {
                    Form1.OPCLog.Warn("isaComRsiThread: DOWNLOAD USER FILE,  no file found in directory:" + sourceFull);
                    returncode = true;
                }
            }
            else
            {
                //One file chosen by user
                files = new String[1];
                files[0] = sourceFile;
            }

            //foreach all files
            foreach (String curFile in files)
            {

                //Extract file name on source path
                String curFilename = curFile.Remove(0, curFile.LastIndexOf(@"\"));
                if (curFilename.Contains(@"\"))
                {
                    curFilename = curFilename.Remove(0, 1);
                }

                //send user file init
                RsiDownloadFileInit initSender = new RsiDownloadFileInit(curFilename);

                // A failed init marks the whole transfer as aborted and skips this file's data.
                if (!initSender.SendDownloadFileInit(myRsiStream, netRd, destResNumber, rsiChannel))
                {
                    abortSending = true;
                    returncode = false;
                }

                if (!abortSending)
                {

                    FileInfo bootpInfo = new FileInfo(curFile);

                    //send the file
                    uint offset = 0;
                    uint bytesTposend = (uint)bootpInfo.Length;
                    uint nblues = 0;

                    //Take the file and write it in the pipe
                    //create an array of the exact size of the file
                    Byte[] myTable = new Byte[bootpInfo.Length];
                    BinaryReader fileToRead = new BinaryReader(bootpInfo.OpenRead());
                    fileToRead.Read(myTable, 0, (int)(bootpInfo.Length));
                    ArrayList myByteArrayList = new ArrayList(myTable);

                    // The packet sender receives the bare name and the total length, which the
                    // init did not carry.
                    RsiDownloadFilePacket packetSender = new RsiDownloadFilePacket(curFilename, (uint)bootpInfo.Length);

                    //put the name of the file we are serving in the attribute used to obtain the progress
                    this.currentDownloadedProjectFileName = curFilename;
                    this.currentDownloadedProjectFilePercent = (float)0;


                    //get networking byter overhead of the packet type and data and footer (optional ussualy 0)
                    uint rsiMaxSize = clientToServerMaxSize - 46;
                    rsiMaxSize -= this.GetNetworkHeaderSize();
                    rsiMaxSize -= this.GetNetworkFooterSize();

                    while (bytesTposend > 0 && !abortSending)
                    {
                        //Send what we can with a Symbol max size
                        nblues = Math.Min(bytesTposend, rsiMaxSize);

                        Byte[] oneByteArray = new Byte[nblues];
                        myByteArrayList.CopyTo((int)offset, oneByteArray, 0, (int)nblues);

                        if (!packetSender.SendDownloadFilePacket(myRsiStream, netRd, offset, oneByteArray, destResNumber, rsiChannel))
                        {
                            bytesTposend = 0;
                            abortSending = true;
                            Form1.OPCLog.Error("isaComRsiThread : Could not download user file");
                        }
                        else
                        {
                            //success send update progress
                            bytesTposend -= nblues;
                            offset += nblues;

                            this.currentDownloadedProjectFilePercent = ((float)offset) / ((float)bootpInfo.Length) * 100;
                        }
                    }

                    // Set after each file, so the final value reflects whether any send has failed
                    // so far.
                    returncode = !abortSending;

                    //done
                    fileToRead.Close();

                    if (returncode)
                    {
                        Form1.OPCLog.Info("isaComRsiThread Download User File successfully, File=" + curFilename);
                    }
                }
            }

            return returncode;
        }
    }
}
