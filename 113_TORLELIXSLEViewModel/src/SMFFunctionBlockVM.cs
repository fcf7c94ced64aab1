/*
 * Provides the SMF function block view model, which adds typed, labelled input pins and terminal
 * exchange to FunctionBlockVM. Pin types and labels come from separator-delimited strings, parsed
 * per pin index. GetInputInformation walks each input pin's first connected line to its
 * InputTerminalVM and records the terminal source and number. SetInputInformation goes the other
 * way: it sets the pin count first and then writes terminal numbers back onto the connected
 * terminals. A null terminal number and the value 254 stand for each other in these two
 * directions. High-level changes are passed on to downstream LLA pass-through blocks.
 */
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;



namespace TORLELIX.SLE.ViewModel
{
  public class SMFFunctionBlockVM : FunctionBlockVM
  {
    /// <summary>
    /// A private field behind the public InputsTypeChanged event, so only this class can raise it.
    /// </summary>
    private event EventHandler<InputsTypeChangedEventArgs> inputsTypeChanged_;
    public SMFFunctionBlockVM(ToolboxItemData data, int instanceID, VMBase parent)
      : this(data, instanceID, parent, true)
    {
    }

    /// <summary>
    /// With setInputType false, InputsType stays at its default, and no change event is raised from
    /// here.
    /// </summary>
    public SMFFunctionBlockVM(ToolboxItemData data, int instanceID, VMBase parent, bool setInputType)
      : base(data, 0, instanceID, parent)
    {
      if (setInputType)
      {
        InputsType = data.InputsType;
      }
      #region S5
      IsRenameEnabled = GSRActiveDeviceMetaData.IsFeatureSupported
        (FeatureMatrix.FunctionBlockRename);
      #endregion S5
    }

    public SMFFunctionBlockVM(byte type, int inputPinCount, int outputPinCount, int instanceID, VMBase parent)
      : base(type, inputPinCount, outputPinCount, 0, instanceID, parent)
    {
    }

    public event EventHandler<InputsTypeChangedEventArgs> InputsTypeChanged
    {
      add { inputsTypeChanged_ += value; }
      remove { inputsTypeChanged_ -= value; }
    }

    private void OnInputsTypeChanged()
    {
      if (inputsTypeChanged_ != null)
      {
        // The event carries the new InputsType, read after it has been stored.
        inputsTypeChanged_(this, new InputsTypeChangedEventArgs(InputsType));
      }
    }

    private InputsType inputsType_;

    public InputsType InputsType
    {
      get
      {
        return inputsType_;
      }
      protected set
      {
        // The event fires only when the value actually changes.
        if (inputsType_ != value)
        {
          inputsType_ = value;
          OnInputsTypeChanged();
        }
      }
    }

    public string InputTerminalTypes
    {
      get
      {
        if (toolboxItem_ != null)
        {
          return toolboxItem_.InputTerminalTypes;
        }
        return null;
      }
    }

    protected override void AddNewInputPinVm(int inputPinCount, int inputPinIndex, bool isAdditionalTerminal)
    {
      // Both strings are parsed in full each time a pin is added, and the entry at inputPinIndex
      // is taken.
      var inputTerminalTypes = ParseInputTerminalTypesString(InputTerminalTypes, inputPinCount);
      var inputPinLabels = ParsePinLabelsString(InputPinLabels, inputPinCount);

      SMFInputPinVM newInputPinVM = new SMFInputPinVM(inputTerminalTypes[inputPinIndex], inputPinLabels[inputPinIndex], this);
      InputPinVMs.Add(newInputPinVM);
      EditorVM.AddInputTerminal(newInputPinVM, InstanceID, isAdditionalTerminal); //S7
    }

    public virtual InputTerminalVM CreateInputTerminal()
    {
      //S10
      return new InputTerminalVM(EditorVM);
    }

    protected override void SetConfiguredInput(InputPinVM inputPinVm, byte? configuredInput)
    {
      // Only the first connected line is considered. An unconnected pin leaves everything
      // unchanged.
      if (inputPinVm.ConnectLines.Count > 0)
      {
        OutputPinVM sourceOutput = inputPinVm.ConnectLines[0].VMOutput;
        if (sourceOutput == null)
        {
          string msg = string.Format("The connected OutputPinVM for input pin {0} is null.", InputPinVMs.IndexOf(inputPinVm));
          Logger.Debug(msg);
          throw new Exception(msg);
        }
        var source = sourceOutput.VMParent;
        //[S10] for transit terminal
        if (source is InputTerminalVM)
        {
          var inputTerminal1 = source as InputTerminalVM;
          inputTerminal1.TerminalNumber = configuredInput;
        }
      }
    }

    protected void UpdateInputTerminals(List<SMFInputTerminalType> types, List<string> lables)
    {
      // types and lables must have at least as many entries as InputPinVMs. Pins that are not
      // SMFInputPinVM are skipped.
      for (int i = 0; i < InputPinVMs.Count; i++)
      {
        SMFInputPinVM inputPin = InputPinVMs[i] as SMFInputPinVM;
        if (inputPin != null)
        {
          inputPin.InputTerminalTypes = types[i];
          inputPin.InputPinLabel = lables[i];
        }
      }
    }

    public override void UpdateDefinition(IFunctionBlock fbDefines)
    {
      // InputTerminalTypes reads toolboxItem_, so the types parsed below already come from the new
      // definition.
      toolboxItem_ = new ToolboxItemData(GSRActiveDeviceMetaData.CatalogId,GSRActiveDeviceMetaData.GsrFWRevision,fbDefines);

      int definedInputCount = fbDefines.InputCount;
      int currentInputCount = InputPinCount;
      // The larger of the two counts is used, so the lists cover both the current pins and any
      // added by the new definition. Example: 2 current and 4 defined inputs gives 4 entries.
      int inputCount = Math.Max(definedInputCount, currentInputCount);

      var oldTypes = ParseInputTerminalTypesString(InputTerminalTypes, inputCount);
      var oldLabels = ParsePinLabelsString(InputPinLabels, inputCount);
      // Applied before the base update so the existing pins carry the new types. It is applied
      // again afterwards for the pins present then.
      UpdateInputTerminals(oldTypes, oldLabels);

      base.UpdateDefinition(fbDefines);

      InputsType = fbDefines.InputsType;

      //update the input pin type according to the new terminal types
      UpdateInputTerminals(oldTypes, oldLabels);
    }

    public static List<SMFInputTerminalType> ParseInputTerminalTypesString(string inputTypes, int inputPinCount)
    {
      // Segments that are missing from the string become (SMFInputTerminalType)0, so the result
      // always has inputPinCount entries.
      return ParseSegmentedString<SMFInputTerminalType>(inputTypes, new char[] { VmDescArgsSplitter }, inputPinCount, s => { int typeIndex; s.StringToNumber(out typeIndex); return (SMFInputTerminalType)typeIndex; }, (SMFInputTerminalType)0);
    }

    public FunctionBlockTerminalInformation GetInputInformation()
    {
      // InstanceID and the pin count are cast to byte for the terminal record.
      FunctionBlockTerminalInformation smfTerminalInformation = new FunctionBlockTerminalInformation((byte)InstanceID, (byte)InputPinCount);
      for (int index = 0; index < InputPinCount; index++)
      {
        IOInformation ioInfo = GetInputTerminalInfo(InputPinVMs[index]);
        // A null here means the pin has no line, its line has no output, or the source is not an
        // InputTerminalVM.
        if (ioInfo == null)
        {
          string msg = string.Format("There is something wrong in input pin {0}: connected OutputPinVM is null or ConnectLines.Count==0", index);
          Logger.Debug(msg);
          throw new Exception(msg);
        }
        smfTerminalInformation.SetIOInformation(ioInfo, index);
      }
      return smfTerminalInformation;
    }

    public SMFOutputInformation GetOutputInformation()
    {
      SMFOutputInformation smfOutputInformation = new SMFOutputInformation((byte)InstanceID, (byte)OutputPinCount);
      for (int index = 0; index < OutputPinCount; index++)
      {
        // Output pin instance IDs are recorded in pin order.
        smfOutputInformation.OutputInstances.Add((byte)OutputPinVMs[index].InstanceID);
      }
      return smfOutputInformation;
    }

    private IOInformation GetInputTerminalInfo(InputPinVM inputPinVm)
    {
      byte? terminalNumber = null;
      IOInformation smfTerminalInformation = null;
      if (inputPinVm.ConnectLines.Count > 0)
      {
        OutputPinVM sourceOutput = inputPinVm.ConnectLines[0].VMOutput;
        if (sourceOutput != null)
        {
          var source = sourceOutput.VMParent;
          //[S10] For Transit Terminal
          var inputTerminal = source as InputTerminalVM;
          if (inputTerminal != null)
          {
            terminalNumber = inputTerminal.TerminalNumber;
            if (terminalNumber == null)
            {
              // An unassigned terminal is encoded as Embedded with number 254. SetInputInformation
              // turns 254 back into null.
              smfTerminalInformation = new IOInformation(IOSource.Embedded, 254);
            }
            else
            {
              smfTerminalInformation = new IOInformation(inputTerminal.SelectedItem.Source, terminalNumber.Value);
            }
          }
        }
      }

      return smfTerminalInformation;
    }

    public void SetInputInformation(FunctionBlockTerminalInformation smfTerminalInformation)
    {
      if (smfTerminalInformation == null)
      {
        Logger.Debug("SMF output information does not exist, as the current version is old.");
        return;
      }

       /*[S9] terminal count should be prior to the collection of configured inputs*/
      //Correct IOCount
      InputPinCount = smfTerminalInformation.TerminalsCount;

      if (ParamsConfigVM is FeedbackConfigVM)
      {
        FeedbackConfigVM feedbackConfigVm = ParamsConfigVM as FeedbackConfigVM;
        // This keeps the feedback editor's input count equal to the restored pin count.
        feedbackConfigVm.SelectedInputNumber = InputPinCount;
      }
      for (int index = 0; index < InputPinCount; index++)
      {
        IOInformation ioInformation = smfTerminalInformation.GetIOInformation(index);

        // 254 is the marker that GetInputTerminalInfo writes for an unassigned terminal, so the
        // pin's terminal is cleared.
        if (ioInformation.TerminalNumber == 254)
        {
          SetConfiguredInput(InputPinVMs[index], null);  
        }
        else
        {
          SetConfiguredInput(InputPinVMs[index], ioInformation.TerminalNumber);  
        }
        
      }
    }

    public virtual void SetOutputInformation(SMFOutputInformation outputInformation)
    {
    }

    protected override void OnFunctionHighLevelChanged()
    {
      base.OnFunctionHighLevelChanged();
      // Lines whose input belongs to an LLA pass-through take this block's new level. Lines to
      // other blocks are left unchanged.
      foreach (ConnectLineVM line in OutputLines)
      {
        LLAPassThroughVM llaPassThrough = line.VMInput.VMParent as LLAPassThroughVM;
        if (llaPassThrough != null)
        {
          llaPassThrough.IsHighLevel = IsHighLevel;
        }
      }
    }
  }
}
