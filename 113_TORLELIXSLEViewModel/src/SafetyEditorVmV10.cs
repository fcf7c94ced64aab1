namespace TORLELIX.SLE.ViewModel
{
    using System.Collections.Generic;
    using TORLELIX.ModelInterface.Common;
    using System;
    using System.Linq;
    using Interfaces;


    /// <summary>
    /// this SafetyEditorVM class is designed for GSR FW version 8.4.x
    /// </summary>
    public class SafetyEditorVmV10 : SafetyEditorVmV9
    {
        /// <summary>
        /// Marker stored in a pass-through slot that has no input line; restore skips drawing a
        /// wire for it.
        /// </summary>
        private const byte NullFunctionId = 254;
        private const byte FeedbackFunctionId = 16;
        private const byte ReadFunctionId = 15;
        private const byte StatusInFaultResetId = 26;
        private const byte StatusInResetRequiredId = 27;
        private const byte MutingFunctionType = 6;

        public SafetyEditorVmV10(ISafetyEditorView editorView) : base(editorView)
        {
            
        }

        #region Properties
        /// <summary>
        /// property IOVm
        /// </summary>
        public override  IOListVM IOVm
        {
            get
            {
                return this.ioVm_;
            }
        }
        

        /// <summary>
        /// Logic to determine if this is online monitoring
        /// </summary>
        protected override OnlineMonitoring SLEOnlineMonitoring
        {
            get
            {
                if (this.sleOnlineMonitoring_ == null)
                {
                    this.sleOnlineMonitoring_ = new OnlineMonitoringV10(this);
                }
                return this.sleOnlineMonitoring_;
            }
        }

        
        #endregion

        /// <summary>
        /// Creates IOListVm
        /// </summary>
        /// <returns>IOListVm</returns>
        protected override IOListVM CreateIOVm()
        {
            return new IOListVmV10(this);
        }

        /// <summary>
        /// Creates a functionBlock vm based on the specified toolboxItemData
        /// </summary>
        /// <param name="data">The toolboxItemData used to create the FunctionBlockVm</param>
        /// <param name="instanceId">The newly allocated unique instance id of the FunctionBlockVM</param>
        /// <returns>The newly created FunctionBlockVM</returns>
        public override FunctionBlockVM CreateFunctionBlockVm(ToolboxItemData data, int instanceId)
        {
            switch (data.FunctionGroup)
            {
                case SafetyFunctionLane.SMF:                    
                    switch (data.FBCategory)
                    {
                        case FunctionBlockCategory.ModeSelection:
                            return new ModeSelectionFunctionBlockVM(data, instanceId, this);
                        case FunctionBlockCategory.StatusIn:
                            return new StatusInVM(data, instanceId, this);
                        case FunctionBlockCategory.Muting:
                            return new MuteFunctionBlockVmV10(data, instanceId, this);
                        case FunctionBlockCategory.StandardSignal:
                            return new StandardInputFBVmV10(data, instanceId, this);
                        case FunctionBlockCategory.OutputLoop:
                            return new OutputLoopFunctionBlockVM(data, instanceId, this);
                        case FunctionBlockCategory.LockControl:
                            return new LockControlFunctionBlockVM(data, instanceId, this);
                        default:
                            return new SMFFunctionBlockVmV10(data, instanceId, this);
                    }
                case SafetyFunctionLane.LLA:
                    return new LLAFunctionBlockVmV10(data, instanceId, this);
                case SafetyFunctionLane.LLB:
                    if (data.FunctionType == (byte)ConstDefines.PassThroughTypeId)
                    {
                        return new LLBPassThroughVmV10(instanceId, this);
                    }
                    return new LLBFunctionBlockVmV10(data, instanceId, this);
                default:
                    // Lanes not handled here, such as the SOF lane, are created by the V9 factory.
                    return base.CreateFunctionBlockVm(data, instanceId);
            }
        }

        /// <summary>
        /// Set the extra data model with the LLA pass through configuration data. The look for LLA pass through is something
        /// like this smfInstanceId:lla-passthroughstandardfunctionid. In this version the smfinstance id should not follow in the lla-passthroughstandardfunctionid
        /// </summary>
        protected override void SetLLAPassThroughConfigData()
        {
            // One stored entry per pass-through row; each row can hold several blocks ordered by
            // their Index.
            for (int instanceId = 0; instanceId < SafetyConfigDataModel.ExtraData.LLAPassThroughRowCount; instanceId++)
            {
                PassThroughConnectionData passThroughConfigData = new PassThroughConnectionData();
                List<LLAPassThroughVM> passThroughBlockVms = new List<LLAPassThroughVM>();
                foreach (var fb in FBVMList.Where(e => e is LLAPassThroughVM && e.InstanceID == instanceId))
                {
                    LLAPassThroughVM passThroughBlockVm = fb as LLAPassThroughVM;
                    passThroughBlockVms.Add(passThroughBlockVm);
                }

                for (int currentIndex = 0; currentIndex < passThroughBlockVms.Count; currentIndex++)
                {
                    // Blocks are written in Index order, so Index values within a row must run
                    // 0..Count-1; a gap leaves Find returning null and the next line throws.
                    LLAPassThroughVM passThroughBlockVm = passThroughBlockVms.Find(e => e.Index == currentIndex);
                    int inputLineCount = passThroughBlockVm.InputLines.Count;
                    // More than one input line matches no case and adds nothing, which shifts
                    // later slots.
                    switch (inputLineCount)
                    {
                        //case 0 is added for muting case, for non muting the subsequent pass through blocks will not be enabled and so will never be 0
                        case 0:
                            passThroughConfigData.AddSmfID(NullFunctionId);
                            break;
                        case 1:
                            OutputPinVM lineConnectedOutputPinVM = passThroughBlockVm.InputLines[0].VMOutput;
                            if (null != lineConnectedOutputPinVM)
                            {
                                passThroughConfigData.AddSmfID((byte)lineConnectedOutputPinVM.InstanceID);
                            }
                            else
                            {
                                throw new GsrException(this.GetType().Name, "The output vm can't be null");
                            }
                            break;
                    }
                }

                //A data with only NULL functions is not necessary to be saved to ExtraData as the pass  through has no usage.
                if (passThroughConfigData.PassThroughCount != 0)
                {
                    SafetyConfigDataModel.ExtraData.SetLLAPassThroughConnectionData(instanceId, passThroughConfigData);
                }                
            }
        }

        /// <summary>
        /// Method to create and restore LLA pass through blocks
        /// </summary>
        protected override void RestoreLLAPassThrough(ISafetyEditorView editor)
        {
            // Rows without stored data stay empty; each stored ID recreates one block, in stored
            // order, so restored Index order follows save order.
            for (int passThroughBlockInstanceId = 0; passThroughBlockInstanceId < SafetyConfigDataModel.ExtraData.LLAPassThroughRowCount; passThroughBlockInstanceId++)
            {
                //Get pass through connection data using instance id of pass through, if there is data in the extraData model with this instanceId then restore else it is a fresh editor or new pass through.
                PassThroughConnectionData passThroughConfigData = SafetyConfigDataModel.ExtraData.GetLLAPassThroughConnectionData(passThroughBlockInstanceId);
                if (null != passThroughConfigData)
                {
                    //for number of smf instances in the pass through InstanceId
                    for (int index = 0; index < passThroughConfigData.SMFIDList.Count; index++)
                    {
                        // The block must be in the VM list and the view before a wire can be drawn
                        // to its input pin.
                        LLAPassThroughVM llaPassThroughVm = this.CreateLLAPassThroughVm(passThroughBlockInstanceId);
                        //Add to vmlist
                        this.EditorVM.AddFunctionBlockVM(llaPassThroughVm);
                        //Add vm to editor
                        this.EditorView.AddPassThroughBlockCtrlInLLALane(passThroughBlockInstanceId, llaPassThroughVm);

                        if (passThroughConfigData.SMFIDList[index] != NullFunctionId)
                        {
                            OutputPinVM smfOutputPinVm = this.EditorVM.GetOutputPinVm(SafetyFunctionLane.SMF, passThroughConfigData.SMFIDList[index]);
                            this.EditorVM.DrawConnectionBetweenNeighborLane(llaPassThroughVm.InputPinVMs[0], smfOutputPinVm);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the Status In and Feedback block.
        /// </summary>
        /// <param name="smfVm"></param>
        protected override void RestorSMFInputInformation(SMFFunctionBlockVM smfVm)
        {
            if(null == smfVm)
            {
                throw new GsrException(this.GetType().Name, "The fbVM is not the type of SMFFunctionBlockVM");
            }

            // Status-in and feedback/read blocks keep their terminal details in their own stored
            // sections; all other types use the base storage.
            if (smfVm.Type == StatusInFaultResetId || smfVm.Type == StatusInResetRequiredId)
            {
                FunctionBlockTerminalInformation statusInInfo = SafetyConfigDataModel.ExtraData.GetStatusInInputInformation(smfVm.InstanceID);
                smfVm.SetInputInformation(statusInInfo);
            }
            else if (smfVm.Type == FeedbackFunctionId || smfVm.Type == ReadFunctionId)
            {                
                FunctionBlockTerminalInformation terminalInfo = SafetyConfigDataModel.ExtraData.GetFeedBackInputInformation(smfVm.InstanceID);
                smfVm.SetInputInformation(terminalInfo);
            }
            else
            {
                base.RestorSMFInputInformation(smfVm);
            }
        }

        /// <summary>
        /// Sets the Safety extra config data model with status in and feedback block information.
        /// </summary>
        /// <param name="smfVm"></param>
        protected override void SetSMFInputInformation(SMFFunctionBlockVM smfVm)
        {
            if (null == smfVm)
            {
                throw new GsrException(this.GetType().Name, "The fbVM is not the type of SMFFunctionBlockVM");
            }

            if (smfVm.Type == StatusInFaultResetId || smfVm.Type == StatusInResetRequiredId)
            {
                SafetyConfigDataModel.ExtraData.SetStatusInInputInformation(smfVm.GetInputInformation());
            }
            else if (smfVm.Type == FeedbackFunctionId || smfVm.Type == ReadFunctionId)
            {
                SafetyConfigDataModel.ExtraData.SetFeedBackInputInformation(smfVm.GetInputInformation());
            }
            else
            {
                base.SetSMFInputInformation(smfVm);
            }
        }

        protected override void SetSMFConfigData()
        {
            // Base SMF data is written first, then the muting output details are added on top.
            base.SetSMFConfigData();
            this.SetMultiOutputSMFExtraData();
        }

        /// <summary>
        /// Sets the Extra safety data model with multi output smf 
        /// </summary>
        private void SetMultiOutputSMFExtraData()
        {
            foreach (var fb in FBVMList.Where(e => e.FunctionLane == SafetyFunctionLane.SMF))
            {
                // Only muting blocks carry multi-output details; other SMF blocks are skipped.
                MuteFunctionBlockVM mutePart1 = fb as MuteFunctionBlockVM;

                if (null != mutePart1)
                {
                    SafetyConfigDataModel.ExtraData.SetMultiOutputsSMFInformation(mutePart1.GetOutputInformation());
                }
            }
        }

        protected override void RestoreMuting(ISafetyEditorView editor, byte uniqueId, int instanceId, byte pulseTesting)
        {
            //Part 1
            IFunctionBlock fbDefines = FunctionDefs.GetSMFDefinition(uniqueId);
            // A muting block spans three consecutive SMF instances, so instanceId, +1 and +2 are
            // read as its three parts.
            SMFParams setting1 = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(instanceId);
            //Part 2
            SMFParams setting2 = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(instanceId + 1);
            //Part 3
            SMFParams setting3 = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(instanceId + 2);

            List<SMFParams> safetyParams= new List<SMFParams>();
            safetyParams.Add(setting1);
            safetyParams.Add(setting2);
            safetyParams.Add(setting3);

            SMFFunctionBlockVM part1 = this.AddMuteFunctionBlockAndSetParams(
                fbDefines, 
                safetyParams, 
                pulseTesting,
                editor, 
                instanceId) as SMFFunctionBlockVM;

            // Output aliases are restored only when the block was created and stored output
            // details exist.
            if (null != part1)
            {
                //Restore output aliases
                SMFOutputInformation outputInformation = SafetyConfigDataModel.ExtraData.GetMultiOutputsSMFInformation(instanceId);
                if (null != outputInformation)
                {
                    part1.SetOutputInformation(outputInformation);
                }
            }
        }
        
        /// <summary>
        /// Add a "Muting" functionblock and set its parameters, returns the view model of the first part
        /// </summary>
        protected override FunctionBlockVM AddMuteFunctionBlockAndSetParams(
            IFunctionBlock fbDefines, 
            List<SMFParams> safetyParamsList, 
            byte overridePulseTesting, 
            ISafetyEditorView editor, 
            int instanceId)
        {
            byte uniqueId;
            byte pulseTesting;
            // The definition and pulse testing come from the second instance of the muting group,
            // replacing the passed-in definition and overridePulseTesting.
            RestorePulseTesting(instanceId + 1, out uniqueId, out pulseTesting);
            fbDefines = FunctionDefs.GetSMFDefinition(uniqueId); 

            // add the function block which works behind the scene
            ToolboxItemData itemData = new ToolboxItemData(
                    GSRActiveDeviceMetaData.CatalogId, 
                    GSRActiveDeviceMetaData.GsrFWRevision, 
                    fbDefines);

            // The second part's parameters give the function type used to create the block.
            SMFParams safetyParams = safetyParamsList[1];
            itemData.FunctionType = safetyParams.Type;

            // add the function block
            MuteFunctionBlockVM part1 = editor.AddFunctionBlock(SafetyFunctionLane.SMF, instanceId, itemData) as MuteFunctionBlockVM;

            if (null == part1)
            {
                throw new GsrException(this.GetType().Name, "The function block view model should be the type MuteFunctionBlockVM and cannot be null.");
            }

            // Setter of library parts inside mute SMF
            part1.MutingConfigVm.SetConfigurationData(safetyParamsList, fbDefines.InputsType, pulseTesting);
            this.RestoreFunctionBlockAlias(part1);
            return part1;
        }

        /// <summary>
        /// The implementation of FindAvailableFeedbackList function for 8.3 (modified from the base)
        /// </summary>
        /// <param name="sofInstanceId">The instanceID of the SOF</param>
        /// <returns>The available feedback model list</returns>
        public override List<FunctionBlockVM> FindAvailableFeedbackList(int sofInstanceId)
        {
            List<FunctionBlockVM> availableFeedbackList = new List<FunctionBlockVM>();

            List<FunctionBlockVM> feedbackList = FBVMList.Where(e =>
                    e.FunctionLane == SafetyFunctionLane.SMF
                    && (e.Type == FeedbackFunctionId || e.Type == ReadFunctionId)).ToList();           

            foreach (FunctionBlockVM feedback in feedbackList)
            {
                FeedbackConfigVmV10 config = feedback.ParamsConfigVM as FeedbackConfigVmV10;
                if (config == null)
                {
                    string exceptionDescription = string.Format("The parameter configuration view model for Feedback (instance id is {0}) is not SMFParamsConfigVM type.", feedback.InstanceID);
                    throw new GsrException(this.GetType().Name, exceptionDescription);
                }

                // A feedback is offered if it is free or already assigned to this SOF, so the
                // current choice stays selectable.
                if (config.CanBeAssigned || config.ContainSofConfig((byte)sofInstanceId))
                {
                    availableFeedbackList.Add(feedback);
                }
            }
            return availableFeedbackList;
        }

        /// <summary>
        /// The implementation of FindConfiguredFeedback function for 8.3 (modified from the base)
        /// </summary>
        /// <param name="sofInstanceId">The instanceID of the SOF</param>
        /// <returns>The feedback configured for the SOF, or null</returns>
        public override FunctionBlockVM FindConfiguredFeedback(int sofInstanceId)
        {           
            // Returns the first feedback in list order that is configured for the SOF, or null
            // when none is.
            FunctionBlockVM selectedFeedback = null;

            List<FunctionBlockVM> feedbackList = FBVMList.Where(
                    e => e.FunctionLane == SafetyFunctionLane.SMF
                    && (e.Type == FeedbackFunctionId || e.Type == ReadFunctionId)).ToList();
            
            foreach (FunctionBlockVM feedback in feedbackList)
            {
                FeedbackConfigVmV10 config = feedback.ParamsConfigVM as FeedbackConfigVmV10;
                if (config == null)
                {
                    string exceptionDescription = string.Format("The parameter configuration view model for Feedback (instance id is {0}) is not SMFParamsConfigVM type.", feedback.InstanceID);
                    Logger.Error(exceptionDescription);
                    throw new Exception(exceptionDescription);
                }

                if (config.ContainSofConfig((byte)sofInstanceId))
                {
                    selectedFeedback = feedback;
                    break;
                }
            }

            return selectedFeedback;
        }

        /// <summary>
        /// Gets whether a SMF is a muting SMF
        /// </summary>
        /// <param name="instanceId"></param>
        /// <returns>true if its a muting SMF</returns>
        public override bool IsMuteFunctionBlock(int instanceId)
        {
            SMFParams smfParams = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(instanceId);
            // False when no parameters are stored for the instance.
            return smfParams != null && smfParams.Type == MutingFunctionType;
        }

        protected override void RestoreSMF(ISafetyEditorView editor)
        {
            base.RestoreSMF(editor);

            // Lock control blocks register for feedback deletion only after the base restore has
            // created all SMF blocks.
            List<FunctionBlockVM> smfVmLst = this.FBVMList.FindAll(fb => fb.FunctionLane == SafetyFunctionLane.SMF);
            foreach (var smfVm in smfVmLst)
            {
                if(ConstDefines.IsLockControl(smfVm.Type))
                {
                    LockControlConfigVM lockControlConfigVM = smfVm.ParamsConfigVM as LockControlConfigVM;

                    if(lockControlConfigVM != null)
                    {
                        lockControlConfigVM.RegisterSelectedFeedbackDeleteEvent();
                    }
                    else
                    {
                        string errorMsg = string.Format("Can't get LockControlConfigVM for SMF {0}", smfVm.InstanceID);
                        throw new GsrException(GetType().ToString(), errorMsg);
                    }
                }
            }
            
        }

        protected override LLAPassThroughVM CreateLLAPassThroughVm(int instanceId)
        {
            return new LLAPassThroughVmV10(instanceId, this);
        }
    }
}
