/*
 * Drives a resource's debugger over an OPC DA session from the Softing toolbox. Each debug command
 * reads the resource mode cached in the ResMode item and parses it as an EnumResMode number. By
 * that value it writes a new mode to the resource's lowercase __sysva_resmode item, writes an
 * EnumRunningActions value to the running-status item, or throws InvalidOperationException.
 * DaSession, the subscriptions and the DaItems are assigned from outside and must be set before
 * any command runs. Constructing with an Isa5Resource links that resource back to this session,
 * and several methods reach the items through Resource.DebugSession, so they rely on that link.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.Acf.Fieldbus.Debug;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.Globalization;
    using Softing.OPCToolbox;
    using Softing.OPCToolbox.Client;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class Isa5DebugSession : AcfDebugSession
    {
        /// <summary>
        /// Cache of step locations per POU. GetStepInformation fills it on first request and
        /// nothing here clears it, so a null returned by the manager is cached as well.
        /// </summary>
        private Dictionary<IAcfPou, List<int>> _stepInformation = new Dictionary<IAcfPou, List<int>>();
        private DaItem _cycleCNT;
        private DaItem _resMode;
        private DaItem _stepID;
        private DaItem _pouNum;
        private DaItem _vaFbInst;
        private DaItem _compilationCRC;
        private DaItem _compilationDate;
        /// <summary>
        /// Plain CRC numbers, unlike the DaItem fields around them; this class only stores and
        /// returns them and never reads them from the device.
        /// </summary>
        private uint _compilationCRCnumber;
        private uint _runningCRCnumber;
        private DaItem _compilationVersion;
        private DaItem _runningCRC;
        private DaItem _runningDate;
        private DaItem _runningVersion;
        /// <summary>
        /// Kept as a string, while the active resource list is a DaItem that
        /// UpdateGetActiveResourceList refreshes.
        /// </summary>
        private string _getStoredResourceList;
        private DaItem _getActiveResourceList;
        private ArrayList _dwlOrder;
        private DaItem _cycleTime;
        private DaItem _isTargetAlive;

        /// <summary>
        /// This class only ever clears Breaked and SingleCycle. Resume and step commands set them
        /// false before writing to the device, so they stay false even when that write then throws.
        /// </summary>
        public bool Breaked { get; set; }
        public bool SingleCycle { get; set; }
        /// <summary>
        /// Created by the parameterless constructor, which the resource constructor chains to, so
        /// it is never null after construction.
        /// </summary>
        public Dictionary<string, IAcfBreakpoint> BreakpointHashtable { get; private set; }
        /// <summary>
        /// Every Write and Read below goes through this session. If it has not been assigned, each
        /// command fails with a NullReferenceException.
        /// </summary>
        public Softing.OPCToolbox.Client.DaSession DaSession { get; set; }

        public Softing.OPCToolbox.Client.DaSubscription DaSubscription { get; set; }

        public Softing.OPCToolbox.Client.DaSubscription ResourceListDaSubscription { get; set; }

        public DaSubscription IsTargetAliveDaSubscription { get; set; }

        public Isa5Resource Resource { get; set; }
        /// <summary>
        /// Prefix of every item path below. The suffix appended to it is lowercased, but this name
        /// is used exactly as given.
        /// </summary>
        public string ResourceFullName { get; set; }


        public DaItem CycleCNT
        {
            get
            {
                return this._cycleCNT;
            }
            set
            {
                this._cycleCNT = value;
            }
        }

        public DaItem ResMode
        {
            get
            {
                return this._resMode;
            }
            set
            {
                this._resMode = value;
            }
        }

        public DaItem StepID
        {
            get
            {
                return this._stepID;
            }
            set
            {
                this._stepID = value;
            }
        }

        public DaItem PouNum
        {
            get
            {
                return this._pouNum;
            }
            set
            {
                this._pouNum = value;
            }
        }

        public DaItem VaFbInst
        {
            get
            {
                return this._vaFbInst;
            }
            set
            {
                this._vaFbInst = value;
            }
        }

        public DaItem CompilationCRC
        {
            get
            {
                return this._compilationCRC;
            }
            set
            {
                this._compilationCRC = value;
            }
        }

        public DaItem CompilationDate
        {
            get
            {
                return this._compilationDate;
            }
            set
            {
                this._compilationDate = value;
            }
        }

        public uint CompilationCRCnumber
        {
            get
            {
                return this._compilationCRCnumber;
            }
            set
            {
                this._compilationCRCnumber = value;
            }
        }

        public uint RunningCRCnumber
        {
            get
            {
                return this._runningCRCnumber;
            }
            set
            {
                this._runningCRCnumber = value;
            }
        }

        public DaItem CompilationVersion
        {
            get
            {
                return this._compilationVersion;
            }
            set
            {
                this._compilationVersion = value;
            }
        }

        public DaItem RunningCRC
        {
            get
            {
                return this._runningCRC;
            }
            set
            {
                this._runningCRC = value;
            }
        }

        public DaItem RunningDate
        {
            get
            {
                return this._runningDate;
            }
            set
            {
                this._runningDate = value;
            }
        }

        public DaItem RunningVersion
        {
            get
            {
                return this._runningVersion;
            }
            set
            {
                this._runningVersion = value;
            }
        }

        public string GetStoredResourceList
        {
            get
            {
                return this._getStoredResourceList;
            }
            set
            {
                this._getStoredResourceList = value;
            }
        }

        public DaItem GetActiveResourceList
        {
            get
            {
                return this._getActiveResourceList;
            }
            set
            {
                this._getActiveResourceList = value;
            }
        }

        public ArrayList DwlOrder
        {
            get
            {
                return this._dwlOrder;
            }
            set
            {
                this._dwlOrder = value;
            }
        }

        public DaItem CycleTime
        {
            get
            {
                return this._cycleTime;
            }
            set
            {
                this._cycleTime = value;
            }
        }

        public DaItem IsTargetAlive
        {
            get
            {
                return this._isTargetAlive;
            }
            set
            {
                this._isTargetAlive = value;
            }
        }

        private Dictionary<IAcfPou, List<int>> StepInformation
        {
            get
            {
                return this._stepInformation;
            }
            set
            {
                this._stepInformation = value;
            }
        }

        /// <summary>
        /// Returns the cached list for the POU and asks the manager for a conversion only on the
        /// first request; later calls ignore manager. The result is cast to List&lt;int&gt;, so a
        /// non-null result of another type throws InvalidCastException. A null result is stored and
        /// returned as null from then on.
        /// </summary>
        public List<int> GetStepInformation(IAcfPou pou, Isa5OnlineSessionManager manager)
        {
            List<int> information = null;

            if (StepInformation.TryGetValue(pou, out information))
            {
                return information;
            }
            else
            {
                StepInformation[pou] = information = (List<int>)manager.ConvertTargetToDocumentLocation(pou);
                return information;
            }
        }

        /// <summary>
        /// Parameterless construction leaves Resource, ResourceFullName, DaSession and every item
        /// null.
        /// </summary>
        public Isa5DebugSession() : base()
        {
            this.BreakpointHashtable = new Dictionary<string, IAcfBreakpoint>();
        }

        /// <summary>
        /// Links the session both ways only when resource is an Isa5Resource. Otherwise Resource
        /// stays null, and the methods that go through Resource.DebugSession fail.
        /// </summary>
        public Isa5DebugSession(IAcfResource resource, string resourceFullName) : this()
        {
            this.Resource = resource as Isa5Resource;
            if (this.Resource != null)
                this.Resource.DebugSession = this;
            this.ResourceFullName = resourceFullName;
        }

        public enum EnumKernelState
        {
            NORES = 1,
            RESLOADING = 2,
            RESRESTORING = 3,
            RESLOADED = 4,
            RESSTARTED = 5,
            UNKNOWN = 6
        }

        /// <summary>
        /// These are the numeric values of the resource mode, as parsed from ResMode.ValueToString;
        /// negative values are error states. STEPBOUND and STEPMAXERROR share -4, so every
        /// comparison with STEPBOUND also matches STEPMAXERROR. No mode uses 6.
        /// </summary>
        public enum EnumResMode
        {
            NORESOURCE = 0,
            STORED = 1,
            READY = 2,
            REALTIME = 3,
            SINGLECYCLE = 4,
            BREAK = 5,
            SINGLESTEP = 7,
            PROGRAM =8,
            FATALERROR = -1,
            STEPERROR = -2,
            STEOPDIVZERO = -3,
            STEPBOUND = -4,
            STEPMAXERROR = -4
        }



        /// <summary>
        /// Chooses a resume action by the cached mode. SINGLECYCLE, BREAK or FATALERROR switch the
        /// resource to REALTIME. SINGLESTEP and the step error modes send a running action instead.
        /// REALTIME and STORED throw RealTimeModeError, and any other parsed value throws
        /// InvalidCommand. For example, a cached mode of "5" is BREAK, so REALTIME (3) is written
        /// to the mode item.
        /// </summary>
        protected override void ResumeCore()
        {
            string[] itemIDs = new string[1];

            this.Breaked = false;
            this.SingleCycle = false;

            int resMode;
            int[] results = null;

            // A missing item, null text or an unparsable value skips every branch without error,
            // so resume then only clears the two flags.
            if (this.ResMode != null && this.ResMode.ValueToString != null && int.TryParse(this.ResMode.ValueToString, out resMode))
            {
                if (resMode == (int)EnumResMode.SINGLECYCLE || resMode == (int)EnumResMode.BREAK || resMode == (int)EnumResMode.FATALERROR)
                {
                    ValueQT[] itemValues = new ValueQT[1];
                    itemValues[0] = new ValueQT(EnumResMode.REALTIME, EnumQuality.QUALITY_NOT_SET, default(DateTime));
                    // The path is the resource name plus the lowercased mode suffix. A failed
                    // write throws with the ResModeReadError message.
                    if (Softing.OPCToolbox.ResultCode.FAILED(this.DaSession.Write(new[] { this.ResourceFullName + ".__SYSVA_RESMODE".ToLower() }, itemIDs, itemValues, out results, null)))
                    {
                        throw new InvalidOperationException(Globalization.DeviceManagement.ResModeReadError);
                    }
                }
                else if (resMode == (int)EnumResMode.REALTIME || resMode == (int)EnumResMode.STORED)
                {
                    throw new InvalidOperationException(Globalization.DeviceManagement.RealTimeModeError);
                }
                else if (resMode == (int)EnumResMode.SINGLESTEP)
                {
                    ValueQT[] itemValues = new ValueQT[1];
                    // In single-step mode the mode item is left alone, and STEP_AND_CONTINUE goes
                    // to the running-status item.
                    itemValues[0] = new ValueQT(Isa5OnlineSessionManager.EnumRunningActions.STEP_AND_CONTINUE, EnumQuality.QUALITY_NOT_SET, default(DateTime));
                    if (Softing.OPCToolbox.ResultCode.FAILED(this.DaSession.Write(new[] { this.ResourceFullName + Isa5OnlineSessionManager.Runningstatus.ToLower() }, itemIDs, itemValues, out results, null)))
                    {
                        throw new InvalidOperationException(Globalization.DeviceManagement.RunningStatusError);
                    }
                }
                else if (resMode == (int)EnumResMode.STEPERROR || resMode== (int)EnumResMode.STEOPDIVZERO || resMode==(int)EnumResMode.STEPBOUND )
                {
                    ValueQT[] itemValues = new ValueQT[1];
                    // The step error modes -2, -3 and -4 are left by writing SKIP_TO_NEXT_CYCLE.
                    itemValues[0] = new ValueQT(Isa5OnlineSessionManager.EnumRunningActions.SKIP_TO_NEXT_CYCLE, EnumQuality.QUALITY_NOT_SET, default(DateTime));
                    if (Softing.OPCToolbox.ResultCode.FAILED(this.DaSession.Write(new[] { this.ResourceFullName + Isa5OnlineSessionManager.Runningstatus.ToLower() }, itemIDs, itemValues, out results, null)))
                    {
                        throw new InvalidOperationException(Globalization.DeviceManagement.RunningStatusError);
                    }
                }
                else
                {
                    throw new InvalidOperationException(Globalization.DeviceManagement.InvalidCommand);
                }
            }
        }

        /// <summary>
        /// Refreshes the mode from the device first and refuses only when it is STEOPDIVZERO (-3).
        /// Every other mode, REALTIME included, goes on to write STEP_INTO to the running-status
        /// item.
        /// </summary>
        protected override void StepIntoCore()
        {
            this.Breaked = false;

            if (this.IsResModeError())
            {
                throw new InvalidOperationException(Globalization.DeviceManagement.ResModeError);
            }

            ValueQT[] items = new ValueQT[1];
            items[0] = new ValueQT(Isa5OnlineSessionManager.EnumRunningActions.STEP_INTO, EnumQuality.QUALITY_NOT_SET, default(DateTime));
            int[] item = null;
            if (Softing.OPCToolbox.ResultCode.FAILED(this.DaSession.Write(
             new[] { this.ResourceFullName + Isa5OnlineSessionManager.Runningstatus.ToLower() }, new string[1], items, out item, null)))
            {
                throw new InvalidOperationException(Globalization.DeviceManagement.RunningStatusError);
            }
        }

        /// <summary>
        /// Uses the same -3 guard as StepIntoCore, then writes STEP.
        /// </summary>
        protected override void StepOverCore()
        {
            this.Breaked = false;

            if (this.IsResModeError())
            {
                throw new InvalidOperationException(Globalization.DeviceManagement.ResModeError);
            }

            ValueQT[] items = new ValueQT[1];
            items[0] = new ValueQT(Isa5OnlineSessionManager.EnumRunningActions.STEP, EnumQuality.QUALITY_NOT_SET, default(DateTime));
            int[] item = null;

            if (Softing.OPCToolbox.ResultCode.FAILED(this.DaSession.Write(
             new[] { this.ResourceFullName + Isa5OnlineSessionManager.Runningstatus.ToLower() }, new string[1], items, out item, null)))
            {
                throw new InvalidOperationException(Globalization.DeviceManagement.RunningStatusError);
            }

            // Reads the running status back right after the write. The values land in items and
            // are not used again, so only a failed read, which throws, affects the caller.
            if (Softing.OPCToolbox.ResultCode.FAILED(this.DaSession.Read(0,
             new[] { this.ResourceFullName + Isa5OnlineSessionManager.Runningstatus.ToLower() }, new string[1], out items, out item, null)))
            {
                throw new InvalidOperationException(Globalization.DeviceManagement.RunningStatusError);
            }
        }

        /// <summary>
        /// Switches the resource to cycle-by-cycle execution. REALTIME, BREAK or STORED get
        /// SINGLECYCLE written as the mode. Single-step and the step error modes get
        /// SKIP_TO_NEXT_CYCLE. A mode already at SINGLECYCLE throws. NORESOURCE, READY, PROGRAM and
        /// FATALERROR fall through with no write and no error, as does a missing or unparsable
        /// mode.
        /// </summary>
        public void CycleToCyleMode()
        {
            string[] itemIDs = new string[1];
            int[] results = null;

            int resMode;
            // Reads the mode through Resource.DebugSession, so Resource must be set. int.TryParse
            // returns false on null text, so the text needs no null check of its own.
            if (Resource.DebugSession.ResMode != null && int.TryParse(Resource.DebugSession.ResMode.ValueToString, out resMode))
            {
                if (resMode == (int)EnumResMode.REALTIME || resMode == (int)EnumResMode.BREAK || resMode == (int)EnumResMode.STORED)
                {
                    ValueQT[] itemValues = new ValueQT[1];
                    itemValues[0] = new ValueQT(EnumResMode.SINGLECYCLE, EnumQuality.QUALITY_NOT_SET, default(DateTime));
                    if (Softing.OPCToolbox.ResultCode.FAILED(DaSession.Write(new[] { this.ResourceFullName + ".__SYSVA_RESMODE".ToLower() }, itemIDs, itemValues, out results, null)))
                    {
                        throw new InvalidOperationException(Globalization.DeviceManagement.ResModeReadError);
                    }
                }
                else if (resMode == (int)EnumResMode.SINGLESTEP || resMode == (int)EnumResMode.STEPERROR || resMode == (int)EnumResMode.STEOPDIVZERO || resMode == (int)EnumResMode.STEPBOUND)
                {
                    ValueQT[] itemValues = new ValueQT[1];
                    itemValues[0] = new ValueQT(Isa5OnlineSessionManager.EnumRunningActions.SKIP_TO_NEXT_CYCLE, EnumQuality.QUALITY_NOT_SET, default(DateTime));
                    if (Softing.OPCToolbox.ResultCode.FAILED(this.DaSession.Write(new[] { this.ResourceFullName + Isa5OnlineSessionManager.Runningstatus.ToLower() }, itemIDs, itemValues, out results, null)))
                    {
                        throw new InvalidOperationException(Globalization.DeviceManagement.RunningStatusError);
                    }
                }

                else if (resMode == (int)EnumResMode.SINGLECYCLE)
                {
                    throw new InvalidOperationException(Globalization.DeviceManagement.CycleToCycleModeError);
                }
            }
        }

        /// <summary>
        /// Runs one more cycle. In SINGLECYCLE, BREAK or FATALERROR it writes 1 to the lowercase
        /// __sysva_ccexec item and leaves the mode item unchanged. Single-step gets
        /// CONTINUE_TO_NEXT_CYCLE, the step errors get SKIP_TO_NEXT_CYCLE, and any other parsed
        /// mode throws InvalidCommand.
        /// </summary>
        public void OneCycle()
        {
            this.Breaked = false;

            // ResMode itself must be non-null, because its ValueQT is dereferenced without a
            // check. A null Data value ends the call with no action; Breaked has already been
            // cleared.
            if (this.ResMode.ValueQT.Data != null)
            {
                string[] itemIDs = new string[1];
                int resMode;
                if (int.TryParse(this.ResMode.ValueToString, out resMode))
                {
                    if (resMode == (int)EnumResMode.SINGLECYCLE || resMode == (int)EnumResMode.BREAK || resMode == (int)EnumResMode.FATALERROR)
                    {
                        ValueQT[] itemValues = new ValueQT[1];
                        itemValues[0] = new ValueQT(1, EnumQuality.QUALITY_NOT_SET, default(DateTime));
                        int[] results = null;
                        if (Softing.OPCToolbox.ResultCode.FAILED(DaSession.Write(new[] { this.ResourceFullName + ".__SYSVA_CCEXEC".ToLower() }, itemIDs, itemValues, out results, null)))
                        {
                            throw new InvalidOperationException(Globalization.DeviceManagement.CCExecError);
                        }
                    }
                    else if (resMode == (int)EnumResMode.SINGLESTEP)
                    {
                        ValueQT[] itemValues = new ValueQT[1];
                        itemValues[0] = new ValueQT(Isa5OnlineSessionManager.EnumRunningActions.CONTINUE_TO_NEXT_CYCLE, EnumQuality.QUALITY_NOT_SET, default(DateTime));
                        int[] results = null;
                        if (Softing.OPCToolbox.ResultCode.FAILED(DaSession.Write(new[] { this.ResourceFullName + Isa5OnlineSessionManager.Runningstatus.ToLower() }, itemIDs, itemValues, out results, null)))
                        {
                            throw new InvalidOperationException(Globalization.DeviceManagement.RunningStatusError);
                        }
                    }
                    else if (resMode == (int)EnumResMode.STEPERROR || resMode == (int)EnumResMode.STEOPDIVZERO || resMode == (int)EnumResMode.STEPBOUND)
                    {
                        ValueQT[] itemValues = new ValueQT[1];
                        itemValues[0] = new ValueQT(Isa5OnlineSessionManager.EnumRunningActions.SKIP_TO_NEXT_CYCLE, EnumQuality.QUALITY_NOT_SET, default(DateTime));
                        int[] results = null;
                        if (Softing.OPCToolbox.ResultCode.FAILED(DaSession.Write(new[] { this.ResourceFullName + Isa5OnlineSessionManager.Runningstatus.ToLower() }, itemIDs, itemValues, out results, null)))
                        {
                            throw new InvalidOperationException(Globalization.DeviceManagement.RunningStatusError);
                        }
                    }

                    else
                    {
                        throw new InvalidOperationException(Globalization.DeviceManagement.InvalidCommand);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the active resource list item by reading it directly through its own
        /// subscription. OPC failures are logged through Isa5OnlineSessionManager.Log and not
        /// thrown.
        /// </summary>
        public void UpdateGetActiveResourceList()
        {
            DaItem[] items = new DaItem[1];
            items[0] = Resource.DebugSession.GetActiveResourceList;
            ValueQT[] itemValues = null;
            int[] results = null;
            // The state is checked on every call, so a subscription that is not connected is
            // reconnected before the read. If the reconnect fails, the failure is logged and the
            // read is still attempted.
            if (Resource.DebugSession.ResourceListDaSubscription.CurrentState != EnumObjectState.CONNECTED)
            {
                string subscriptionName = Resource.DebugSession.ResourceListDaSubscription.Name;
                if (Softing.OPCToolbox.ResultCode.FAILED(Resource.DebugSession.ResourceListDaSubscription.Connect(true, true, null)))
                {
                    Isa5OnlineSessionManager.Log(new InvalidOperationException(Globalization.DeviceManagement.SubscriptionConnectError + subscriptionName));
                }
            }
            if (Softing.OPCToolbox.ResultCode.SUCCEEDED(Resource.DebugSession.ResourceListDaSubscription.Read(0, items, out itemValues, out results, null)))
            {
                // On success the single returned value replaces the item's cached ValueQT; on
                // failure the old value stays.
                Resource.DebugSession.GetActiveResourceList.ValueQT = itemValues[0];
            }
            else
            {
                Isa5OnlineSessionManager.Log(new InvalidOperationException(Globalization.DeviceManagement.GetActiveResourceListError));
            }
        }

        /// <summary>
        /// Reads the mode from the device into the cached item only when both the call and the
        /// per-item result succeed (result 0). Otherwise the decision rests on the previously
        /// cached value. Returns true only for STEOPDIVZERO (-3); a cached "-2" (STEPERROR), for
        /// example, returns false.
        /// </summary>
        private bool IsResModeError()
        {
            ValueQT resMode;
            int result;
            if (Softing.OPCToolbox.ResultCode.SUCCEEDED(Resource.DebugSession.ResMode.Read(0, out resMode, out result, null)) && result == 0)
            {
                Resource.DebugSession.ResMode.ValueQT = resMode;
            }

            int value;

            if (int.TryParse(Resource.DebugSession.ResMode.ValueToString, out value))
            {
                if (value == (int)EnumResMode.STEOPDIVZERO)
                    return true;
            }

            return false;
        }
    }
}
