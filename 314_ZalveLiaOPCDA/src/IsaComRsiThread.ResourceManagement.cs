/*
 * Handles the client requests a target connection thread receives for system events, resource
 * lifecycle, custom commands, storage cleanup, user file download, cached resource information,
 * network table download and passwords. Each handler builds one or more Rsi* messages and sends
 * them over myRsiStream/netRd. Most messages go to the CMG (resNumber_CMG, rsiChannelNumber_CMG);
 * some go to the IXD, or to a resource's own number and channel. The outcome is written back into
 * theRequest.Value as a ValueQT with GOOD or BAD quality, and most handlers also return an
 * EnumResultCode. The handlers share state with the rest of the class: the
 * resourcesLaunch/resourcesKill maps and their resCreatedEvent/resKilledEvent signals,
 * resourcesRsiChannel, resourcesInfoCache, the target password flags and resourcesPasswordToSet.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Softing.OPCToolbox;

namespace ZalveLia.OPC.DA
{
    internal partial class IsaComRsiThread : IsaComThread
    {
        //#########################################################
        //             System Events Management
        //#########################################################

        private void ExecuteGetSystemEvents(IsaRequest theRequest)
        {
            // Becomes false only when a send inside the fetch loop fails; formatting and the GOOD
            // reply are then skipped, and theRequest keeps the BAD value set in the loop.
            bool eventsAreGood = true;

            //check if event descriptor is loaded
            if (myEventDescriptor != null)
            {
                // A descriptor whose file did not load, or a null descriptor, ends the method
                // before anything is sent; theRequest.Value is left untouched, and only the first
                // case is logged.
                if (myEventDescriptor.FileOK == false)
                {
                    Form1.OPCLog.Error("isaComRsiThread: GET EVENT LIST ERROR: No event descriptor file loaded");
                    return;
                }
            }
            else
            {
                //equivalent to failure
                return;
            }

            //get all events since last check
            UInt32 calc;
            // Payload budget for one reply: the maximum server-to-client size minus the network
            // header and footer sizes. For example, a maximum of 1024 with a 16-byte header and a
            // 4-byte footer gives 1004.
            calc = serverToClientMaxSize;
            calc -= this.GetNetworkHeaderSize();
            calc -= this.GetNetworkFooterSize();

            RsiGetEventList myGetEvent = new RsiGetEventList(calc);
            // Repeats the request until the target reports no events remaining. The EventList
            // formatted below is read from this same object once the loop ends.
            do
            {
                if (!myGetEvent.SendGetEventList(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG))
                {
                    Form1.OPCLog.Error("isaComRsiThread: GET EVENT LIST ERROR: " + myGetEvent.RetCheck);
                    // Keeps the data the client wrote and only downgrades the quality to BAD.
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                    eventsAreGood = false;
                }
            } while (myGetEvent.EventCountRemaining > 0);

            if (eventsAreGood == true)
            {
                // Runs only when every batch was fetched. It combines the raw events with the
                // event descriptor and the project's resources.
                if (this.FormatSystemEvents(theRequest, myGetEvent.EventList, myEventDescriptor, resourcesInProject) == false)
                {
                    Form1.OPCLog.Error("isaComRsiThread: FORMAT EVENT LIST ERROR");
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                    return;
                }
                else
                {
                    Log.InfoFine(Form1.OPCLog, "isaComRsiThread: Got and format System Events successfully");
                }

                //out successfully as memory item value
                string temp = ""; //EVENT REPLY has to be empty when written to client
                // On success the stored value becomes an empty string, not the formatted events.
                theRequest.Value = new ValueQT(temp, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
            }

            return;
        }

        #region Resource Management

        //#########################################################
        //             Resources Management
        //#########################################################

        private EnumResultCode ExecuteCreateResource(IsaRequest theRequest)
        {
            EnumResultCode addResult = EnumResultCode.S_OK;
            RsiLaunchResource myLaunchResource = new RsiLaunchResource();

            // An unboxing cast, so Data must hold a boxed UInt16; any other type throws
            // InvalidCastException, and this method does not catch it.
            UInt16 resourceNumberToLaunch = (UInt16)theRequest.Value.Data;
            string parameter = "";

            // The launch is sent to the CMG with an empty parameter string.
            if (myLaunchResource.SendLaunchResource(myRsiStream, netRd, resourceNumberToLaunch,
                                                    parameter, resNumber_CMG, rsiChannelNumber_CMG))
            {
                //use cast to numeric (same as value transfer)
                Form1.OPCLog.Info("isaComRsiThread: Launched successfully resource: " + resourceNumberToLaunch);
                theRequest.Value = new ValueQT(0, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);

                // The launch is recorded only after the target accepts it. The kill flag is
                // cleared so a later kill is seen as a fresh one, and resCreatedEvent wakes any
                // thread waiting for a new resource.
                resourcesLaunch[resourceNumberToLaunch] = true;
                resourcesKill[resourceNumberToLaunch] = false;
                resCreatedEvent.Set();
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: LAUNCH RESOURCE ERROR: " + myLaunchResource.RetCheck);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                addResult = EnumResultCode.E_FAIL;
            }

            return addResult;
        }


        private EnumResultCode ExecuteKillResource(IsaRequest theRequest)
        {
            EnumResultCode addResult = EnumResultCode.S_OK;

            // Same unboxing rule as in ExecuteCreateResource: Data must be a boxed UInt16.
            UInt16 resourceNumberKill = (UInt16)theRequest.Value.Data;

            // Find out if the shared memory from this resource must be closed or not
            // and if it must be closed, find out the right sm channel 
            if (resourcesKill.ContainsKey(resourceNumberKill) && resourcesLaunch.ContainsKey(resourceNumberKill))
            {
                // The maps are updated and resKilledEvent is signalled before the stop-dialog and
                // disconnect messages go out.
                resourcesKill[resourceNumberKill] = true;
                resourcesLaunch[resourceNumberKill] = false;
                
                resKilledEvent.Set();

                // Send the STOP DIALOG Message
                if (this.SendStopDialogRequest(myRsiStream, netRd, resourceNumberKill, (UInt16)resourcesRsiChannel[resourceNumberKill]) == false)
                {
                    Form1.OPCLog.Error("IsaComRsiThread : COULD NOT stop a dialog with resource " + resourceNumberKill);
                }
                else
                {
                    Log.InfoFine(Form1.OPCLog,"IsaComRsiThread : STOP DIALOG successfully with resource " + resourceNumberKill);
                }

                // Send the RSI DISCONNECT request
                RsiDisconnect disconnect = new RsiDisconnect();
                // The disconnect result is not checked; the log line is written either way.
                disconnect.SendDisconnect(myRsiStream, netRd, resourceNumberKill, (UInt16)resourcesRsiChannel[resourceNumberKill]);
                Log.InfoFine(Form1.OPCLog, "IsaComRsiThread : RSI DISCONNECTED with resource " + resourceNumberKill);
                
                // Reset the RSI Channel number of this resource
                resourcesRsiChannel[resourceNumberKill] = (UInt16)0xFFFF;
            }

            bool badTermination = false;
            RsiTerminateResource myTerminateResource = new RsiTerminateResource();
            // Terminate goes to the CMG whether or not the resource was tracked in the maps above.
            if (myTerminateResource.SendTerminateResource(myRsiStream, netRd, resourceNumberKill, resNumber_CMG, rsiChannelNumber_CMG))
            {
                Form1.OPCLog.Info("isaComRsiThread: Terminate command sent successfully to R: " + resourceNumberKill);
                theRequest.Value = new ValueQT(0, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
            }
            else
            {
                // A failed terminate marks the value BAD and returns E_FAIL.
                Form1.OPCLog.Error("isaComRsiThread: TERMINATE RESOURCE : "+ resourceNumberKill+", ERROR : " + myTerminateResource.RetCheck);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                addResult = EnumResultCode.E_FAIL;
                badTermination = true;
            }

            //for xbtgmicro, wait and check if resource is killed ... 
            if (!badTermination)
            {
                UInt32 calc;
                // Same reply budget as for the event list: maximum size minus header and footer.
                calc = serverToClientMaxSize;
                calc -= this.GetNetworkHeaderSize();
                calc -= this.GetNetworkFooterSize();
                RsiGetActiveResourceList myGetList = new RsiGetActiveResourceList(calc);
                
                DateTime startRead = DateTime.UtcNow;
                TimeSpan elapsedTime = DateTime.UtcNow - startRead;

                bool killOk = false;
                // Polls about every 200 ms for up to 5000 ms, about 25 requests at most. The sleep
                // comes after the check, so even a resource that is already gone costs one 200 ms
                // pause before the loop exits.
                while (!killOk && elapsedTime.TotalMilliseconds < 5000)
                {
                    if (!myGetList.SendGetActiveResourceList(myRsiStream, netRd, resNumber_CMG, 
                                                             rsiChannelNumber_CMG))
                    {
                        Form1.OPCLog.Error("isaComRsiThread: Could not get list of active resource, ERROR: " + myGetList.RetCheck);
                        theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                        addResult = EnumResultCode.E_FAIL;
                        // Leaves the loop with killOk still false, so the block below also runs
                        // and logs that the resource is still running.
                        break; //out of while
                    }
                    UInt16[] activeRes = myGetList.ActiveResourceList;
                    // The kill counts as done once the resource number no longer appears in the
                    // active list.
                    killOk = !activeRes.Contains(resourceNumberKill);

                    System.Threading.Thread.Sleep(200);
                    elapsedTime = DateTime.UtcNow - startRead;
                }

                // A resource still listed after the time limit gives BAD and E_FAIL, even though
                // the terminate command was accepted.
                if(!killOk)
                {
                    Form1.OPCLog.Error("isaComRsiThread: Resource is still running after a terminate try for R: " + resourceNumberKill);
                    theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                    addResult = EnumResultCode.E_FAIL;
                }
            }

            return addResult;
        }


        private EnumResultCode ExecuteRemoveResource(IsaRequest theRequest)
        {
            EnumResultCode addResult = EnumResultCode.S_OK;
            RsiRemoveResource myRemoveResource = new RsiRemoveResource();

            // Same unboxing rule: Data must be a boxed UInt16 resource number.
            UInt16 resourceNumberToRemove = (UInt16)theRequest.Value.Data;

            // A single remove message to the CMG; the resource maps are not touched here.
            if (myRemoveResource.SendRemoveResource(myRsiStream, netRd, resourceNumberToRemove,
                                                     resNumber_CMG, rsiChannelNumber_CMG))
            {
                //use cast to numeric (same as value transfer)
                Form1.OPCLog.Info("isaComRsiThread: Removed successfully resource: " + resourceNumberToRemove);
                theRequest.Value = new ValueQT(0, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: REMOVE RESOURCE ERROR: " + myRemoveResource.RetCheck);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                addResult = EnumResultCode.E_FAIL;
            }

            return addResult;
        }

        #endregion Resource Management


        //#########################################################
        //             CMG And Target Management 
        //#########################################################

        #region General Commands

        //#########################################################
        //                 Custom
        //#########################################################

        private EnumResultCode ExecuteCustomCommand(IsaRequest theRequest)
        {
            // Never changed below, so this method always returns S_OK; the real outcome is
            // reported through theRequest.Result.
            EnumResultCode addResult = EnumResultCode.S_OK;

            String paramsFromClient = (String)theRequest.Value.Data;
            String tempString = "BadFood";
            UInt32 commandNumberToSend = 0;
            // At most four parameters are sent; slots the client does not fill stay 0.
            UInt32[] commandParams = new UInt32[4]; // Max 4 params
            bool paramsOk = true;

            // parse custom query string, splits into commandNumber and N commandParams
            if (paramsFromClient.Contains("C="))
            {
                // Cuts everything up to the first '=' in the string, which is not necessarily the
                // one in "C=".
                paramsFromClient = paramsFromClient.Remove(0, (paramsFromClient.IndexOf("=") + 1));
                if (paramsFromClient.Contains(","))
                {
                    tempString = paramsFromClient.Remove(paramsFromClient.IndexOf(","));
                    paramsOk = UInt32.TryParse(tempString, out commandNumberToSend);
                }
                else
                {
                    paramsOk = UInt32.TryParse(paramsFromClient, out commandNumberToSend);
                }
                int commandParamCount = 0;
                // Each pass drops text up to the next comma and parses the next field. A trailing
                // comma ("C=5,") or an empty field ("C=5,,2") leaves an empty string, which
                // TryParse rejects.
                while(paramsOk && paramsFromClient.Contains(","))
                {
                    // A fifth parameter, as in "C=1,1,2,3,4,5", rejects the whole command and
                    // nothing is sent.
                    if (commandParamCount >= commandParams.Length)
                    {
                        paramsOk = false;
                        break;
                    }
                    paramsFromClient = paramsFromClient.Remove(0, (paramsFromClient.IndexOf(",") + 1));
                    if (paramsFromClient.Contains(","))
                    {
                        tempString = paramsFromClient.Remove(paramsFromClient.IndexOf(","));
                        paramsOk = UInt32.TryParse(tempString, out commandParams[commandParamCount]);
                        commandParamCount ++;
                    }
                    else
                    {
                        paramsOk = UInt32.TryParse(paramsFromClient, out commandParams[commandParamCount]);
                        commandParamCount++;
                    }
                } 
            }



            // Rejected input is logged and marked BAD, and no command is sent.
            if (!paramsOk)
            {
                Form1.OPCLog.Error("isaComRsiThread: " + hostName + ", Invalid custom command parameters");
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                theRequest.Result = EnumResultCode.E_FAIL;
            }
            else if (lastCustomCommandResults.SendCustomCommand(myRsiStream, netRd, commandNumberToSend,
                                                           commandParams, resNumber_CMG, rsiChannelNumber_CMG))
            {
                Form1.OPCLog.Info("isaComRsiThread: " + hostName + ", Sent custom command successfully");

                String temp = "";
                theRequest.Value = new ValueQT(temp, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
                theRequest.Result = EnumResultCode.S_OK;
            }
            else
            {
                // A send failure is marked BAD but, unlike a parse failure, is not logged here.
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                theRequest.Result = EnumResultCode.E_FAIL;
            }

            // This handler finishes its own queue entry. It sets the command status to IDLE,
            // completes the request and removes index 0, which assumes theRequest is the head of
            // opcRequestVarList.
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            theRequest.Complete();
            opcRequestVarList.RemoveAt(0);
            return addResult;
        }

        //#########################################################
        //                 Storage Cleanup
        //#########################################################

        private EnumResultCode ExecuteStorageCleanup(IsaRequest theRequest)
        {
            EnumResultCode addResult = EnumResultCode.S_OK;
            RsiStorageCleanup myRequest = new RsiStorageCleanup();

            // A single cleanup message to the CMG; the value is 0 with GOOD or BAD quality.
            if (myRequest.SendStorageCleanup(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG))
            {
                Form1.OPCLog.Info("isaComRsiThread: Resource Storage Cleanup");
                theRequest.Value = new ValueQT(0, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: Resource Storage Cleanup ERROR: " + myRequest.RetCheck);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                addResult = EnumResultCode.E_FAIL;
            }

            return addResult;
        }

        //#########################################################
        //                 Download User Files
        //#########################################################


        private EnumResultCode ExecuteDownloadUserFiles(IsaRequest theRequest)
        {
            EnumResultCode addResult = EnumResultCode.S_OK;

            // Targets whose targetRdcc is below 7 are refused with a warning, and nothing is sent.
            if (targetRdcc >= 7)
            {
                if (this.DownloadUserFiles(theRequest, resNumber_CMG, rsiChannelNumber_CMG))
                {
                    // Success is reported with the string "empty", whereas the event reply above
                    // uses "".
                    String tempString = "empty"; //reply has to be empty when written to client
                    theRequest.Value = new ValueQT(tempString, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
                }
                else
                {
                    Form1.OPCLog.Error("isaComRsiThread: Downloaded User Files ERROR");
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                    addResult = EnumResultCode.E_FAIL;
                }
             }
            else
            {
                Form1.OPCLog.Warn("isaComRsiThread: Downloaded User Files ERROR, target too old");
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
                addResult = EnumResultCode.E_FAIL;
            }
            return addResult;
        }

        #endregion General Commands

        //#########################################################
        //             Resource Infos Management
        //#########################################################

        #region Resource Infos Management

        private EnumResultCode ExecuteSaveResourceCode(IsaRequest theRequest)
        {
            EnumResultCode addResult = EnumResultCode.S_OK;

            bool error = false;

            // The resource number comes from the address space element the client wrote to, not
            // from the request data.
            UInt16 resNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

            // The channel lookup is outside the try block, so any exception it throws leaves the
            // method uncaught.
            UInt16 resRsiChannelIndex = (UInt16)resourcesRsiChannel[resNumber];

            try
            {
                // The CRC must be a boxed UInt32. A wrong type throws InvalidCastException, which
                // the catch below turns into BAD, E_FAIL and a mini dump.
                UInt32 resourceCrc = (UInt32)theRequest.Value.Data;

                RsiResourceSaveCode mySaveCode = new RsiResourceSaveCode();
                // Sent on the resource's own number and channel, not through the CMG.
                if (!mySaveCode.SendResourceSaveCode(myRsiStream, netRd, resNumber, resRsiChannelIndex, resourceCrc))
                {
                    Form1.OPCLog.Error("IsaComResThread: R:" + resNumber + ", Save Resource Code Error: " + mySaveCode.RetCheck);
                    error = true;
                }
              }
            catch (Exception ex)
            {
                Form1.OPCLog.Error("IsaComResThread: R:" + resNumber + ", Save Resource Code Error", ex);
                error = true;
                addResult = EnumResultCode.E_FAIL;
                OpcCrashDump.CreateMiniDump(this.ToString() + "6");
            }

            if (error)
            {
                // Both a rejected send and an exception end here with the string "Error" at BAD
                // quality.
                String str = "Error"; 
                theRequest.Value = new ValueQT(str, EnumQuality.BAD, DateTime.UtcNow);
                addResult = EnumResultCode.E_FAIL;
            }
            else
            {
                String tempString = "empty"; //reply has to be empty 
                theRequest.Value = new ValueQT(tempString, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
                Log.InfoFine(Form1.OPCLog, "IsaComResThread: R:" + resNumber + ", Save Resource Code successfully");
            }

            // Sets the command status to IDLE but, unlike ExecuteCustomCommand, neither completes
            // the request nor removes it from the queue.
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return addResult;
        }

        #region Get Stored Resource Info

        private void ExecuteGetStoredCrc(IsaRequest theRequest)
        {
            UInt16 resNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

            // Only resource numbers that have an entry in resourcesInfoCache are served; any other
            // number gets 0 at BAD quality.
            if (resourcesInfoCache.Contains(resNumber))
            {
                ResourceInfoCache resourceInfoCached = (ResourceInfoCache)resourcesInfoCache[resNumber];
                bool error = false;
                // The target is queried only when the cached entry has expired. Otherwise the
                // cached CRC is returned with no network traffic.
                if (resourceInfoCached.IsExpired())
                {
                    RsiResourceGetInfo myRequest = new RsiResourceGetInfo();

                    //RsiLayerComment: No values checking here
                    if (!myRequest.SendResourceGetInfo(myRsiStream, netRd, resNumber, resNumber_CMG, rsiChannelNumber_CMG))
                    {
                        // On failure the cache entry is not updated, and the BAD value set here is
                        // left in place because the GOOD branch below is skipped.
                        theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + resNumber + ", Get RESOURCE INFO ERROR: " + myRequest.RetCheck);
                        error = true;
                    }
                    else
                    {
                        // A successful reply refreshes the shared cache entry, so the date and
                        // version handlers that follow can reuse it until it expires.
                        resourceInfoCached.UpdateContent(myRequest);
                    }
                }

                if (!error)
                {
                    theRequest.Value = new ValueQT(resourceInfoCached.ResourceCrc, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
                }
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: Unknown Resource Number : " + resNumber);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
            }
        }

        private void ExecuteGetStoredDate(IsaRequest theRequest)
        {
            UInt16 resNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

            // Same cache-then-query pattern as ExecuteGetStoredCrc; only the value returned
            // differs.
            if (resourcesInfoCache.Contains(resNumber))
            {
                ResourceInfoCache resourceInfoCached = (ResourceInfoCache)resourcesInfoCache[resNumber];
                bool error = false;
                if (resourceInfoCached.IsExpired())
                {
                    RsiResourceGetInfo myRequest = new RsiResourceGetInfo();

                    //RsiLayerComment: No values checking here
                    if (!myRequest.SendResourceGetInfo(myRsiStream, netRd, resNumber, resNumber_CMG, rsiChannelNumber_CMG))
                    {
                        theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + resNumber + ", Get RESOURCE INFO ERROR: " + myRequest.RetCheck);
                        error = true;
                    }
                    else
                    {
                        resourceInfoCached.UpdateContent(myRequest);
                    }
                }

                if (!error)
                {
                    //format date and write to client
                    DateTime dateFormated = TIME_T_REF.AddSeconds((double)resourceInfoCached.CompileDate);
                    theRequest.Value = new ValueQT(dateFormated, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
                }
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: Unknown Resource Number : " + resNumber);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
            }

        }

        private void ExecuteGetStoredVersion(IsaRequest theRequest)
        {
            UInt16 resNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

            // Same cache-then-query pattern as ExecuteGetStoredCrc, returning the cached compile
            // version instead.
            if (resourcesInfoCache.Contains(resNumber))
            {
                ResourceInfoCache resourceInfoCached = (ResourceInfoCache)resourcesInfoCache[resNumber];
                bool error = false;
                if (resourceInfoCached.IsExpired())
                {
                    RsiResourceGetInfo myRequest = new RsiResourceGetInfo();

                    //RsiLayerComment: No values checking here
                    if (!myRequest.SendResourceGetInfo(myRsiStream, netRd, resNumber, resNumber_CMG, rsiChannelNumber_CMG))
                    {
                        theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("isaComRsiThread: R:" + resNumber + ", Get RESOURCE INFO ERROR: " + myRequest.RetCheck);
                        error = true;
                    }
                    else
                    {
                        resourceInfoCached.UpdateContent(myRequest);
                    }
                }

                if (!error)
                {
                    theRequest.Value = new ValueQT(resourceInfoCached.CompileVersion, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
                }
            }
            else
            {
                Form1.OPCLog.Error("isaComRsiThread: Unknown Resource Number : " + resNumber);
                theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
            }
        }

        #endregion Get Stored Resource Infos

        #endregion Resource Infos Management

        //#########################################################
        //                 Network Management
        //#########################################################

        private EnumResultCode ExecuteDownloadNetworkConf(IsaRequest theRequest)
        {
            // The network table is sent through the IXD resource and channel rather than the CMG.
            if (this.DownloadNetworkTable(theRequest, resNumber_IXD, rsiChannelNumber_IXD))
            {
                // Success stores a null value at GOOD quality.
                theRequest.Value = new ValueQT(null, EnumQuality.GOOD | EnumQuality.GOOD, DateTime.UtcNow);
                Form1.OPCLog.Info("isaComRsiThread: DownloadNetRouting table successfully");

                return EnumResultCode.S_OK;
            }
            else
            {
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);

                // Failure keeps the client data at BAD quality and returns E_OPC_BADTYPE rather
                // than E_FAIL.
                return EnumResultCode.E_OPC_BADTYPE;
            }
        }

        //#########################################################
        //                 Security Management
        //#########################################################

        private EnumResultCode ExecuteChangePassword(IsaRequest theRequest)
        {
            EnumResultCode addResult = EnumResultCode.S_OK;
            String paramsFromClient = (String)theRequest.Value.Data;
            String password;
            String oldPassword;

            // Get the password informations
            bool ok = GetOldAndNewPassword(paramsFromClient, out oldPassword, out password);

            if (ok)
            {
                try
                {
                    RsiPasswordChange myRequest = new RsiPasswordChange();
                    // The change goes to the CMG first; the IXD is only sent a check afterwards.
                    if (myRequest.SendPasswordChange(myRsiStream, netRd, password, oldPassword, resNumber_CMG, rsiChannelNumber_CMG))
                    {
                        Form1.OPCLog.Info("isaComRsiThread: Change Password OK to CMG");

                        // Check Password for the first time if we did not check the password yet
                        if (targetAccessGranted == false)
                        {
                            targetAccessGranted = true;
                            this.GetTargetInformation();
                        }

                        // The stored password and protection flag change only when the CMG
                        // accepts. An empty new password turns protection off.
                        targetPassword = password;
                        if (password.Length != 0)
                        {
                            targetIsPasswordProtected = true;
                        }
                        else
                        {
                            targetIsPasswordProtected = false;
                        }
                    }
                    else
                    {
                        // A target that rejects the request as invalid is treated as not
                        // supporting passwords: a warning is logged and the result stays S_OK.
                        if (myRequest.RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                        {
                            Form1.OPCLog.Warn("IsaComRsiThread: Target does not support Password, cannot change it");
                        }
                        else
                        {
                            Form1.OPCLog.Error("isaComRsiThread: , CHANGE PASSWORD ERROR: " + myRequest.RetCheck);
                            addResult = EnumResultCode.E_FAIL;
                        }
                    }


                    // Send to the IXD a check Password if necessary
                    if (targetIsPasswordProtected)
                    {
                        RsiPasswordCheck myCheck = new RsiPasswordCheck();
                        if (myCheck.SendPasswordCheck(myRsiStream, netRd, password, resNumber_IXD, rsiChannelNumber_IXD))
                        {
                            Form1.OPCLog.Info("isaComRsiThread: Set Password OK to IXD");
                        }
                        else
                        {
                            if (myCheck.RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                            {
                                Form1.OPCLog.Warn("IsaComRsiThread: Target does not support Password");
                            }
                            else
                            {
                                Form1.OPCLog.Error("isaComRsiThread:  SET PASSWORD ERROR: " + myCheck.RetCheck);
                                addResult = EnumResultCode.E_FAIL;
                            }
                        }
                    }

                    // Every project resource is marked to receive the password, whatever the
                    // outcome of the two sends above.
                    foreach (ResourceDescriptor res in resourcesInProject)
                    {
                        resourcesPasswordToSet[res.ResNumber] = true;
                    }
                }
                catch (Exception ex)
                {
                    // An exception is logged and dumped but leaves addResult as it was before the
                    // throw.
                    Form1.OPCLog.Error("isaComRsiThread: Could not set password", ex);
                    OpcCrashDump.CreateMiniDump(this.ToString() + "9");
                }
            }

            return addResult;
        }

        private EnumResultCode ExecuteCheckPassword(IsaRequest theRequest)
        {
            EnumResultCode addResult = EnumResultCode.S_OK;

            RsiPasswordCheck myRequest = new RsiPasswordCheck();

            String paramsFromClient = (String)theRequest.Value.Data;

            // Remove empty char
            paramsFromClient = paramsFromClient.Replace("\0", "");

            // The first check goes to the CMG; its success grants access just as a password change
            // does.
            if (myRequest.SendPasswordCheck(myRsiStream, netRd, paramsFromClient, resNumber_CMG, rsiChannelNumber_CMG))
            {
                Form1.OPCLog.Info("isaComRsiThread: Set Password OK to CMG");

                // Check Password for the first time if we did not check the password yet
                if (targetAccessGranted == false)
                {
                    targetAccessGranted = true;
                    this.GetTargetInformation();
                }

                //set Target to protected if not blank password
                if (paramsFromClient.Length != 0)
                {
                    targetIsPasswordProtected = true;
                    targetPassword = paramsFromClient;
                }
            }
            else
            {
                if (myRequest.RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                {
                    Form1.OPCLog.Warn("IsaComRsiThread: Target does not support Password");
                }
                else
                {
                    Form1.OPCLog.Warn("isaComRsiThread: , CHECK PASSWORD FAILURE: " + myRequest.RetCheck);
                    addResult = EnumResultCode.E_FAIL;
                }
            }

            // Send to the IXD a check Password if necessary
            if (targetIsPasswordProtected)
            {
                // Reuses the same request object for the IXD, so RetCheck below reflects this
                // second send only.
                if (myRequest.SendPasswordCheck(myRsiStream, netRd, paramsFromClient, resNumber_IXD, rsiChannelNumber_IXD))
                {
                    Form1.OPCLog.Info("isaComRsiThread: Set Password OK to IXD");
                    
                }
                else
                {
                    if (myRequest.RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                    {
                        Form1.OPCLog.Warn("IsaComRsiThread: Target does not support Password");
                    }
                    else
                    {
                        Form1.OPCLog.Warn("isaComRsiThread:  CHECK PASSWORD FAILURE: " + myRequest.RetCheck);
                        addResult = EnumResultCode.E_FAIL;
                    }
                }
            }

            // All project resources are marked to receive the password, even when both checks
            // failed.
            foreach (ResourceDescriptor res in resourcesInProject)
            {
                resourcesPasswordToSet[res.ResNumber] = true;
            }

            return addResult;
        }

    }//end class
}//end namespace
