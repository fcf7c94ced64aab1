#region Using Directives
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using TORLELIX.Logger;
using System.Reflection;
using TORLELIX.ModelInterface;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using System.Windows;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.Common;

#endregion

namespace TORLELIX.SLE.ViewModel
{
    #region Public Classes
    /// <summary>
    /// The View Model class for the editor. It supports most data binding with UI.
    /// </summary>
    public class SafetyEditorVM : VMBase, ISafetyEditorVM
    {
        #region Private fields
        private static GSRLogger logger_;
        protected IOListVM ioVm_;
        #endregion

        /// <summary>
        /// The logger object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            // The logger is created on first use and then cached in the static field.
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Create the IOListVM object.
        /// </summary>
        public virtual IOListVM IOVm
        {
            get
            {
                return ioVm_;
            }
        }

        /// <summary>
        /// Create the IOVm
        /// </summary>
        /// <returns></returns>
        protected virtual IOListVM CreateIOVm()
        {
            return new IOListVM(this);
        }
        /// <summary>
        /// The editor view that owns this ViewModel.
        /// </summary>
        public ISafetyEditorView EditorView
        {
            get;
            set;
        }

        #region SafetyEditorVM Delegate Events

        /// <summary>
        /// Handle to draw the connection of the two given IO pin VMs
        /// </summary>
        /// <param name="first">The first IO pin</param>
        /// <param name="second">And the second IO pin</param>
        public delegate void DrawConnectionEventHandler(IOPinVMBase first, IOPinVMBase second);

        /// <summary>
        /// Invoked when connection request is met; thus request to draw a connecting line.
        /// </summary>
        public event DrawConnectionEventHandler DrawConnectionEvent;
        #endregion

		#region PrivateEditors
        /// <summary>
        /// all the <see cref="FunctionBlockVM"/> created for each view on the editor
        /// </summary>
		private List<FunctionBlockVM> fbVMList_ = new List<FunctionBlockVM>();
        /// <summary>
        /// collect all <see cref="IOPinVMBase"/> user click which in verify mode in connecting
        /// </summary>
		private List<IOPinVMBase> pendingConnectPins_ = new List<IOPinVMBase>();
        /// <summary>
        /// all the <see cref="ConnectLineVM"/> created for each view on the editor
        /// </summary>
		private List<ConnectLineVM> connectLineVMList_ = new List<ConnectLineVM>();
        /// <summary>
        /// all the <see cref="TerminalVMBase"/> created for each view on the editor
        /// </summary>
		private List<TerminalVMBase> terminalVMList_ = new List<TerminalVMBase>();
		#endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyEditorVM" /> class.
        /// </summary>
        /// <param name="editorView">The editor view.</param>
        public SafetyEditorVM(ISafetyEditorView editorView) : base(null)
        {
            // The IO list is created through the virtual factory before the view and header are
            // set, so overrides must not rely on EditorView or HeaderVM.
            ioVm_ = CreateIOVm();
            EditorView = editorView;
            HeaderVM = new SafetyEditorHeaderVM(this);

            //Monitor connection state
            if (OnlineSession != null)
            {
                OnlineSession.DeviceStateChanged += OnlineSession_DeviceStateChanged;
                OnlineSession.DiagnosticDataChanged += OnlineSession_DiagnosticDataChanged;
                OnlineSession.IsOnlineChanged += OnlineSession_OnlineChanged;
            }
        }

        #region Event Functions
        /// <summary>
        /// Raised when a <see cref="FunctionBlockVM"/> is added.
        /// </summary>
        public event EventHandler<FunctionBlockEventArgs> FunctionBlockAdded;

        /// <summary>
        /// Raised when a <see cref="FunctionBlockVM"/> is deleted.
        /// </summary>
        public event EventHandler<FunctionBlockEventArgs> FunctionBlockDeleted;


        /// <summary>
        /// Handle of Thrown Event
        /// </summary>
        /// <param name="args">Function Blocked Event Arguments</param>
        private void OnFunctionBlockAdded(FunctionBlockEventArgs args)
        {
            if (FunctionBlockAdded != null)
            {
                FunctionBlockAdded(this, args);
            }
        }

        /// <summary>
        /// Handle of Thrown Event
        /// </summary>
        /// <param name="args">Function Blocked Event Arguments</param>
        private void OnFunctionBlockDeleted(FunctionBlockEventArgs args)
        {
            if (FunctionBlockDeleted != null)
            {
                FunctionBlockDeleted(this, args);
            }
        }
        #endregion

        /// <summary>
        /// this method will be invoked when clear terminal, function block and connect object if user click "Cancel" button
        /// on "Safety Modification Dialog".
        /// </summary>
        protected override void Cleanup()
        {
            if (OnlineSession != null)
            {
                OnlineSession.DeviceStateChanged -= OnlineSession_DeviceStateChanged;
                OnlineSession.DiagnosticDataChanged -= OnlineSession_DiagnosticDataChanged;
                OnlineSession.IsOnlineChanged -= OnlineSession_OnlineChanged;
            }

            // The IO list is disposed before terminals, function blocks and lines; base cleanup
            // runs last.
            IOVm.Dispose();

            TerminalVMList.ForEach(delegate(TerminalVMBase t) 
            { 
                t.Dispose();
            });

            FBVMList.ForEach(delegate(FunctionBlockVM fb) 
            { 
                fb.Dispose();
            });

            ConnectLineVMList.ForEach(delegate(ConnectLineVM line) 
            { 
                line.Dispose();
            });

            base.Cleanup();
        }

        /// <summary>
        /// Clear all SMF, LLA and LLB function blocks
        /// </summary>
        public void Clean()
        {
            Dispose();
        }

        /// <summary>
        /// The header view model for the safety editor. It handles most of interactives between the view and model
        /// for the header view.
        /// </summary>
        public SafetyEditorHeaderVM HeaderVM { get; private set; }
        #region SafetyEditorVM Methods

        /// <summary>
        /// Draws the connection between the pending pins and clears them.
        /// </summary>
        public void DrawConnection()
        {
            // Either pending pin may be null, in which case DrawConnection throws before the
            // pending pins are cleared.
            DrawConnection(GetFirstPendingPin(), GetSecondPendingPin());

            //regardless of whether user created a connection line, clear pends pin
            ClearPendingPins();
        }

        #region Data Monitoring
        /// <summary>
        /// Handle CIP Device State Changed
        /// </summary>
        /// <param name="sender">Who pushed these state values</param>
        /// <param name="eventArgs">Updated state values</param>
        private void OnlineSession_DeviceStateChanged(object sender, StateChangedEventArgs eventArgs)
        {
            // Switching the device into Configure mode clears every live status shown in the
            // editor.
            if (eventArgs.CurrentState.CurrentMode == SystemStatusValueConsts.DeviceModes.Program)
            {
                SLEOnlineMonitoring.ClearSafetyEditorState();
                //Clear all data status
            }
        }

        /// <summary>
        /// Handle Online Session Diagnostic Data Changed event
        /// </summary>
        /// <param name="sender">Who pushed the data</param>
        /// <param name="eventArgs">Data updated</param>
        private void OnlineSession_DiagnosticDataChanged(object sender, DiagnosticDataChangedEventArgs eventArgs)
        {
            // Diagnostics are shown only while online and not in Configure mode; in every other
            // case the displayed state is cleared instead of refreshed.
            if ((OnlineSession == null) ||
                (OnlineSession.IsDeviceInMode(SystemStatusValueConsts.DeviceModes.Program)) ||
                (!OnlineSession.IsOnline))
            {
                SLEOnlineMonitoring.ClearSafetyEditorState();
                //Clear all data status
                return;
            }

            ICIPFile diagnosticFile = eventArgs.DiagnosticFile;
            // A change without a diagnostic file leaves the current display as it is.
            if (diagnosticFile != null)
            {
                SLEOnlineMonitoring.RefreshSafetyEditorState(diagnosticFile);
            }
        }

        /// <summary>
        /// Handle for online changed
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="OnlineChangeEventArgs"/> instance containing the event data.</param>
        private void OnlineSession_OnlineChanged(object sender, OnlineChangeEventArgs e)
        {
            if (!e.IsOnline)
            {
                SLEOnlineMonitoring.ClearSafetyEditorState();
            }
        }

        protected OnlineMonitoring sleOnlineMonitoring_;
        /// <summary>
        /// Get the OnlineMonitoring object to monitor the online changes for safety editor.
        /// </summary>
        protected virtual OnlineMonitoring SLEOnlineMonitoring
        {
            get
            {
                if (sleOnlineMonitoring_ == null)
                {
                    // The monitoring object is created on first use and reused afterwards.
                    sleOnlineMonitoring_ = new OnlineMonitoring(this);
                }
                return sleOnlineMonitoring_; 
            }
        }

        #endregion

        #region Function Block View Model
        /// <summary>
        /// Gets the FBVM list.
        /// </summary>
        /// <value>
        /// The FBVM list.
        /// </value>
        public List<FunctionBlockVM> FBVMList
        {
            get { return fbVMList_; }
            private set { fbVMList_ = value; }
        }

        /// <summary>
        /// Adds the function block VM.
        /// </summary>
        /// <param name="functionBlockVM">The function block VM.</param>
        public void AddFunctionBlockVM(FunctionBlockVM functionBlockVM)
        {
            fbVMList_.Add(functionBlockVM);
            // The event carries the lane and instance id read from the block at the time it was
            // added.
            OnFunctionBlockAdded(new FunctionBlockEventArgs(functionBlockVM.FunctionLane, functionBlockVM.InstanceID));
            ChangeSafetyLogicDirty();
        }

        /// <summary>
        /// Removes the function block VM.
        /// </summary>
        /// <param name="functionBlockVM">The function block VM.</param>
        public void RemoveFunctionBlockVM(FunctionBlockVM functionBlockVM)
        {
            // The delete event is raised even when the block was not in the list.
            fbVMList_.Remove(functionBlockVM);
            OnFunctionBlockDeleted(new FunctionBlockEventArgs(functionBlockVM.FunctionLane, functionBlockVM.InstanceID));
            ChangeSafetyLogicDirty();
        }
        #endregion

        #region Pending Connect Pins
        /// <summary>
        /// Gets or sets the pending connect pins.
        /// </summary>
        /// <value>
        /// The pending connect pins.
        /// </value>
        private List<IOPinVMBase> PendingConnectPins
        {
            get { return pendingConnectPins_; }
            set { pendingConnectPins_ = value; }
        }

        /// <summary>
        /// Adds the pending pin.
        /// </summary>
        /// <param name="pin">The pin.</param>
        public void AddPendingPin(IOPinVMBase pin)
        {
            PendingConnectPins.Add(pin);
        }

        /// <summary>
        /// Removes the pending pin.
        /// </summary>
        /// <param name="pin">The pin.</param>
        public void RemovePendingPin(IOPinVMBase pin)
        {
            // Pins not in the pending list are left untouched and their state is not refreshed.
            if (PendingConnectPins.Contains(pin))
            {
                PendingConnectPins.Remove(pin);
                pin.UpdateState();
            }
        }

        /// <summary>
        /// Clears the pending pins.
        /// </summary>
        public void ClearPendingPins()
        {
            // The pins are copied out and the list is cleared before UpdateState runs, so each pin
            // sees itself as no longer pending when it refreshes.
            List<IOPinVMBase> pinsToUpdateState = new List<IOPinVMBase>();

            foreach (IOPinVMBase pin in PendingConnectPins)
            {
                pinsToUpdateState.Add(pin);
            }

            PendingConnectPins.Clear();

            foreach (IOPinVMBase pin in pinsToUpdateState)
            {
                pin.UpdateState();
            }
        }

        /// <summary>
        /// Gets the first pending pin. Mainly used to locate the first <see cref="IOPinVMBase"/> and make a <see cref="DrawConnection"/>.
        /// </summary>
        /// <returns></returns>
        public IOPinVMBase GetFirstPendingPin()
        {
            // Returns null when no pin is pending.
            if (PendingConnectPins.Count > 0)
                return PendingConnectPins[0];
            else
                return null;
        }

        /// <summary>
        /// Gets the second pending pin. Mainly used to locate the second <see cref="IOPinVMBase"/> and make a <see cref="DrawConnection"/>.
        /// </summary>
        /// <returns></returns>
        public IOPinVMBase GetSecondPendingPin()
        {
            // Returns null until a second pin has been picked.
            if (PendingConnectPins.Count > 1)
                return PendingConnectPins[1];
            else
                return null;
        }
        #endregion

        #region Connect Line VM
        /// <summary>
        /// Gets the connect line VM list.
        /// </summary>
        /// <value>
        /// The connect line VM list.
        /// </value>
        public List<ConnectLineVM> ConnectLineVMList
        {
            get { return connectLineVMList_; }
        }

        /// <summary>
        /// Adds the connect line VM.
        /// </summary>
        /// <param name="connectLine">The connect line.</param>
        public void AddConnectLineVM(ConnectLineVM connectLine)
        {
            connectLineVMList_.Add(connectLine);
            ChangeSafetyLogicDirty();
        }

        /// <summary>
        /// Determines whether [is any terminal used] [the specified source].
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        /// 	<c>true</c> if [is any terminal used] [the specified source]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAnyTerminalUsed(IOSource source)
        {
            // Only items with at least one assignment count as used.
            List<TerminalItemVM> items = IOVm.TerminalItemList.FindAll(t => (t.Source == source) && (t.AssignedCount > 0));

            return items != null && items.Count > 0;
        }


        /// <summary>
        /// Deletes the group.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        public void DeleteGroup(string groupID)
        {
            // Block and line groups are collected first, then deleted.
            List<VMBase> vms = GetVMsInSameGroup(groupID);
            vms.ForEach(delegate(VMBase vm) { vm.Delete(); });
        }

        /// <summary>
        /// Selects the group.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        private void SelectGroup(string groupID)
        {
            List<VMBase> vms = GetVMsInSameGroup(groupID);
            vms.ForEach(delegate(VMBase vm) { vm.IsSelected = true; });
        }

        /// <summary>
        /// Un selects the group.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        private void UnSelectGroup(string groupID)
        {
            List<VMBase> vms = GetVMsInSameGroup(groupID);
            vms.ForEach(delegate(VMBase vm) { vm.IsSelected = false; });
        }

        /// <summary>
        /// Gets the VMs in same group.
        /// </summary>
        /// <param name="groupID">The group ID.</param>
        /// <returns></returns>
        private List<VMBase> GetVMsInSameGroup(string groupID)
        {
            List<VMBase> vms = new List<VMBase>();
            vms.AddRange(FBVMList.FindAll(vm => vm.GroupID == groupID));
            vms.AddRange(ConnectLineVMList.FindAll(vm => vm.GroupID == groupID));
            return vms;
        }

        /// <summary>
        /// Removes the connect line VM.
        /// </summary>
        /// <param name="connectLine">The connect line.</param>
        public void RemoveConnectLineVM(ConnectLineVM connectLine)
        {
            connectLineVMList_.Remove(connectLine);
            ChangeSafetyLogicDirty();
        }
        #endregion

        #region Terminal VM
        /// <summary>
        /// Gets the terminal VM list.
        /// </summary>
        /// <value>
        /// The terminal VM list.
        /// </value>
        public List<TerminalVMBase> TerminalVMList
        {
            get { return terminalVMList_; }
        }

        /// <summary>
        /// Adds the terminal VM.
        /// </summary>
        /// <param name="terminalVM">The terminal VM.</param>
        public void AddTerminalVM(TerminalVMBase terminalVM)
        {
            terminalVMList_.Add(terminalVM);
            ChangeSafetyLogicDirty();
        }

        /// <summary>
        /// Removes the terminal VM.
        /// </summary>
        /// <param name="terminalVM">The terminal VM.</param>
        public void RemoveTerminalVM(TerminalVMBase terminalVM)
        {
            if (terminalVM != null)
            {
                terminalVMList_.Remove(terminalVM);
                terminalVM.Dispose();
            }
            ChangeSafetyLogicDirty();
        }
        #endregion


        #region Selected View Model
        /// <summary>
        /// Internal varaible that tracks the selection.
        /// </summary>
        private VMBase selectedVM_ = null;

        /// <summary>
        /// Selected view model
        /// </summary>
        public VMBase SelectedVM
        {
            get { return selectedVM_; }
            set
            {
                if (selectedVM_ != value)
                {
                    // A non-selectable view model is ignored; the previous selection stays.
                    if ((value == null) || (value.Selectable == true))
                    {
                        // The old selection and its group are cleared before the new one is
                        // marked, so a shared group ends up selected.
                        if (selectedVM_ != null)
                        {
                            selectedVM_.IsSelected = false;
                            UnSelectGroup(selectedVM_.GroupID);
                        }
                        selectedVM_ = value;
                        if (selectedVM_ != null)
                        {
                            selectedVM_.IsSelected = true;
                            SelectGroup(selectedVM_.GroupID);
                        }
                    }
                }
            }
        }
        #endregion

        #region Branch Point
        /// <summary>
        /// Updates the branch point.
        /// </summary>
        /// <param name="outputVM">The output VM.</param>
        public void UpdateBranchPoint(OutputPinVM outputVM)
        {
            List<ConnectLineVM> lines = ConnectLineVMList.FindAll(n => n.VMOutputID == outputVM.VMID);

            if (lines != null)
            {
                // A single line from an output never shows a branch point.
                if (lines.Count == 1)
                {
                    lines[0].BranchPointVisibility = false;
                    return;
                }

                // With no lines nothing is changed.
                if (lines.Count > 1)
                {
                    ConnectLineVM highestLine = GetHighestLine(lines);
                    ConnectLineVM lowestLine = GetLowestLine(lines);

                    foreach (ConnectLineVM line in lines)
                    {
                        UpdateBranchPoint(line, highestLine, lowestLine, outputVM);
                    }
                }
            }
        }

        /// <summary>
        /// Determines the line property for other lines that connect from the same output pin.
        /// </summary>
        /// <param name="lineToUpdate">The line to update.</param>
        /// <param name="highestLine">The highest line.</param>
        /// <param name="lowestLine">The lowest line.</param>
        /// <param name="outputVm">The output vm.</param>
        protected virtual void UpdateBranchPoint(ConnectLineVM lineToUpdate, ConnectLineVM highestLine, ConnectLineVM lowestLine, OutputPinVM outputVm)
        {
            // The branch point logic reads VMPoints[1] and VMPoints[2], so any line with points
            // must have at least three.
            if (lineToUpdate.VMPoints.Count > 0)
            {
                // The topmost line above the anchor branches at its third point; its branch point
                // is shown only when another line runs at or below the anchor.
                if ((lineToUpdate.VMPoints[1].YPos == highestLine.VMPoints[1].YPos) &&
                    (lineToUpdate.VMPoints[1].YPos < outputVm.AnchorPointY))
                {
                    lineToUpdate.BranchPoint = lineToUpdate.VMPoints[2];
                    lineToUpdate.BranchPointVisibility = (lowestLine.VMPoints[1].YPos >= outputVm.AnchorPointY);
                    return;
                }
                // The bottom line below the anchor mirrors the top case; its point is shown only
                // when another line runs at or above the anchor.
                if ((lineToUpdate.VMPoints[1].YPos == lowestLine.VMPoints[1].YPos) &&
                    (lineToUpdate.VMPoints[1].YPos > outputVm.AnchorPointY))
                {
                    lineToUpdate.BranchPoint = lineToUpdate.VMPoints[2];
                    lineToUpdate.BranchPointVisibility = (highestLine.VMPoints[1].YPos <= outputVm.AnchorPointY);
                    return;
                }

                // Any other line branches at its second point, which is always shown.
                lineToUpdate.BranchPoint = lineToUpdate.VMPoints[1];
                lineToUpdate.BranchPointVisibility = true;
                return;
            }
        }

        /// <summary>
        /// This method will get all lines connected with the given InputPinVM and then update their branch point.
        /// </summary>
        /// <param name="inputVM"></param>
        public void UpdateBranchPoint(InputPinVM inputVM)
        {
            inputVM.ConnectLines.ForEach(delegate(ConnectLineVM line)
            {
                UpdateBranchPoint(line.VMOutput);
            });
        }


        /// <summary>
        /// Gets the highest line.
        /// </summary>
        /// <param name="lines">The lines.</param>
        /// <returns></returns>
        protected virtual ConnectLineVM GetHighestLine(List<ConnectLineVM> lines)
        {
            // Smaller Y is higher on screen; with equal Y values the last of them wins.
            double height = double.MaxValue;
            ConnectLineVM hightLine = null;
            foreach (ConnectLineVM line in lines)
            {
                height = Math.Min(height, line.VMPoints[1].YPos);
                if (height == line.VMPoints[1].YPos)
                    hightLine = line;
            }
            return hightLine;
        }

        /// <summary>
        /// Gets the lowest line.
        /// </summary>
        /// <param name="lines">The lines.</param>
        /// <returns></returns>
        protected virtual ConnectLineVM GetLowestLine(List<ConnectLineVM> lines)
        {
            // Larger Y is lower on screen; with equal Y values the last of them wins.
            double lowestStation = double.MinValue;
            ConnectLineVM lowestLine = null;
            foreach (ConnectLineVM line in lines)
            {
                lowestStation = Math.Max(lowestStation, line.VMPoints[1].YPos);
                if (lowestStation == line.VMPoints[1].YPos)
                    lowestLine = line;
            }
            return lowestLine;
        }
        #endregion




        #region Internal program and helper method

        /// <summary>
        /// Prop to SafetyConfigDataModel.
        /// </summary>
        public ISafetyLogicEditorModel SafetyConfigDataModel
        {
            get
            {
                if (DataMgr != null)
                {
                    return DataMgr.ActiveModel as ISafetyLogicEditorModel;
                }
                return null;
            }
        }

        /// <summary>
        /// It indicates whether project is in restore mode.
        /// </summary>
        public bool IsInProjectRestoreMode
        {
            get;
            set;
        }

        /// <summary>
        /// It indicates whether the terminal will be assigned automatically once the terminal is created.
        /// </summary>
        public bool IsAutoAssignTerminalEnabled
        {
            get
            {
                bool isAutoAssignEnabled = false;
                if (HeaderVM != null)
                {
                    isAutoAssignEnabled = HeaderVM.IsAutoAssignEnabled;
                }

                // Auto-assign is always off during a project restore, whatever the header setting.
                bool isValid = IsInProjectRestoreMode ? false : isAutoAssignEnabled;

                return isValid;
            }
        }

        #region Set safety configurations

        /// <summary>
        /// Sets the config data for all TI's
        /// </summary>
        private void SetTerminalIOConfigData()
        {
            //set Embedded Terminal parameter configuration
            List<TerminalItemVM> tiList = IOVm.TerminalItemList.FindAll(item => item is EmbeddedTerminalItemVM);
            // The embedded terminal set is expected to hold exactly 22 items; any other count
            // aborts the save before any parameters are written.
            if (tiList.Count != 22)
            {
                string errMsg = string.Format("The embedded terminal count is wrong: {0}", tiList.Count);
                Logger.Debug(errMsg);
                throw new Exception(errMsg);
            }

            foreach (TerminalItemVM ti in tiList)
            {
                EmbeddedTerminalItemVM tiVM = ti as EmbeddedTerminalItemVM;
                // Each embedded terminal writes its parameters at the slot given by its terminal
                // number.
                SafetyConfigDataModel.IOConfig.SetTerminalParam(tiVM.ConfiguredParams, (int)tiVM.Number);
            }

            // Both expansion slots are always processed; a slot with no plugin terminals writes
            // nothing.
            SetPluginTerminalIOConfigData(IOSource.Plugin_1);
            SetPluginTerminalIOConfigData(IOSource.Plugin_2);
        }

        /// <summary>
        /// Sets the plugin terminal io config data.
        /// </summary>
        /// <param name="source">The source.</param>
        private void SetPluginTerminalIOConfigData(IOSource source)
        {
            PluginSlotIndex slotIndex;

            if (source == IOSource.Plugin_1)
            {
                slotIndex = PluginSlotIndex.Host;
            }
            else if (source == IOSource.Plugin_2)
            {
                slotIndex = PluginSlotIndex.Safety;
            }
            else
            {
                // Only the two expansion slot sources map to a plugin slot index; any other source
                // is ignored.
                return;
            }

            List<TerminalItemVM> tiList = IOVm.TerminalItemList.FindAll(item => (item is PluginTerminalItemVM) && (item.Source == source));
            foreach (PluginTerminalItemVM tiVM in tiList)
            {
                // Only input terminals carry a debounce value to write; other pin types are
                // skipped.
                if (tiVM.Type == IOPinType.Input)
                {
                    // The debounce value is narrowed to ushort.
                    GSRActivePluginConfig.SetDebounceValue((int)slotIndex, tiVM.Number, (ushort)tiVM.DebounceValue);
                }
            }
        }

        /// <summary>
        /// Sets the config data for all SMF blocks
        /// </summary>
        protected virtual void SetSMFConfigData()
        {
            //for real SMF function
            int currentIndex = 0;

            foreach (FunctionBlockVM fbVM in FBVMList.Where(e => e.FunctionLane == SafetyFunctionLane.SMF))
            {
                // A null entry in the SMF lane is treated as corrupt state and stops the save.
                if (fbVM == null)
                {
                    throw new GsrException(GetType().Name, "Function Block VM can't be null");
                }

                //Collect normal function block's configuration
                fbVM.SaveParamConfig(SafetyConfigDataModel);

                //Collect function block's special configuration
                fbVM.SaveExtraData(SafetyConfigDataModel.ExtraData, ref currentIndex);

                //Special operation for SMF Input block
                SetSMFInputInformation(fbVM as SMFFunctionBlockVM);

                //Save user defined function block alias
                SaveFunctionBlockAlias(fbVM);
            }
        }

        /// <summary>
        /// Set the input configuration data for SMF input block.
        /// </summary>
        /// <param name="smfVm">The SMFVm.</param>
        protected virtual void SetSMFInputInformation(SMFFunctionBlockVM smfVm)
        {
            if (smfVm == null)
            {
                string msg = "The fbVM is not the type of SMFFunctionBlockVM";
                throw new GsrException(GetType().Name, msg);
            }

            if (smfVm.Type == (byte)ConstDefines.FeedbackTypeId)
            {
                SafetyConfigDataModel.ExtraData.SetFeedBackInputInformation(smfVm.GetInputInformation());
            }
        }

        /// <summary>
        /// Save the alias name for the user created function block.
        /// </summary>
        /// <param name="fbVm">The specific function block.</param>
        protected virtual void SaveFunctionBlockAlias(FunctionBlockVM fbVm)
        {
            //do nothing
        }


        /// <summary>
        /// Sets the config data for all LLA function block
        /// </summary>
        private void SetLLAConfigData()
        {
            foreach (FunctionBlockVM fbVM in FBVMList.Where(e => e.FunctionLane == SafetyFunctionLane.LLA))
            {
                // Pass-through blocks are saved separately by SetLLAPassThroughConfigData, so they
                // are skipped here.
                if (fbVM is LLAPassThroughVM)
                {
                    continue;
                }

                // target function params data
                LLAParams param = fbVM.ParamsConfigVM.GetConfigData() as LLAParams;
                // The block's own parameters go to its instance id.
                SafetyConfigDataModel.AppConfigPart1.SetLLAParams(param, fbVM.InstanceID);

                // inverted function params data
                SafetyParams invertedParam = fbVM.GetInputsInvertedParams();
                // When inputs are inverted, the inverted parameters take the next instance slot,
                // instanceId + 1.
                if (invertedParam != null)
                {
                    SafetyConfigDataModel.AppConfigPart1.SetLLAParams(invertedParam as LLAParams, fbVM.InstanceID + 1);
                }

                LLAFunctionBlockVM lfbVm = fbVM as LLAFunctionBlockVM;
                if (lfbVm == null)
                {
                    string msg = "The fbVM is not the type of LLAFunctionBlockVM";
                    Logger.Debug(msg);
                    throw new Exception(msg);
                }

                // Blocks with unique id 19 write no LLA connection data.
                if (lfbVm.UniqueId != 19)
                {
                    SafetyConfigDataModel.ExtraData.SetLLAConnectionData(lfbVm.GetConnectionData());
                }
            }
        }

        /// <summary>
        /// Sets the config data for all LLA pass-through function block
        /// </summary>
        protected virtual void SetLLAPassThroughConfigData()
        {
            // create lla pass through data
            for (int currentInstanceId = 0; currentInstanceId < SafetyConfigDataModel.ExtraData.LLAPassThroughRowCount; currentInstanceId++)
            {
                // A fresh connection record is built per pass-through row and written only when it
                // holds at least one entry.
                PassThroughConnectionData passThroughData = new PassThroughConnectionData();
                List<LLAPassThroughVM> llaList = new List<LLAPassThroughVM>();

                foreach (FunctionBlockVM fb in FBVMList.Where(e => (e is LLAPassThroughVM) && (e.InstanceID == currentInstanceId)))
                {
                    LLAPassThroughVM llaPassThroughVm = fb as LLAPassThroughVM;
                    llaList.Add(llaPassThroughVm);
                }

                // Pass-through blocks in a row are written in Index order 0, 1, 2 and so on; the
                // loop assumes the indexes are contiguous from 0, since Find returns null for a
                // gap.
                for (int currentIndex = 0; currentIndex < llaList.Count; currentIndex++)
                {
                    LLAPassThroughVM passThroughVmToSave = llaList.Find(e => e.Index == currentIndex);

                    // smfId may be a matrix
                    // invalid value = 254
                    int linkedNumber = passThroughVmToSave.InputLines.Count;
                    // A block with no input line is written as InvalidEmpty to keep its position
                    // in the row.
                    if (linkedNumber == 0)
                    {
                        // use default invalid value
                        passThroughData.AddSmfID((byte)ConstDefines.NonConnectionFlag);
                    }
                    else if (linkedNumber == 1)
                    {
                        // With one input line, the SMF id is the instance id of the block that
                        // drives it; more than one line adds no entry.
                        FunctionBlockVM fbVmInSmfLane = passThroughVmToSave.InputLines[0].VMOutput.VMParent as FunctionBlockVM;
                        passThroughData.AddSmfID((byte)fbVmInSmfLane.InstanceID);
                    }
                }

                if (passThroughData.PassThroughCount != 0)
                {
                    SafetyConfigDataModel.ExtraData.SetLLAPassThroughConnectionData(currentInstanceId, passThroughData);
                }
            }
        }

        /// <summary>
        /// Sets the config data for all LLB function block
        /// </summary>
        private void SetLLBConfigData()
        {
            foreach (FunctionBlockVM fbVM in FBVMList.Where(e => e.FunctionLane == SafetyFunctionLane.LLB))
            {
                LLBParams paramConfig = fbVM.ParamsConfigVM.GetConfigData() as LLBParams;
                SafetyConfigDataModel.AppConfigPart2.SetLLBParams(paramConfig, fbVM.InstanceID);

                SafetyParams invertedParam = fbVM.GetInputsInvertedParams();
                if (invertedParam != null)
                {
                    // As with LLA, inverted inputs are stored in the following instance slot.
                    SafetyConfigDataModel.AppConfigPart2.SetLLBParams(invertedParam as LLBParams, fbVM.InstanceID + 1);
                }

                LLBFunctionBlockVM lfbVm = fbVM as LLBFunctionBlockVM;
                if (lfbVm == null)
                {
                    string msg = "The fbVM is not the type of LLBFunctionBlockVM";
                    Logger.Debug(msg);
                    throw new Exception(msg);
                }

                SafetyConfigDataModel.ExtraData.SetLLBConnectionData(lfbVm.GetConnectionData());
            }

        }

        /// <summary>
        /// Sets the config data for all  SOF blocks
        /// </summary>
        private void SetSOFConfigData()
        {
            foreach (FunctionBlockVM fbVM in FBVMList.Where(e => e.FunctionLane == SafetyFunctionLane.SOF))
            {
                SOFParams param = fbVM.ParamsConfigVM.GetConfigData() as SOFParams;
                SafetyConfigDataModel.AppConfigPart2.SetSOFParams(param, fbVM.InstanceID);

                SOFFunctionBlockVM sfbVm = fbVM as SOFFunctionBlockVM;
                // Every SOF lane entry is expected to be an SOFFunctionBlockVM; the result of the
                // cast is used without a null check.
                OutputConfigParams outputParams = sfbVm.OutputConfigData;

                SafetyConfigDataModel.AppConfigPart2.SetOutputConfigParams(outputParams, fbVM.InstanceID);
                SafetyConfigDataModel.ExtraData.SetSOFOutputInformation(sfbVm.GetSOFOutputInformation());

                SaveFunctionBlockAlias(fbVM);
            }
        }

        /// <summary>
        /// Sets the safety configs.
        /// </summary>
        private void SetSafetyConfigs()
        {
            // Terminal data is written first; a wrong embedded terminal count throws before any
            // function block data is written.
            SetTerminalIOConfigData();
            SetSMFConfigData();
            SetLLAConfigData();
            SetLLAPassThroughConfigData();
            SetLLBConfigData();
            SetSOFConfigData();
        }

        /// <summary>
        /// Clears the safety configuration data.
        /// </summary>
        private void ClearConfigData()
        {
            SafetyConfigDataModel.ClearSafetyConfigFiles();
        }

        /// <summary>
        /// Save the configuration.
        /// </summary>
        public void SaveSafetyConfigs()
        {
            // Existing configuration files are cleared before the new data is written, so anything
            // not written by SetSafetyConfigs is gone after the save.
            ClearConfigData();

            SetSafetyConfigs();

            // Files are saved only when every Set step has succeeded; an exception leaves the data
            // cleared but unsaved.
            SafetyConfigDataModel.SaveSafetyConfigFiles();
        }
        #endregion

        #region Restore Drawing

        /// <summary>
        /// Restores the SMF list
        /// </summary>
        /// <param name="editor">the main control of safety editor</param>
        protected virtual void RestoreSMF(ISafetyEditorView editor)
        {
            //for real SMF function
            for (int instanceId = 0; instanceId < 24; instanceId++)
            {
                byte uniqueId, pulseTesting;
                //Just load existed function blocks for loading project according to uniqueId which not 0
                RestorePulseTesting(instanceId, out uniqueId, out pulseTesting);

                // Logged for every slot, including empty ones whose unique id stays 0.
                Logger.DebugFormat("=========== index={0}, Unique Id={1} =============", instanceId, uniqueId);

                // A unique id of 0 marks an empty SMF slot; nothing is restored for it.
                if (uniqueId > 0)
                {
                    if (IsMuteFunctionBlock(instanceId))
                    {
                        RestoreMuting(editor, uniqueId, instanceId, pulseTesting);
                        // A muting block occupies three consecutive SMF instance slots (its own,
                        // enable and override), so the loop skips the next two ids; together with
                        // the loop increment the next id examined is instanceId + 3. Example: a
                        // mute block at 4 consumes 4, 5 and 6, and the loop resumes at 7.
                        instanceId += 2;        // 3 in one
                    }
                    else
                    {
                        RestoreSMFExcludeMute(editor, uniqueId, instanceId, pulseTesting);
                    }
                }
            }
        }

        /// <summary>
        /// Restore the pulse testing.
        /// </summary>
        /// <param name="instanceId">The instance id</param>
        /// <param name="uniqueId">the unique id</param>
        /// <param name="pulseTesting">the pulse testing value</param>
        protected void RestorePulseTesting(int instanceId, out byte uniqueId, out byte pulseTesting)
        {
            // Both outputs default to 0 so that a missing extra-params entry reads as an empty
            // slot to the caller.
            uniqueId = 0;
            pulseTesting = 0;
            SMFExtraParams exParam = SafetyConfigDataModel.ExtraData.GetSmfExtraParams(instanceId);
            if (exParam != null)
            {
                uniqueId = exParam.UniqueId;
                pulseTesting = exParam.PulseTestingValue;

                // the UI use 4 for mute lamp pulse testing combine 2 into A and 2 into C
                if ((uniqueId == 23) &&
                    (pulseTesting == (byte)PulseTestingType.ThreeTestSource))
                {
                    pulseTesting = (byte)(PulseTestingType.OneTestSource | PulseTestingType.ThreeTestSource);
                }
            }
        }

        /// <summary>
        /// Restore the SMF list exclude 3 consecutive mute block.
        /// </summary>
        /// <param name="editor">the main control of safety editor</param>
        /// <param name="uniqueId">the unique id</param>
        /// <param name="instanceId">the instance id</param>
        /// <param name="pulseTesting">the pulse testing value</param>
        protected void RestoreSMFExcludeMute(ISafetyEditorView editor, byte uniqueId, int instanceId, byte pulseTesting)
        {
            IFunctionBlock fbDefines = FunctionDefs.GetSMFDefinition(uniqueId);
            SMFParams smfParams = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(instanceId);

            FunctionBlockVM fbVm = AddFunctionBlockAndSetParams(fbDefines, smfParams, editor, SafetyFunctionLane.SMF, instanceId);
            SMFParamsConfigVM paramsVM = fbVm.ParamsConfigVM as SMFParamsConfigVM;
            if (paramsVM == null)
            {
                throw new GsrException(GetType().Name, "fbVM.ParamsConfigVM as SMFParamsConfigVM return null");
            }
            paramsVM.PulseTesting = pulseTesting;

            // for Feedback input
            RestorSMFInputInformation(fbVm as SMFFunctionBlockVM);
        }

        /// <summary>
        /// Restore the 3 consecutive mute fb 
        /// </summary>
        /// <param name="editor">the main control editor</param> 
        /// <param name="uniqueId">the unique id</param>
        /// <param name="instanceId">the instance id</param>
        /// <param name="pulseTesting">the pulse testing value</param>
        protected virtual void RestoreMuting(ISafetyEditorView editor, byte uniqueId, int instanceId, byte pulseTesting)
        {
            IFunctionBlock muteFbDefines = FunctionDefs.GetSMFDefinition(uniqueId);
            // SMF restore now
            SMFParams smfParams = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(instanceId);
            // The enable and override parameters live in the two slots directly after the mute
            // block, in this fixed order; the list order below is what the muting config expects.
            SMFParams enableParams = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(instanceId + 1);
            SMFParams overrideParams = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(instanceId + 2);

            List<SMFParams> smfParamsList = new List<SMFParams>();
            smfParamsList.Add(smfParams);
            smfParamsList.Add(enableParams);
            smfParamsList.Add(overrideParams);

            AddMuteFunctionBlockAndSetParams(muteFbDefines, smfParamsList, pulseTesting, editor, instanceId);
        }

        /// <summary>
        /// Restore the SMF input information.
        /// </summary>
        /// <param name="smfVm">The SMF VM.</param>
        protected virtual void RestorSMFInputInformation(SMFFunctionBlockVM smfVm)
        {
            if (smfVm == null)
            {
                //should not goes here
                throw new GsrException(GetType().Name, "The fbVM is not the type of SMFFunctionBlockVM");
            }

            if (smfVm.Type == (byte)ConstDefines.FeedbackTypeId)
            {
                FunctionBlockTerminalInformation fbti = SafetyConfigDataModel.ExtraData.GetFeedBackInputInformation(smfVm.InstanceID);
                smfVm.SetInputInformation(fbti);
            }
        }

        /// <summary>
        /// Restore the LLA function block
        /// </summary>
        /// <param name="editor">the main editor view</param>
        private void RestoreLLA(ISafetyEditorView editor)
        {
            // real lla function restore
            for (byte instanceId = 0; instanceId < (byte)ConstDefines.LLATargetsCount; instanceId++)
            {
                LLAParams param = SafetyConfigDataModel.AppConfigPart1.GetLLAParams(instanceId);
                byte uniqueId = GetLLAUniqueId(instanceId);
                // The unique id is read through GetLLAUniqueId, which a derived class may compute
                // differently from param.Type; a value of 0 means the slot is empty.
                if (param != null && uniqueId > 0)
                {
                    //it should be skipped if the LLA is a passthrough function of the SMF function 'MuteLamp' and the lamp is enabled
                    byte type = param.Type;
                    // A pass-through LLA that is driven by a muting SMF block is not recreated as
                    // a regular LLA block; this relies on the SMF lane having been restored
                    // already.
                    if (type == (int)ConstDefines.PassThroughTypeId && IsLLAConnectedWithMute(param))
                    {
                        continue;
                    }

                    IFunctionBlock fbDefines = FunctionDefs.GetLLADefinition(uniqueId);
                    FunctionBlockVM fbVm = AddFunctionBlockAndSetParams(fbDefines, param, editor, SafetyFunctionLane.LLA, instanceId);

                    LLAFunctionBlockVM lfbVm = fbVm as LLAFunctionBlockVM;
                    if (lfbVm == null)
                    {
                        //should not goes here
                        string msg = "The fbVM is not the type of LLAFunctionBlockVM";
                        Logger.Debug(msg);
                        throw new Exception(msg);
                    }

                    LogicFunctionConnectionData connData = SafetyConfigDataModel.ExtraData.GetLLAConnectionData(instanceId);
                    // Inverted states are applied before the connection data so the connection
                    // restore starts from the block's own input/output inversion.
                    lfbVm.SetIOInvertedStates();
                    lfbVm.SetConnectionData(connData);
                }
            }
        }

        /// <summary>
        /// Gets the unique id for LLA function, it will be overrode in derived class if the unique id is a logic matrix.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>The unique id for LLA function.</returns>
        protected virtual byte GetLLAUniqueId(byte instanceId)
        {
            LLAParams param = SafetyConfigDataModel.AppConfigPart1.GetLLAParams(instanceId);

            // A null parameter set means the id is past the configured LLA range, which is
            // reported as an error rather than as an empty slot.
            if (param == null)
            {
                string msg = string.Format("{0} is out range of LLA max Instance number:{1}", instanceId, (int)ConstDefines.LLATargetsCount);
                throw new GsrException(GetType().Name, msg);
            }

            // A type of 0 is returned as-is and treated by the caller as an empty slot.
            return param.Type;  // fwu = 0 is fine.
        }

        /// <summary>
        /// Gets the unique id for LLB function, it will be overrode in derived class if the unique id is a logic matrix.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>The unique id for LLB function.</returns>
        protected virtual byte GetLLBUniqueId(byte instanceId)
        {
            LLBParams param = SafetyConfigDataModel.AppConfigPart2.GetLLBParams(instanceId);

            if (param == null)
            {
                string msg = string.Format("{0} is out range of LLB max Instance number:{1}", instanceId, (int)ConstDefines.LLBTargetsCount);
                throw new GsrException(GetType().Name, msg);
            }

            return param.Type;
        }

        /// <summary>
        /// Restore the LLA pass through list
        /// </summary>
        /// <param name="editor">the main editor view</param>
        protected virtual void RestoreLLAPassThrough(ISafetyEditorView editor)
        {
            for (int instanceId = 0; instanceId < SafetyConfigDataModel.ExtraData.LLAPassThroughRowCount; instanceId++)
            {
                PassThroughConnectionData ptData = SafetyConfigDataModel.ExtraData.GetLLAPassThroughConnectionData(instanceId);
                if (ptData != null)
                {
                    // One pass-through block is created per entry in the SMF id list, including
                    // entries marked InvalidEmpty, so an unconnected pass-through is still
                    // restored at its position.
                    for (int index = 0; index < ptData.SMFIDList.Count; index++)
                    {
                        LLAPassThroughVM llaPassThroughVm = CreateLLAPassThroughVm(instanceId);

                        // The block is registered before its UI control is added, and the control
                        // must exist before a line is drawn to it.
                        EditorVM.AddFunctionBlockVM(llaPassThroughVm);

                        // Because it is invalid when draw connection before it is added so
                        // we need draw pass through block UI control first
                        EditorView.AddPassThroughBlockCtrlInLLALane(instanceId, llaPassThroughVm);

                        // InvalidEmpty entries get a block but no connecting line.
                        if (ptData.SMFIDList[index] != (byte)ConstDefines.NonConnectionFlag)
                        {
                            FunctionBlockVM smfFbVM = EditorVM.GetFunctionBlockVm(SafetyFunctionLane.SMF, ptData.SMFIDList[index]);
                            // The connection is always drawn from the SMF block's first output
                            // pin.
                            OutputPinVM outnputPinVm = smfFbVM.OutputPinVMs[0];

                            //Rebuild connect line
                            EditorVM.DrawConnectionBetweenNeighborLane(llaPassThroughVm.InputPinVMs[0], outnputPinVm);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restore the LLB function block
        /// </summary>
        /// <param name="editor">the main editor view</param>
        private void RestoreLLB(ISafetyEditorView editor)
        {
            // The loop bound is ConstDefines.LLBTargetsCount and GetLLBUniqueId throws on a null
            // parameter set, so every id below that bound must have LLB params.
            for (byte instanceId = 0; instanceId < (byte)ConstDefines.LLBTargetsCount; instanceId++)
            {
                LLBParams param = SafetyConfigDataModel.AppConfigPart2.GetLLBParams(instanceId);

                byte uniqueId = GetLLBUniqueId(instanceId);
                if (param != null && uniqueId > 0)
                {
                    IFunctionBlock fbDefines = FunctionDefs.GetLLBDefinition(uniqueId);
                    FunctionBlockVM fbVm = AddFunctionBlockAndSetParams(fbDefines, param, editor, SafetyFunctionLane.LLB, instanceId);

                    LLBFunctionBlockVM lfbVm = fbVm as LLBFunctionBlockVM;
                    if (lfbVm == null)
                    {
                        string msg = "The fbVM does not exist";
                        Logger.Debug(msg);
                        throw new Exception(msg);
                    }

                    LogicFunctionConnectionData connData = SafetyConfigDataModel.ExtraData.GetLLBConnectionData(instanceId);
                    // reset data
                    lfbVm.SetIOInvertedStates();
                    lfbVm.SetConnectionData(connData);
                }
            }
        }

        /// <summary>
        /// Restore the SOF function block
        /// </summary>
        /// <param name="editor">the main control editor</param>
        private void RestoreSOF(ISafetyEditorView editor)
        {
            // SOF slots 0 to 15 are scanned; a type of 0 means the slot is empty.
            for (int instanceId = 0; instanceId < 16; instanceId++)
            {
                SOFParams param = SafetyConfigDataModel.AppConfigPart2.GetSOFParams(instanceId);

                // Only populated slots are restored; a null parameter set is skipped silently,
                // unlike in LLA and LLB.
                if (param != null && param.Type > 0)
                {
                    //let's add it
                    FunctionBlockVM fbVm = null;

                    IFunctionBlock fbDefines = FunctionDefs.GetSOFDefinition(param.Type);
                    if (fbDefines == null)
                    {
                        string msg = string.Format("Cannot get the definition for function block with type Id {0}", param.Type);
                        Logger.Error(msg);
                        // An unknown SOF type stops the restore; the surrounding
                        // ReloadSafetyConfigurations wraps and rethrows this.
                        throw new Exception(msg);
                    }

                    fbVm = AddFunctionBlockAndSetParams(fbDefines, param, editor, SafetyFunctionLane.SOF, instanceId);
                    // The returned output config is not used here.
                    SafetyConfigDataModel.AppConfigPart2.GetOutputConfigParams(instanceId);

                    if (fbVm != null)
                    {
                        SOFFunctionBlockVM sfbVm = fbVm as SOFFunctionBlockVM;
                        FunctionBlockTerminalInformation fbti = SafetyConfigDataModel.ExtraData.GetSOFOutputInformation(instanceId);
                        sfbVm.SetSOFOutputInformation(fbti);
                    }
                }
            }
        }

        /// <summary>
        /// Re-generate the function block, connecting lines and terminals based on the loaded safety configurations.
        /// </summary>
        /// <param name="editor">the main editor view</param>
        public void ReloadSafetyConfigurations(ISafetyEditorView editor)
        {
            // IsInProjectRestoreMode stays true for the whole restore so that auto-assign of
            // terminals is off while blocks and terminals are rebuilt; the finally block resets it
            // even when a step throws.
            try
            {
                IsInProjectRestoreMode = true;

                Logger.Debug("=========== before the loop =============");

                // Order matters: LLA restore looks up SMF blocks (to skip pass-throughs fed by
                // mute blocks), and pass-through restore draws lines to SMF outputs, so SMF must
                // exist first; LLB and SOF follow the lanes they connect from.
                RestoreSMF(editor);

                RestoreLLA(editor);

                RestoreLLAPassThrough(editor);

                RestoreLLB(editor);

                RestoreSOF(editor);
            }
            catch (Exception e)
            {
                // The original exception is wrapped with only its message, so the inner stack
                // trace is not carried into the rethrown exception.
                string msg = string.Format("Error occurred while reloading safety configurations, detailed error is '{0}'", e.Message);
                Logger.Error(msg);
                throw new Exception(msg);
            }
            finally
            {
                IsInProjectRestoreMode = false;
                Logger.Debug("=========== end the loop =============");
            }
        }

        /// <summary>
        /// Adds the function block and set params.
        /// </summary>
        /// <param name="fbDefines">The fb defines.</param>
        /// <param name="safetyParams">The safety params.</param>
        /// <param name="editor">The editor.</param>
        /// <param name="functionLane">The function lane.</param>
        /// <param name="instanceId">The instance id.</param>
        /// <returns></returns>
        private FunctionBlockVM AddFunctionBlockAndSetParams(IFunctionBlock fbDefines, SafetyFunctionParams safetyParams, ISafetyEditorView editor, SafetyFunctionLane functionLane, int instanceId)
        {
            // The toolbox data is built from the active device catalog id and firmware revision,
            // so the restored block matches the current device.
            ToolboxItemData data = new ToolboxItemData(GSRActiveDeviceMetaData.CatalogId, GSRActiveDeviceMetaData.GsrFWRevision, fbDefines);
            data.FunctionType = safetyParams.Type;

            FunctionBlockVM fbVm = editor.AddFunctionBlock(functionLane, instanceId, data) as FunctionBlockVM;
            // Parameters are applied after the editor has created the block, overwriting whatever
            // defaults the creation set.
            fbVm.ParamsConfigVM.SetConfigData(safetyParams);

            // for restore the user created function block alias
            RestoreFunctionBlockAlias(fbVm);

            return fbVm;
        }

        /// <summary>
        /// Restore the alias name for the user created function block.
        /// </summary>
        /// <param name="fbVm">The specific function block.</param>
        protected virtual void RestoreFunctionBlockAlias(FunctionBlockVM fbVm)
        {
            //do nothing
        }

        /// <summary>
        /// Adds the mute function block and set params.
        /// </summary>
        /// <param name="fbDefines">The fb defines.</param>
        /// <param name="safetyParamsList">The safety params.</param>
        /// <param name="overridePulseTesting">The override port pulse testing.</param>
        /// <param name="editor">The editor.</param>
        /// <param name="instanceId">The instance id.</param>
        /// <returns></returns>
        protected virtual FunctionBlockVM AddMuteFunctionBlockAndSetParams(IFunctionBlock fbDefines, List<SMFParams> safetyParamsList, byte overridePulseTesting, ISafetyEditorView editor, int instanceId)
        {
            ToolboxItemData data = new ToolboxItemData(GSRActiveDeviceMetaData.CatalogId, GSRActiveDeviceMetaData.GsrFWRevision, fbDefines);

            SMFParams safetyParams = safetyParamsList[0];
            data.FunctionType = safetyParams.Type;

            // Mute blocks are always placed in the SMF lane at the first of their three instance
            // slots.
            MuteFunctionBlockVM fbVm = editor.AddFunctionBlock(SafetyFunctionLane.SMF, instanceId, data) as MuteFunctionBlockVM;

            if (fbVm == null)
            {
                throw new Exception("The function block view model should be the type MuteFunctionBlockVM and cannot be null.");
            }

            // The whole three-entry parameter list and the pulse testing value go to the muting
            // config in one call.
            fbVm.MutingConfigVm.SetConfigurationData(safetyParamsList, fbDefines.InputsType, overridePulseTesting);

            // for restore the user created function block alias
            RestoreFunctionBlockAlias(fbVm);

            return fbVm;
        }

        /// <summary>
        /// Finds the LLA Passthrough block by the smf Function Block
        /// </summary>
        /// <param name="smfFB">The SMF Function Block</param>
        /// <param name="llbFB">The LLB Function Block</param>
        /// <returns></returns>
        public LLAPassThroughVM FindLLAPassthrough(FunctionBlockVM smfFB, FunctionBlockVM llbFB)
        {
            // Only SMF blocks can feed a pass-through; any other block gives null.
            if (smfFB == null || smfFB.FunctionLane != SafetyFunctionLane.SMF)
            {
                return null;
            }

            int instanceID = smfFB.InstanceID;

            // A pass-through at the same instance id is preferred; any directly connected
            // pass-through is the fallback.
            FunctionBlockVM llaPassThroughVM = EditorVM.FBVMList.Find((fb) =>
                ((fb is LLAPassThroughVM) && (fb.InstanceID == instanceID) && fb.IsConnectWithDirectly(smfFB)));

            if (llaPassThroughVM == null)
            {
                llaPassThroughVM = EditorVM.FBVMList.Find((fb) =>
                    ((fb is LLAPassThroughVM) && fb.IsConnectWithDirectly(smfFB)));
            }

            return llaPassThroughVM as LLAPassThroughVM;
        }

        /// <summary>
        /// To find pass through fb vm.
        /// </summary>
        /// <param name="smfOutputPinVm">The SMF output pin.</param>
        /// <returns></returns>
        public LLAPassThroughVM FindLLAPassthrough(OutputPinVM smfOutputPinVm)
        {
            // Same preference as above: a matching instance id first, then any pass-through wired
            // to this output.
            FunctionBlockVM llaPassThroughVM = EditorVM.FBVMList.Find((fb) =>
                ((fb is LLAPassThroughVM) && fb.InstanceID == smfOutputPinVm.InstanceID &&
                fb.InputPinVMs.Exists(i => i.IsConnectWithDirectly(smfOutputPinVm))));

            if (llaPassThroughVM == null)
            {
                llaPassThroughVM = EditorVM.FBVMList.Find((fb) =>
                    ((fb is LLAPassThroughVM) && fb.InputPinVMs.Exists(i => i.IsConnectWithDirectly(smfOutputPinVm))));
            }

            return llaPassThroughVM as LLAPassThroughVM;
        }

        /// <summary>
        /// to check the SMF FB using test sources.
        /// a setting dialog box pops up when user delete Test Sources TI on editor which in use
        /// user needs to that know which SMF FB is using the Test Source.
        /// </summary>
        /// <param name="item">a test source item</param>
        /// <returns>SMF function block view model</returns>
        public List<FunctionBlockVM> GetFBVMListUsingSameTestSource(EmbeddedTerminalItemVM item)
        {
            List<FunctionBlockVM> fItems = new List<FunctionBlockVM>();
            foreach (FunctionBlockVM fItem in FBVMList.FindAll(fb => fb.FunctionLane == SafetyFunctionLane.SMF))
            {
                TestSrcsWithAdvSettingsVM p = fItem.ParamsConfigVM as TestSrcsWithAdvSettingsVM;
                if (p != null)
                {
                    byte port = 0;
                    switch (item.ConfiguredType)
                    {
                        case EmbededTerminalType.TestOutputA:
                            port = p.TestSourceA;
                            break;

                        case EmbededTerminalType.TestOutputB:
                            port = p.TestSourceB;
                            break;

                        case EmbededTerminalType.TestOutputC:
                            port = p.TestSourceC;
                            break;

                        // Terminals that are not test sources match no block.
                        default:
                            continue;
                    }

                    // A block uses this terminal when the port it configures resolves to the same
                    // terminal object.
                    if (item == IOVm.FindTerminalByNumber(IOSource.Embedded, IOPinType.Multi_Functional, port))
                    {
                        fItems.Add(p.VMParent as FunctionBlockVM);
                    }
                }
            }
            return fItems;
        }

        /// <summary>
        /// Gets the function block VM based on <see cref="SafetyFunctionLane"/> and Instance ID.
        /// </summary>
        /// <param name="functionLane">The function lane.</param>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>
        /// a <see cref="FunctionBlockVM"/> object.
        /// </returns>
        internal FunctionBlockVM GetFunctionBlockVm(SafetyFunctionLane functionLane, int instanceId)
        {
            //the function block to restore
            FunctionBlockVM fbVM = FBVMList.Find(e => (e.InstanceID == instanceId) && (e.FunctionLane == functionLane) && !(e is LLAPassThroughVM));
            return fbVM;
        }

        /// <summary>
        /// Gets the output pin vm.
        /// </summary>
        /// <param name="functionLane">The function lane.</param>
        /// <param name="instanceId">The instance id.</param>
        /// <returns></returns>
        internal virtual OutputPinVM GetOutputPinVm(SafetyFunctionLane functionLane, byte instanceId)
        {
            List<FunctionBlockVM> functionBlocks = FBVMList.Where(e => (e.FunctionLane == functionLane) && !(e is LLAPassThroughVM)).ToList();

            foreach (FunctionBlockVM fbVm in functionBlocks)
            {
                OutputPinVM outputVm = fbVm.OutputPinVMs.Find(e => e.InstanceID == instanceId);
                if (outputVm != null)
                {
                    return outputVm;
                }
            }
            return null;
        }
        #endregion

        #region Draw Line

        /// <summary>
        /// Draws the connection based on the given two pins. 
        /// <remarks>
        /// There are special handling for drawing connection lines in the following scenarios.
        /// 1. If both pins are on the Function Block View Models, mostly it is generating lines between SMF and LLA
        ///    lanes. It will use the <see cref="DrawConnectionBetweenNeighborLane"/> mehod to create the connection.
        /// 2. if both pins are on the neighbor Safety Function Lanes and not SOF lane, then it will call the 
        /// <see cref="DrawConnectionBetweenNeighborLane"/> method to create the connection line.
        /// 3. For the connection between LLA and SOF, it will NOT use direct connection. Instead it will put the LLB
        /// pass of block and call the <see cref="DrawConnectionFromLLAToSOF"/> method to create the connection.
        /// 4. For the connection between SMF and LLB or SOF, it will put LLA pass through
        /// block and also call the <see cref="DrawConnectionFromSMFToLLBOrSOF"/> method to create connection.
        /// </remarks>
        /// </summary>
        /// <param name="first">The input or output pin</param>
        /// <param name="second">The other input or output pin</param>
        public List<ConnectLineVM> DrawConnection(IOPinVMBase first, IOPinVMBase second)
        {
            // Both pins must be given; exactly one must be an input and one an output.
            if (first == null || second == null)
            {
                string errMessage = "Less than one pin cannot create a line";
                Logger.Debug(errMessage);
                throw new Exception(errMessage);
            }

            InputPinVM inputVM = null;
            OutputPinVM outputVM = null;
            //decide which pin belongs to inputs and which belongs to output
            if (first is InputPinVM)
            {
                inputVM = first as InputPinVM;
            }
            else
            {
                outputVM = first as OutputPinVM;
            }

            if (second is InputPinVM)
            {
                inputVM = second as InputPinVM;
            }
            else
            {
                outputVM = second as OutputPinVM;
            }

            if (inputVM == null || outputVM == null)
            {
                string errMessage = "The input pin or out pin cannot be null when creating a line";
                Logger.Error(errMessage);
                throw new Exception(errMessage);
            }

            FunctionBlockVM inputFBVM = inputVM.VMParent as FunctionBlockVM;
            FunctionBlockVM outputFBVM = outputVM.VMParent as FunctionBlockVM;

            //draw line between neighbor lane
            if (inputFBVM != null && outputFBVM != null)
            {
                //From SMF lane to LLB or SOF
                if ((inputFBVM.FunctionLane == SafetyFunctionLane.LLB || inputFBVM.FunctionLane == SafetyFunctionLane.SOF) &&
                    outputFBVM.FunctionLane == SafetyFunctionLane.SMF)
                {
                    return DrawConnectionFromSMFToLLBOrSOF(inputVM, outputVM);
                }

                //Connection for LLA and SOF is different with other types
                if ((inputFBVM.FunctionLane == SafetyFunctionLane.SOF) &&
                    outputFBVM.FunctionLane == SafetyFunctionLane.LLA
                    )
                {
                    return DrawConnectionFromLLAToSOF(inputVM, outputVM);
                }
            }

            //neighbor lane
            return DrawConnectionBetweenNeighborLane(inputVM, outputVM);
        }

        /// <summary>
        /// This method will draw a connection between SMF and LLB or SOF lane through LLA pass block.
        /// </summary>
        /// <param name="inputPin">LLB or SOF input pin
        /// </param>
        /// <param name="outputPin">SMF output pin</param>
        /// <returns>
        /// A pair of <see cref="ConnectLineVM"/> objects:
        /// one for create connection between SMF and LLA pass block
        /// one for create connection between LLA pass block and LLB or SOF.
        /// </returns>
        public List<ConnectLineVM> DrawConnectionFromSMFToLLBOrSOF(InputPinVM inputPin, OutputPinVM outputPin)
        {
            List<ConnectLineVM> lines = new List<ConnectLineVM>();
            FunctionBlockVM inputFBVM = inputPin.VMParent as FunctionBlockVM;
            FunctionBlockVM outputFBVM = outputPin.VMParent as FunctionBlockVM;

            if (inputFBVM.FunctionLane == SafetyFunctionLane.SOF)
            {
                // SOF targets need an LLB slot for the second hop, so the request fails when all
                // LLB slots are taken; this counts pass-through LLB blocks too, as they derive
                // from LLBFunctionBlockVM.
                int count = FBVMList.Count(e => e is LLBFunctionBlockVM);
                // Tooltip need
                if (count == (int)ConstDefines.LLBTargetsCount)
                {
                    string errMsg = string.Format("There isn't available function target on Logic Level B lane.");
                    Logger.Error(errMsg);
                    throw new Exception(errMsg);
                }
            }

            // Find out if there is already an LLA Passthrough for this function block on the same level before
            // creating a new one
            LLAPassThroughVM llaPassThroughVM = EditorVM.FindLLAPassthrough(outputPin);

            if (llaPassThroughVM == null)
            {
                int instanceId = outputPin.InstanceID;
                // A new pass-through takes the SMF output's instance id.
                llaPassThroughVM = CreateLLAPassThroughVm(instanceId);
                EditorVM.AddFunctionBlockVM(llaPassThroughVM);

                //Because it is invalid when draw connection before it is added so
                // we need draw pass through block UI control first
                EditorView.AddPassThroughBlockCtrlInLLALane(instanceId, llaPassThroughVM);
            }

            //connection between smf and pass through lla
            List<ConnectLineVM> llaLines = DrawConnection(outputPin, llaPassThroughVM.InputPinVMs[0]);
            lines.AddRange(llaLines);

            //connection between pass through lla and t-block
            List<ConnectLineVM> tLLBOrSOFLines = DrawConnection(llaPassThroughVM.OutputPinVMs[0], inputPin);
            lines.AddRange(tLLBOrSOFLines);

            return lines;
        }

        /// <summary>
        /// Create the LLA pass through function VM, it will override in the derived class.
        /// </summary>
        /// <param name="instanceId">The instance id</param>
        /// <returns>The LLA pass through function block VM</returns>
        protected virtual LLAPassThroughVM CreateLLAPassThroughVm(int instanceId)
        {
            return new LLAPassThroughVM(instanceId, this);
        }

        /// <summary>
        /// This method will draw a connection between LLA and SOF lane through LLB pass block.
        /// </summary>
        /// <param name="inputPin">SOF input pin</param>
        /// <param name="outputPin">LLA output pin</param>
        /// <returns>
        /// A pair of <see cref="ConnectLineVM"/> objects:
        /// one for create connection between LLA and LLB block
        /// one for create connection between LLB pass block and SOF.
        /// </returns>
        public List<ConnectLineVM> DrawConnectionFromLLAToSOF(InputPinVM inputPin, OutputPinVM outputPin)
        {
            List<ConnectLineVM> lines = new List<ConnectLineVM>();
            FunctionBlockVM FBVM = inputPin.VMParent as FunctionBlockVM;
            FunctionBlockVM outputFBVM = outputPin.VMParent as FunctionBlockVM;

            FunctionBlockVM llbPassThrough = EditorVM.FBVMList.Find((fb) =>
                ((fb is LLBPassThroughVM) && fb.IsConnectWithDirectly(outputFBVM)));

            if (llbPassThrough == null)
            {
                // The view creates the LLB pass-through; when it returns null, no lines are drawn
                // and the list is empty.
                llbPassThrough = EditorView.AddPassThroughBlockCtrlInLLBLane(outputFBVM.InstanceID, FBVM.InstanceID) as FunctionBlockVM;
                if (llbPassThrough != null)
                {
                    AddFunctionBlockVM(llbPassThrough);
                }
            }
            if (llbPassThrough != null)
            {
                //connection between lla and pass through lla
                List<ConnectLineVM> llaLines = DrawConnection(outputPin, llbPassThrough.InputPinVMs[0]);
                lines.AddRange(llaLines);

                //connection between pass through lla and t-block
                List<ConnectLineVM> tSOFLines = DrawConnection(llbPassThrough.OutputPinVMs[0], inputPin);
                lines.AddRange(tSOFLines);
            }
            return lines;
        }

        /// <summary>
        /// Draws the connection between neighbor lane.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        public List<ConnectLineVM> DrawConnectionBetweenNeighborLane(InputPinVM input, OutputPinVM output)
        {
            List<ConnectLineVM> lines = new List<ConnectLineVM>();

            // An existing line between the same two pins is not duplicated; only the pin states
            // are refreshed.
            ConnectLineVM line = ConnectLineVMList.Find(n => (n.VMInputID == input.VMID) && (n.VMOutputID == output.VMID));
            if (line == null)
            {
                FunctionBlockVM outputFBVM = output.VMParent as FunctionBlockVM;
                TerminalVMBase outputTI = output.VMParent as TerminalVMBase;

                if (outputFBVM == null && outputTI == null)
                {
                    string errMsg = "The IO pin must be set on a Function Block or Terminal IO control";
                    Logger.Error(errMsg);
                    throw new Exception(errMsg);
                }

                // Lines from terminals use the midpoint; function block outputs take the turning
                // point from the view.
                float tunningPercent = 0.5f;
                if (outputFBVM != null)
                {
                    tunningPercent = EditorView.CalcTurningPercentForFunctionBlock(outputFBVM, output);
                }


                ConnectLineVM vmConnectLine;
                // Lines touching a terminal are created unselectable.
                if ((output.VMParent is TerminalVMBase) || (input.VMParent is TerminalVMBase))
                {
                    vmConnectLine = CreateConnectLineVm(input, output, tunningPercent, false);
                }
                else
                {
                    vmConnectLine = CreateConnectLineVm(input, output, tunningPercent);
                }

                // The line is registered before the branch points are updated, as that step
                // searches the registered lines.
                AddConnectLineVM(vmConnectLine);

                lines.Add(vmConnectLine);

                //This occurs when LLA connects to LLB.
                UpdateBranchPoint(output);

                //Handling removing the connect line.
                vmConnectLine.DeleteEvent += new DeleteEventHandler(input.OnDeleteConnectLine);
                vmConnectLine.DeleteEvent += new DeleteEventHandler(output.OnDeleteConnectLine);

                if (input.VMParent is LLAPassThroughVM)
                {
                    vmConnectLine.DeleteEvent += new DeleteEventHandler((input.VMParent as LLAPassThroughVM).OnConnectLineDelete);
                }
                else if (input.VMParent is LLBPassThroughVM)
                {
                    vmConnectLine.DeleteEvent += new DeleteEventHandler((input.VMParent as LLBPassThroughVM).OnConnectLineDelete);
                }
                else if (input.VMParent is TerminalVMBase)
                {
                    vmConnectLine.DeleteEvent += new DeleteEventHandler((input.VMParent as TerminalVMBase).OnConnectLineDelete);
                }

                if (output.VMParent is LLAPassThroughVM)
                {
                    vmConnectLine.DeleteEvent += new DeleteEventHandler((output.VMParent as LLAPassThroughVM).OnConnectLineDelete);
                }
                else if (output.VMParent is LLBPassThroughVM)
                {
                    vmConnectLine.DeleteEvent += new DeleteEventHandler((output.VMParent as LLBPassThroughVM).OnConnectLineDelete);
                }
                else if (output.VMParent is TerminalVMBase)
                {
                    vmConnectLine.DeleteEvent += new DeleteEventHandler((output.VMParent as TerminalVMBase).OnConnectLineDelete);
                }

                if (input.VMParent is FunctionBlockVM)
                {
                    // Deleting either parent block deletes the line with it.
                    input.VMParent.DeleteEvent += delegate(VMBase sender) { vmConnectLine.Delete(); };
                }

                if (output.VMParent is FunctionBlockVM)
                {
                    output.VMParent.DeleteEvent += delegate(VMBase sender) { vmConnectLine.Delete(); };
                }

                if (EditorView != null)
                {
                    EditorView.CreateAndDrawConnectLine(vmConnectLine);
                }
            }

            //need update if the pin are connected or not
            input.UpdateState();
            output.UpdateState();

            return lines;
        }

        /// <summary>
        /// Draws the manual tooltip.
        /// </summary>
        /// <param name="fBVM">The f BVM.</param>
        public void DrawManualToolTip(FunctionBlockVM fBVM)
        {
            if (fBVM != null)
            {
                EditorView.DrawManualTooltip(fBVM.FunctionLane, fBVM.InstanceID);
            }
        }

        /// <summary>
        /// Removes the manual tooltip.
        /// </summary>
        /// <param name="fBVM">The f BVM.</param>
        public void RemoveManualToolTip(FunctionBlockVM fBVM)
        {
            if (fBVM != null)
            {
                EditorView.RemoveManualTooltip(fBVM.FunctionLane, fBVM.InstanceID);
            }
        }
        #endregion

        #region Processing Terminal

        /// <summary>
        /// Adds the input terminal on the SMF lane.
        /// </summary>
        /// <param name="inputPinVm">The input pin vm.</param>
        /// <param name="fbInstanceId">The fb instance id.</param>
        /// <param name="isAdditionalTerminal">Is additional terminal.</param>
        public void AddInputTerminal(SMFInputPinVM inputPinVm, int fbInstanceId, bool isAdditionalTerminal)
        {
            List<TerminalVMBase> inputTerminals = FindInputTerminals(fbInstanceId);

            // The new terminal's index is one past the current count, so indexes start at 1.
            int index = inputTerminals.Count;
            SMFFunctionBlockVM fbVM = inputPinVm.VMParent as SMFFunctionBlockVM;
            if (fbVM == null)
            {
                string errMessage = "The input pin is not on function block";
                Logger.Error(errMessage);
                throw new Exception(errMessage);
            }

            // if it do not allow add terminal continuously
            if (isAdditionalTerminal)
            {
                foreach (TerminalVMBase item in inputTerminals)
                {
                    // allow to add new when all terminals are assigned
                    if (item.SelectedItem == null)
                        return;
                }
            }

            InputTerminalVM inputTerminalVm = fbVM.CreateInputTerminal();
            inputTerminalVm.FBInstanceNumber = fbInstanceId;
            inputTerminalVm.Index = index + 1;
            AddTerminalVM(inputTerminalVm);

            // The connection is drawn before the view adds the terminal control.
            DrawConnection(inputPinVm, inputTerminalVm.PinVM);

            if (EditorView != null)
            {
                EditorView.AddInputTerminal(inputTerminalVm, fbInstanceId);
            }

            // auto assign feature.
            if (IsAutoAssignTerminalEnabled && !isAdditionalTerminal)
            {
                inputTerminalVm.SelectFirstAvailableItem();
            }
        }

        /// <summary>
        /// Adds the output terminals.
        /// </summary>
        /// <param name="functionBlockInstanceId">The function block instance id.</param>
        public void AddOutputTerminals(int functionBlockInstanceId)
        {
            int initialTerminalCount = GetOutputConfigDefaultCount(functionBlockInstanceId);
            AddOutputTerminals(functionBlockInstanceId, initialTerminalCount);
        }

        /// <summary>
        /// Adds the output terminals.
        /// </summary>
        /// <param name="functionBlockInstanceId">The function block instance id.</param>
        /// <param name="initialTerminalCount">The initial terminal count.</param>
        public void AddOutputTerminals(int functionBlockInstanceId, int initialTerminalCount)
        {
            //add initial output terminals
            FunctionBlockVM fb = FBVMList.Find(e => (e.InstanceID == functionBlockInstanceId) && (e.FunctionLane == SafetyFunctionLane.SOF));

            if (fb == null)
            {
                string errMessage = string.Format("Cannot find the FunctionBlockVM with instance id {0} in SOF lane.", functionBlockInstanceId);
                Logger.Error(errMessage);
                throw new Exception(errMessage);
            }

            // Each output pin gets initialTerminalCount terminals.
            for (int pinIndex = 0; pinIndex < fb.OutputPinCount; pinIndex++)
            {
                for (int i = 0; i < initialTerminalCount; i++)
                {
                    AddOutputTerminal(functionBlockInstanceId, pinIndex, initialTerminalCount, false);
                }
            }
        }

        /// <summary>
        /// Adds the additional input terminal on the SMF lane.
        /// </summary>
        /// <param name="functionBlockInstanceId">The function block instance id.</param>
        public void AddAdditionalInputTerminal(int functionBlockInstanceId)
        {
            FunctionBlockVM fb = FBVMList.Find(e => (e.InstanceID == functionBlockInstanceId) && (e.FunctionLane == SafetyFunctionLane.SMF));
            fb.AddAdditionalInputTerminal();
        }

        /// <summary>
        /// Add additional output terminal on the SOF lane.
        /// </summary>
        /// <param name="functionBlockInstanceId">The function block instance id.</param>
        /// <param name="indexOfOutputPin">The index of output pin.</param>
        public void AddAdditionalOutputTerminal(int functionBlockInstanceId, int indexOfOutputPin)
        {
            int initialTerminalCount = GetOutputConfigDefaultCount(functionBlockInstanceId);
            AddOutputTerminal(functionBlockInstanceId, indexOfOutputPin, initialTerminalCount, true);
        }

        /// <summary>
        /// Get the default output connfiguration count.
        /// </summary>
        /// <param name="sofInstanceId">the sof function block instance Id.</param>
        /// <returns>the default output configuration count</returns>
        private int GetOutputConfigDefaultCount(int sofInstanceId)
        {
            //add initial output terminals
            SOFFunctionBlockVM fb = FBVMList.Find(e => (e.InstanceID == sofInstanceId) && (e.FunctionLane == SafetyFunctionLane.SOF))
                as SOFFunctionBlockVM;

            if (fb == null)
            {
                string errMessage = string.Format("Cannot find the FunctionBlockVM with instance id {0} in SOF lane.", sofInstanceId);
                Logger.Error(errMessage);
                throw new Exception(errMessage);
            }

            SOFParamsConfigVMBase paramsVm = fb.ParamsConfigVM as SOFParamsConfigVMBase;
            if (paramsVm == null)
            {
                string errMessage = string.Format("The ParamsConfigVM is null for SOFFunctionBlockVM '{0}'", fb.Category);
                Logger.Error(errMessage);
                throw new Exception(errMessage);
            }

            return paramsVm.OutputConfigDefaultCount;
        }


        /// <summary>
        /// the common interface to add output terminal for SOF
        /// </summary>
        /// <param name="functionBlockInstanceId">the function block instance Id</param>
        /// <param name="indexOfOutputPin">the index of the output pin</param>
        /// <param name="initialTerminalCount">the initial terminal count</param>
        /// <param name="isAdditionalTerminal">If it is an addational terminal</param>
        private void AddOutputTerminal(int functionBlockInstanceId, int indexOfOutputPin, int initialTerminalCount, bool isAdditionalTerminal)
        {
            List<TerminalVMBase> terminals = FindOutputTerminals(functionBlockInstanceId);
            // A SOF block has at most 10 output terminals; further requests are logged and
            // ignored.
            if (terminals.Count >= 10)
            {
                Logger.InfoFormat("The output terminals count for SOF instance {0} already reaches the maximum number {1}", functionBlockInstanceId, 10);
                return;
            }

            // Once the default count is reached, more are added only when all existing terminals
            // are assigned.
            if (terminals.Count >= initialTerminalCount)
            {
                foreach (TerminalVMBase item in terminals)
                {
                    // allow to add new when all terminals are assigned
                    if (item.SelectedItem == null)
                        return;
                }
            }

            FunctionBlockVM sofVM = FBVMList.Find(e => (e.InstanceID == functionBlockInstanceId) && (e.FunctionLane == SafetyFunctionLane.SOF));

            // sofVM is used here before the null check below, so a missing block fails at this
            // line.
            OutputTerminalVM outputTerminalVm = CreateOutputTerminalVm(sofVM.Type);

            outputTerminalVm.FBInstanceNumber = functionBlockInstanceId;
            outputTerminalVm.Index = terminals.Count + 1;
            // Here the view gets the terminal before it is registered, unlike the input terminal
            // path.
            EditorView.AddOutputTerminal(outputTerminalVm, functionBlockInstanceId);

            EditorVM.AddTerminalVM(outputTerminalVm);

            if (sofVM == null)
            {
                string errMessage = string.Format("Cannot find the FunctionBlockVM with instance id {0} in SMF lane.", functionBlockInstanceId);
                Logger.Error(errMessage);
                throw new Exception(errMessage);
            }

            DrawConnection(sofVM.OutputPinVMs[indexOfOutputPin], outputTerminalVm.PinVM);

            if (IsAutoAssignTerminalEnabled && !isAdditionalTerminal)
            {
                AutoAssignOutputTerminal(sofVM, outputTerminalVm, isAdditionalTerminal);
            }
        }

        /// <summary>
        /// Creates the output terminal VM.
        /// </summary>
        /// <param name="functionType">The function type.</param>
        /// <returns>an output terminal view model</returns>
        protected virtual OutputTerminalVM CreateOutputTerminalVm(byte functionType)
        {
            return new OutputTerminalVM(this);
        }

        /// <summary>
        /// Auto assigns output terminal.
        /// </summary>
        /// <param name="fbVm">The fb vm</param>
        /// <param name="outputVM">The output VM</param>
        /// <param name="isAdditionalTerminal">Is the initial or additional terminal added.</param>
        protected virtual void AutoAssignOutputTerminal(FunctionBlockVM fbVm, OutputTerminalVM outputVM, bool isAdditionalTerminal)
        {
            AutoAssignOutputTerminalForCommonBlock(outputVM);
        }

        /// <summary>
        /// Default logic for auto assigning output terminal.
        /// It is made protected for customized auto assign function.
        /// </summary>
        /// <param name="outputVM">The output VM</param>
        protected void AutoAssignOutputTerminalForCommonBlock(OutputTerminalVM outputVM)
        {
            // Assignment order: free embedded outputs first, then free test sources, then free
            // outputs from any other source.
            bool assigned = AutoAssignEmbeddedTerminal(outputVM);

            if (assigned)
            {
                return;
            }

            assigned = AutoAssignMultiFunctionalTerminal(outputVM);

            if (assigned)
            {
                return;
            }

            AutoAssignOtherTerminal(outputVM);
        }

        /// <summary>
        /// Auto assigns embedded terminal.
        /// </summary>
        /// <param name="outputVM">The output VM.</param>
        /// <returns></returns>
        protected bool AutoAssignEmbeddedTerminal(OutputTerminalVM outputVM)
        {
            foreach (TerminalItemVM terminalItemVM in outputVM.TerminalList)
            {
                if ((terminalItemVM.Type == IOPinType.Output) &&
                    (terminalItemVM.Source == IOSource.Embedded) &&
                    (terminalItemVM.Available == true))
                {
                    outputVM.SelectedItem = terminalItemVM;
                    break;
                }
            }

            return outputVM.SelectedItem != null;
        }

        /// <summary>
        /// Auto assigns multi functional terminal.
        /// </summary>
        /// <param name="outputVM">The output VM.</param>
        /// <returns></returns>
        protected bool AutoAssignMultiFunctionalTerminal(OutputTerminalVM outputVM)
        {
            foreach (TerminalItemVM terminalItemVM in outputVM.TerminalList)
            {
                if ((terminalItemVM.Type == IOPinType.Multi_Functional) &&
                    (terminalItemVM.Available == true))
                {
                    outputVM.SelectedItem = terminalItemVM;
                    break;
                }
            }

            return outputVM.SelectedItem != null;
        }

        /// <summary>
        /// Auto assigns other terminal.
        /// </summary>
        /// <param name="outputVM">The output VM.</param>
        protected bool AutoAssignOtherTerminal(OutputTerminalVM outputVM)
        {
            foreach (TerminalItemVM terminalItemVM in outputVM.TerminalList)
            {
                if ((terminalItemVM.Type == IOPinType.Output) &&
                    (terminalItemVM.Source != IOSource.Embedded) &&
                    (terminalItemVM.Available == true))
                {
                    outputVM.SelectedItem = terminalItemVM;
                    break;
                }
            }

            return outputVM.SelectedItem != null;
        }
        #endregion

        #region Find Feedback and Restart for LLA and LLB
        /// <summary>
        /// Finds the available restart list for LLA.
        /// </summary>
        /// <param name="lfInstanceId">The LLA instance id.</param>
        /// <returns></returns>
        public List<FunctionBlockVM> FindAvailableRestartListForLLA(int lfInstanceId)
        {
            return FindAvailableRestartList(lfInstanceId, (byte)ConstDefines.RestartParam3UsedForLLA);
        }

        /// <summary>
        /// Finds the available restart list for LLB.
        /// </summary>
        /// <param name="lfInstanceId">The LLB instance id.</param>
        /// <returns></returns>
        public List<FunctionBlockVM> FindAvailableRestartListForLLB(int lfInstanceId)
        {
            return FindAvailableRestartList(lfInstanceId, (byte)ConstDefines.RestartParam3UsedForLLB);
        }

        /// <summary>
        /// Finds the available restart list for LLB or LLA.
        /// </summary>
        /// <param name="lfInstanceId">The logic function instance id.</param>
        /// <param name="lfType">The logic function type.</param>
        /// <returns></returns>
        private List<FunctionBlockVM> FindAvailableRestartList(int lfInstanceId, byte lfType)
        {
            List<FunctionBlockVM> result = new List<FunctionBlockVM>();
            var restarts = FBVMList.Where(e => (e.FunctionLane == SafetyFunctionLane.SMF) && (e.Type == (byte)ConstDefines.RestartTypeId));

            foreach (var restart in restarts)
            {
                SMFParamsConfigVM restartPConfig = restart.ParamsConfigVM as SMFParamsConfigVM;

                if (restartPConfig == null)
                {
                    string errMessage = string.Format("The parameter configuration view model for Restart (instance id is {0}) is not SMFParamsConfigVM type.",
                        restart.InstanceID);
                    Logger.Debug(errMessage);
                    throw new Exception(errMessage);
                }

                // A restart counts as free when Param3 is NoFunction and Param1 is 255; one bound
                // to this logic function and instance also counts.
                bool isExistWithNoUsed = (restartPConfig.Param3 == (byte)ConstDefines.RestartParam3DefaultValue && restartPConfig.Param1 == 255);
                bool isExist = (restartPConfig.Param1 == (byte)lfInstanceId && restartPConfig.Param3 == lfType);
                if (isExistWithNoUsed || isExist)
                {
                    result.Add(restart);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the configured restart for LLA.
        /// </summary>
        /// <param name="instanceId">The LLA instance id.</param>
        /// <returns></returns>
        public FunctionBlockVM FindConfiguredRestartForLLA(int instanceId)
        {
            return FindConfiguredRestart(instanceId, (byte)ConstDefines.RestartParam3UsedForLLA);
        }

        /// <summary>
        /// Finds the configured restart for LLB.
        /// </summary>
        /// <param name="instanceId">The LLB instance id.</param>
        /// <returns></returns>
        public FunctionBlockVM FindConfiguredRestartForLLB(int instanceId)
        {
            return FindConfiguredRestart(instanceId, (byte)ConstDefines.RestartParam3UsedForLLB);
        }

        /// <summary>
        /// Finds the configured restart for LLB or LLA.
        /// </summary>
        /// <param name="instanceId">The logic function instance id.</param>
        /// <param name="lfType">The logic function type.</param>
        /// <returns></returns>
        private FunctionBlockVM FindConfiguredRestart(int instanceId, byte lfType)
        {
            var restarts = FBVMList.Where(e => (e.FunctionLane == SafetyFunctionLane.SMF) && (e.Type == (byte)ConstDefines.RestartTypeId));

            foreach (var restart in restarts)
            {
                SMFParamsConfigVM paramConfig = restart.ParamsConfigVM as SMFParamsConfigVM;

                if (paramConfig == null)
                {
                    string errMessage = string.Format("The parameter configuration view model for Restart (instance id is {0}) is not SMFParamsConfigVM type.",
                        restart.InstanceID);
                    Logger.Debug(errMessage);
                    throw new Exception(errMessage);
                }

                // The first restart bound to this logic function and instance wins.
                if (paramConfig.Param3 == lfType && paramConfig.Param1 == instanceId)
                {
                    return restart;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the available feedback list.
        /// </summary>
        /// <param name="sofInstanceId">The SOF instance id.</param>
        /// <returns></returns>
        public virtual List<FunctionBlockVM> FindAvailableFeedbackList(int sofInstanceId)
        {
            List<FunctionBlockVM> result = new List<FunctionBlockVM>();
            var feedbacks = FBVMList.Where(e => (e.FunctionLane == SafetyFunctionLane.SMF) && (e.Type == (byte)ConstDefines.FeedbackTypeId));

            foreach (var feedback in feedbacks)
            {
                SMFParamsConfigVM feedbackPConfig = feedback.ParamsConfigVM as SMFParamsConfigVM;

                if (feedbackPConfig == null)
                {
                    string errMessage = string.Format("The parameter configuration view model for Feedback (instance id is {0}) is not SMFParamsConfigVM type.",
                        feedback.InstanceID);
                    Logger.Error(errMessage);
                    throw new Exception(errMessage);
                }

                //Param[0] is SOF Instance ID and 0xFF for invalid
                if (feedbackPConfig.Param0 == 255 || feedbackPConfig.Param0 == (byte)sofInstanceId)
                {
                    result.Add(feedback);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the configured feedback.
        /// </summary>
        /// <param name="sofInstanceId">The SOF instance id.</param>
        /// <returns></returns>
        public virtual FunctionBlockVM FindConfiguredFeedback(int sofInstanceId)
        {
            FunctionBlockVM result = null;
            var feedbacks = FBVMList.Where(e => (e.FunctionLane == SafetyFunctionLane.SMF) && (e.Type == (byte)ConstDefines.FeedbackTypeId));

            foreach (var feedback in feedbacks)
            {
                SMFParamsConfigVM feedbackPConfig = feedback.ParamsConfigVM as SMFParamsConfigVM;

                if (feedbackPConfig == null)
                {
                    string errMessage = string.Format("The parameter configuration view model for Feedback (instance id is {0}) is not SMFParamsConfigVM type.",
                        feedback.InstanceID);
                    Logger.Error(errMessage);
                    throw new Exception(errMessage);
                }

                //Param[0] is SOF Instance ID and 0xFF for invalid
                if (feedbackPConfig.Param0 == (byte)sofInstanceId)
                {
                    result = feedback;
                    break;
                }
            }

            return result;
        }
        #endregion
        #region Find SMF list

        /// <summary>
        /// Finds the reset list.
        /// </summary>
        /// <returns></returns>
        public List<FunctionBlockVM> FindResetList()
        {
            return FBVMList.Where(e => (e.FunctionLane == SafetyFunctionLane.SMF) && (e.Type == (byte)ConstDefines.ResetTypeId)).ToList();
        }

        /// <summary>
        /// Finds the configured reset.
        /// </summary>
        /// <param name="sofInstanceId">The SOF instance id.</param>
        /// <returns></returns>
        public FunctionBlockVM FindConfiguredReset(int sofInstanceId)
        {
            FunctionBlockVM result = null;
            var resets = FBVMList.Where(e => (e.FunctionLane == SafetyFunctionLane.SMF) && (e.Type == (byte)ConstDefines.ResetTypeId));

            foreach (var reset in resets)
            {
                SMFParamsConfigVM paramConfig = reset.ParamsConfigVM as SMFParamsConfigVM;

                if (paramConfig == null)
                {
                    string errMessage = string.Format("The parameter configuration view model for Feedback (instance id is {0}) is not SMFParamsConfigVM type.",
                        reset.InstanceID);
                    Logger.Error(errMessage);
                    throw new Exception(errMessage);
                }

                // Reset bindings are decoded from Param1 and Param2 as input A.
                List<byte> ids = FWMatrixHelper.ConvertLLAParamsToSMFList(paramConfig.Param1, paramConfig.Param2, (byte)ConstDefines.SMFParamNotUsedValue);

                if (ids.Contains((byte)sofInstanceId))
                {
                    result = reset;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the mutting list.
        /// </summary>
        /// <returns></returns>
        public List<FunctionBlockVM> FindMutingList()
        {
            // Type ranges are inclusive and depend on the enum order of the muting types.
            return FBVMList.Where(e => (e.FunctionLane == SafetyFunctionLane.SMF) &&
                ((e.Type >= (byte)ConstDefines.TwoMutingStartTypeId && e.Type <= (byte)ConstDefines.TwoMutingEndTypeId) ||
                (e.Type >= (byte)ConstDefines.FourMutingStartTypeId && e.Type <= (byte)ConstDefines.FourMutingEndTypeId))).ToList();
        }

        /// <summary>
        /// Finds the override list.
        /// </summary>
        /// <returns></returns>
        public List<FunctionBlockVM> FindOverrideList()
        {
            return FBVMList.Where(e => (e.FunctionLane == SafetyFunctionLane.SMF) &&
                (e.Type == (byte)ConstDefines.OneChannelOverrideTypeId || e.Type == (byte)ConstDefines.TwoChannelOverrideTypeId)).ToList();
        }

        /// <summary>
        /// Finds the output terminals.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns></returns>
        public List<TerminalVMBase> FindOutputTerminals(int instanceId)
        {
            return TerminalVMList.FindAll(e => (e.FBInstanceNumber == instanceId) && (e is OutputTerminalVM));
        }

        /// <summary>
        /// Finds the input terminals.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns></returns>
        public List<TerminalVMBase> FindInputTerminals(int instanceId)
        {
            return TerminalVMList.FindAll(e => (e.FBInstanceNumber == instanceId) && (e is InputTerminalVM));
        }

        /// <summary>
        /// Finds the input terminal by index.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public InputTerminalVM FindInputTerminal(int instanceId, int index)
        {
            TerminalVMBase tVm = TerminalVMList.Find(e => (e.FBInstanceNumber == instanceId) && (e is InputTerminalVM) && (e.Index == index));

            return tVm as InputTerminalVM;
        }

        /// <summary>
        /// Finds the output terminal.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public OutputTerminalVM FindOutputTerminal(int instanceId, int index)
        {
            TerminalVMBase tVM = TerminalVMList.Find(e => (e.FBInstanceNumber == instanceId) && (e is OutputTerminalVM) && (e.Index == index));

            return tVM as OutputTerminalVM;
        }
        #endregion

        #region Helper
        /// <summary>
        /// Gets the LLA pass through VM.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        internal FunctionBlockVM GetLLAPassThroughVM(byte instanceId, int index)
        {
            foreach (FunctionBlockVM fb in FBVMList.Where(e => e is LLAPassThroughVM))
            {
                LLAPassThroughVM VM = fb as LLAPassThroughVM;
                if (VM.InstanceID == instanceId && VM.Index == index)
                    return VM;
            }
            return null;
        }

        /// <summary>
        /// find the bounding function instance ID by smf function instance id and target lane
        /// </summary>
        /// <param name="smfInstanceId">the SMF function block instance ID</param>
        /// <param name="targetFunctionLane">the target lane type, can be LLA or LLB</param>
        /// <returns>bounding function instance ID</returns>
        public int FindBindingFunctionInstanceId(byte smfInstanceId, SafetyFunctionLane targetFunctionLane)
        {
            switch (targetFunctionLane)
            {
                case SafetyFunctionLane.LLA:
                    //to check if the smf instance id is bounding with any logic levelA function
                    int lfInstanceId = 0;
                    // Logic function ids follow the position in the LLA config list, null entries
                    // included; when no match is found the list length is returned.
                    foreach (LLAParams params_ in SafetyConfigDataModel.AppConfigPart1.LLAConfigData)
                    {
                        if (params_ != null)
                        {
                            //get the associated smf function block instanceId
                            List<byte> smfIdList = FWMatrixHelper.ConvertLLAParamsToSMFList(params_.Type, params_.Param0, params_.Param1, params_.Param2);

                            if (smfIdList.Contains(smfInstanceId))
                            {
                                return lfInstanceId;
                            }
                        }
                        lfInstanceId++;
                    }
                    return lfInstanceId;

                default:
                    throw new NotImplementedException("For the other function except LLA, it is not support currently.");
            }
        }

        /// <summary>
        /// Determines whether the LLA params connect with the M_enabl to mute the Function block M_enabl or not.
        /// </summary>
        /// <param name="llaParams">The LLA params.</param>
        /// <returns>true if the LLA is connected with M_Enabl to mute the Function block otherwise return false.</returns>
        private bool IsLLAConnectedWithMute(LLAParams llaParams)
        {
            if (llaParams == null)
            {
                throw new ArgumentNullException("llaParams");
            }

            //from LLA find the SMF's instanceIDs.
            List<Byte> smfIdList = FWMatrixHelper.ConvertLLAParamsToSMFList(llaParams.Type, llaParams.Param0, llaParams.Param1, llaParams.Param2);

            foreach (byte instanceId in smfIdList)
            {
                FunctionBlockVM fbVM = GetFunctionBlockVm(SafetyFunctionLane.SMF, instanceId);

                if (fbVM is MuteFunctionBlockVM)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a function block view model object based on the given <see cref="ToolboxItemData"/>
        /// </summary>
        /// <param name="data">The <see cref="ToolboxItemData"/> object.</param>
        /// <param name="instanceId">The instanceId.</param>
        /// <returns></returns>
        public virtual FunctionBlockVM CreateFunctionBlockVm(ToolboxItemData data, int instanceId)
        {
            switch (data.FunctionGroup)
            {
                case SafetyFunctionLane.SMF:
                    // Mute-category SMF blocks get a dedicated view model.
                    if (data.FBCategory == FunctionBlockCategory.Muting)
                    {
                        return new MuteFunctionBlockVM(data, instanceId, this);
                    }

                    return new SMFFunctionBlockVM(data, instanceId, this);

                case SafetyFunctionLane.LLA:
                    return new LLAFunctionBlockVM(data, instanceId, this);

                case SafetyFunctionLane.SOF:
                    return new SOFFunctionBlockVM(data, instanceId, this);

                case SafetyFunctionLane.LLB:
                    // An LLB pass-through is chosen by function type.
                    if (data.FunctionType == (byte)ConstDefines.PassThroughTypeId)
                    {
                        return new LLBPassThroughVM(instanceId, this);
                    }

                    return new LLBFunctionBlockVM(data, instanceId, this);
            }

            string errMsg = string.Format("Unknown safety function group '{0}'", data.FunctionGroup);
            Logger.Debug(errMsg);
            throw new Exception(errMsg);
        }

        /// <summary>
        /// Generates a unique function block alias for specific category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns>the unique function block alias.</returns>
        public string GenerateUniqueFBAlias(string category)
        {
            if (string.IsNullOrEmpty(category))
            {
                return null;
            }

            string combinedCategory = category.CombineWithUnderline();

            if (combinedCategory == null)
            {
                return null;
            }

            // Suffixes start at 1 and the first free one is used, for example "X_1" then "X_2".
            int i = 1;

            while (true)
            {
                string newAlias = string.Format("{0}_{1}", combinedCategory, i);
                IFunctionBlockVM fbVm = GetFunctionBlock(newAlias);

                if (fbVm == null)
                {
                    return newAlias;
                }

                i++;
            }
        }

        /// <summary>
        /// Gets the function block defined with specific fb alias.
        /// </summary>
        /// <param name="fbAlias">the function block user defined name.</param>
        /// <returns>the function block.</returns>
        public IFunctionBlockVM GetFunctionBlock(string fbAlias)
        {
            // Aliases are matched with an ordinal comparison; fbAlias must not be null.
            return FBVMList.Find(e => fbAlias.EqualsOrdinal(e.Alias));
        }

        /// <summary>
        /// Changes the status of the function block list containing the specified fb name.
        /// </summary>
        /// <param name="name">the function block user defined name</param>
        public void ChangeFbValidationStatusAsAddName(string name)
        {
            // Only SMF and SOF blocks whose names are currently valid are re-validated after the
            // name is added.
            List<FunctionBlockVM> fbVmList = FBVMList.Where(fb => (fb.Alias.EqualsOrdinal(name, true)) && ((fb.FunctionLane == SafetyFunctionLane.SMF) || (fb.FunctionLane == SafetyFunctionLane.SOF))
                && fb.NameIsValid
                ).ToList();

            foreach (FunctionBlockVM fbVm in fbVmList)
            {
                fbVm.ValidateFbName();
            }
        }

        /// <summary>
        /// Changes the status of the function block containing the specified fb name.
        /// </summary>
        /// <param name="name">the function block user defined name</param>
        public void ChangeFbValidationStatusAsRemoveName(string name)
        {
            List<FunctionBlockVM> fbVmList = FBVMList.Where(fb => (fb.Alias.EqualsOrdinal(name, true) && ((fb.FunctionLane == SafetyFunctionLane.SMF) || (fb.FunctionLane == SafetyFunctionLane.SOF))
                && (fb.NameIsValid == false))).ToList();

            // When exactly one invalid block still holds the name, it is re-validated, since the
            // name may no longer be duplicated.
            if (fbVmList.Count() == 1)
            {
                fbVmList.First().ValidateFbName();
            }
        }
        #endregion

        /// <summary>
        /// Create the <see cref="ConnectLineVM"/> object. It will be overrode in the derived class to
        /// create a different <see cref="ConnectLineVM"/> object.
        /// </summary>
        /// <param name="input">The input <see cref="InputPinVM"/> object.</param>
        /// <param name="output">The output <see cref="OutputPinVM"/> object.</param>
        /// <param name="tunningPercent">The tunning percent.</param>
        protected virtual ConnectLineVM CreateConnectLineVm(InputPinVM input, OutputPinVM output, float tunningPercent, bool isSelectable = true)
        {
            if (isSelectable)
            {
                return new ConnectLineVM(input, output, tunningPercent, this);
            }
            else
            {
                return new UnselectableConnectLineVM(input, output, tunningPercent, this);
            }
        }


        /// <summary>
        /// Determines whether the function block is mute or not.
        /// </summary>
        /// <param name="instanceId">The function block instance id.</param>
        /// <returns>true if the function block is mute, false if it is not.</returns>
        public virtual bool IsMuteFunctionBlock(int instanceId)
        {
            SMFExtraParams extraParams = SafetyConfigDataModel.ExtraData.GetSmfExtraParams(instanceId);
            if (extraParams != null)
            {
                byte uniqueId = extraParams.UniqueId;
                IFunctionBlock definition = FunctionDefs.GetSMFDefinition(uniqueId);
                // Unknown unique ids are treated as not mute.
                return (definition != null && definition.Category == FunctionBlockCategory.Muting);
            }
            return false;
        }

        /// <summary>
        /// Determines whether the function block is mode selection function block or not.
        /// </summary>
        /// <param name="instanceId">The function block instance id.</param>
        /// <returns>true if the function block is mode selection function block, false if it is not.</returns>
        public bool IsModeSelectionFunctionBlock(int instanceId)
        {
            SMFExtraParams extraParams = SafetyConfigDataModel.ExtraData.GetSmfExtraParams(instanceId);
            if (extraParams != null)
            {
                byte uniqueId = extraParams.UniqueId;
                IFunctionBlock definition = FunctionDefs.GetSMFDefinition(uniqueId);
                return (definition != null && definition.Category == FunctionBlockCategory.ModeSelection);
            }
            return false;
        }

        #endregion

        #endregion
    }
    #endregion
}
