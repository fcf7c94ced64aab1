/*
 * Runs resource-level commands against a target over the thread's network stream: setting the
 * cycle time, reading the call stack, saving code, setting and removing breakpoints, forcing SFC
 * transitions, single-stepping, and restoring, starting or stopping the resource. Each handler
 * first checks its gates, such as targetHasMatchedVersion, capability bits in resCapabilities and
 * the resRdcc level. It then builds an Etcp or ReadWriteRequest message, sends it with
 * MyNetStream, netRd and usually notificationID, logs the outcome and writes the result into
 * theRequest.Value with GOOD or BAD quality. Most handlers end by setting
 * opcRequestVarList.CommandStatus back to IDLE. Start, stop and restore also set
 * enterResStateMonitor when they succeed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ZalveLia.OPC;
using ZalveLia.OPC.DA;

using Softing.OPCToolbox;

namespace ZalveLia.OPC.DA
{
    internal abstract partial class IsaComResThread : IsaComThread
    {
        /// <summary>
        /// Writes a new cycle time, given as a float in theRequest.Value.Data, to fixed target
        /// variables in one batched write. The variables chosen depend on whether the value can go
        /// into the 16-bit millisecond-style variable. It returns S_OK whenever the version gate
        /// passes; a failed write shows up only as BAD quality on theRequest.Value. It never resets
        /// opcRequestVarList.CommandStatus.
        /// </summary>
        private EnumResultCode ExecuteSetCycleTime(IsaRequest theRequest)
        {
            // This early return leaves theRequest.Value unchanged.
            if (!this.targetHasMatchedVersion)
                return EnumResultCode.E_NOT_SUPPORTED;

            // Becomes true only when the target supports the 16-bit variable and the value passes
            // the range and fraction test below. The cycle time is then sent multiplied by 1000.
            bool data_16bit = false;
            //***************************SEQUENCE OF WRITING VARIABLES******************************
            bool capabilityGotten = false;
            bool cmg16BitSupported = false;
            // These three fixed variable addresses are also the Hashtable keys. Because they are
            // distinct, no branch below can trigger a duplicate-key exception from Hashtable.Add.
            uint cmg_onEnlenght_VA = 364;
            uint cmg_duration_VA = 268;
            uint cmg_onEnlenghtMSD_VA = 372;
            float newCycleTime = 0;
            // Maps each VA to its ReadWriteRequest. SendRequest sends the whole table in one
            // write.
            Hashtable vaToReadWrites = new Hashtable();
            ReadWriteRequest aRequest;
            // Capabilities are read from the CMG thread here, not from this.resCapabilities. If
            // they have not been fetched yet, nothing is written at all.
            if (this.myCmgThread.ResCapabilitiesGotten)
            {
                capabilityGotten = true;
                //get the capability for 16-bit jitter variable
                if ((this.myCmgThread.ResCapabilities & 0x00001000) != 0)
                {
                    cmg16BitSupported = true;
                }
            }
            //Check: is the new jitter too big to use 16-bit variable?
            newCycleTime = (float)theRequest.Value.Data;
            // Worked cases. With 2.5, the rounded value is 2, so hasFraction is true; 2.5 * 1000 =
            // 2500 < 32766, so the 16-bit path is used with 2500. With 3.0 there is no fraction,
            // so the value reverts to 3. With 40.5, 40500 is not below 32766, so it reverts to
            // 40.5.
            if (cmg16BitSupported)
            {
                float newCycleTimeRound = (float)Math.Round(newCycleTime);
                bool hasFraction = newCycleTimeRound != newCycleTime;
                newCycleTime = newCycleTime * 1000;
                // Both conditions are required. A whole number, even a small one, goes back to the
                // original value and the 32-bit duration path.
                if (newCycleTime < 32766 && hasFraction != false)
                    data_16bit = true;
                else
                    newCycleTime = (float)theRequest.Value.Data;
            }
            //put the "enable" and "duration" in the sequence
            if (capabilityGotten && cmg16BitSupported && data_16bit)
            {
                //Write "ON_ENLENGHT = TRUE"
                aRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaBool);
                // 16-bit path: the enable flag is set to true and the scaled value is written as a
                // DINT, for example 2500 for 2.5.
                aRequest.VA = cmg_onEnlenght_VA;
                aRequest.ValueBool = true;
                vaToReadWrites.Add(aRequest.VA, aRequest);
                //Write "ON_ENLENGHT_MSD= jitter"
                aRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaDint);
                aRequest.VA = cmg_onEnlenghtMSD_VA;
                aRequest.ValueInt32 = (int)newCycleTime;
                vaToReadWrites.Add(aRequest.VA, aRequest);
            }
            else if (capabilityGotten && cmg16BitSupported && !data_16bit)
            {
                //Write "ON_ENLENGHT = FALSE"
                aRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaBool);
                // The 16-bit variable is supported but not used. The enable flag is cleared so the
                // target reads the duration variable instead, and the cast to uint truncates: 40.5
                // becomes 40.
                aRequest.VA = cmg_onEnlenght_VA;
                aRequest.ValueBool = false;
                vaToReadWrites.Add(aRequest.VA, aRequest);
                //Write "Duration= jitter"
                aRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUdint);
                aRequest.VA = cmg_duration_VA;
                aRequest.ValueUInt32 = (uint)newCycleTime;
                vaToReadWrites.Add(aRequest.VA, aRequest);
            }
            else if (capabilityGotten)
            {
                //Write "Duration= jitter"
                aRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUdint);
                // The target lacks the 16-bit capability, so only the duration is written,
                // truncated by the uint cast.
                aRequest.VA = cmg_duration_VA;
                aRequest.ValueUInt32 = (uint)newCycleTime;
                vaToReadWrites.Add(aRequest.VA, aRequest);
            }
            // Without capabilities the table is empty, nothing is sent and theRequest.Value keeps
            // its incoming value, yet S_OK is still returned.
            if (capabilityGotten)
            {
                bool useWriteNoAlignment = false;
                // Bit 4 of this thread's own resCapabilities selects the unaligned write form for
                // SendRequest.
                if ((this.resCapabilities & 4u) != 0)
                {
                    useWriteNoAlignment = true;
                }
                //Now send all requests to target
                if (!this.myWriteRequest.SendRequest(this.MyNetStream, this.netRd, vaToReadWrites, useWriteNoAlignment))
                {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                        ", ExecuteSetCycleTime : WRITE ERROR with the target: " + myWriteRequest.RetCheck);
                    // The reported value is the int cast of what was sent: the scaled value (2500)
                    // on the 16-bit path, otherwise the truncated original.
                    theRequest.Value = new ValueQT((int)newCycleTime, EnumQuality.BAD,
                        DateTime.UtcNow);
                }
                else
                {
                    theRequest.Value = new ValueQT((int)newCycleTime, EnumQuality.GOOD,
                         DateTime.UtcNow);
                }
            }
            // S_OK is returned even after a write error; callers must look at the quality of
            // theRequest.Value.
            return EnumResultCode.S_OK;
        }

        /// <summary>
        /// Fetches the resource call stack page by page and formats each entry as readable text in
        /// one string value. Each entry's instance VA is resolved to a function-block name from
        /// myResInfo. Errors give the string "Error" with BAD quality, but the return code is still
        /// S_OK once the gates pass.
        /// </summary>
        private EnumResultCode ExecuteGetCallStack(IsaRequest theRequest)
        {
            if (!targetHasMatchedVersion)
                return EnumResultCode.E_NOT_SUPPORTED;

            // Bit 1 of resCapabilities marks debug support. The breakpoint and step handlers use
            // the same check.
            if ((this.resCapabilities & 1u) == 0)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                    ", Request GetCallStack is not supported by the target");
                return EnumResultCode.E_NOT_SUPPORTED;
            }

            bool hasError = false;
            // The page size given to EtcpDebugGetCallStack is the largest server-to-client message
            // minus the network header and footer, so each reply fits in one message.
            uint maxMsgLen = serverToClientMaxSize;
            maxMsgLen -= GetNetworkHeaderSize();
            maxMsgLen -= GetNetworkFooterSize();
            EtcpDebugGetCallStack theGetCallStack = new EtcpDebugGetCallStack(maxMsgLen);
            ushort startIndex = 0;
            // The first value is only used to enter the loop. After each page it is replaced with
            // the count still to fetch.
            ushort entryRemained = theGetCallStack.CallStackEntryMaxCountInLIst;
            String theResult = "";
            ushort entryCount;
            // RDCC >= 5 required
            if (resRdcc < 5)
                hasError = true;

            // A resRdcc below 5 sets hasError before the loop, so nothing is sent and the result
            // is "Error".
            while (entryRemained > 0 && !hasError)
            {
                if (!theGetCallStack.SendDebugGetCallStack(this.MyNetStream, this.netRd, startIndex, this.notificationID))
                {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                    ", Get CALL STACK ERROR: " + theGetCallStack.RetCheck);
                    entryRemained = 0;
                    hasError = true;
                }
                else
                {
                    // Reads exactly as many entries as the current reply reports, taking each one
                    // from NextCallStackEntry.
                    entryCount = theGetCallStack.CallStackEntryCountInList;
                    for (; entryCount > 0; entryCount--)
                    {
                        Str_call_stack callStackEntry = theGetCallStack.NextCallStackEntry;
                        // An instanceVA not found in the function-block list still produces an
                        // entry, with a placeholder text that names the VA.
                        Dictionary<uint, String> functionBlocks = myResInfo.FunctionBlockList;
                        String fbName = "No Function Block with VA = " + callStackEntry.instanceVA;
                        if (functionBlocks.ContainsKey(callStackEntry.instanceVA)) fbName = functionBlocks[callStackEntry.instanceVA];
                        theResult += "POU=";
                        theResult += callStackEntry.pouNumber.ToString();
                        theResult += ", ";
                        theResult += "VA=";
                        theResult += callStackEntry.instanceVA.ToString();
                        theResult += ", ";
                        theResult += "FB name=";
                        theResult += fbName;
                        theResult += ", ";
                        theResult += "SFC VA=";
                        theResult += callStackEntry.sfcVA.ToString();
                        theResult += ", ";
                        theResult += "code type=";
                        // A codeType of 1 is labelled TIC, and any other value is labelled C.
                        if (callStackEntry.codeType == 1)
                        {
                            theResult += "TIC";
                        }
                        else
                        {
                            theResult += "C";
                        }
                        theResult += ", ";
                    }
                    // Paging example: with a reported total of 7 and a first page of 5, startIndex
                    // becomes 5 and 2 remain. The next page returns 2, startIndex becomes 7, and
                    // since 7 <= 7 the loop stops.
                    startIndex += theGetCallStack.CallStackEntryCountInList;
                    // The remaining count is the reported total minus everything fetched so far.
                    // An empty page, or a total already reached, ends the loop.
                    entryRemained = (theGetCallStack.CallStackEntryCountInList == 0 || theGetCallStack.CallStackEntryTotalCount <= startIndex)
                        ? (ushort)0 : (ushort)(theGetCallStack.CallStackEntryTotalCount - startIndex);
                }
            }

            // Each entry ends with ", ", so a successful result carries a trailing separator. An
            // empty stack on the first page yields an empty string with GOOD quality.
            if (hasError)
            {
                String theResult2 = "Error";
                theRequest.Value = new ValueQT(theResult2, EnumQuality.BAD, DateTime.UtcNow);
            }
            else
            {
                theRequest.Value = new ValueQT(theResult, EnumQuality.GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                        ", Get Resource Call Stack successfully");
            }

            // Unlike the handlers below, this one leaves opcRequestVarList.CommandStatus
            // unchanged.
            return EnumResultCode.S_OK;
        }

        /// <summary>
        /// Sends a save-code command whose uint argument comes from theRequest.Value.Data. GOOD
        /// quality with "empty" means success. Any failure, whether a send error or an exception,
        /// returns E_NOT_SUPPORTED with "Error". No version or capability gate is applied.
        /// </summary>
        private EnumResultCode ExecuteSaveResourceCode(IsaRequest theRequest)
        {
            EnumResultCode retCode = EnumResultCode.S_OK;
            bool hasError = false;
            try
            {
                // The unboxing cast needs Data to be exactly a uint. Any other type throws
                // InvalidCastException, which the catch below handles.
                uint code = (uint)theRequest.Value.Data;
                EtcpResourceSaveCode theRes = new EtcpResourceSaveCode();
                if (!theRes.SendResourceSaveCode(this.MyNetStream, this.netRd, this.notificationID, code))
                {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                        ", Save Resource Code Error: " + theRes.RetCheck);
                    hasError = true;
                }
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                        ", Save Resource Code Error", e);
                hasError = true;
                retCode = EnumResultCode.E_NOT_SUPPORTED;
                // The suffix passed to the minidump tags which handler failed; "6" is shared with
                // the breakpoint-set and SFC-transition handlers.
                OpcCrashDump.CreateMiniDump(this.ToString() + "6");
            }
            if (hasError)
            {
                String theResult = "Error";
                theRequest.Value = new ValueQT(theResult, EnumQuality.BAD, DateTime.UtcNow);
                // This also covers the send-failure path, which did not set retCode inside the
                // try.
                retCode = EnumResultCode.E_NOT_SUPPORTED;
            }
            else
            {
                String theResult = "empty";
                theRequest.Value = new ValueQT(theResult, EnumQuality.GOOD, DateTime.UtcNow);
                Form1.OPCLog.InfoFine("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                      ", Save Resource Code successfully");
            }
            // Reached on every path after the gates, including errors, so the command slot is
            // freed for the next request.
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return retCode;
        }

        /// <summary>
        /// Parses a breakpoint text and sends either an SFC breakpoint (TYPE form) or a POU/step
        /// breakpoint (POU form). Both forms need resRdcc &gt;= 5. Parsing relies on the first "="
        /// and the first "," in the string. Bad numbers, bad substring ranges and a null value all
        /// throw and are caught, giving "Error" and E_NOT_SUPPORTED.
        /// </summary>
        private EnumResultCode ExecuteSetBreakpoint(IsaRequest theRequest)
        {
            if (!targetHasMatchedVersion)
                return EnumResultCode.E_NOT_SUPPORTED;

            if ((this.resCapabilities & 1u) == 0)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                    ", Request SetBreakpoint is not supported by the target");
                return EnumResultCode.E_NOT_SUPPORTED;
            }
            EnumResultCode retCode = EnumResultCode.S_OK;
            bool hasError = false;
            Str_breakpoint brpoint = new Str_breakpoint();
            brpoint.pouNumber = 0;
            brpoint.stepID = 0;
            try
            {
                // Embedded NUL characters are removed before any IndexOf, so they cannot shift the
                // parse positions.
                String theValue = (String)theRequest.Value.Data;
                theValue = theValue.Replace("\0", "");
                String inputString = theValue;
                // The TYPE form is tested first, so a string containing both "TYPE=" and "POU="
                // takes this branch. Example: "TYPE=2,VAR=Step1" gives a type text of "2", then
                // "2,VAR=Step1", and finally the lowercased variable name "step1".
                if (theValue.Contains("TYPE=") && theValue.Contains(",") && resRdcc >= 5) // RDCC >= 5 required
                {
                    // If the first "," comes before the first "=", the length is negative and
                    // Substring throws ArgumentOutOfRangeException, which the catch turns into an
                    // error.
                    String hexCodeOfBrType = theValue.Substring(theValue.IndexOf("=") + 1,
                        theValue.IndexOf(",") - (theValue.IndexOf("=") + 1));
                    theValue = theValue.Substring(theValue.IndexOf("=") + 1);
                    // When no second "=" follows, nothing is sent and hasError stays false, so the
                    // request is reported GOOD.
                    if (theValue.Contains("="))
                    {
                        String sfcVar = theValue.Substring(theValue.IndexOf("=") + 1);
                        sfcVar = sfcVar.ToLower();
                        uint variableVA = mySymbolLoader.GetVaOfSfcVariable(sfcVar);
                        // Convert.ToUInt32 parses the text as decimal digits. The value is then
                        // narrowed to a byte before the enum cast, so only its low 8 bits count.
                        uint numberId = Convert.ToUInt32(hexCodeOfBrType);
                        IsaSfcBreakpointType brType = (IsaSfcBreakpointType)((byte)numberId);
                        // A type that is not a defined enum member, a zero type, or a variable
                        // name the symbol loader resolves to VA 0 are all rejected as bad format.
                        if (Enum.IsDefined(typeof(IsaSfcBreakpointType), brType) && brType != 0 && variableVA != 0)
                        {
                            EtcpDebugSetSfcBreakpoint theSfcBreakpoint = new EtcpDebugSetSfcBreakpoint();
                            if (!theSfcBreakpoint.SendDebugSetSfcBreakpoint(this.MyNetStream, this.netRd,
                                                                  brType, variableVA, this.notificationID))
                            {
                                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                                ", SET SFC BREAKPOINT ERROR: " + theSfcBreakpoint.RetCheck);
                                hasError = true;
                            }
                        }
                        else
                        {
                            Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                                ", SET SFC BREAKPOINT BAD FORMAT ERROR: " + inputString);
                            hasError = true;
                        }
                    }
                }
                else if (theValue.Contains("POU=") && theValue.Contains(",") && resRdcc >= 5) // RDCC >= 5 required
                {
                    // POU form example: "POU=3,STEP=12" gives pouNumber 3 and stepID 12. A value
                    // over 65535 for the POU makes Convert.ToUInt16 throw OverflowException, which
                    // is caught.
                    String tempStr = theValue.Substring(theValue.IndexOf("=") + 1,
                                    theValue.IndexOf(",") - (theValue.IndexOf("=") + 1));
                    theValue = theValue.Substring(theValue.IndexOf("=") + 1);
                    if (theValue.Contains("="))
                    {
                        String tempStr2 = theValue.Substring(theValue.IndexOf("=") + 1);
                        // brpoint was preset to 0/0 but is overwritten here; it is only sent from
                        // this branch.
                        brpoint.pouNumber = Convert.ToUInt16(tempStr);
                        brpoint.stepID = Convert.ToUInt32(tempStr2);
                        EtcpDebugSetBreakpoint theBreakpoint = new EtcpDebugSetBreakpoint();
                        if (!theBreakpoint.SendDebugSetBreakpoint(this.MyNetStream, this.netRd, brpoint,
                                      this.notificationID))
                        {
                            Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                            ", SET BREAKPOINT ERROR: " + theBreakpoint.RetCheck);
                            hasError = true;
                        }
                    }
                }
                else
                {
                    // Reached when neither prefix matches, a "," is missing, or resRdcc is below
                    // 5.
                    hasError = true;
                }
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                        ", SET BREAKPOINT ERROR", e);
                hasError = true;
                retCode = EnumResultCode.E_NOT_SUPPORTED;
                OpcCrashDump.CreateMiniDump(this.ToString() + "6");
            }
            if (hasError)
            {
                String theResult = "Error";
                theRequest.Value = new ValueQT(theResult, EnumQuality.BAD, DateTime.UtcNow);
                retCode = EnumResultCode.E_NOT_SUPPORTED;
            }
            else
            {
                String theResult = "empty";
                theRequest.Value = new ValueQT(theResult, EnumQuality.GOOD, DateTime.UtcNow);
                Form1.OPCLog.InfoFine("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                      ", Set Resource Breakpoint successfully");
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return retCode;
        }

        /// <summary>
        /// Forces the SFC transition named by the whole string value. The name is stripped of NULs
        /// and lowercased before the symbol lookup. Only the version gate applies; there is no
        /// capability bit or resRdcc check.
        /// </summary>
        private EnumResultCode ExecuteForceSfcTransition(IsaRequest theRequest)
        {
            if (!targetHasMatchedVersion)
                return EnumResultCode.E_NOT_SUPPORTED;

            EnumResultCode retCode = EnumResultCode.S_OK;
            bool hasError = false;
            try
            {
                String sfcVar = (String)theRequest.Value.Data;
                sfcVar = sfcVar.Replace("\0", "");
                sfcVar = sfcVar.ToLower();
                // A VA of 0 from the symbol loader means the name was not found, which is reported
                // as an error without sending anything.
                uint variableVA = mySymbolLoader.GetVaOfSfcVariable(sfcVar);
                if (variableVA != 0)
                {
                    EtcpDebugForceSfcTransition theSFCTran = new EtcpDebugForceSfcTransition();
                    if (!theSFCTran.SendDebugForceSfcTransition(this.MyNetStream, this.netRd, variableVA,
                                                          this.notificationID))
                    {
                        Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                        ", FORCE SFC TRANSITION ERROR: " + theSFCTran.RetCheck);
                        hasError = true;
                    }
                }
                else
                {
                    hasError = true;
                }
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                        ", FORCE SFC TRANSITION ERROR", e);
                hasError = true;
                retCode = EnumResultCode.E_NOT_SUPPORTED;
                OpcCrashDump.CreateMiniDump(this.ToString() + "6");
            }
            if (hasError)
            {
                String theResult = "Error";
                theRequest.Value = new ValueQT(theResult, EnumQuality.BAD, DateTime.UtcNow);
                retCode = EnumResultCode.E_NOT_SUPPORTED;
            }
            else
            {
                String theResult = "empty";
                theRequest.Value = new ValueQT(theResult, EnumQuality.GOOD, DateTime.UtcNow);
                Form1.OPCLog.InfoFine("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                      ", Force SFC Transition successfully");
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return retCode;
        }

        /// <summary>
        /// Removes either one SFC breakpoint (VAR form) or one POU/step breakpoint (POU form). It
        /// uses the same gates and first-"=", first-"," parsing as ExecuteSetBreakpoint. Exceptions
        /// pass "7" as the minidump suffix.
        /// </summary>
        private EnumResultCode ExecuteRemoveBreakpoint(IsaRequest theRequest)
        {
            if (!targetHasMatchedVersion)
                return EnumResultCode.E_NOT_SUPPORTED;
            if ((this.resCapabilities & 1u) == 0)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                    ", Request RemoveBreakpoint is not supported by the target");
                return EnumResultCode.E_NOT_SUPPORTED;
            }
            EnumResultCode retCode = EnumResultCode.S_OK;
            bool hasError = false;
            try
            {
                String theValue = (String)theRequest.Value.Data;
                // The VAR form needs no ",", and is checked before the POU form.
                if (theValue.Contains("VAR=") && resRdcc >= 5)   // RDCC >= 5 required
                {
                    // The name is everything after the first "="; NULs are removed only after this
                    // cut, and only in this branch.
                    String sfcVar = theValue.Substring(theValue.IndexOf("=") + 1);
                    sfcVar = sfcVar.Replace("\0", "");
                    sfcVar = sfcVar.ToLower();
                    uint variableVA = mySymbolLoader.GetVaOfSfcVariable(sfcVar);
                    if (variableVA != 0)
                    {
                        EtcpDebugRemoveSfcBreakpoint theSfcBrp = new EtcpDebugRemoveSfcBreakpoint();
                        if (!theSfcBrp.SendDebugRemoveSfcBreakpoint(this.MyNetStream, this.netRd, variableVA, this.notificationID))
                        {
                            Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                            ", REMOVE BREAKPOINT ERROR: " + theSfcBrp.RetCheck);
                            hasError = true;
                            retCode = EnumResultCode.E_NOT_SUPPORTED;
                        }
                        else
                        {
                            Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                            ", Remove Resource Breakpoint successfully");
                        }
                    }
                    else
                    {
                        hasError = true;
                        Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                            ", Remove SFC breakpoint, Step or Transition not found : " + sfcVar);
                    }
                }
                else if (theValue.Contains("POU=") && theValue.Contains(",") && resRdcc >= 5) // RDCC >= 5 required
                {
                    // Example: "POU=3,STEP=12" removes the breakpoint at POU 3, step 12. As in the
                    // set handler, a missing second "=" sends nothing and still reports GOOD.
                    String tempStr = theValue.Substring(theValue.IndexOf("=") + 1,
                                    theValue.IndexOf(",") - (theValue.IndexOf("=") + 1));
                    theValue = theValue.Substring(theValue.IndexOf("=") + 1);
                    if (theValue.Contains("="))
                    {
                        String tempStr2 = theValue.Substring(theValue.IndexOf("=") + 1);
                        Str_breakpoint brpoint = new Str_breakpoint();
                        brpoint.pouNumber = Convert.ToUInt16(tempStr);
                        brpoint.stepID = Convert.ToUInt32(tempStr2);
                        EtcpDebugRemoveBreakpoint theBreakpoint = new EtcpDebugRemoveBreakpoint();
                        if (!theBreakpoint.SendDebugRemoveBreakpoint(this.MyNetStream, this.netRd, brpoint,
                                      this.notificationID))
                        {
                            Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                            ", REMOVE BREAKPOINT ERROR: " + theBreakpoint.RetCheck);
                            hasError = true;
                            retCode = EnumResultCode.E_NOT_SUPPORTED;
                        }
                        else
                        {
                            Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                            ", Remove Resource Breakpoint successfully");
                        }
                    }
                }
                else
                {
                    hasError = true;
                }
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                        ", REMOVE BREAKPOINT ERROR", e);
                hasError = true;
                retCode = EnumResultCode.E_NOT_SUPPORTED;
                OpcCrashDump.CreateMiniDump(this.ToString() + "7");
            }
            if (hasError)
            {
                String theResult2 = "Error";
                theRequest.Value = new ValueQT(theResult2, EnumQuality.BAD, DateTime.UtcNow);
                retCode = EnumResultCode.E_NOT_SUPPORTED;
            }
            else
            {
                String theResult2 = "empty";
                theRequest.Value = new ValueQT(theResult2, EnumQuality.GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                ", Remove Resource Breakpoint successfully");
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return retCode;
        }

        /// <summary>
        /// Clears every breakpoint with two messages: a POU/step removal with 0/0, then an SFC
        /// removal with VA 0. Both are sent in turn, so a failure of the first does not stop the
        /// second, and either failure makes the request BAD.
        /// </summary>
        private EnumResultCode ExecuteRemoveAllBreakpoint(IsaRequest theRequest)
        {
            if (!targetHasMatchedVersion)
                return EnumResultCode.E_NOT_SUPPORTED;

            if ((this.resCapabilities & 1u) == 0)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                    ", Request RemoveAllBreakpoint is not supported by the target");
                return EnumResultCode.E_NOT_SUPPORTED;
            }
            EnumResultCode retCode = EnumResultCode.S_OK;
            bool hasError = false;
            try
            {
                Str_breakpoint brpoint = new Str_breakpoint();
                brpoint.pouNumber = 0;
                brpoint.stepID = 0;
                // This is the same removal message ExecuteRemoveBreakpoint sends, here carrying
                // pouNumber 0 and stepID 0.
                EtcpDebugRemoveBreakpoint theBreakpoint = new EtcpDebugRemoveBreakpoint();
                if (!theBreakpoint.SendDebugRemoveBreakpoint(this.MyNetStream, this.netRd, brpoint,
                              this.notificationID))
                {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                    ", REMOVE ALL BREAKPOINT ERROR: " + theBreakpoint.RetCheck);
                    hasError = true;
                    retCode = EnumResultCode.E_NOT_SUPPORTED;
                }
                else
                {
                    Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                    ", Remove all breakpoint successfully");
                }
                //remove all SFC breakpoint
                uint variableVA = 0;
                EtcpDebugRemoveSfcBreakpoint theSfcBrp = new EtcpDebugRemoveSfcBreakpoint();
                // Sent even if the removal above failed; hasError keeps any earlier failure.
                if (!theSfcBrp.SendDebugRemoveSfcBreakpoint(this.MyNetStream, this.netRd, variableVA, this.notificationID))
                {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                    ", REMOVE ALL SFC BREAKPOINT ERROR: " + theSfcBrp.RetCheck);
                    hasError = true;
                    retCode = EnumResultCode.E_NOT_SUPPORTED;
                }
                else
                {
                    Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                    ", Remove all SFC breakpoint successfully");
                }
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                        ", REMOVE ALL BREAKPOINT ERROR", e);
                hasError = true;
                retCode = EnumResultCode.E_NOT_SUPPORTED;
                
                OpcCrashDump.CreateMiniDump(this.ToString() + "7");
            }
            if (hasError)
            {
                String theResult2 = "Error";
                theRequest.Value = new ValueQT(theResult2, EnumQuality.BAD, DateTime.UtcNow);
                retCode = EnumResultCode.E_NOT_SUPPORTED;
            }
            else
            {
                String theResult2 = "empty";
                theRequest.Value = new ValueQT(theResult2, EnumQuality.GOOD, DateTime.UtcNow);
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return retCode;
        }

        /// <summary>
        /// Sends a single-step debug command taken from theRequest.Value.Data. It needs the version
        /// gate, capability bit 1 and resRdcc &gt;= 5.
        /// </summary>
        private EnumResultCode ExecuteStepCommand(IsaRequest theRequest)
        {
            if (!targetHasMatchedVersion)
                return EnumResultCode.E_NOT_SUPPORTED;

            if ((this.resCapabilities & 1u) == 0)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                    ", Request StepCommand is not supported by the target");
                return EnumResultCode.E_NOT_SUPPORTED;
            }
            EnumResultCode retCode = EnumResultCode.S_OK;
            bool hasError = false;
            EtcpDebugExecuteStep theStep = new EtcpDebugExecuteStep();
            // This unboxing cast is outside any try block. If Data is not an IsaStepCommand, the
            // InvalidCastException leaves this method before CommandStatus is reset.
            IsaStepCommand theCommand = (IsaStepCommand)(theRequest.Value.Data);
            // The resRdcc check comes first, so no message is sent to an older target.
            if (resRdcc < 5) hasError = true;    // RDCC >= 5 required
            else if (!theStep.SendDebugExecuteStepCommand(this.MyNetStream, this.netRd, theCommand,
                                      this.notificationID))
                hasError = true;
            else
            {
                String theResult = "empty";
                theRequest.Value = new ValueQT(theResult, EnumQuality.GOOD,
                      DateTime.UtcNow);
                Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                      ", Execute Step Command successfully");
            }
            // This error path is shared by the resRdcc rejection and a send failure. In the
            // rejection case no send happened, so the RetCheck logged here does not come from this
            // request.
            if (hasError)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                        ", EXECUTE STEP COMMAND ERROR: " + theStep.RetCheck);
                String theResult = "Error";
                theRequest.Value = new ValueQT(theResult, EnumQuality.BAD, DateTime.UtcNow);
                retCode = EnumResultCode.E_NOT_SUPPORTED;
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return retCode;
        }

        /// <summary>
        /// Restores the resource. Only the quality of theRequest.Value changes; its data is kept on
        /// both success and failure. No version gate applies.
        /// </summary>
        private EnumResultCode ExecuteRestoreResource(IsaRequest theRequest)
        {
            EnumResultCode retCode = EnumResultCode.S_OK;
            EtcpResourceRestore theRestore = new EtcpResourceRestore();
            if (!theRestore.SendResourceRestore(this.MyNetStream, this.netRd, this.notificationID))
            {
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD,
                    DateTime.UtcNow);
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                    ", RESTORE RESOURCE ERROR: " + theRestore.RetCheck);
                retCode = EnumResultCode.E_NOT_SUPPORTED;
            }
            else
            {
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.GOOD,
                    DateTime.UtcNow);
                Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + ", Restored Resource " + resourceNumber +
                    " successfully");
                // Set only on success, like the start and stop handlers; this flag is how these
                // handlers signal a resource state change to the rest of the thread.
                enterResStateMonitor = true;
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return retCode;
        }

        /// <summary>
        /// Starts the resource. On success the value data is replaced with null and quality GOOD;
        /// on failure the incoming data is kept with quality BAD.
        /// </summary>
        private EnumResultCode ExecuteStartResource(IsaRequest theRequest)
        {
            Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + ", Sending Start Resource " + resourceNumber);
            EnumResultCode retCode = EnumResultCode.S_OK;
            EtcpResourceStart theStart = new EtcpResourceStart();
            if (!theStart.SendResourceStart(this.MyNetStream, this.netRd, this.notificationID))
            {
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD,
                    DateTime.UtcNow);
                Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
                    ", START RESOURCE ERROR: " + theStart.RetCheck);
                retCode = EnumResultCode.E_NOT_SUPPORTED;
            }
            else
            {
                // Success carries no data; only the quality and timestamp matter to the client.
                theRequest.Value = new ValueQT(null, EnumQuality.GOOD,
                    DateTime.UtcNow);
                Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + ", Started Resource " + resourceNumber +
                    " successfully");
                enterResStateMonitor = true;
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return retCode;
        }

        /// <summary>
        /// Stops the resource. A send that succeeds can still be refused by the target, so RetCheck
        /// is examined after success too.
        /// </summary>
        private EnumResultCode ExecuteStopResource(IsaRequest theRequest)
        {
            EnumResultCode retCode = EnumResultCode.S_OK;
            EtcpResourceStop theStop = new EtcpResourceStop();
            if (!theStop.ExecuteResourceStop(MyNetStream, netRd, notificationID))
            {
                theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD,
                    DateTime.UtcNow);
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                    ", STOP RESOURCE ERROR: " + theStop.RetCheck);
                retCode = EnumResultCode.E_NOT_SUPPORTED;
            }
            else 
            {
                // An access-denied reply returns E_ACCESSDENIED and leaves theRequest.Value and
                // enterResStateMonitor unchanged, unlike a normal success.
                if (theStop.RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED)
                {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
                    ", STOP RESOURCE ERROR: " + theStop.RetCheck);
                    retCode = EnumResultCode.E_ACCESSDENIED;
                }
                else
                {
                    theRequest.Value = new ValueQT(null, EnumQuality.GOOD,
                        DateTime.UtcNow);
                    Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + ", Stopped Resource " + resourceNumber +
                        " successfully");
                    enterResStateMonitor = true;
                }
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            return retCode;
        }
    }
}
