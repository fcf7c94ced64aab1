/*
 * Provides the parameter editor for SMF function blocks, holding an SMFParams built for the
 * block's type. Param4..Param0 mirror that object. SetConfigData fills them and then
 * AssignParameters turns them into the block's InputsConfigs, taken in order Param4, Param3,
 * Param2, Param1. GetConfigData reverses the path: it collects InputsConfigs into SmfParams,
 * clones the result and clears the terminals again. The input filter is taken from the first input
 * terminal the code can identify, looked up according to its I/O source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using TORLELIX.ContextHelper;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.ViewModel
{
  public class SMFParamsConfigVM :FBParamsConfigVMBase
  {
    #region [public SMFParamsConfigVM ...]

    public SMFParamsConfigVM(FunctionBlockVM parent)
      : base(parent)
    {
      SmfParams = SafetyParamsCreator.CreateSMFParams(parent.Type);
      // PulseTesting has a plain auto-property, so this start value raises no notification.
      PulseTesting = 8;
    }
    #endregion [public SMFParamsConfigVM ...]

    #region [protected ISLEDataManager SleDataMgr...]
    /// <summary>
    /// The service is looked up again on every access, not cached.
    /// </summary>
    protected ISLEDataManager SleDataMgr { get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager; } }
    public IOListVM IOVM { get { return EditorVM.IOVm; } }

    #endregion [protected ISLEDataManager SleDataMgr...]

    #region [protected SMFParams SmfParams...]
    protected SMFParams SmfParams
    {
      get;
      set;
    }
    #endregion [protected SMFParams SmfParams...]

    #region [public byte Param4 ...]
    public virtual byte Param4
    {
      get { return SmfParams.Param4; }
      set
      {
        if (SmfParams.Param4 != value)
        {
          SmfParams.Param4 = value;
          OnPropertyChanged("Param4");
        }
      }
    }
    #endregion [public byte Param4 ...]

    #region [public byte Param3 ...]
    public virtual byte Param3
    {
      get { return SmfParams.Param3; }
      set
      {
        if (SmfParams.Param3 != value)
        {
          SmfParams.Param3 = value;
          OnPropertyChanged("Param3");
        }
      }
    }
    #endregion [public byte Param3 ...]

    #region [public byte Param2 ...]
    public virtual byte Param2
    {
      get { return SmfParams.Param2; }
      set
      {
        if (SmfParams.Param2 != value)
        {
          SmfParams.Param2 = value;
          OnPropertyChanged("Param2");
        }
      }
    }
    #endregion [public byte Param2 ...]

    #region [public byte Param1 ...]
    public virtual byte Param1
    {
      get { return SmfParams.Param1; }
      set
      {
        if (SmfParams.Param1 != value)
        {
          SmfParams.Param1 = value;
          // Param1 is the only Param setter here that also marks the document dirty. The others
          // only raise a property change.
          OnPropertyChangedAndTriggerDirty("Param1");
        }
      }
    }
    #endregion [public byte Param1 ...]

    #region [public byte Param0 ...]
    public virtual byte Param0
    {
      get { return SmfParams.Param0; }
      set
      {
        if (SmfParams.Param0 != value)
        {
          SmfParams.Param0 = value;
          OnPropertyChanged("Param0");
        }
      }
    }
    #endregion [public byte Param0 ...]

    #region [public byte DiscrepencyTimeMin ...]
    public byte DiscrepencyTimeMin
    {
      get { return 0; }
    }
    #endregion [public byte DiscrepencyTimeMin ...]

    #region [public byte DiscrepencyTimeMax ...]
    /// <summary>
    /// DiscrepencyTimeMin and DiscrepencyTimeMax give a fixed range of 0 to 60 for the view.
    /// </summary>
    public byte DiscrepencyTimeMax
    {
      get { return 60; }
    }
    #endregion [public byte DiscrepencyTimeMax ...]

    #region [public byte InputFilter...]

    #region [public byte InputFilterMin...]
    public byte InputFilterMin { get { return 0; } }
    #endregion

    #region[public byte InputFilterMax...]
    /// <summary>
    /// InputFilterMin and InputFilterMax are only exposed bounds. The InputFilter setter below
    /// stores any byte it is given.
    /// </summary>
    public virtual byte InputFilterMax { get { return 40; } }
    #endregion

    //Input_Filter for Discrete & Pulse fields
    private byte inputFilter_;
    public byte InputFilter
    {
      get
      {
        return inputFilter_;
      }
      set
      {
        if (inputFilter_ != value)
        {
          inputFilter_ = value;
          OnPropertyChangedAndTriggerDirty("InputFilter");
        }
      }
    }
    #endregion [public byte InputFilter...]

    #region [public byte PulseTesting ...]
    public virtual byte PulseTesting
    {
      get;
      set;
    }
    #endregion [public byte PulseTesting ...]

    #region [protected void CollectParameters...]
    protected virtual void CollectParameters()
    {
      SmfParams.SetInputTerminals(FunctionBlockVm.InputsConfigs);
    }
    #endregion [protected void CollectParameters...]

    #region [public override SafetyParams GetConfigData ...]
    public override SafetyParams GetConfigData()
    {
      // Terminals must be collected before cloning so the snapshot contains them.
      CollectParameters();
      SmfParams.Type = FunctionBlockVm.Type;
      // The clone is taken before the terminals are cleared, so clearing does not affect the
      // returned data.
      SafetyParams data =SmfParams.Clone();
      //Reset input config.
      SmfParams.ClearInputTerminals(FunctionBlockVm.InputsConfigs.Count());
      return(data);
    }
    #endregion [public override SafetyParams GetConfigData ...]

    #region [public override void SetConfigData ...]
    public override void SetConfigData(SafetyParams safetyParams)
    {
      // Anything other than SMFParams is ignored, and the current values stay.
      if (safetyParams is SMFParams)
      {
        SMFParams smfParams = safetyParams as SMFParams;
        // The values go through the property setters so bindings update. Param1 also marks the
        // document dirty.
        Param4 = smfParams.Param4;
        Param3 = smfParams.Param3;
        Param2 = smfParams.Param2;
        Param1 = smfParams.Param1;
        Param0 = smfParams.Param0;
        // InputsConfigs is rebuilt from the values just set. The terminals are then cleared as in
        // GetConfigData.
        AssignParameters();
        SmfParams.ClearInputTerminals(FunctionBlockVm.InputsConfigs.Count());
      }
    }
    #endregion [public override void SetConfigData ...]

    #region [protected virtual void AssignParameters...]
    protected virtual void AssignParameters()
    {
      List<byte?> configs = new List<byte?>();
      // Example: InputPinCount 2 gives [Param4, Param3]. Any count outside 1 to 4 gives an empty
      // array.
      switch (FunctionBlockVm.InputPinCount)
      {
        case 1:
          {
            configs.Add(Param4);
          }
          break;
        case 2:
          {
            configs.Add(Param4);
            configs.Add(Param3);
          }
          break;
        case 3:
          {
            configs.Add(Param4);
            configs.Add(Param3);
            configs.Add(Param2);
          }
          break;
        case 4:
          {
            configs.Add(Param4);
            configs.Add(Param3);
            configs.Add(Param2);
            configs.Add(Param1);
          }
          break;
      }
      FunctionBlockVm.InputsConfigs = configs.ToArray();
      //To find Ip,Discrete I/Ps (or) Pulse I/Ps Inputs.
      //Find the first Input_Terminal_Config which type is neither NONE nor Feedback nor Sof.
      SetInputFilterParameter(FunctionBlockVm.InputsConfigs);

    }
    #endregion [protected virtual void AssignParameters...]

    #region [protected void SetInputFilterParameter...]
    protected void SetInputFilterParameter(byte?[] InputsConfigs)
    {
      //Get the required Utility_Interface for accessing the respective IO_Config.
      IIOConfiguration ioMapUtility = EditorVM.SafetyConfigDataModel.IOConfig;

      //Check for each Input_Terminal_Config item until a suitable IO_Map found.
      if (InputsConfigs != null)
      {
        foreach (byte? number in InputsConfigs)
        {
          IOSource source;
          IOPinType pinType;
          byte? terminalId;

          // Entries the helper cannot resolve are skipped, and the next entry is tried.
          bool valid = InputTerminalVM.GetTerminalItemAttributes(number, out source, out pinType, out terminalId);
          if (valid == true)
          {
            // The first resolved entry decides the outcome, whatever its source. A source with no
            // case returns without changing InputFilter, and if nothing resolves the filter also
            // keeps its value.
            switch (source)
            {
              case IOSource.Embedded:
                {
                  //Get the suitable Input_Filter and return.
                  InputFilter = ioMapUtility.GetTerminalParam(terminalId.Value).Parameter;
                  return;
                }
              case IOSource.Plugin_1:
                {
                  // A Plugin_1 terminal reads the debounce value of the Host slot, and a Plugin_2
                  // terminal below reads the Safety slot. Each is cast to byte.
                  byte primaryInputFilter = (byte)VMBase.GSRActivePluginConfig.GetDebounceValue((int)TORLELIX.ModuleExtensionInterface.PluginSlotIndex.Host, terminalId.Value);
                  InputFilter = primaryInputFilter;
                  return;
                }
              case IOSource.Plugin_2:
                {
                  byte expansionDebounceValue = (byte)VMBase.GSRActivePluginConfig.GetDebounceValue((int)TORLELIX.ModuleExtensionInterface.PluginSlotIndex.Safety, terminalId.Value);
                  InputFilter = expansionDebounceValue;
                  return;
                }
              default:
                {
                  //Other sources are not relevant here.
                  return;
                }
            }
          }
        }
      }
      return;
    }
    #endregion [protected void SetInputFilterParameter...]

    public virtual void SaveConfigData(ISafetyLogicEditorModel dataModel)
    {
      FunctionBlockVM functionBlockVm = VMParent as FunctionBlockVM;
      if (functionBlockVm == null)
      {
        return;
      }
      // The stored parameters go through GetConfigData, so they include the collected input
      // terminals. They are filed under the block's InstanceID.
      SMFParams parameter = GetConfigData() as SMFParams;
      dataModel.AppConfigPart1.SetSMFParams(parameter, functionBlockVm.InstanceID);
    }
  }
}
