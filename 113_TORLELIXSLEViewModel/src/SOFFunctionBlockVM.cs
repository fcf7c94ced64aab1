/*
 * View model for a function block in the SOF lane. Its input pins are wired to SMF blocks in the
 * neighbouring lane, and its output pin's connect lines to output terminals are read back in two
 * forms: packed parameter bytes through OutputConfigData, and a per-line
 * FunctionBlockTerminalInformation record that SetSOFOutputInformation can later replay. The three
 * byte lists are scratch buffers rebuilt by GetConfiguredOutputs on each OutputConfigData read.
 * GetSelectedTerminalItem is shared by both paths and throws when a line does not end at an output
 * terminal.
 */
namespace TORLELIX.SLE.ViewModel
{
    using global::TORLELIX.SLE.Interfaces;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The SOF Function Block view model class.
    /// </summary>
    public class SOFFunctionBlockVM : FunctionBlockVM
    {
        #region Private members

        /// <summary>
        /// Backs IsReadyToStart; change notification is raised only when the value actually
        /// changes.
        /// </summary>
        private bool isReadyToStart_;
        /// <summary>
        /// Terminal numbers grouped by source; they reflect the current connections only right
        /// after GetConfiguredOutputs runs.
        /// </summary>
        private List<byte> embeddedOutput_ = new List<byte>();
        private List<byte> plugin1Outputs_ = new List<byte>();
        private List<byte> plugin2Outputs_ = new List<byte>();

        #endregion

        #region Public members

        /// <summary>
        /// Initializes a new instance of the SOFFunctionBlockVM class.
        /// </summary>
        /// <param name="data">The toolbox item data.</param>
        /// <param name="instanceID">The function block ID (PB, MCPU or CPU).</param>
        /// <param name="parent">The SLE parent.</param>
        public SOFFunctionBlockVM(ToolboxItemData data, int instanceID, VMBase parent)
            : base(data, SafetyFunctionLane.SOF, instanceID, parent)
        {
            // Renaming is enabled only when the active device reports the rename feature; the
            // raw-type constructor below does not set this flag.
            IsRenameEnabled = GSRActiveDeviceMetaData.IsFeatureSupported(ModelInterface.Common.FeatureMatrix.FunctionBlockRename);
        }

        /// <summary>
        /// Builds the block from a raw type id and explicit pin counts instead of toolbox data.
        /// </summary>
        public SOFFunctionBlockVM(byte type, int inputPinCount, int outputPinCount, int instanceID, VMBase parent)
            : base(type, inputPinCount, outputPinCount, SafetyFunctionLane.SOF, instanceID, parent)
        {
        }

        private List<byte> EmbeddedOutputConfigs
        {
            get { return embeddedOutput_; }
        }

        private List<byte> PlugIn1OutputConfigs
        {
            get { return plugin1Outputs_; }
        }

        private List<byte> PlugIn2OutputConfigs
        {
            get { return plugin2Outputs_; }
        }
        #endregion

        #region Protected members

        /// <summary>
        /// configuredInput is an SMF instance id; a line is drawn from that SMF block's first
        /// output pin to this input pin. A null value draws nothing.
        /// </summary>
        protected override void SetConfiguredInput(InputPinVM inputPinVm, byte? configuredInput)
        {
            if (configuredInput.HasValue)
            {
                byte smfInstanceId = configuredInput.Value;
                var smfModule = EditorVM.GetFunctionBlockVm(SafetyFunctionLane.SMF, smfInstanceId);
                OutputPinVM smfModuleOutputPinVm = smfModule.OutputPinVMs[0];
                EditorVM.DrawConnectionBetweenNeighborLane(inputPinVm, smfModuleOutputPinVm);
            }
        }
        #endregion

        #region Public methods and properties

        public OutputConfigParams OutputConfigData
        {
            get
            {
                // Rebuilds the lists first, so the packed bytes always match the current
                // connections.
                GetConfiguredOutputs();

                // Embedded numbers are shifted down by EmbeddedOutputTerminalStartIndex before
                // packing, so the packed bits count from the first embedded output.
                List<byte> embededList = EmbeddedOutputConfigs.ConvertAll<byte>(delegate(byte x) { return (byte)(x - ConstDefines.EmbeddedOutputTerminalStartIndex); });
                OutputConfigParams outputConfigParams = new OutputConfigParams();
                byte param3, param2;
                // Embedded terminals fill two bytes (Param2 and Param3); each plug-in list fills
                // one byte, plug-in 1 into Param1 and plug-in 2 into Param0. The param2 local is
                // reused as the out target for each call.
                FWMatrixHelper.ConvertTerminalListToParams(embededList, out param2, out param3);
                outputConfigParams.Param3 = param3;
                outputConfigParams.Param2 = param2;

                FWMatrixHelper.ConvertListToParam(PlugIn1OutputConfigs, out param2);
                outputConfigParams.Param1 = param2;

                FWMatrixHelper.ConvertListToParam(PlugIn2OutputConfigs, out param2);
                outputConfigParams.Param0 = param2;
                return outputConfigParams;
            }
        }

        /// <summary>
        /// Clears all three lists first so repeated reads do not accumulate duplicates, then walks
        /// every line of every output pin. Lines with no selected terminal, or with a source other
        /// than the three handled here, add nothing.
        /// </summary>
        private void GetConfiguredOutputs()
        {
            EmbeddedOutputConfigs.Clear();
            PlugIn1OutputConfigs.Clear();
            PlugIn2OutputConfigs.Clear();
            foreach (var outputPinVM in OutputPinVMs)
            {
                foreach (var connectLine in outputPinVM.ConnectLines)
                {
                    InputPinVM inputPinVm = connectLine.VMInput;
                    // The line's position within its own pin is used only to number error
                    // messages.
                    int lineIndex = outputPinVM.ConnectLines.IndexOf(connectLine);
                    var terminalItemVM = GetSelectedTerminalItem(inputPinVm, lineIndex);
                    if (terminalItemVM != null)
                    {
                        switch (terminalItemVM.Source)
                        {
                            case IOSource.Embedded:
                                embeddedOutput_.Add(terminalItemVM.Number);
                                break;
                            case IOSource.Plugin_1:
                                plugin1Outputs_.Add(terminalItemVM.Number);
                                break;
                            case IOSource.Plugin_2:
                                plugin2Outputs_.Add(terminalItemVM.Number);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the terminal chosen in the output terminal that owns the line's input end; null
        /// means nothing is selected. Throws when the input pin is missing or its parent is not an
        /// OutputTerminalVM.
        /// </summary>
        private TerminalItemVM GetSelectedTerminalItem(InputPinVM inputPinVm, int lineIndex)
        {
            TerminalItemVM terminalItemVM = null;
            if (inputPinVm == null)
            {
                var errmsg = string.Format("The view model for input pin {0} is null.", lineIndex);
                VMBase.Logger.Error(errmsg);
                throw new Exception(errmsg);
            }

            OutputTerminalVM outputPinVm = inputPinVm.VMParent as OutputTerminalVM;
            if (outputPinVm == null)
            {
                var errmsg = string.Format("The parent of input pin {0} view model is not OutputTerminalVM", lineIndex);
                VMBase.Logger.Error(errmsg);
                throw new Exception(errmsg);
            }

            terminalItemVM = outputPinVm.SelectedItem;
            return terminalItemVM;
        }

        /// <summary>
        /// Only the first output pin is read. Slot i of the record describes line i, so the record
        /// length equals the line count, and lines with no selected terminal are stored as
        /// Embedded/0xFE, the value SetSOFOutputInformation skips.
        /// </summary>
        public FunctionBlockTerminalInformation GetSOFOutputInformation()
        {
            // The oniy one output pin has multiple  connect lines
            OutputPinVM outputPinVm = this.OutputPinVMs[0];
            List<ConnectLineVM> connectLines = outputPinVm.ConnectLines;
            // Instance id and line count are cast to byte for the record.
            FunctionBlockTerminalInformation outputPinInformation = new FunctionBlockTerminalInformation((byte)this.InstanceID, (byte)connectLines.Count);
            for (int i = 0; i < connectLines.Count; i++)
            {
                ConnectLineVM connectLineVm = connectLines[i];
                InputPinVM inputPinVm = connectLineVm.VMInput;
                var terminalItemVM = GetSelectedTerminalItem(inputPinVm, i);
                IOInformation ioInformation;
                if (terminalItemVM != null)
                {
                    ioInformation = new IOInformation(terminalItemVM.Source, terminalItemVM.Number);
                }
                else
                {
                    IOSource source = IOSource.Embedded;
                    // 0xFE marks a line whose terminal is unselected; the restore path checks for
                    // exactly this value.
                    byte terminalNumber = 0xFE;
                    ioInformation = new IOInformation(source, terminalNumber);
                }

                outputPinInformation.SetIOInformation(ioInformation, i);
            }

            return outputPinInformation;
        }

        /// <summary>
        /// Replays a record from GetSOFOutputInformation. A null record is logged and ignored.
        /// Output terminals are added first so that FindOutputTerminal can locate one for every
        /// slot.
        /// </summary>
        public void SetSOFOutputInformation(FunctionBlockTerminalInformation sofOutPutInformation)
        {
            if (sofOutPutInformation == null)
            {
                VMBase.Logger.Debug("SOF output information does not exist, as the current version is old.");
                return;
            }

            // Create the map relationship of Input pin to output view model.
            int outputPinCount = sofOutPutInformation.TerminalsCount;

            // Add output terminals(output pin), As the SMF configuration has been created before, the output pin may have been added.
            EditorVM.AddOutputTerminals(InstanceID, outputPinCount);

            for (int i = 0; i < outputPinCount; i++)
            {
                IOInformation ioInformation = sofOutPutInformation.GetIOInformation(i);
                // Terminals are numbered from 1, so slot 0 maps to terminal 1.
                OutputTerminalVM outputPinVm = EditorVM.FindOutputTerminal(InstanceID, i + 1);

                // Unselected slots keep the terminal as created and are not matched to any I/O
                // item.
                if (ioInformation.TerminalNumber == 0xFE)
                {
                    continue; // this is not connected input pin.
                }

                SetOutputPinInformation(ioInformation, outputPinVm);
            }
        }

        /// <summary>
        /// An embedded number is searched among outputs, then among inputs. If the result is an
        /// EmbeddedTerminalItemVM, its configured type picks the configuration item before the
        /// terminal is selected; otherwise SelectedItem becomes null. Plug-in numbers are searched
        /// among outputs only; any other source changes nothing.
        /// </summary>
        private void SetOutputPinInformation(IOInformation outputPinInformation, OutputTerminalVM outputTerminalVm)
        {
            if (outputPinInformation.IOTerminalSource == IOSource.Embedded)
            {
                TerminalItemVM currentOutput = EditorVM.IOVm.FindTerminalByNumber(
                    IOSource.Embedded, IOPinType.Output, outputPinInformation.TerminalNumber);
                if (currentOutput == null)
                {
                    // It could be the input for embedded terminal.
                    currentOutput = EditorVM.IOVm.FindTerminalByNumber(
                        IOSource.Embedded, IOPinType.Input, outputPinInformation.TerminalNumber);
                }

                EmbeddedTerminalItemVM embeddedTerminalItemVm = currentOutput as EmbeddedTerminalItemVM;
                if (embeddedTerminalItemVm != null)
                {
                    // Set before SelectedItem, so the configuration item is in place when the
                    // selection changes.
                    outputTerminalVm.SelectedOutputConfigItem = outputTerminalVm.GetConfigurationItem(embeddedTerminalItemVm.ConfiguredType);
                }

                outputTerminalVm.SelectedItem = embeddedTerminalItemVm;
            }
            else if (outputPinInformation.IOTerminalSource == IOSource.Plugin_1 || outputPinInformation.IOTerminalSource == IOSource.Plugin_2)
            {
                outputTerminalVm.SelectedItem =
                    EditorVM.IOVm.FindTerminalByNumber(outputPinInformation.IOTerminalSource, IOPinType.Output, outputPinInformation.TerminalNumber);
            }
        }

        public bool IsReadyToStart
        {
            get
            {
                return isReadyToStart_;
            }
            set
            {
                // Equal values are ignored, so no PropertyChanged event is raised for them.
                if (isReadyToStart_ != value)
                {
                    isReadyToStart_ = value;
                    OnPropertyChanged("IsReadyToStart");
                }
            }
        }
        #endregion
    }
}
