/*
 * Builds a wizard page with four write-access analog-input settings: velocity scale, current
 * scale, and the velocity and current command offsets, each kept in K3Params. The constructor adds
 * the parameters before calling AddStatus. This order is needed because the AddStatus override
 * also puts the two offset parameters into K3Statuses, and it would add nulls if they did not
 * exist yet. Two buttons run automatic tasks that adjust those offsets, and each runs only while
 * the wizard is online.
 */
using System;
using System.Windows.Forms;
using RADrvWizardControls;

namespace Kinetix3_Configuration_Wizard
{
  public partial class K3AnalogConfigPage : K3Page
  {
    private K3ListViewItem m_velocityScaleViewItem = null;
    private K3ParameterFloat m_velocityScale = null;

    private K3ListViewItem m_currentScaleViewItem = null;
    private K3ParameterFloat m_currentScale = null;

    private K3ListViewItem m_velCmdOffsetViewItem = null;
    private K3ParameterFloat m_velCmdOffset = null;

    private K3ListViewItem m_curCmdOffsetViewItem = null;
    private K3ParameterFloat m_curCmdOffset = null;

    public K3AnalogConfigPage()
    {
      InitializeComponent();
    }

    public K3AnalogConfigPage(K3ConfigurationWizard parentForm)
      : base(parentForm)
    {
      InitializeComponent();
      AddParameters();
      AddStatus((int)K3MONITOR_ADDRESS.velocityLoopCmd);
      InitMonitorThread();
    }

    /// <summary>
    /// Range 100 to 20000. Unlike the other three settings, this one uses VelocityExtendUnit and,
    /// after its label is set to PerVolt, refreshes its unit scale from the wizard form.
    /// </summary>
    private void AddVelocityScale()
    {
      // Velocity Scale.
      AddParamListView(ref m_velocityScaleViewItem, My.Resources.Resources.VelocityScale, "", 0);
      m_velocityScale = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, (uint)K3PARAM_ADDRESS.velocityScale,
        1, ParamAccessType.Write, ref m_velocityScaleViewItem, 10, ParamUnitType.VelocityExtendUnit);
      m_velocityScale.SetMaxMinValue(20000, 100);
      m_velocityScale.Unit = My.Resources.Resources.PerVolt;
      m_velocityScale.UpdateParamUnitScale(ParentWizardsForm);
      K3Params.Add(m_velocityScale);
    }

    /// <summary>
    /// Current scale accepts 0 to 1000, with PerMotorRatedCont as the unit text on its list row.
    /// </summary>
    private void AddCurrentScale()
    {
      AddParamListView(ref m_currentScaleViewItem, My.Resources.Resources.CurrentScale, My.Resources.Resources.PerMotorRatedCont, 0);
      m_currentScale = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, (uint)K3PARAM_ADDRESS.currentScale,
                1, ParamAccessType.Write, ref m_currentScaleViewItem, 10, ParamUnitType.FixUnit);
      m_currentScale.SetMaxMinValue(1000, 0);
      K3Params.Add(m_currentScale);
    }

    /// <summary>
    /// The velocity command offset is bounded to −10000 to 10000 and labelled MicroV.
    /// </summary>
    private void AddVelCmdOffset()
    {
      AddParamListView(ref m_velCmdOffsetViewItem, My.Resources.Resources.VelocityCmdOffset,
        My.Resources.Resources.MicroV, 0);
      m_velCmdOffset = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, (uint)K3PARAM_ADDRESS.velCmdOffset,
        1, ParamAccessType.Write, ref m_velCmdOffsetViewItem, 10, ParamUnitType.FixUnit);
      m_velCmdOffset.SetMaxMinValue(10000, -10000);
      K3Params.Add(m_velCmdOffset);
    }

    /// <summary>
    /// The current command offset uses the same limits and label.
    /// </summary>
    private void AddCurCmdOffset()
    {
      AddParamListView(ref m_curCmdOffsetViewItem, My.Resources.Resources.CurrentCmdOffset,
        My.Resources.Resources.MicroV, 0);
      m_curCmdOffset = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, (uint)K3PARAM_ADDRESS.curCmdOffset,
        1, ParamAccessType.Write, ref m_curCmdOffsetViewItem, 10, ParamUnitType.FixUnit);
      m_curCmdOffset.SetMaxMinValue(10000, -10000);
      K3Params.Add(m_curCmdOffset);
    }

    /// <summary>
    /// Marks the drive enable, drive fault, at-velocity-command and at-current-command bits as
    /// shown in their status groups.
    /// </summary>
    public override void SetupStatus()
    {
      DriveStatusGroup.SetMemberShown((int)ANALOG_DRIVE_STATUS.bitDriveEnable);
      DriveStatusGroup.SetMemberShown((int)ANALOG_DRIVE_STATUS.bitDriveFault);
      VelLoopGroup.SetMemberShown((int)VEL_LOOP_STATUS.bitAtVelCmd);
      CurLoopGroup.SetMemberShown((int)(CUR_LOOP_STATUS.bitAtCurCmd));
    }

    /// <summary>
    /// Adds the base status entries for monitorAdr, then the two offset parameters, and finally
    /// applies SetupStatusHidden. The offset fields must already have been created by
    /// AddParameters.
    /// </summary>
    public override void AddStatus(int monitorAdr)
    {
      base.AddStatus(monitorAdr);

      K3Statuses.Add(m_velCmdOffset);
      K3Statuses.Add(m_curCmdOffset);

      SetupStatusHidden();
    }

    public override void AddParameters()
    {
      AddVelocityScale();
      AddCurrentScale();
      AddVelCmdOffset();
      AddCurCmdOffset();
    }

    /// <summary>
    /// If the drive is offline, warns and returns. Otherwise runs AutoAdjustVelCmdOffset and shows
    /// an error only when that task reports failure; success shows no message.
    /// </summary>
    private void RemoveVelBtn_Click(object sender, EventArgs e)
    {
      if (!ParentWizardsForm.IsOnline)
      {
        MessageBox.Show(My.Resources.Resources.DriveOffline, My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      if (!ProcessAutomaticTask(TATNumber.AutoAdjustVelCmdOffset))
      {
        MessageBox.Show(My.Resources.Resources.RemoveVelInputOffsetfailed, My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
    }

    /// <summary>
    /// Same flow as RemoveVelBtn_Click, running AutoAdjustCurCmdOffset and showing the
    /// current-offset failure message.
    /// </summary>
    private void RemoveCurBtn_Click(object sender, EventArgs e)
    {
      if (!ParentWizardsForm.IsOnline)
      {
        MessageBox.Show(My.Resources.Resources.DriveOffline, My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      if (!ProcessAutomaticTask(TATNumber.AutoAdjustCurCmdOffset))
      {
        MessageBox.Show(My.Resources.Resources.RemoveCurInputOffsetfailed, My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
    }
  }
}
