/*
 * Runs one worker thread that takes OPC requests from a shared queue and carries them out against
 * a controller reached through IDeviceConnect, the communication server's pipe, rather than
 * through a socket of its own. Run keeps an outer loop that connects, opens a dialog and checks
 * the password, then an inner loop that serves one queued request per pass. The inner loop also
 * sends a periodic password check and watches the communication manager for a primary or secondary
 * IP switch. Any failure sends the thread through cleanup and a reconnect, with a possible host
 * swap. The requests served are the network-table download and the password change and check.
 * DownloadNetworkTable performs the download as a prepare, a series of chunks and a link.
 */
using SELDALOR.PipeBase;
using SELDALOR.PipeServer;
using ZalveLia.Opc.Api;
using System.Net.Sockets;
using System;
using System.Threading;
using System.Collections;
using System.Diagnostics;
using System.IO;
using Softing.OPCToolbox;


namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Overrides the connection steps of IsaComIxdThread so they use the CIP request objects and
    /// the pipe connection. Every transport method that would need a socket throws instead.
    /// </summary>
    class IsaComCipIxdThread : IsaComIxdThread
    {
        /// <summary>
        /// Result code stored into a failed network-table download request, cast from this raw
        /// value to EnumResultCode.
        /// </summary>
        private const int DownloadFailedResult = unchecked((int)0xC0040004);

        /// <summary>
        /// Result code stored into a request whose password change or password check the target
        /// refused.
        /// </summary>
        private const int PasswordFailedResult = unchecked((int)0x80040005);

        /// <summary>
        /// Recreated on every call to ConnectToCommunicationChannel. ConnectToLogicalModule reads
        /// its DialogVersion, so the channel step must come first.
        /// </summary>
        private CipConnectAnswerFrame myRxConnect;

        /// <summary>
        /// Passed as the reader to every CIP request this class sends. CloseConnection closes it
        /// and sets it back to null.
        /// </summary>
        private System.IO.BinaryReader netRd;

        /// <summary>
        /// Typed copy of the common header, also stored in the base class's myRxHeader so both
        /// refer to the same object.
        /// </summary>
        private CipCommonHeader _myRxHeader;

        /// <summary>
        /// Recreated at the start of every connection attempt, so nothing from a dropped connection
        /// carries over.
        /// </summary>
        private CipGenericAnswerBody myRxGeneric;

        /// <summary>
        /// Takes the shared request queue and the communication manager thread that Run casts back
        /// to IsaComCipCmgThread.
        /// </summary>
        public IsaComCipIxdThread(IsaComList inputListOfRequest, IsaComCipCmgThread theConfigCmgThread)
            : base(inputListOfRequest, theConfigCmgThread)
        {
            // resourceNumber goes to the start-dialog request, and notificationID goes to every
            // password, download and header request.
            resourceNumber = 4094;
            notificationID = 4094;
            // This default is kept only when the manager reports no positive size, and
            // ConnectToLogicalModule may then lower it by 50.
            clientToServerMaxSize = DEFAULT_CLIENT_TO_SERVER_SIZE;
        }

        // main function for individual request manager thread
        override public void Run()
        {
            Form1.OPCLog.Info("IsaComCipIxdThread: STARTED, , IP:" + hostName);

            // For maximum performance, the NiVarIXL thread is locking the mutex which is
            // released by and at the same time as the NiVarIXL thread destruction. When this mutex is
            // released by the NiVarIXL thread, it means that the NiVarIXL thread has no more interface with the OPC Kernel (so
            // the CTT can be destroyed).

            opcRequestVarList.MutexThreadEnd.WaitOne();

            // Declared outside the try so the catch handlers can still send a COMM_FAILURE answer
            // for the request being served when a failure hits.
            IsaRequest currentOpcToProcess = null;
            
            int currentItem = 0; 
                   
            // Set when the thread must reconnect to the other IP. The finally block reads it to
            // swap hostName and then clears it.
            bool exitOnRedundancy = false;

            System.TimeSpan timeDiff;

            // Run needs the CIP manager's redundancy properties (CmgUsingSecondaryIP,
            // ConnectToSecondaryIP, RedondancyEnabled), which the base type does not expose.
            IsaComCipCmgThread theCmgThread = (IsaComCipCmgThread)myCmgThread;

            // Each pass of this loop is one connection attempt. It ends only when StopThread is
            // set, and the finally block pauses 1 s between passes.
            while (!opcRequestVarList.StopThread)
            {
                try
                {
                    // A fresh header is built for each connection attempt.
                    _myRxHeader = new CipCommonHeader(notificationID);
                    myRxHeader = _myRxHeader;
                    myRxGeneric = new CipGenericAnswerBody();

                    // Try communication with the remote module with the current parameters
                    TargetRunning = ConnectToCommunicationChannel();

                    // The dialog and password step runs only if the pipe reports a connection.
                    // Otherwise TargetRunning stays false and queued requests get OUT_OF_SERVICE
                    // answers.
                    if (TargetRunning)
                    {
                        TargetRunning = ConnectToLogicalModule();
                    }
                    

                    // A positive size from the manager replaces the current one on every attempt.
                    // That undoes the 50-byte cut of the previous connection before
                    // ConnectToLogicalModule applies it again.
                    if (myCmgThread.ClientToServerMaxSize > 0)
                    {
                        clientToServerMaxSize = myCmgThread.ClientToServerMaxSize;
                    }

                    // Reference time for the keepalive password check further down. It is reset
                    // after each served request and after each check.
                    DateTime timeUtcRef = System.DateTime.UtcNow;

                    // Infinite loop while the OPC server is connected with the OPC client through OPC interfaces
                    do
                    {
                        // Each pass takes at most the head of the queue, so requests are served
                        // strictly in queue order, one per pass.
                        currentOpcToProcess = null;

                        // An empty queue falls through to a 100 ms sleep, so an idle thread polls
                        // about ten times a second.
                        if (opcRequestVarList.Count > 0)
                        {
                            currentItem++;

                            // The request is read but left in the queue until its answer is
                            // complete. Every branch below completes it first and then calls
                            // RemoveAt(0).
                            currentOpcToProcess = opcRequestVarList[0];

                            // With no target, each queued request is answered and dropped. The
                            // loop condition keeps the loop running until the queue is empty, even
                            // though TargetRunning is false.
                            if (!TargetRunning)
                            {
                                ReadWriteRequest opcBadAnswer;

                                // Bit-field items get an answer built on their original element
                                // type, and all other items use the simple variable type.
                                if (((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).isBitField)
                                {
                                    opcBadAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).ElementOriginalType);
                                }
                                else
                                {
                                    opcBadAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).IsaVarIXLSimpleType);
                                }

                                // Force quality bad
                                opcBadAnswer.Quality = EnumQuality.OUT_OF_SERVICE;

                                // Give back the answer to OPC server
                                GiveAnAnswerToOpcServer(currentOpcToProcess, opcBadAnswer);
                                // Complete comes before RemoveAt(0), so the request is finished
                                // before it leaves the queue.
                                currentOpcToProcess.Complete();
                                opcRequestVarList.RemoveAt(0);
                            }
                            else
                            {
                                // Download Ixd file usesd with NetRouting to work on ZalveLia targets
                                if (currentOpcToProcess.IsaTransactionType == EtcpRequestCode.IsaDownloadNetworkConf)
                                {
                                    // On success the value is replaced with null data and GOOD
                                    // quality. On failure the caller's data is kept but marked
                                    // BAD.
                                    if (DownloadNetworkTable(currentOpcToProcess) == true)
                                    {
                                        currentOpcToProcess.Value = new ValueQT(null, EnumQuality.GOOD, System.DateTime.UtcNow);
                                        Form1.OPCLog.Info("IsaComCipIxdThread: DownloadNetRouting table successfully, hostName:" + hostName);
                                        currentOpcToProcess.Result = EnumResultCode.S_OK;
                                    }
                                    else
                                    {
                                        // Keeps the request's original data so that only the
                                        // quality and timestamp change.
                                        currentOpcToProcess.Value = new ValueQT(currentOpcToProcess.Value.Data, EnumQuality.BAD, System.DateTime.UtcNow);
                                        currentOpcToProcess.Result = (EnumResultCode)DownloadFailedResult;
                                    }
                                    // Each handled command sets the queue status back to IDLE
                                    // before its request is completed.
                                    opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
                                    // The current OPC request is completed
                                    currentOpcToProcess.Complete();
                                    // And can be removed from the request queue
                                    opcRequestVarList.RemoveAt(0);
                                }
                                else if (currentOpcToProcess.IsaTransactionType == EtcpRequestCode.IsaChangePassword)
                                {
                                    // Value data must hold two key=value pairs separated by a
                                    // comma, with the old password first and the new one second.
                                    // Data without both '=' and ',' skips the change, but the
                                    // request is still completed.
                                    string oldNewPasswords = (string)currentOpcToProcess.Value.Data;
                                    if (oldNewPasswords.Contains("=") && oldNewPasswords.Contains(","))
                                    {
                                        try
                                        {
                                            // Takes the text between the first '=' and the first
                                            // ','. For "old=abc,new=xyz", '=' is at 3 and ',' at
                                            // 7, so Substring(4, 3) gives "abc". If ',' comes
                                            // before '=', the length is negative and the catch
                                            // below handles it.
                                            string oldPassword = oldNewPasswords.Substring(oldNewPasswords.IndexOf("=") + 1, (oldNewPasswords.IndexOf(",") - (oldNewPasswords.IndexOf("=") + 1)));
                                            // NUL characters are removed so that padded strings
                                            // from the client do not become part of the password.
                                            oldPassword = oldPassword.Replace("\0", "");
                                            // Keeps only the text after the first '='. The example
                                            // becomes "abc,new=xyz", and the next '=' then marks
                                            // the new password.
                                            oldNewPasswords = oldNewPasswords.Substring(oldNewPasswords.IndexOf("=") + 1);


                                            // Without a second '=' no change is sent and Result is
                                            // not set here, but the request is still completed
                                            // below.
                                            if (oldNewPasswords.Contains("="))
                                            {
                                                // In "abc,new=xyz" the '=' is at index 7, so the new
                                                // password is "xyz".
                                                string newPassword = oldNewPasswords.Substring(oldNewPasswords.IndexOf("=") + 1);
                                                newPassword = newPassword.Replace("\0", "");

                                                CipPasswordChange prepa = new CipPasswordChange();

                                                // Sends the change through the same pipe stream and
                                                // reader as the other requests. prepa.RetCheck
                                                // carries the target's reason when this returns
                                                // false.
                                                if (prepa.SendPasswordChange(MyNetStream, netRd, newPassword, oldPassword, notificationID))
                                                {
                                                    Form1.OPCLog.Info("IsaComCipIxdThread: IP:" + hostName + ", CHANGE PASSWORD OK");
                                                    currentOpcToProcess.Result = EnumResultCode.S_OK;
                                                }
                                                else
                                                {
                                                    Form1.OPCLog.Error("IsaComCipIxdThread: IP:" + hostName + ", CHANGE PASSWORD ERROR: " + prepa.RetCheck);
                                                    currentOpcToProcess.Result = (EnumResultCode)PasswordFailedResult;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A parse or send exception is logged and a mini dump
                                            // is written. The request is not left hanging, because
                                            // completion and removal follow after the try.
                                            Form1.OPCLog.Error("IsaComCipIxdThread: IP:" + hostName + ", Could not set a breakpoint", ex);
                                            OpcCrashDump.CreateMiniDump(ToString() + "1");
                                        }
                                    }

                                    // Runs for every password-change request, whether it was
                                    // parsed, sent, refused or threw.
                                    opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
                                    // The current OPC request is completed
                                    currentOpcToProcess.Complete();
                                    // And can be removed from the request queue
                                    opcRequestVarList.RemoveAt(0);
                                }
                                else if (currentOpcToProcess.IsaTransactionType == EtcpRequestCode.IsaCheckPassword)
                                {
                                    CipPasswordCheck prepa = new CipPasswordCheck();

                                    // The value data holds the plain password to check, with no
                                    // key=value parsing as the change request has.
                                    string chkpassword = (string)currentOpcToProcess.Value.Data;

                                    // A false return sets the PasswordFailedResult code. The
                                    // connection stays open and the loop goes on.
                                    if (prepa.SendPasswordCheck(MyNetStream, netRd, chkpassword, notificationID))
                                    {
                                        Form1.OPCLog.Info("IsaComCipIxdThread: IP:" + hostName + ", CHECK PASSWORD OK");
                                        currentOpcToProcess.Result = EnumResultCode.S_OK;
                                    }
                                    else
                                    {
                                        Form1.OPCLog.Error("IsaComCipIxdThread: IP:" + hostName + ", CHECK PASSWORD ERROR: " + prepa.RetCheck);
                                        currentOpcToProcess.Result = (EnumResultCode)PasswordFailedResult;
                                    }

                                    // Same finishing order as the other commands: IDLE status,
                                    // then Complete, then removal.
                                    opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
                                    // The current OPC request is completed
                                    currentOpcToProcess.Complete();
                                    // And can be removed from the request queue
                                    opcRequestVarList.RemoveAt(0);
                                }

                                // Otherwise unknown request
                                else
                                {
                                    // Any other transaction type is logged and completed with
                                    // S_OK, so the queue cannot stall on it.
                                    Form1.OPCLog.Error("IsaComCipIxdThread: This Request is unknown:" + currentOpcToProcess.AddressSpaceElement.ItemId + "  Type=" + currentOpcToProcess.TransactionType);
                                    // The current IEC request is completed (as not exexuted)
                                    currentOpcToProcess.Result = EnumResultCode.S_OK;
                                    // The current OPC request is completed
                                    currentOpcToProcess.Complete();
                                    // And can be removed from the request queue
                                    opcRequestVarList.RemoveAt(0);
                                }

                                // Only a served request resets the timer. Idle passes and the
                                // OUT_OF_SERVICE branch leave it running.
                                timeUtcRef = System.DateTime.UtcNow;

                            }
                        }
                        else
                        {
                            // Idle polling delay. This sleep also sets how soon the keepalive and
                            // redundancy checks below run when the queue is empty.
                            Thread.Sleep(100);
                        }

                        timeDiff = System.DateTime.UtcNow - timeUtcRef;

                        // After 59 s without a served request, a password check with the password
                        // field is sent as a keepalive. For example, a request served at 10:00:00
                        // followed by an idle queue triggers the check at about 10:00:59.
                        if (timeDiff.TotalSeconds >= 59)
                        {
                            CipPasswordCheck chkPassword = new CipPasswordCheck();
                            chkPassword.SendPasswordCheck(MyNetStream, netRd, password, notificationID);

                            // Only a timeout is treated as fatal. Throwing SocketException routes
                            // it through the socket handler, cleanup and reconnect. Any other
                            // status just restarts the timer.
                            if (chkPassword.EtcpStatus == EtcpError.Etcp_Err_TimeOut)
                            {
                                Form1.OPCLog.Error("Failure to Get Response for Password Check, timeout, throwing exception for cleanup ");
                                throw (new System.Net.Sockets.SocketException());
                            }

                            timeUtcRef = System.DateTime.UtcNow;
                        }

                        // If communication channel is Ethernet and if the property "RedondancyEnabled" is activated, the thread
                        // has to be restarted with the IP address of the second target if the primary cannot be contacted
                        // The attribute "CmgUsingSecondaryIP" is computed in the communication manager and it returns which IP
                        // has been used last (the primary one or the secondary one)
                        if (theCmgThread.CmgUsingSecondaryIP != usingSecondaryIP)
                        {
                            exitOnRedundancy = true;
                        }
                    }
                    while (!opcRequestVarList.StopThread && exitOnRedundancy == false && (TargetRunning == true || opcRequestVarList.Count != 0));

                    // The inner loop has ended through a stop request, a redundancy switch, or a
                    // lost target with an empty queue.
                    Form1.OPCLog.Info("IsaComCipIxdThread: STOPPING,  server IP:" + hostName);

                    // The BackOffice has been disconnected before our DisableTarget request is processed
                    // We must not send this command
                    if (TargetRunning)
                    {
                        SendCipStopDialogRequest(MyNetStream, netRd);
                    }
                }
                catch (ThreadAbortException ex)
                {
                    // Setting StopThread makes the outer loop end and the finally block skip its
                    // reconnect pause and host swap.
                    opcRequestVarList.StopThread = true;
                    ex.GetHashCode();
                    Form1.OPCLog.Info("IsaComCipIxdThread: IP:" + hostName + ", Aborted Thread Occured");
                }
                catch (SocketException ex)
                {
                    Form1.OPCLog.Error("IsaComCipIxdThread: SocketException :" + ex);

                    // The last request taken from the queue gets a COMM_FAILURE answer. This
                    // handler does not complete it or remove it from the queue.
                    if (currentOpcToProcess != null)
                    {
                        ReadWriteRequest opcBadAnswer;

                        if (((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).isBitField)
                        {
                            opcBadAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).ElementOriginalType);
                        }
                        else
                        {
                            opcBadAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).IsaVarIXLSimpleType);
                        }

                        // Force quality configuration error
                        opcBadAnswer.Quality = EnumQuality.COMM_FAILURE;

                        // Give back the answer to OPC server
                        GiveAnAnswerToOpcServer(currentOpcToProcess, opcBadAnswer);
                    }

                    // Marks the target down so the finally block logs the lost connection.
                    TargetRunning = false;

                    // Swaps hosts on the next pass only when redundancy is on, the manager is not
                    // connecting to the secondary IP, and isSecondaryIP is set.
                    if (!theCmgThread.ConnectToSecondaryIP && theCmgThread.RedondancyEnabled && isSecondaryIP)
                    {
                        exitOnRedundancy = true;
                    }
                }
                catch (IOException ex)
                {
                    ex.GetHashCode();
                    Form1.OPCLog.Info("IsaComCipIxdThread: Catching IOException");
                    // Same handling as a socket failure: a COMM_FAILURE answer for the last
                    // request, the target marked down, and a possible redundancy switch.
                    if (currentOpcToProcess != null)
                    {
                        ReadWriteRequest opcBadAnswer;

                        if (((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).isBitField)
                        {
                            opcBadAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).ElementOriginalType);
                        }
                        else
                        {
                            opcBadAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).IsaVarIXLSimpleType);
                        }
                        // Force quality configuration error
                        opcBadAnswer.Quality = EnumQuality.COMM_FAILURE;

                        // Give back the answer to OPC server
                        GiveAnAnswerToOpcServer(currentOpcToProcess, opcBadAnswer);
                    }

                    TargetRunning = false;

                    if (!theCmgThread.ConnectToSecondaryIP && theCmgThread.RedondancyEnabled && isSecondaryIP)
                    {
                        exitOnRedundancy = true;
                    }
                }

                // Generic exception is caught so that the while loop is not verified anymore and all system
                // resources are release (this occurs when a thread is aborted by the OPC server)
                catch (Exception ex)
                {
                    // Any other exception is handled like a socket failure, and a mini dump is
                    // also written at the end.
                    Form1.OPCLog.Error("IsaComCipIxdThread: Generic Exception :" + ex);

                    if (currentOpcToProcess != null)
                    {
                        ReadWriteRequest opcBadAnswer;

                        if (((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).isBitField)
                        {
                            opcBadAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).ElementOriginalType);
                        }
                        else
                        {
                            opcBadAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentOpcToProcess.AddressSpaceElement).IsaVarIXLSimpleType);
                        }
                        // Force quality configuration error
                        opcBadAnswer.Quality = EnumQuality.COMM_FAILURE;

                        // Give back the answer to OPC server
                        GiveAnAnswerToOpcServer(currentOpcToProcess, opcBadAnswer);
                    }

                    TargetRunning = false;

                    if (!theCmgThread.ConnectToSecondaryIP && theCmgThread.RedondancyEnabled && isSecondaryIP)
                    {
                        exitOnRedundancy = true;
                    }

                    OpcCrashDump.CreateMiniDump(ToString() + "2");
                }
                finally
                {
                    // The reconnect steps run only while the thread is meant to keep running. A
                    // stop request goes straight to cleanup.
                    if (!opcRequestVarList.StopThread)
                    {
                        // Close socket communication (Connect or Disconnect)

                        // Warn the log
                        if (TargetRunning == false)
                        {
                            Form1.OPCLog.Error("IsaComCipIxdThread: IP:" + hostName + ", Connection lost");
                        }

                        // Usefull for the redondancy, so switch the hostName from primary to secondary (or other way)
                        if (exitOnRedundancy)
                        {
                            Form1.OPCLog.Warn("IsaComCipIxdThread: IP:" + hostName + ", Will change IP address");
                            // Toggles between the two addresses. A thread on the secondary IP
                            // returns to primaryIP and the reverse, so repeated switches
                            // alternate.
                            if (usingSecondaryIP == true)
                            {
                                hostName = primaryIP;
                                usingSecondaryIP = false;
                            }
                            else
                            {
                                hostName = secondaryIP;
                                usingSecondaryIP = true;
                            }
                        }

                        // Try to reconnect to the communication channel (targetRunning becomes True again if OK)
                        Thread.Sleep(1000);
                    }

                    // Close and cleanup connection
                    CloseConnection();


                    // Every exit path leaves the queue IDLE and clears both flags. The next outer
                    // pass then starts from a clean connection state.
                    opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
                    TargetRunning = false;
                    exitOnRedundancy = false;
                }
            }

            // The NiVarIXL thread is definitly dead and our CTT can be destroyed
            opcRequestVarList.MutexThreadEnd.ReleaseMutex();

            // Reached only after the outer loop ends, after the end-of-thread mutex has been
            // released.
            Form1.OPCLog.Debug("IsaComCipIxdThread: STOPPED,  server IP:" + hostName);
        }


        //  Close the opened connection channel, close streams
        override protected void CloseConnection()
        {
            // The base class closes its own resources first, and then the reader this class owns
            // is closed and set to null so later calls skip it.
            base.CloseConnection();

            if (netRd != null)
            {
                netRd.Close();
                netRd = null;
            }
        }

        /// <summary>
        /// Opens no connection itself. It builds a fresh connect-answer frame and reports whether
        /// the pipe connection (IDeviceConnect) is up.
        /// </summary>
        protected override bool ConnectToCommunicationChannel()
        {
            try
            {
                // Must be rebuilt on every attempt because ConnectToLogicalModule reads its
                // DialogVersion right after this call.
                myRxConnect = new CipConnectAnswerFrame();
                bool connected = IDeviceConnect.IsConnected();
                return connected;
            }
            catch (System.Net.Sockets.SocketException exSocketError)
            {
                // Exceptions are logged and turned into false, so the caller treats them as a
                // target that is not running.
                Form1.OPCLog.Info("IsaComCipIxdThread: SocketException :" + exSocketError);
                string msg = exSocketError.Message;
                return false;
            }
            catch (Exception ex)
            {
                Form1.OPCLog.Info("IsaComCipIxdThread: Exception :" + ex);
                string msg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Opens the dialog and then checks the password. Any refusal returns false, which leaves
        /// TargetRunning false in Run.
        /// </summary>
        protected override bool ConnectToLogicalModule()
        {

            // Uses the resource number from the constructor and the dialog version from the frame
            // made in ConnectToCommunicationChannel.
            if (SendCipStartDialogRequest(MyNetStream, netRd, resourceNumber, myRxConnect.DialogVersion))
            {
                Form1.OPCLog.Info("IsaComCipIxdThread: START DIALOG DONE,  resNumber:" + resourceNumber + " server IP:" + hostName);
            }
            else
            {
                Form1.OPCLog.Error("IsaComCipIxdThread: IP:" + hostName + ", START DIALOG ERROR: " + retCheck);
                return false;
            }


            // An empty Password skips the check, and the target is logged as not protected.
            if (Password.Length != 0)
            {
                CipPasswordCheck prepa = new CipPasswordCheck();

                // If the target refuses the password, the dialog is left open and false is
                // returned.
                if (prepa.SendPasswordCheck(MyNetStream, netRd, Password, notificationID))
                {
                    Form1.OPCLog.Info("IsaComCipIxdThread: IP:" + hostName + " Target is password protected, password set OK");
                }
                else
                {
                    Form1.OPCLog.Error("IsaComCipIxdThread: IP:" + hostName + " Password set on target FAILURE");
                    return false;
                }
            }
            else
            {
                Form1.OPCLog.Info("IsaComCipIxdThread: IP:" + hostName + " Target is NOT Password protected");
            }



            // Leaves 50 bytes spare in each chunk for request overhead. For example, 1000 becomes
            // 950, and sizes of 50 or less stay unchanged.
            if (clientToServerMaxSize > 50)
            {
                clientToServerMaxSize = clientToServerMaxSize - 50;
            }

            return true;
        }


        /// <summary>
        /// Returns null because this thread uses the pipe and has no network client.
        /// </summary>
        protected override IClient GetNetworkClient()
        {
            return null;
        }

        /// <summary>
        /// Returns null for the same reason: there is no network stream of this thread's own.
        /// </summary>
        protected override System.Net.Sockets.NetworkStream GetNetworkStream()
        {
            return null;
        }

        // The CIP threads reach the controller through the communication server's pipe
        // (IDeviceConnect); like IsaComCipCmgThread they have no socket of their own.
        protected override uint GetNetworkHeaderSize() {
            throw new System.NotSupportedException();
        }

        protected override uint GetNetworkFooterSize() {
            throw new System.NotSupportedException();
        }

        protected override uint GetNetworkServerToClientMinSize() {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// These socket-level connect and write paths are not used by this class, and a call to any
        /// of them throws NotSupportedException.
        /// </summary>
        protected override bool OpenConnection(string host, int port, AsyncCallback requestCallback, object state) {
            throw new System.NotSupportedException();
        }

        protected override IAsyncResult BeginConnect(string host, int port, AsyncCallback requestCallback, object state) {
            throw new System.NotSupportedException();
        }

        protected override bool Connect(string host, int port) {
            throw new System.NotSupportedException();
        }

        protected override void Write(IConnectionProvider connectionProvider, byte[] buffer, int offset, int size) {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Both access calls throw, so no base-class step that needs this REST access works on a
        /// CIP thread.
        /// </summary>
        protected override bool GetIxlRestAccess(EtcpRequestCode theRequest) {
            throw new System.NotSupportedException();
        }

        protected override bool ReleaseIxlRestAccess() {
            throw new System.NotSupportedException();
        }



        /// <summary>
        /// Downloads the network configuration file in chunks through an abort, a prepare, a series
        /// of packets and a link. It returns true only if every step after the abort succeeds.
        /// </summary>
        protected override bool DownloadNetworkTable(IsaRequest theRequest)
        {

            // Refuses the download when Form1 reports that the OPC redistributable is not
            // installed.
            if (Form1.opcRedistributableInstalled == false)
            {
                Form1.OPCLog.Error("IsaComCipIxdThread: IP:" + hostName + " Res:" + resourceNumber + ", Cannot Download NetRouting, OPC Foundation redistributable not installed");
                return false;
            }

            // Only a manager reporting TargetCodeType 1 is allowed. Any other value logs an error
            // and fails.
            if (myCmgThread.ResInfo.TargetCodeType != 1)
            {
                Form1.OPCLog.Error("IsaComCipIxdThread: IP:" + hostName + " Res:" + resourceNumber + ", Cannot Download NetRouting, Target is not in TIC code mode");
                return false;
            }


            // An abort is sent first and its result is ignored. A new prepare then starts from a
            // clean download state.
            CipDownloadAbort abort = new CipDownloadAbort();
            abort.SendDownloadAbort(MyNetStream, netRd, notificationID);
            Form1.OPCLog.Info("IsaComCipIxdThread: DownloadNetRouting ABORT sent, hostName:" + hostName);

            // The request data holds a folder, with NUL padding removed. For "D:\Proj" and
            // configName "Cfg", the file becomes "D:\Proj\Cfg_NetworkConf.xtc".
            String projectFile = (string)theRequest.Value.Data;
            if (projectFile.Contains("\0"))
            {
                projectFile = projectFile.Replace("\0", "");
            }

            projectFile += "\\";
            String filePath = configName;
            filePath += "_NetworkConf.xtc";

            projectFile += filePath;


            System.IO.FileInfo newFile = new System.IO.FileInfo(projectFile);

            bool downloadConfigOK = false;
            CipDownloadPrepare prepa = new CipDownloadPrepare();

            // A missing file skips the prepare and the later steps, and the method returns false.
            if (newFile.Exists)
            {
                // The prepare sends the total file length, and its reply supplies MaxPacketSize,
                // the chunk limit used below.
                if (!prepa.SendDownloadPrepare(MyNetStream, netRd, (uint)newFile.Length, notificationID))
                {
                    Form1.OPCLog.Error("IsaComCipIxdThread: DownloadNetRouting : DOWNLOAD PREPARE ERROR: " + prepa.RetCheck);
                }
                else
                {
                    downloadConfigOK = true;
                    Form1.OPCLog.Info("IsaComCipIxdThread: DownloadNetRouting PREPARE sent, hostName:" + hostName);
                }
            }
            else
            {
                Form1.OPCLog.Error("IsaComCipIxdThread: DOWNLOAD ROUTING TABLE ERROR, net file not found:" + projectFile);
            }

            bool downloadPacketOk = false;
            if (downloadConfigOK)
            {
                bool noErrorDownloadConfig = false;
                // byteOffset and byteRemain track progress through the file, and byteSize is the
                // current chunk length.
                uint byteOffset = 0, byteRemain = (uint)newFile.Length, byteSize = 0, fileDownloadPacketMaxsize = prepa.MaxPacketSize;

                // The whole file is loaded into memory before any packet is sent.
                byte[] bytesFile = new byte[newFile.Length];

                BinaryReader newFileRdr = new BinaryReader(newFile.OpenRead());
                newFileRdr.Read(bytesFile, 0, (int)newFile.Length);

                // The ArrayList copy allows CopyTo with a start offset for each chunk.
                ArrayList arrayDataFile = new ArrayList(bytesFile);
                CipDownloadConfigPacket packetRequest = new CipDownloadConfigPacket();

                // Update target name in the Application Log folder
                myCmgThread.CurrentDownloadedProjectFileName = filePath;
                myCmgThread.CurrentDownloadedProjectFilePercent = 0;

                while (byteRemain > 0)
                {
                    // Each chunk is the smaller of the two limits unless the remainder fits both.
                    // For a 2500-byte file with limits 950 and 1024, chunks are 950, 950 and 600
                    // at offsets 0, 950 and 1900.
                    if (byteRemain > clientToServerMaxSize || byteRemain > fileDownloadPacketMaxsize)
                    {
                        byteSize = System.Math.Min(clientToServerMaxSize, fileDownloadPacketMaxsize);
                    }
                    else
                    {
                        byteSize = byteRemain;
                    }

                    byte[] bytesReadConfigFile = new byte[byteSize];

                    arrayDataFile.CopyTo((int)byteOffset, bytesReadConfigFile, 0, (int)byteSize);

                    // Each packet carries its byte offset so the target can place the chunk.
                    if (!packetRequest.SendDownloadConfigPacket(MyNetStream, netRd, byteOffset, bytesReadConfigFile, notificationID))
                    {
                        // A failed packet ends the loop by zeroing the remainder. Setting the flag
                        // to true makes downloadPacketOk false below, despite the flag's name.
                        byteRemain = 0;
                        noErrorDownloadConfig = true;
                        Form1.OPCLog.Error("IsaComCipIxdThread: DownloadNetRouting : DOWNLOAD CONFIG PACKET ERROR: " + packetRequest.RetCheck);
                    }
                    else
                    {
                        byteRemain = byteRemain - byteSize;
                        byteOffset = byteOffset + byteSize;
                        Form1.OPCLog.Info("IsaComCipIxdThread: DownloadNetRouting PACKET sent, hostName:" + hostName);

                        // Progress is bytes sent over file length. In the 2500-byte example this
                        // gives about 38, 76 and 100.
                        myCmgThread.CurrentDownloadedProjectFilePercent = ((float)byteOffset / newFile.Length) * 100;
                    }
                }

                downloadPacketOk = (!noErrorDownloadConfig);

                // The file reader is closed only on this path, after all packets are sent or the
                // sending stops.
                newFileRdr.Close();
            }

            // Send the download link request only if no error reported with prepare or download packet requests
            bool downloadOk = false;
            // The link request is sent only if the prepare and every packet succeeded.
            if (downloadPacketOk)
            {
                CipDownloadLink link = new CipDownloadLink();
                if (!link.SendDownloadLink(MyNetStream, netRd, notificationID))
                {
                    // ISA_RC_BADTGTNAME is logged as a project target name that does not match the
                    // target's own name. Any other failure is logged with its return check.
                    if (link.RetCheck == IsaReturnedCheck.ISA_RC_BADTGTNAME)
                    {
                        Form1.OPCLog.Error("IsaComCipIxdThread: DownloadNetRouting : Project target name: " + myCmgThread.TargetName + " not the same as the target one");
                    }
                    else
                    {
                        Form1.OPCLog.Error("IsaComCipIxdThread: DownloadNetRouting : LINK DOWNLOAD ERROR: " + link.RetCheck);
                    }
                }
                else
                {
                    downloadOk = true;
                }
            }

            // The result is true only if the link was accepted. Run then sets the request's
            // quality to GOOD or BAD from it.
            return downloadOk;
        }


    }
}
