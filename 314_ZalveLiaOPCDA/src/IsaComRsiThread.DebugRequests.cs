/*
 * Carries out the debug and resource-control requests that an OPC client writes to one ISA
 * resource, each sent over the shared RSI stream myRsiStream and reader netRd. Each handler takes
 * the resource number from the request's ZalveLiaDaAddressSpaceElement and looks up, as needed,
 * that resource's RSI channel, version-match flag and capability bits in the per-resource tables.
 * It then builds one Rsi* message object and sends it. The outcome goes back through
 * theRequest.Value as a ValueQT, GOOD on success and BAD, often with the text "Error", on failure,
 * and most failures also return 0x80040005. Most command handlers end by setting
 * opcRequestVarList.CommandStatus to IDLE, and the start, stop and restore handlers also record
 * the resource number in ResEnterStateChange.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using Softing.OPCToolbox.Server;
using System.Collections.Generic;

namespace ZalveLia.OPC.DA
{
    /***************************************************************************
     * T h i s C l a s s i s u s e d  t o   M e e t  a l l   r e q u e s t s  *
     ***************************************************************************/
    internal partial class IsaComRsiThread : IsaComThread
    {
        /// <summary>
        /// Writes a new cycle time to the target as one batch of variable writes. The capability
        /// bits and whether the requested value has a fractional part decide which variables are
        /// written. When the capability word is zero, nothing is written and the method returns
        /// S_OK without touching theRequest.Value. A write failure shows up only as BAD quality on
        /// the echoed value; the return code stays S_OK.
        /// </summary>
        private EnumResultCode ExecuteSetCycleTime(IsaRequest theRequest)
        {
            bool isCyleRunning = false;
            bool targetIsV5_1 = false;
            bool inMilliSeconds = false;
            // Fixed variable addresses on the target, used both as write destinations and as keys
            // of writeRequest. Each branch below adds distinct addresses, so Hashtable.Add meets
            // no duplicate key within one call.
            uint VAHasCyclicTask_17 = 0x016c;
            uint VAMaxCycleTime_17 = 0x010c;
            uint VACycleTimeGoal_17 = 0x0174;
            float cycleTimeRequested = (float)0.0;
            ReadWriteRequest rwRequest;
            // Batch of ReadWriteRequest objects keyed by VA, handed whole to
            // myWriteRequest.SendRequest.
            Hashtable writeRequest = new Hashtable();

			// The request's element must be a ZalveLiaDaAddressSpaceElement. Its resource number
			// indexes the per-resource tables resourcesRsiChannel, resourcesHasMatchedVersion and
			// resourcesCapability, whose boxed entries are unboxed directly.
			UInt16 targetResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            UInt16 channelNb = (UInt16)this.resourcesRsiChannel[targetResNb];
            // A resource whose version did not match is refused before any traffic is sent.
            bool hasMatchedVersion = (bool)this.resourcesHasMatchedVersion[targetResNb];
            if (!hasMatchedVersion)
                return unchecked((EnumResultCode)0x80040005);

			uint targetResCapability = (uint)this.resourcesCapability[targetResNb];
            // Any non-zero capability word enables the writes below, and bit 0x00001000 also
            // selects the cycle-running paths.
            if (targetResCapability != 0)
            {
                targetIsV5_1 = true;
                if ((targetResCapability & 0x00001000) != 0)
                    isCyleRunning = true;
            }

            // a value with decimals is taken in milliseconds, so it is multiplied by 1000
            cycleTimeRequested = (float)((ValueData)theRequest.Value).Data;

            // The value was unboxed as float just above, so the request data must hold a boxed
            // float. Only when bit 0x00001000 is set is the value tested for a fraction. Example:
            // 0.5 rounds to 0, so it has decimals; it becomes 500 and, being under 32766, goes the
            // millisecond path. 40 has no decimals and is restored to 40. 40.5 becomes 40500,
            // which is too large, so it is restored to 40.5.
            if (isCyleRunning)
            {
                float floatCycle = (float)(Math.Round(cycleTimeRequested));
                bool containDecimal = (floatCycle != cycleTimeRequested);
                cycleTimeRequested *= 1000;

                // Both conditions are needed for the millisecond path; otherwise the
                // multiplication is undone by re-reading the original request value.
                if ((cycleTimeRequested < 32766) && (containDecimal != false))
                    inMilliSeconds = true;
                else
                    cycleTimeRequested = (float)((ValueData)theRequest.Value).Data;
            }

            // Millisecond path: sets the SINT at VAHasCyclicTask_17 to true and writes the scaled
            // value, 500 in the example, as a DINT to VACycleTimeGoal_17.
            if (targetIsV5_1 && (isCyleRunning != false) && (inMilliSeconds != false))
            {
                rwRequest = new ReadWriteRequest((IsaVariableIXLSimpleType)IsaVariableIXLSimpleType.IsaSint);
                rwRequest.VA = VAHasCyclicTask_17;
                rwRequest.ValueBool = true;
                writeRequest.Add(rwRequest.VA, rwRequest);

                rwRequest = new ReadWriteRequest((IsaVariableIXLSimpleType)IsaVariableIXLSimpleType.IsaDint);
                rwRequest.VA = VACycleTimeGoal_17;
                rwRequest.ValueInt32 = (Int32)cycleTimeRequested;
                writeRequest.Add(rwRequest.VA, rwRequest);
            }
            else if (targetIsV5_1 && (isCyleRunning != false) && (inMilliSeconds == false))
            {
                rwRequest = new ReadWriteRequest((IsaVariableIXLSimpleType)IsaVariableIXLSimpleType.IsaSint);
                rwRequest.VA = VAHasCyclicTask_17;
                rwRequest.ValueBool = false;
                writeRequest.Add(rwRequest.VA, rwRequest);

                rwRequest = new ReadWriteRequest((IsaVariableIXLSimpleType)IsaVariableIXLSimpleType.IsaUdint);
                rwRequest.VA = VAMaxCycleTime_17;
                rwRequest.ValueUInt32 = (UInt32)cycleTimeRequested;
                writeRequest.Add(rwRequest.VA, rwRequest);
            }
            else if (targetIsV5_1)
            {
                rwRequest = new ReadWriteRequest((IsaVariableIXLSimpleType)IsaVariableIXLSimpleType.IsaUdint);
                rwRequest.VA = VAMaxCycleTime_17;
                rwRequest.ValueUInt32 = (UInt32)cycleTimeRequested;
                writeRequest.Add(rwRequest.VA, rwRequest);
            }

            if (targetIsV5_1)
            {
                bool rebootNecessary = false;

                // Capability bit 0x00000004 is passed through as the rebootNecessary argument of
                // the write.
                if ((targetResCapability & 0x00000004) != 0)
                    rebootNecessary = true;

                // The whole batch goes out in one call together with the resource and channel
                // numbers; on failure the writer's RetCheck text goes to the error log.
                if (!myWriteRequest.SendRequest(myRsiStream, netRd, writeRequest, rebootNecessary, targetResNb, channelNb))
                {
                    Form1.OPCLog.Error("isaComRsiThread : R:" + targetResNb + ", ExecuteSetCycleTime : WRITE ERROR with the target: " + myWriteRequest.RetCheck);
                    // The echoed value is the integer actually sent, for example 500 rather than
                    // 0.5, and its quality reflects the write outcome.
                    theRequest.Value = new ValueQT((Int32)cycleTimeRequested, EnumQuality.BAD, System.DateTime.UtcNow);
                }
                else
                    theRequest.Value = new ValueQT((Int32)cycleTimeRequested, EnumQuality.GOOD, System.DateTime.UtcNow);
            }

            return EnumResultCode.S_OK;
        }

        /***************************************************************************
         *                       CUSTOM REQUEST METHODS                            *
         ***************************************************************************/
        private EnumResultCode ExecuteGetCallStack(IsaRequest theRequest)
        {
			UInt16 targetResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            UInt16 channelNb = (UInt16)this.resourcesRsiChannel[targetResNb];
			ResourceDescriptor targetRes = this.GetResourceDescriptor(targetResNb);
			
			bool requestFailure = false;
			// Reply capacity given to RsiDebugGetCallStack: the server-to-client maximum less the
			// network header and footer sizes.
			uint serverMaxSize = this.serverToClientMaxSize;
            serverMaxSize = serverMaxSize - this.GetNetworkHeaderSize();
            serverMaxSize -= GetNetworkFooterSize();

            RsiDebugGetCallStack debugGetCallStack = new RsiDebugGetCallStack(serverMaxSize);
            UInt16 startCallStackFrom = 0;
            // Seeded with the per-reply maximum so that the first pass of the loop runs; it is
            // replaced by the real remainder after each reply.
            UInt16 remainingEntryCount = debugGetCallStack.CallStackEntryMaxCountInLIst;
            string list = "";
            UInt16 currentCallStackEntryCount = debugGetCallStack.CallStackEntryCountInList;
			bool hasMatchedVersion = (bool)this.resourcesHasMatchedVersion[targetResNb];
            if (!hasMatchedVersion)
                return unchecked((EnumResultCode)0x80040005);
            uint targetResCapability = (uint)this.resourcesCapability[targetResNb];

            // Bit 0x00000001 of the capability word gates this request and the other breakpoint
            // and step requests in this class.
            if ((targetResCapability & 0x00000001) == 0)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + targetResNb + ", Request GetCallStack is not supported by the target");
                return unchecked((EnumResultCode)0x80040005);
            }

            // Targets whose targetRdcc is below 5 skip the loop and fall straight to the failure
            // result.
            if (targetRdcc < 5)
                requestFailure = true;

            while ((remainingEntryCount > 0) && (requestFailure == false))
            {
                // Each request asks for entries starting at startCallStackFrom; a send failure
                // stops the loop and marks the request failed.
                if (!debugGetCallStack.SendDebugGetCallStack(myRsiStream, netRd, startCallStackFrom, targetResNb, channelNb))
                {
                    Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", Get CALL STACK ERROR: " + debugGetCallStack.RetCheck);
                    remainingEntryCount = 0;
                    requestFailure = true;
                }
                else
                {
                    currentCallStackEntryCount = debugGetCallStack.CallStackEntryCountInList;
                    while (currentCallStackEntryCount > 0)
                    {
                        // NextCallStackEntry is read once per entry counted in the latest reply.
                        Str_call_stack callStackEntry = debugGetCallStack.NextCallStackEntry;
                        // The function block name is looked up by instance VA in the resource's
                        // FunctionBlockList; when the VA is absent, a text carrying the VA is used
                        // instead.
                        Dictionary<UInt32, string> FBList = targetRes.FunctionBlockList;
                        string FBName = "No Function Block with VA = " + callStackEntry.instanceVA;
                        if (FBList.ContainsKey(callStackEntry.instanceVA))
                            FBName = FBList[callStackEntry.instanceVA];

                        // Each entry is appended as "POU=..., VA=..., FB name=..., SFC VA=...,
                        // code type=...", each field followed by ", ", so the final text ends with
                        // a trailing separator.
                        list += "POU=";
                        list += callStackEntry.pouNumber;
                        list += ", ";
                        list += "VA=";
                        list += callStackEntry.instanceVA;
                        list += ", ";
                        list += "FB name=";
                        list += FBName;
                        list += ", ";
                        list += "SFC VA=";
                        list += callStackEntry.sfcVA;
                        list += ", ";
                        list += "code type=";
                        // Code type 1 is shown as TIC; any other value is shown as C.
                        if (callStackEntry.codeType == 1)
                            list += "TIC";
                        else
                            list += "C";
                        list += ", ";

                        currentCallStackEntryCount--;
                    }

                    // Example: with a total of 12 and 5 entries per reply, the start index goes 5,
                    // 10, 12 and the remainder 7, 2, 0, which ends the loop.
                    startCallStackFrom += debugGetCallStack.CallStackEntryCountInList;
                    // The remaining count is recomputed from the target's total and the number of
                    // entries read so far after each reply.
                    remainingEntryCount = (UInt16)(debugGetCallStack.CallStackEntryTotalCount - startCallStackFrom);
                }
            }

            // A failure replaces the accumulated text with BAD "Error", so a partial call stack is
            // not returned.
            if (requestFailure)
            {
                string error = "Error";
                theRequest.Value = new ValueQT((Object)error, EnumQuality.BAD, System.DateTime.UtcNow);
                return unchecked((EnumResultCode)0x80040005);
            }

            theRequest.Value = new ValueQT((Object)list, EnumQuality.GOOD, System.DateTime.UtcNow);

			Form1.OPCLog.Debug("isaComRsiThread: Get Resource Call Stack successfully");
			return EnumResultCode.S_OK;
        }

        /// <summary>
        /// Sets one breakpoint from a text written by the client. The form
        /// "TYPE=&lt;type&gt;,&lt;key&gt;=&lt;variable&gt;" sets an SFC breakpoint, and
        /// "POU=&lt;number&gt;,&lt;key&gt;=&lt;step&gt;" sets a step or transition breakpoint. Both
        /// forms need targetRdcc of at least 5. Failures after the capability check, including
        /// parse exceptions caught below, end as BAD "Error" with 0x80040005; success gives GOOD
        /// "empty".
        /// </summary>
        private EnumResultCode ExecuteSetBreakpoint(IsaRequest theRequest)
        {
			EnumResultCode ret = EnumResultCode.S_OK;
			UInt16 targetResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
			bool requestFailure = false;
            Str_breakpoint resourceBreakpoint;
            // Both fields are zeroed so the struct is definitely assigned before use.
            resourceBreakpoint.pouNumber = 0;
            resourceBreakpoint.stepID = 0;

			bool hasMatchedVersion = (bool)this.resourcesHasMatchedVersion[targetResNb];
            if (!hasMatchedVersion)
                return unchecked((EnumResultCode)0x80040005);

            uint targetResCapability = (uint)this.resourcesCapability[targetResNb];
            if ((targetResCapability & 0x00000001) == 0)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + targetResNb + ", Request RemoveSetBreakpoint is not supported by the target");
                return unchecked((EnumResultCode)0x80040005);
            }

            try
            {
                String bkptStr = "";
                bkptStr = (String)((ValueData)theRequest.Value).Data;
                // NUL characters are stripped before parsing; strTrace keeps this cleaned text for
                // the error log.
                bkptStr = bkptStr.Replace("\0", "");
                String strTrace = bkptStr;

                UInt16 channelNb = (UInt16)this.resourcesRsiChannel[targetResNb];
                // TYPE= is tested first, so a text holding both TYPE= and POU= is handled as an
                // SFC breakpoint.
                if (bkptStr.Contains("TYPE=") && bkptStr.Contains(",") && (this.targetRdcc >= 5)) // SFC breakpoint
                {
                    // The type is the text between the first '=' and the first ','. If the ','
                    // comes before the '=', the negative length throws and the catch block reports
                    // failure. Example: "TYPE=2,VAR=Step1" gives typeStr "2".
                    String typeStr = bkptStr.Substring(bkptStr.IndexOf("=") + 1, bkptStr.IndexOf(",") - (bkptStr.IndexOf("=") + 1));
                    // Dropping everything up to the first '=' lets the next IndexOf find the
                    // second '='. In the example, bkptStr becomes "2,VAR=Step1" and varStr becomes
                    // "step1".
                    bkptStr = bkptStr.Substring(bkptStr.IndexOf("=") + 1);
                    // Without a second '=', nothing is sent and the request still ends as GOOD.
                    if (bkptStr.Contains("="))
                    {
                        String varStr = bkptStr.Substring(bkptStr.IndexOf("=") + 1);
                        varStr = varStr.ToLower();
                        uint varVa = mySymbolLoader.GetVaOfSfcVariable(varStr);
                        // A non-numeric type makes Convert.ToUInt32 throw, which the catch block
                        // turns into a failure.
                        uint typeInt = Convert.ToUInt32(typeStr);
                        IsaSfcBreakpointType value = (IsaSfcBreakpointType)typeInt;
                        // The request is sent only for a defined, non-zero IsaSfcBreakpointType
                        // and a variable that the symbol loader resolves to a non-zero VA.
                        if (Enum.IsDefined(typeof(IsaSfcBreakpointType), value) && ((byte)value != (byte)0) && (varVa != 0))
                        {
                            RsiDebugSetSfcBreakpoint sfcBreakpoint = new RsiDebugSetSfcBreakpoint();
                            if (!sfcBreakpoint.SendDebugSetSfcBreakpoint(myRsiStream, netRd, value, varVa, targetResNb, channelNb))
                            {
                                Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", SET SFC BREAKPOINT ERROR: " + sfcBreakpoint.RetCheck);
                                requestFailure = true;
                            }
                        }
                        else
                        {
                            Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", SET SFC BREAKPOINT BAD FORMAT ERROR: " + strTrace);
                            requestFailure = true;
                        }
                    }
                }
                else if (bkptStr.Contains("POU=") && bkptStr.Contains(",") && (this.targetRdcc >= 5)) // Step or Transition breakpoint
                {
                    // Parsed the same way as the SFC form: "POU=3,STEP=17" gives pouNumber "3" and
                    // stepID "17". A POU number above 65535 makes Convert.ToUInt16 throw into the
                    // catch block.
                    String pouNumber = bkptStr.Substring(bkptStr.IndexOf("=") + 1, bkptStr.IndexOf(",") - (bkptStr.IndexOf("=") + 1));
                    bkptStr = bkptStr.Substring(bkptStr.IndexOf("=") + 1);
                    if (bkptStr.Contains("="))
                    {
                        String stepID = bkptStr.Substring(bkptStr.IndexOf("=") + 1);
                        resourceBreakpoint.pouNumber = Convert.ToUInt16(pouNumber);
                        resourceBreakpoint.stepID = Convert.ToUInt32(stepID);
                        RsiDebugSetBreakpoint debugBreakpoint = new RsiDebugSetBreakpoint();
                        if (!debugBreakpoint.SendDebugSetBreakpoint(myRsiStream, netRd, resourceBreakpoint, targetResNb, channelNb))
                        {
                            Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", SET BREAKPOINT ERROR: " + debugBreakpoint.RetCheck);
                            requestFailure = true;
							ret = unchecked((EnumResultCode)0x80040005);
                        }
                    }
                }
                else
                {
                    // Any other text, or a target with targetRdcc below 5, is rejected without
                    // sending anything.
                    requestFailure = true;
					ret = unchecked((EnumResultCode)0x80040005);
                }
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("isaComRsiThread: , SET BREAKPOINT ERROR", e);
                requestFailure = true;
                // Besides logging the exception, a mini dump is requested, named from this
                // thread's string form plus a suffix.
                ZalveLia.OPC.DA.OpcCrashDump.CreateMiniDump(this.ToString() + "7");
            }

            if (requestFailure)
            {
                string error = "Error";
                theRequest.Value = new ValueQT((Object)error, EnumQuality.BAD, System.DateTime.UtcNow);
				ret = unchecked((EnumResultCode)0x80040005);
            }
            else
            {
                string empty = "empty";
				theRequest.Value = new ValueQT((Object)empty, EnumQuality.GOOD, System.DateTime.UtcNow);
				Log.InfoFine(Form1.OPCLog, "isaComRsiThread: Set Resource Breakpoint successfully");
			}
			// Reached on every path past the capability check, success or failure.
			opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

			return ret;
		}

		/// <summary>
		/// Forces an SFC transition named by the whole request text, after stripping NUL characters
		/// and lowercasing it for the symbol loader lookup. Only the version match is checked here,
		/// not the capability bits or targetRdcc. A name resolving to VA 0, a send failure or an
		/// exception ends as BAD "Error" with 0x80040005.
		/// </summary>
		private EnumResultCode ExecuteForceSfcTransition(IsaRequest theRequest)
		{
			EnumResultCode ret = EnumResultCode.S_OK;
			UInt16 targetResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            bool requestFailure = false;

            bool hasMatchedVersion = (bool)this.resourcesHasMatchedVersion[targetResNb];
            if (!hasMatchedVersion)
                return unchecked((EnumResultCode)0x80040005);

            try
            {
                String varStr = (String)((ValueData)theRequest.Value).Data;
                varStr = varStr.Replace("\0", "");
                varStr = varStr.ToLower();

                uint varVa = mySymbolLoader.GetVaOfSfcVariable(varStr);
                // A VA of 0 is treated as not found, and nothing is sent.
                if (varVa != 0)
                {
                    UInt16 channelNb = (UInt16)this.resourcesRsiChannel[targetResNb];
                    RsiDebugForceSfcTransition sfcTransition = new RsiDebugForceSfcTransition();
                    if (!sfcTransition.SendDebugForceSfcTransition(myRsiStream, netRd, varVa, targetResNb, channelNb))
                    {
                        Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", FORCE SFC TRANSITION ERROR: " + sfcTransition.RetCheck);
                        requestFailure = true;
                    }
                }
                else
                    requestFailure = true;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", FORCE SFC TRANSITION ERROR", e);
                requestFailure = true;
                ret = unchecked((EnumResultCode)0x80040005);
                ZalveLia.OPC.DA.OpcCrashDump.CreateMiniDump(this.ToString() + "6");
            }

            if (requestFailure)
            {
                string error = "Error";
                theRequest.Value = new ValueQT((Object)error, EnumQuality.BAD, System.DateTime.UtcNow);
                ret = unchecked((EnumResultCode)0x80040005);
            }
            else
            {
                string empty = "empty";
                theRequest.Value = new ValueQT((Object)empty, EnumQuality.GOOD, System.DateTime.UtcNow);
                Log.InfoFine(Form1.OPCLog, "isaComRsiThread: R:" + targetResNb + ", Force SFC Transition successfully");
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return ret;
        }

        /// <summary>
        /// Removes one breakpoint described by the request text. "VAR=&lt;variable&gt;" removes an
        /// SFC breakpoint, and "POU=&lt;number&gt;,&lt;key&gt;=&lt;step&gt;" removes a step or
        /// transition breakpoint. Both forms need targetRdcc of at least 5, and any other text
        /// fails without sending. Results follow the same BAD "Error" and GOOD "empty" scheme as
        /// ExecuteSetBreakpoint.
        /// </summary>
        private EnumResultCode ExecuteRemoveBreakpoint(IsaRequest theRequest)
        {
			EnumResultCode ret = EnumResultCode.S_OK;
			bool requestFailure = false;

			UInt16 targetResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
			bool hasMatchedVersion = (bool)this.resourcesHasMatchedVersion[targetResNb];
            if (!hasMatchedVersion)
                return unchecked((EnumResultCode)0x80040005);

            uint targetResCapability = (uint)this.resourcesCapability[targetResNb];
            if ((targetResCapability & 0x00000001) == 0)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + targetResNb + ", Request RemoveBreakpoint is not supported by the target");
                return unchecked((EnumResultCode)0x80040005);
            }

            try
            {
                String breakpoint = (String)((ValueData)theRequest.Value).Data;
                Str_breakpoint resourceBreakpoint;
                resourceBreakpoint.pouNumber = 0;
                resourceBreakpoint.stepID = 0;

                UInt16 channelNb = (UInt16)this.resourcesRsiChannel[targetResNb];
                // VAR= is tested before POU=. The name is everything after the first '=', so
                // "VAR=Step1" looks up "step1"; NUL stripping and lowercasing happen only in this
                // branch.
                if (breakpoint.Contains("VAR=") && (this.targetRdcc >= 5)) // SFC breakpoint
                {
                    string varName = breakpoint.Substring(breakpoint.IndexOf("=") + 1);
                    varName = varName.Replace("\0", "");
                    varName = varName.ToLower();
                    uint varVa = mySymbolLoader.GetVaOfSfcVariable(varName);
                    if (varVa != 0)
                    {
                        RsiDebugRemoveSfcBreakpoint sfcBreakpoint = new RsiDebugRemoveSfcBreakpoint();
                        if (!sfcBreakpoint.SendDebugRemoveSfcBreakpoint(myRsiStream, netRd, varVa, targetResNb, channelNb))
                        {
                            Form1.OPCLog.Error("IsaComRsiThread: R:" + targetResNb + ", REMOVE BREAKPOINT ERROR: " + sfcBreakpoint.RetCheck);
                            requestFailure = true;
							ret = unchecked((EnumResultCode)0x80040005);
                        }
                        else
                            Form1.OPCLog.Debug("IsaComRsiThread: R:" + targetResNb + ", Remove Resource Breakpoint successfully");
                    }
                    else
                    {
                        requestFailure = true;
                        Form1.OPCLog.Error("IsaComRsiThread: R:" + targetResNb + ", Remove SFC breakpoint, Step or Transition not found : " + varName);
                    }
                }
                else if (breakpoint.Contains("POU=") && breakpoint.Contains(",") && (this.targetRdcc >= 5)) // Step or Transition breakpoint
                {
                    // Same split as in ExecuteSetBreakpoint. The step text is parsed as it stands,
                    // and any text that Convert.ToUInt32 rejects throws into the catch block.
                    String pouNumber = breakpoint.Substring(breakpoint.IndexOf("=") + 1, breakpoint.IndexOf(",") - (breakpoint.IndexOf("=") + 1));
                    breakpoint = breakpoint.Substring(breakpoint.IndexOf("=") + 1);
                    // Without a second '=', nothing is sent and the request ends as GOOD.
                    if (breakpoint.Contains("="))
                    {
                        String stepID = breakpoint.Substring(breakpoint.IndexOf("=") + 1);
                        resourceBreakpoint.pouNumber = Convert.ToUInt16(pouNumber);
                        resourceBreakpoint.stepID = Convert.ToUInt32(stepID);
                        RsiDebugRemoveBreakpoint debugBreakpoint = new RsiDebugRemoveBreakpoint();
                        if (!debugBreakpoint.SendDebugRemoveBreakpoint(myRsiStream, netRd, resourceBreakpoint, targetResNb, channelNb))
                        {
                            Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", REMOVE BREAKPOINT ERROR: " + debugBreakpoint.RetCheck);
                            requestFailure = true;
                        }
                        else
                            Form1.OPCLog.Debug("isaComRsiThread: Remove Resource Breakpoint successfully");
                    }
                }
                else
                    requestFailure = true;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", REMOVE BREAKPOINT ERROR", e);
                requestFailure = true;
                ZalveLia.OPC.DA.OpcCrashDump.CreateMiniDump(this.ToString() + "8");
            }

            if (requestFailure)
            {
                string error = "Error";
                theRequest.Value = new ValueQT((Object)error, EnumQuality.BAD, System.DateTime.UtcNow);
				ret = unchecked((EnumResultCode)0x80040005);
            }
            else
            {
                string empty = "empty";
                theRequest.Value = new ValueQT((Object)empty, EnumQuality.GOOD, System.DateTime.UtcNow);
                Form1.OPCLog.Debug("isaComRsiThread: Remove Resource Breakpoint successfully");
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

			return ret;
		}

		/// <summary>
		/// Clears breakpoints of both kinds on one resource with two requests: a breakpoint removal
		/// with POU and step both 0, then an SFC breakpoint removal with VA 0. The second request
		/// is sent even when the first failed. A failure of either one, or an exception, ends as
		/// BAD "Error" with 0x80040005.
		/// </summary>
		private EnumResultCode ExecuteRemoveAllBreakpoint(IsaRequest theRequest)
		{
			EnumResultCode ret = EnumResultCode.S_OK;
			bool requestFailure = false;

			UInt16 targetResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
			bool hasMatchedVersion = (bool)this.resourcesHasMatchedVersion[targetResNb];
            if (!hasMatchedVersion)
                return unchecked((EnumResultCode)0x80040005);

            uint targetResCapability = (uint)this.resourcesCapability[targetResNb];
            if ((targetResCapability & 0x00000001) == 0)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + targetResNb + ", Request RemoveAllBreakpoint is not supported by the target");
                return unchecked((EnumResultCode)0x80040005);
            }

            try
            {
                UInt16 channelNb = (UInt16)this.resourcesRsiChannel[targetResNb];
                Str_breakpoint resourceBreakpoint;
                resourceBreakpoint.pouNumber = 0;
                resourceBreakpoint.stepID = 0;
                RsiDebugRemoveBreakpoint debugBreakpoint = new RsiDebugRemoveBreakpoint();
                if (!debugBreakpoint.SendDebugRemoveBreakpoint(myRsiStream, netRd, resourceBreakpoint, targetResNb, channelNb))
                {
                    Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", REMOVE ALL BREAKPOINT ERROR: " + debugBreakpoint.RetCheck);
                    requestFailure = true;
                }
                else
                    Form1.OPCLog.Debug("isaComRsiThread: Remove all breakpoint successfully");

                uint varVa = 0;
                RsiDebugRemoveSfcBreakpoint sfcBreakpoint = new RsiDebugRemoveSfcBreakpoint();
                if (!sfcBreakpoint.SendDebugRemoveSfcBreakpoint(myRsiStream, netRd, varVa, targetResNb, channelNb))
                {
                    Form1.OPCLog.Error("IsaComRsiThread: R:" + targetResNb + ", REMOVE ALL SFC BREAKPOINT ERROR: " + sfcBreakpoint.RetCheck);
                    requestFailure = true;
					ret = unchecked((EnumResultCode)0x80040005);
				}
                else
                    Form1.OPCLog.Debug("IsaComRsiThread: R:" + targetResNb + ", Remove all SFC breakpoint successfully");
            }
            catch (Exception e)
            {
                Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", REMOVE ALL SFC BREAKPOINT ERROR", e);
                requestFailure = true;
                ZalveLia.OPC.DA.OpcCrashDump.CreateMiniDump(this.ToString() + "8");
            }

            if (requestFailure)
            {
                string error = "Error";
                theRequest.Value = new ValueQT((Object)error, EnumQuality.BAD, System.DateTime.UtcNow);
				ret = unchecked((EnumResultCode)0x80040005);
            }
            else
            {
                string empty = "empty";
                theRequest.Value = new ValueQT((Object)empty, EnumQuality.GOOD, System.DateTime.UtcNow);
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

			return ret;
		}

		/// <summary>
		/// Sends one step command, taken from the request value, to the resource. A send failure
		/// gives BAD "Error" and 0x80040005, and success gives GOOD "empty". No try block surrounds
		/// the cast or the send here.
		/// </summary>
		private EnumResultCode ExecuteStepCommand(IsaRequest theRequest)
        {
            EnumResultCode ret = EnumResultCode.S_OK;

			UInt16 targetResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            UInt16 channelNb = (UInt16)this.resourcesRsiChannel[targetResNb];

			bool hasMatchedVersion = (bool)this.resourcesHasMatchedVersion[targetResNb];
            if (!hasMatchedVersion)
                return unchecked((EnumResultCode)0x80040005);

            uint targetResCapability = (uint)this.resourcesCapability[targetResNb];
            if ((targetResCapability & 0x00000001) == 0)
            {
                Form1.OPCLog.Error("IsaComRsiThread: R:" + targetResNb + ", Request StepCommand is not supported by the target");
                return unchecked((EnumResultCode)0x80040005);
            }

            RsiDebugExecuteStep debugExecuteStep = new RsiDebugExecuteStep();
            // The request data is unboxed directly to IsaStepCommand, so it must hold a boxed
            // value compatible with that enum.
            IsaStepCommand stepCommand = (IsaStepCommand)((ValueData)theRequest.Value).Data;
            if (!debugExecuteStep.SendDebugExecuteStepCommand(myRsiStream, netRd, stepCommand, targetResNb, channelNb))
            {
                Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", EXECUTE STEP COMMAND ERROR: " + debugExecuteStep.RetCheck);
                string error = "Error";
                theRequest.Value = new ValueQT((Object)error, EnumQuality.BAD, System.DateTime.UtcNow);
				ret = unchecked((EnumResultCode)0x80040005);
            }
            else
            {
                string empty = "empty";
                theRequest.Value = new ValueQT((Object)empty, EnumQuality.GOOD, System.DateTime.UtcNow);
                Form1.OPCLog.Debug("isaComRsiThread: Execute Step Command successfully");
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return ret;
        }

        /// <summary>
        /// Restores a resource with one RsiResourceRestore request, without checking the version
        /// match or capability bits. On failure, the value keeps the client's data with BAD quality
        /// and 0x80040005 is returned. On success, the value becomes null with GOOD quality and
        /// ResEnterStateChange records the resource number.
        /// </summary>
        private EnumResultCode ExecuteRestoreResource(IsaRequest theRequest)
        {
            EnumResultCode ret = EnumResultCode.S_OK;
			UInt16 targetResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            UInt16 channelNb = (UInt16)this.resourcesRsiChannel[targetResNb];

            RsiResourceRestore resourceRestore = new RsiResourceRestore();
            if (!resourceRestore.SendResourceRestore(myRsiStream, netRd, targetResNb, channelNb)) 
            {
                theRequest.Value = new ValueQT((Object)((ValueData)theRequest.Value).Data, EnumQuality.BAD, System.DateTime.UtcNow);
                Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", RESTORE RESOURCE ERROR: " + resourceRestore.RetCheck);
                ret = unchecked((EnumResultCode)0x80040005);
            }
            else
            {
                theRequest.Value = new ValueQT(null, EnumQuality.GOOD, System.DateTime.UtcNow);
                Form1.OPCLog.Info("isaComRsiThread: Restored Resource " + targetResNb + " successfully");
                ResEnterStateChange = targetResNb;
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return ret;
        }

        /// <summary>
        /// Starts a resource in the same way as ExecuteRestoreResource, but with RsiResourceStart;
        /// success also records the resource number in ResEnterStateChange.
        /// </summary>
        private EnumResultCode ExecuteStartResource(IsaRequest theRequest)
        {
            EnumResultCode ret = EnumResultCode.S_OK;
            UInt16 targetResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            UInt16 channelNb = (UInt16)this.resourcesRsiChannel[targetResNb];

            RsiResourceStart resourceStart = new RsiResourceStart();
            if (!resourceStart.SendResourceStart(myRsiStream, netRd, targetResNb, channelNb))
            {
                theRequest.Value = new ValueQT((Object)((ValueData)theRequest.Value).Data, EnumQuality.BAD, System.DateTime.UtcNow);
                Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", START RESOURCE ERROR: " + resourceStart.RetCheck);
                ret = unchecked((EnumResultCode)0x80040005);
            }
            else
            {
                theRequest.Value = new ValueQT(null, EnumQuality.GOOD, System.DateTime.UtcNow);
                Form1.OPCLog.Info("isaComRsiThread: Started Resource " + targetResNb + " successfully");
                ResEnterStateChange = targetResNb;
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return ret;
        }

        /// <summary>
        /// Stops a resource with RsiResourceStop, with the same result handling as the start and
        /// restore requests.
        /// </summary>
        private EnumResultCode ExecuteStopResource(IsaRequest theRequest)
        {
            EnumResultCode ret = EnumResultCode.S_OK;
            UInt16 targetResNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
            UInt16 channelNb = (UInt16)resourcesRsiChannel[targetResNb];

            RsiResourceStop resourceStop = new RsiResourceStop();
            if (!resourceStop.SendResourceStop(myRsiStream, netRd, targetResNb, channelNb))
            {
                theRequest.Value = new ValueQT((Object)((ValueData)theRequest.Value).Data, EnumQuality.BAD, System.DateTime.UtcNow);
                Form1.OPCLog.Error("isaComRsiThread: R:" + targetResNb + ", STOP RESOURCE ERROR: " + resourceStop.RetCheck);
                ret = unchecked((EnumResultCode)0x80040005);
            }
            else
            {
                theRequest.Value = new ValueQT(null, EnumQuality.GOOD, System.DateTime.UtcNow);
                Form1.OPCLog.Info("isaComRsiThread: Stopped Resource " + targetResNb + " successfully");
                ResEnterStateChange = targetResNb;
            }
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return ret;
        }

        /// <summary>
        /// Lists the active resources as text such as "Res=1,Res=3,", with a trailing comma, and as
        /// an empty string when the count is zero. The query uses the resource and channel held in
        /// resNumber_CMG and rsiChannelNumber_CMG, not the resource of the request element. On a
        /// send failure it only logs and returns, leaving theRequest.Value unchanged.
        /// </summary>
        private void ExecuteGetActiveResList(IsaRequest theRequest)
        {
            uint serverMaxSize = this.serverToClientMaxSize;
            serverMaxSize = serverMaxSize - this.GetNetworkHeaderSize();
            serverMaxSize -= GetNetworkFooterSize();

            RsiGetActiveResourceList activeResList = new RsiGetActiveResourceList(serverMaxSize);
            if (!activeResList.SendGetActiveResourceList(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG))
            {
                Form1.OPCLog.Error("isaComRsiThread: GET ACTIVE RESOURCE LIST ERRRO: " + activeResList.RetCheck);
                return;
            }

            String stringToSend = "";
            UInt16 activeResCount = activeResList.ActiveResourceCount;

            // The read index is reset before GetNextActiveResource is called ActiveResourceCount
            // times.
            activeResList.ResetListIndex();
            while (activeResCount > 0)
            {
                UInt16 activeResNb = activeResList.GetNextActiveResource();
                stringToSend += "Res=";
                stringToSend += activeResNb.ToString();
                stringToSend += ",";
                activeResCount--;
            }
            theRequest.Value = new ValueQT(stringToSend, EnumQuality.GOOD, System.DateTime.UtcNow);
        }

        /// <summary>
        /// This getter and the two that follow each copy one field of lastCustomCommandResults into
        /// the request with GOOD quality; they send nothing to the target.
        /// </summary>
        private void ExecuteGetCustomCommandServerState(IsaRequest theRequest)
        {
			theRequest.Value = new ValueQT((Object)this.lastCustomCommandResults.ServerState, EnumQuality.GOOD, System.DateTime.UtcNow);
        }
        private void ExecuteGetCustomCommandReturnCode(IsaRequest theRequest)
        {
			theRequest.Value = new ValueQT((Object)this.lastCustomCommandResults.ReturnCode, EnumQuality.GOOD, System.DateTime.UtcNow);
        }
        private void ExecuteGetCustomCommandReturnCodeString(IsaRequest theRequest)
        {
			theRequest.Value = new ValueQT((Object)this.lastCustomCommandResults.ReturnCodeString, EnumQuality.GOOD, System.DateTime.UtcNow);
        }

        /// <summary>
        /// Lists the stored resources in the same "Res=n," text form as the active list, queried
        /// through resNumber_CMG and rsiChannelNumber_CMG. A send failure is only logged and leaves
        /// theRequest.Value unchanged.
        /// </summary>
        private void ExecuteGetStoredResList(IsaRequest theRequest)
        {

			uint serverMaxSize = this.serverToClientMaxSize;
			serverMaxSize = serverMaxSize - GetNetworkHeaderSize();
			serverMaxSize -= GetNetworkFooterSize();

			RsiGetStoredResourceList storedResList = new RsiGetStoredResourceList( serverMaxSize );
			if (! storedResList.SendGetStoredResourceList(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG))
			{
				Form1.OPCLog.Error("isaComRsiThread: GET STORED RESOURCE LIST ERRRO: " + storedResList.RetCheck);
				return;
			}

			String stringToSend = "";
			// NextStoredResource is read once per counted entry; a count of zero leaves an empty
			// string with GOOD quality.
			for (UInt16 storedResCount = storedResList.StoredResourceCount; storedResCount > 0; storedResCount--)
			{
				UInt16 storedRes = storedResList.NextStoredResource;
				stringToSend += "Res=";
				stringToSend += storedRes.ToString();
				stringToSend += ",";
			}
			theRequest.Value = new ValueQT(stringToSend, EnumQuality.GOOD, System.DateTime.UtcNow);
        }
    }
}
