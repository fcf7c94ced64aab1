/*
 * Builds a wizard page with two analog-output groups, each pairing a signal selector with a scale
 * value; both are write-access parameters sent through the wizard's device access object.
 * AddParameters builds channel 1's group, then channel 2's. Within each group the signal enum is
 * created and filled first, because the scale step reads its selected index. When the user changes
 * a signal, its OperationEvent handler calls OperationScale to switch the paired scale's unit to
 * match the chosen quantity. The signal and scale fields are shared between setup and the
 * handlers, so each channel's handler must stay wired to its own scale.
 */
using System.Windows.Forms;
using RADrvWizardControls;

namespace Kinetix3_Configuration_Wizard
{
  public partial class K3AOutputsPage : K3Page
  {
    /// <summary>
    /// Channel 1 signal selector and its list row. AddScale1 and signal1_OperationEvent both read
    /// m_signal1, and the view item is passed by ref into the parameter's constructor.
    /// </summary>
    private K3ListViewItem m_signal1ViewItem = null;
    private K3ParameterEnum m_signal1 = null;

    /// <summary>
    /// Channel 1 scale. OperationScale rewrites its unit whenever m_signal1's selection changes.
    /// </summary>
    private K3ListViewItem m_scale1ViewItem = null;
    private K3ParameterFloat m_scale1 = null;

    /// <summary>
    /// Channel 2 counterparts of the fields above, bound to the outputChannel2 and outputMux2Scale
    /// addresses.
    /// </summary>
    private K3ListViewItem m_signal2ViewItem = null;
    private K3ParameterEnum m_signal2 = null;

    private K3ListViewItem m_scale2ViewItem = null;
    private K3ParameterFloat m_scale2 = null;

    /// <summary>
    /// Lays out only the designer controls: no parameters are added and no monitor thread starts.
    /// </summary>
    public K3AOutputsPage()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Lays out the controls, then builds both output groups, and only after that starts the
    /// monitor thread.
    /// </summary>
    public K3AOutputsPage(K3ConfigurationWizard parentForm)
      : base(parentForm)
    {
      InitializeComponent();
      AddParameters();
      InitMonitorThread();
    }

    /// <summary>
    /// Creates the channel 1 selector as a write-access enum at outputChannel1, fills it with the
    /// shared signal list and subscribes the handler that keeps scale 1's unit in step.
    /// </summary>
    private void AddSignal1(K3ParameterGroup group)
    {
      m_signal1ViewItem = new K3ListViewItem(1, My.Resources.Resources.Signal, "", false);
      m_signal1 = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, (uint)K3PARAM_ADDRESS.outputChannel1, 0, 0,
        ParamAccessType.Write, ref m_signal1ViewItem, ParamUnitType.NoUnit);
      AddSignalEnumItems(m_signal1);
      m_signal1.OperationEvent += new OperationHandler(signal1_OperationEvent);
      group.AddMemberItem(m_signal1);
    }

    /// <summary>
    /// Must run after AddSignal1, because it dereferences m_signal1 to refresh its UI and read
    /// SelectIndex; with m_signal1 still null that would throw a NullReferenceException.
    /// </summary>
    private void AddScale1(K3ParameterGroup group)
    {
      m_scale1ViewItem = new K3ListViewItem(0, My.Resources.Resources.Scale, "", false);
      m_scale1 = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, (uint)K3PARAM_ADDRESS.outputMux1Scale, 
        2, ParamAccessType.Write, ref m_scale1ViewItem, 1, ParamUnitType.FixUnit);
      // The scale is limited to the range 1 to 99999.
      m_scale1.SetMaxMinValue(99999, 1);
      m_signal1.UpdateParameterUI(true);
      m_scale1.ParentWizard = ParentWizardsForm;
      // Gives the scale a unit matching the signal selected now, rather than leaving the FixUnit
      // it was constructed with.
      OperationScale(m_scale1, m_signal1.SelectIndex);
      group.AddMemberItem(m_scale1);
    }

    /// <summary>
    /// Creates the group titled AnalogOutput1 and adds the signal before the scale, which also
    /// meets AddScale1's need for m_signal1.
    /// </summary>
    private void AddAnalogOutput1Group()
    {
      K3ParameterGroup group = CreateCollapseGroupTitle(My.Resources.Resources.AnalogOutput1);
      AddSignal1(group);
      AddScale1(group);      
    }

    /// <summary>
    /// Same as AddSignal1 for channel 2, bound to outputChannel2 and signal2_OperationEvent.
    /// </summary>
    private void AddSignal2(K3ParameterGroup group)
    {
      m_signal2ViewItem = new K3ListViewItem(1, My.Resources.Resources.Signal, "", false);
      m_signal2 = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, (uint)K3PARAM_ADDRESS.outputChannel2, 0, 0,
        ParamAccessType.Write, ref m_signal2ViewItem, ParamUnitType.NoUnit);
      AddSignalEnumItems(m_signal2);
      m_signal2.OperationEvent += new OperationHandler(signal2_OperationEvent);
      group.AddMemberItem(m_signal2);
    }

    /// <summary>
    /// Same as AddScale1 for channel 2, and likewise needs m_signal2 created first.
    /// </summary>
    private void AddScale2(K3ParameterGroup group)
    {
      m_scale2ViewItem = new K3ListViewItem(0, My.Resources.Resources.Scale, "", false);
      m_scale2 = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, (uint)K3PARAM_ADDRESS.outputMux2Scale, 
        2, ParamAccessType.Write, ref m_scale2ViewItem, 1, ParamUnitType.FixUnit);
      m_scale2.SetMaxMinValue(99999, 1);
      m_signal2.UpdateParameterUI(true);
      m_scale2.ParentWizard = ParentWizardsForm;
      OperationScale(m_scale2, m_signal2.SelectIndex);
      group.AddMemberItem(m_scale2);
    }

    private void AddAnalogOutput2Group()
    {
      K3ParameterGroup group = CreateCollapseGroupTitle(My.Resources.Resources.AnalogOutput2);
      AddSignal2(group);
      AddScale2(group);
    }

    public override void AddParameters()
    {
      AddAnalogOutput1Group();
      AddAnalogOutput2Group();
    }

    /// <summary>
    /// Fills a selector with 25 signal choices, each pairing a resource label with its
    /// K3INPUTMUX_SELECTION code. Order matters: the case numbers in OperationScale line up with
    /// positions in this list, so inserting or moving an item shifts the unit every later signal
    /// gets.
    /// </summary>
    private void AddSignalEnumItems(K3ParameterEnum k3ParamEnum)
    {
      k3ParamEnum.AddEnumItem(My.Resources.Resources.MotorFeedbackPosition, (uint)K3INPUTMUX_SELECTION.motorFeedbackPosition);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.MasterPositio, (uint)K3INPUTMUX_SELECTION.MasterPosition);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.FollowerPosition, (uint)K3INPUTMUX_SELECTION.followerPosition);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.PositionError, (uint)K3INPUTMUX_SELECTION.positionError);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.PositionCmdCountFreq, (uint)K3INPUTMUX_SELECTION.positionCommandCountFreq);

      k3ParamEnum.AddEnumItem(My.Resources.Resources.VelocityCmd, (uint)K3INPUTMUX_SELECTION.velocityCommand);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.VelocityFeedback, (uint)K3INPUTMUX_SELECTION.velocityFeedback);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.VelocityError, (uint)K3INPUTMUX_SELECTION.velocityError);

      k3ParamEnum.AddEnumItem(My.Resources.Resources.CurrentCommand, (uint)K3INPUTMUX_SELECTION.currentCommand);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.CurrentFeedback, (uint)K3INPUTMUX_SELECTION.currentFeedback);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.UPhaseCurrent, (uint)K3INPUTMUX_SELECTION.UPhaseCurrent);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.VPhaseCurrent, (uint)K3INPUTMUX_SELECTION.VPhaseCurrent);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.WPhaseCurrent, (uint)K3INPUTMUX_SELECTION.WPhaseCurrent);

      k3ParamEnum.AddEnumItem(My.Resources.Resources.CommutationAngle, (uint)K3INPUTMUX_SELECTION.commutationAngle);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.MechanicalAngle, (uint)K3INPUTMUX_SELECTION.mechanicalAngle);

      k3ParamEnum.AddEnumItem(My.Resources.Resources.ShuntPowerLimitRatio, (uint)K3INPUTMUX_SELECTION.shuntPowerLimitRatio);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.InstShuntPower, (uint)K3INPUTMUX_SELECTION.instShuntPower);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.DriveUtilization, (uint)K3INPUTMUX_SELECTION.driveUtilization);

      k3ParamEnum.AddEnumItem(My.Resources.Resources.AbsoluteRotations, (uint)K3INPUTMUX_SELECTION.absoluteRotations);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.BusVoltage, (uint)K3INPUTMUX_SELECTION.busVoltage);

      k3ParamEnum.AddEnumItem(My.Resources.Resources.VelocityCmdOffset, (uint)K3INPUTMUX_SELECTION.velocityCommandOffset);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.CurrentCmdOffset, (uint)K3INPUTMUX_SELECTION.currentCommandOffset);

      k3ParamEnum.AddEnumItem(My.Resources.Resources.MotorTemp, (uint)K3INPUTMUX_SELECTION.motorTempVolts);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.AnalogComdVelocity, (uint)K3INPUTMUX_SELECTION.analogVelocityCommandInput);
      k3ParamEnum.AddEnumItem(My.Resources.Resources.AnalogComdCurrent, (uint)K3INPUTMUX_SELECTION.analogCurrentCommandInput);
    }

    /// <summary>
    /// Maps a selected-signal position to the scale's unit type, label and third argument; each
    /// label is a quantity string joined with PerVolt. Example: VelocityFeedback is at position 6,
    /// which falls in cases 5–7, so the scale gets VelocityUnit with PerVolt alone. A position
    /// outside 0–24 matches no case and leaves the unit as it was.
    /// </summary>
    private void OperationScale(K3ParameterFloat k3Param, int selectIndex)
    {
      switch (selectIndex)
      {
        case 0:
        case 1:
        case 2:
        case 3:
          k3Param.SetParamUnitType(ParamUnitType.PositionUnit, My.Resources.Resources.PerVolt, 1);
          break;
        case 4:
          // Position 4 is the position command count frequency, labelled KilloCountsPerSec plus
          // PerVolt.
          k3Param.SetParamUnitType(ParamUnitType.FixUnit, My.Resources.Resources.KilloCountsPerSec + My.Resources.Resources.PerVolt, 10);
          break;
        case 5:
        case 6:
        case 7:
          k3Param.SetParamUnitType(ParamUnitType.VelocityUnit, My.Resources.Resources.PerVolt, 1);
          break; 
        case 8:
        case 9:
        case 10:
        case 11:
        case 12:
          // Positions 8–12 are current command, current feedback and the three phase currents.
          k3Param.SetParamUnitType(ParamUnitType.FixUnit, My.Resources.Resources.Amps + My.Resources.Resources.PerVolt, 1000);
          break;
        case 13:
        case 14:
          // Positions 13 and 14 are the commutation and mechanical angles.
          k3Param.SetParamUnitType(ParamUnitType.FixUnit, My.Resources.Resources.degrees + My.Resources.Resources.PerVolt, 10);
          break;
        case 15:
        case 17:
        case 22:
          // Groups shunt power limit ratio (15), drive utilization (17) and the motor temperature
          // entry (22) under the Perc label.
          k3Param.SetParamUnitType(ParamUnitType.FixUnit, My.Resources.Resources.Perc + My.Resources.Resources.PerVolt, 1);
          break;
        case 16:
          k3Param.SetParamUnitType(ParamUnitType.FixUnit, My.Resources.Resources.Watts + My.Resources.Resources.PerVolt, 1);
          break;
        case 18:
          k3Param.SetParamUnitType(ParamUnitType.FixUnit, My.Resources.Resources.Revs + My.Resources.Resources.PerVolt, 1);
          break;
        case 19:
          k3Param.SetParamUnitType(ParamUnitType.FixUnit, My.Resources.Resources.Volts + My.Resources.Resources.PerVolt, 1);
          break;
        case 20:
        case 21:
          // Positions 20 and 21 are the velocity and current command offsets.
          k3Param.SetParamUnitType(ParamUnitType.FixUnit, My.Resources.Resources.mVolts + My.Resources.Resources.PerVolt, 10);
          break;
        case 23:
        case 24:
          // Positions 23 and 24 are the analog velocity and current command inputs.
          k3Param.SetParamUnitType(ParamUnitType.FixUnit, My.Resources.Resources.Volts + My.Resources.Resources.PerVolt, 100);
          break;
      }
    }

    /// <summary>
    /// Handles OperationEvent from the channel 1 selector. The cast relies on the sender being a
    /// K3ParameterEnum, which holds because this handler is subscribed on m_signal1. It then
    /// re-applies scale 1's unit from the new selection.
    /// </summary>
    public void signal1_OperationEvent(K3Parameter K3Param)
    {
      K3ParameterEnum K3ParamEnu = (K3ParameterEnum)K3Param;
      K3ParamEnu.ParentWizard = ParentWizardsForm;
      OperationScale(m_scale1, K3ParamEnu.SelectIndex);
    }

    /// <summary>
    /// Channel 2 counterpart, which updates m_scale2.
    /// </summary>
    public void signal2_OperationEvent(K3Parameter K3Param)
    {
      K3ParameterEnum K3ParamEnu = (K3ParameterEnum)K3Param;
      K3ParamEnu.ParentWizard = ParentWizardsForm;
      OperationScale(m_scale2, K3ParamEnu.SelectIndex);
    }
  }
}
