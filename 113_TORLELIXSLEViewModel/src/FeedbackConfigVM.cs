/*
 * Provides the feedback function block's parameter editor on top of SMFParamsConfigVM. The view
 * picks 1 to 4 inputs from InputsNumbers, and SelectedInputNumber writes that count straight into
 * the owning block's InputPinCount. Feedback inputs are packed rather than positional: loading
 * keeps only the non-zero Param3..Param1 after Param4, and saving keeps the non-null entries and
 * pads them with null. Param0 holds the SOF instance this feedback is assigned to; the input
 * filter is the only input setting shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORLELIX.Utility;
using TORLELIX.SLE.Interfaces;



namespace TORLELIX.SLE.ViewModel
{
  public class FeedbackConfigVM : SMFParamsConfigVM
  {
    #region [public FeedbackConfigVM(FunctionBlockVM parent) ...]

    public FeedbackConfigVM(FunctionBlockVM parent)
      : base(parent)
    {
      // These are the choices the view offers for the input count, 1 through 4.
      for (int i = 1; i <= 4; i++)
      {
        inputsNumbers_.Add(i);
      }
      //init to 1
      SelectedInputNumber = 1;
      // Writes through SmfParams rather than the Param0 property, so no change notification is
      // raised. RemoveSofConfigValue later resets Param0 to this same value.
      SmfParams.Param0 = 255;
    }
    #endregion [public FeedbackConfigVM(FunctionBlockVM parent) ...]

    #region [protected override CollectParameters ...]
    /// <summary>
    /// Collect parameters. Unused inut terminals are set to default. 
    /// </summary>
    protected override void CollectParameters()
    {
      // Null entries are dropped, so used terminals move to the front. For example, [3, null, 6]
      // becomes [3, 6, null, null] after the padding below.
      var collectedInput = new List<byte?>(
        FunctionBlockVm.InputsConfigs.Where(e => e.HasValue));

      //Set the remaining parameters to default.
      for (int i = collectedInput.Count; i < 4; i++)
      {
        // Padding happens only while there are fewer than 4 collected entries.
        collectedInput.Add(null);
      }
      SmfParams.SetInputTerminals(collectedInput.ToArray());
    }
    #endregion [protected override CollectParameters ...]

    #region [protected virtual void AssignParameters ...]
    protected override void AssignParameters()
    {
      // Param4 is always the first input. Param3, Param2 and Param1 are appended in that order
      // only when they are non-zero, so a zero in the middle shifts later values forward. Example:
      // Param4=5, Param3=0, Param2=9, Param1=0 gives [5, 9] and two input pins.
      List<byte?> configs = new List<byte?>();
      configs.Add(Param4);//configs[0]

      if (Param3 > 0) { configs.Add(Param3); }//configs[1]
      if (Param2 > 0) { configs.Add(Param2); }//configs[2]
      if (Param1 > 0) { configs.Add(Param1); }//configs[3]


      int inputNumber = configs.Count;
      // This also sets the block's InputPinCount to the number of packed inputs.
      SelectedInputNumber = inputNumber;
      //Select the FB instance
      FunctionBlockVm.InputsConfigs = configs.ToArray();

      //To find Ip,Discrete I/Ps (or) Pulse I/Ps Inputs. and set filter parameter
      SetInputFilterParameter(FunctionBlockVm.InputsConfigs);

    }
    #endregion [protected  void AssignParameters ...]

    #region [public List<int> InputsNumbers ...]
    protected List<int> inputsNumbers_ = new List<int>();
    public List<int> InputsNumbers
    {
      get
      {
        return inputsNumbers_;
      }
    }
    #endregion [public List<int> InputsNumbers ...]

    #region [public int SelectedInputNumber ...]
    protected int selectedInputNumber_;
    public virtual int SelectedInputNumber
    {
      get
      {
        return selectedInputNumber_;
      }
      set
      {
        // The equality check keeps repeated assignments from marking the document dirty. The
        // constructor's first set from 0 to 1 does mark it.
        if (selectedInputNumber_ != value)
        {
          selectedInputNumber_ = value;
          FunctionBlockVm.InputPinCount = value;
          OnPropertyChangedAndTriggerDirty("SelectedInputNumber");
        }
      }
    }
    #endregion [public int SelectedInputNumber ...]

    #region [public virtual void AddSofConfigValue ...]
    public virtual void AddSofConfigValue(byte sofInstance)
    {
      // Only one SOF instance is kept, so a new assignment replaces the previous one.
      Param0= sofInstance;
    }
    #endregion [public virtual int AddSofConfigValue ...]

    public virtual void RemoveSofConfigValue(byte sofInstance)
    {
      // The value is cleared only if this feedback currently belongs to the given SOF. Otherwise
      // the call only writes a debug log entry.
      if (Param0 == sofInstance)
      {
        Param0 = 255;
      }
      else
      {
        FunctionBlockVM funVm = VMParent as FunctionBlockVM;
        if (funVm != null)
        {
          VMBase.Logger.DebugFormat("The feedback {0} isn't used by SOF {1}",funVm.InstanceID,sofInstance);
        }
      }
    }

    #region public bool InputsVisible

    public bool InputsVisible
    {
      get
      {
        return (false);
      }
    }

    #endregion

    #region public bool PulseTestingVisible

    public bool PulseTestingVisible
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region public bool DiscepencyTimeVisible

    public bool DiscepencyTimeVisible
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region [public bool InputFilterVisible ...]
    public bool InputFilterVisible
    {
      get
      {
        return (true);
      }
    }
    #endregion [public bool InputFilterVisible ...]
  }
}
