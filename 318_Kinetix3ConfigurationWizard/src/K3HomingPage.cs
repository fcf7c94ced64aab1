/*
 * Builds the homing page of the configuration wizard, where a list of drive homing settings can be
 * edited and some status rows are shown. Each private Add method follows the same three steps: it
 * creates a list-view row, then builds a K3ParameterEnum or K3ParameterFloat bound to the parent
 * form's DeviceAccessObj, a constant number and that row, and then adds the parameter to K3Params.
 * The full constructor runs InitializeComponent, AddParameters, AddStatus(1010) and
 * InitMonitorThread in that order. As a result, the parameters and status rows exist before the
 * monitor thread is initialized.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace Kinetix3_Configuration_Wizard
{
    public class K3HomingPage : K3Page
    {
        #region private field
        /// <summary>
        /// Each parameter field is paired with the list-view row field declared just before it. The
        /// row is passed by ref both when it is created and when the parameter is built.
        /// </summary>
        K3ListViewItem m_HomeTypeViewItem;
        K3ParameterEnum m_HomeType;
        K3ListViewItem m_autoStartHomingEnViewItem;
        K3ParameterEnum m_autoStartHomingEnable;
        K3ListViewItem m_HomingVelocityViewItem;
        K3ParameterFloat m_HomingVelocity;
        K3ListViewItem m_HomingAccelDecelViewItem;
        K3ParameterFloat m_HomingAccelDecel;
        K3ListViewItem m_OffsetMoveDistanceViewItem;
        K3ParameterFloat m_OffsetMoveDistance;
        K3ListViewItem m_StopHomeDecelViewItem;
        K3ParameterFloat m_StopHomeDecel;
        K3ListViewItem m_HomeSensPolarityViewItem;
        K3ParameterEnum m_HomeSensPolarity;
        K3ListViewItem m_HomePositionViewItem;
        K3ParameterFloat m_HomePosition;
        K3ListViewItem m_CreepVelocityViewItem;
        K3ParameterFloat m_CreepVelocity;
        K3ListViewItem m_HomeCurrentViewItem;
        K3ParameterFloat m_HomeCurrent;
        K3ListViewItem m_MDisAfterHSensViewItem;
        K3ParameterFloat m_MDisAfterHSens;
        K3ListViewItem m_HomeCurrentTimeViewItem;
        K3ParameterFloat m_HomeCurrentTime;
        K3ListViewItem m_HomingTimeoutViewItem;
        K3ParameterFloat m_HomingTimeout;
        private System.ComponentModel.IContainer components;
        #endregion

        #region constructor
        /// <summary>
        /// Applies only the layout. This page has no parameters, no status rows and no monitor
        /// thread, and ParentWizardsForm is not set by this constructor.
        /// </summary>
        public K3HomingPage()
        {
            InitializeComponent();
        }
        public K3HomingPage(K3ConfigurationWizard parentForm) : base(parentForm)
        {
            InitializeComponent();
            // Parameters are added before status rows, so K3Params is filled before AddStatus and
            // InitMonitorThread run.
            AddParameters();
            AddStatus(1010);

            //Init thread for monitor
            InitMonitorThread();
        }
        #endregion
        #region Private method

        private void AddHomeType()
        {
            // The row field is passed by ref, so AddParamListView can store the new row in it
            // before the parameter constructor below receives the same field. Enumerated rows on
            // this page pass 1 as the last argument, and numeric rows pass 0.
            AddParamListView(ref m_HomeTypeViewItem, My.Resources.Resources.HomingType, "", 1);

            // The cast throws InvalidCastException if ParentWizardsForm is not an RADrvAPIForm.
            // This happens the same way in every Add method on this page.
            m_HomeType = new K3ParameterEnum(
                                             ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                             5200,
                                             0,
                                             0, ParamAccessType.Write,
                                             ref m_HomeTypeViewItem,
                                             ParamUnitType.NoUnit);

            // Each label is paired with the integer written for it, and they run 0 to 8 in list
            // order. For example, the fourth label added maps to 3.
            m_HomeType.AddEnumItem(My.Resources.Resources.HomeToPresentPos, 0);
            m_HomeType.AddEnumItem(My.Resources.Resources.ToHomeSBToMarker, 1);
            m_HomeType.AddEnumItem(My.Resources.Resources.ToLimitBackToMarker, 2);
            m_HomeType.AddEnumItem(My.Resources.Resources.ToHomeSensorFwdToMarker, 3);
            m_HomeType.AddEnumItem(My.Resources.Resources.ToLimitFwdToMarker, 4);
            m_HomeType.AddEnumItem(My.Resources.Resources.HomeCurrentValue, 5);
            m_HomeType.AddEnumItem(My.Resources.Resources.HomeToCurValueBackToMarker, 6);
            m_HomeType.AddEnumItem(My.Resources.Resources.ToHomeSMoveFwdMarker, 7);
            m_HomeType.AddEnumItem(My.Resources.Resources.HomeToMarker, 8);

            K3Params.Add(m_HomeType);
        }

        private void AddAutoStartHomingEnable()
        {
            AddParamListView(ref m_autoStartHomingEnViewItem,
                             My.Resources.Resources.AutoStartHomingonEnable,
                             "", 1);

            m_autoStartHomingEnable = new K3ParameterEnum(
                                                          ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                          5201,
                                                          0,
                                                          0, ParamAccessType.Write,
                                                          ref m_autoStartHomingEnViewItem,
                                                          ParamUnitType.NoUnit);

            // Three choices are mapped to 0, 1 and 2, so 0 means active and 2 means inactive.
            m_autoStartHomingEnable.AddEnumItem(My.Resources.Resources.Active, 0);
            m_autoStartHomingEnable.AddEnumItem(My.Resources.Resources.ActiveAfterResetOnly, 1);
            m_autoStartHomingEnable.AddEnumItem(My.Resources.Resources.Inactive, 2);

            K3Params.Add(m_autoStartHomingEnable);
        }

        private void AddHomingVelocity()
        {
            AddParamListView(ref m_HomingVelocityViewItem, My.Resources.Resources.HomingVelocity, "", 0);

            // Velocity is the first parameter here to use a device unit. UpdateParamUnitScale runs
            // after the limits are set, so the scale follows the parent form's unit settings.
            m_HomingVelocity = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                    5202,
                                                    1, ParamAccessType.Write,
                                                    ref m_HomingVelocityViewItem, 1,
                                                    ParamUnitType.VelocityUnit);

            // Allows both directions, from -6000 to 6000, in contrast to creep velocity, whose
            // minimum is 0.
            m_HomingVelocity.SetMaxMinValue(6000, -6000);
            m_HomingVelocity.UpdateParamUnitScale(ParentWizardsForm);

            K3Params.Add(m_HomingVelocity);
        }
        private void AddHomingAccelDecel()
        {
            AddParamListView(ref m_HomingAccelDecelViewItem, My.Resources.Resources.HomingAccelDecel, "", 0);

            m_HomingAccelDecel = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                      5204,
                                                      2,
                                                      ParamAccessType.Write,
                                                      ref m_HomingAccelDecelViewItem, 1,
                                                      ParamUnitType.AccelerationUnit);

            // The minimum of 1 excludes zero and negative accelerations. The maximum is the
            // largest Int32, 2147483647.
            m_HomingAccelDecel.SetMaxMinValue(Int32.MaxValue, 1);
            m_HomingAccelDecel.UpdateParamUnitScale(ParentWizardsForm);

            K3Params.Add(m_HomingAccelDecel);
        }

        private void AddOffsetMoveDistance()
        {
            AddParamListView(ref m_OffsetMoveDistanceViewItem, My.Resources.Resources.OffsetMoveDistance, "", 0);

            m_OffsetMoveDistance = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                        5206,
                                                        2, ParamAccessType.Write,
                                                        ref m_OffsetMoveDistanceViewItem, 1,
                                                        ParamUnitType.PositionUnit);

            // Uses -Int32.MaxValue rather than Int32.MinValue, so the range is symmetric:
            // -2147483647 to 2147483647.
            m_OffsetMoveDistance.SetMaxMinValue(Int32.MaxValue, -Int32.MaxValue);
            m_OffsetMoveDistance.UpdateParamUnitScale(ParentWizardsForm);

            K3Params.Add(m_OffsetMoveDistance);
        }
        private void AddStopHomeDecel()
        {
            AddParamListView(ref m_StopHomeDecelViewItem, My.Resources.Resources.StopHomeDecel, "", 0);

            // Added to K3Params after 5206 even though its number is higher than 5208, 5209 and
            // the others added later. List order follows the AddParameters calls, not the numbers.
            m_StopHomeDecel = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                   5216,
                                                   2, ParamAccessType.Write,
                                                   ref m_StopHomeDecelViewItem, 1, ParamUnitType.AccelerationUnit);

            // Same limits as the homing accel/decel, so a stop deceleration of 0 falls outside the
            // range.
            m_StopHomeDecel.SetMaxMinValue(Int32.MaxValue, 1);
            m_StopHomeDecel.UpdateParamUnitScale(ParentWizardsForm);

            K3Params.Add(m_StopHomeDecel);
        }
        private void AddHomeSensPolarity()
        {
            AddParamListView(ref m_HomeSensPolarityViewItem,
                             My.Resources.Resources.HomeSensorPolarity,
                             "", 1);

            m_HomeSensPolarity = new K3ParameterEnum(
                                                     ((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                     5208,
                                                     0,
                                                     0, ParamAccessType.Write,
                                                     ref m_HomeSensPolarityViewItem,
                                                     ParamUnitType.NoUnit);

            // Only two choices exist, 0 and 1, which are the active-going and inactive-going
            // transition.
            m_HomeSensPolarity.AddEnumItem(My.Resources.Resources.ActiveGoingTransition, 0);
            m_HomeSensPolarity.AddEnumItem(My.Resources.Resources.InactiveGoingTransition, 1);

            K3Params.Add(m_HomeSensPolarity);
        }

        private void AddHomePosition()
        {
            AddParamListView(ref m_HomePositionViewItem, My.Resources.Resources.HomePosition, "", 0);

            m_HomePosition = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                  5209,
                                                  2, ParamAccessType.Write,
                                                  ref m_HomePositionViewItem, 1,
                                                  ParamUnitType.PositionUnit);

            // Position range is symmetric like the offset move distance, so the home position may
            // be negative.
            m_HomePosition.SetMaxMinValue(Int32.MaxValue, -Int32.MaxValue);
            m_HomePosition.UpdateParamUnitScale(ParentWizardsForm);

            K3Params.Add(m_HomePosition);
        }

        private void AddCreepVelocity()
        {
            AddParamListView(ref m_CreepVelocityViewItem, My.Resources.Resources.CreepVelocity, "", 0);

            // Created with the number 5203, which sits between the homing velocity (5202) and
            // accel/decel (5204), although it is added eighth.
            m_CreepVelocity = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                   5203,
                                                   1, ParamAccessType.Write,
                                                   ref m_CreepVelocityViewItem, 1,
                                                   ParamUnitType.VelocityUnit);

            // Creep velocity must be non-negative, from 0 to 6000, while the homing velocity above
            // accepts -6000.
            m_CreepVelocity.SetMaxMinValue(6000, 0);
            m_CreepVelocity.UpdateParamUnitScale(ParentWizardsForm);

            K3Params.Add(m_CreepVelocity);
        }
        private void AddHomeCurrent()
        {
            // The unit comes from the Perc resource text in the row rather than from a unit scale.
            // FixUnit parameters on this page skip UpdateParamUnitScale.
            AddParamListView(ref m_HomeCurrentViewItem, My.Resources.Resources.HomeCurrent, My.Resources.Resources.Perc, 0);

            m_HomeCurrent = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                 5213,
                                                 1, ParamAccessType.Write,
                                                 ref m_HomeCurrentViewItem, 1,
                                                 ParamUnitType.FixUnit);

            // Accepts 1 to 250 in the row's percent unit, so 0 is out of range.
            m_HomeCurrent.SetMaxMinValue(250, 1);

            K3Params.Add(m_HomeCurrent);
        }
        private void AddMoveDistAfterHomeSensor()
        {
            AddParamListView(ref m_MDisAfterHSensViewItem, My.Resources.Resources.MovingDistAfterHomeS, "", 0);

            m_MDisAfterHSens = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                    5211,
                                                    2, ParamAccessType.Write, ref m_MDisAfterHSensViewItem,
                                                    1, ParamUnitType.PositionUnit);

            // The distance after the home sensor cannot be negative, with a range of 0 to
            // 2147483647 in position units.
            m_MDisAfterHSens.SetMaxMinValue(Int32.MaxValue, 0);
            m_MDisAfterHSens.UpdateParamUnitScale(ParentWizardsForm);

            K3Params.Add(m_MDisAfterHSens);
        }

        private void AddHomeCurrentTime()
        {
            // The unit is the MilSec resource text, and the value is limited below to 0 through
            // 1000.
            AddParamListView(ref m_HomeCurrentTimeViewItem,
                             My.Resources.Resources.HomeCurrentTime,
                             My.Resources.Resources.MilSec, 0);

            m_HomeCurrentTime = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                     5214,
                                                     1, ParamAccessType.Write,
                                                     ref m_HomeCurrentTimeViewItem, 1,
                                                     ParamUnitType.FixUnit);

            m_HomeCurrentTime.SetMaxMinValue(1000, 0);

            K3Params.Add(m_HomeCurrentTime);
        }

        private void AddHomingTimeout()
        {
            // Timeout is shown with the Sec resource text as its unit and, like the other FixUnit
            // parameters, is not rescaled.
            AddParamListView(ref m_HomingTimeoutViewItem,
                             My.Resources.Resources.HomingTimeout,
                             My.Resources.Resources.Sec, 0);

            m_HomingTimeout = new K3ParameterFloat(((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj,
                                                   5215,
                                                   1, ParamAccessType.Write,
                                                   ref m_HomingTimeoutViewItem, 1,
                                                   ParamUnitType.FixUnit);

            // 65535 is the largest unsigned 16-bit value, so the timeout spans 0 to 65535.
            m_HomingTimeout.SetMaxMinValue(65535, 0);

            K3Params.Add(m_HomingTimeout);
        }
        #endregion

        #region public method
        public override void SetupStatus()
        {
            // Makes members 0 and 1 of the indexing group and member 3 of the homing group
            // visible. Any other members keep whatever visibility they had before.
            IndexingGroup.SetMemberShown(0);
            IndexingGroup.SetMemberShown(1);
            HomingGroup.SetMemberShown(3);
        }
        public override void AddStatus(int monitorAdr)
        {
            // The base class adds the status rows for monitorAdr first. SetupStatusHidden then
            // runs on those rows, so swapping the two calls would hide nothing that was just
            // added.
            base.AddStatus(monitorAdr);

            SetupStatusHidden();
        }
        /// <summary>
        /// Calls run in a fixed order, and that order is the order the parameters enter K3Params.
        /// It differs from the order of their constructor numbers, for example 5216 is added before
        /// 5208.
        /// </summary>
        public override void AddParameters()
        {
            AddHomeType();
            AddAutoStartHomingEnable();
            AddHomingVelocity();
            AddHomingAccelDecel();
            AddOffsetMoveDistance();
            AddStopHomeDecel();
            AddHomeSensPolarity();
            AddHomePosition();
            AddCreepVelocity();
            AddHomeCurrent();
            AddMoveDistAfterHomeSensor();
            AddHomeCurrentTime();
            AddHomingTimeout();
        }
        #endregion

        #region VS added method

        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when called from Dispose() rather
            // than a finalizer. The base Dispose always runs afterward.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Layout is suspended on every container before applying resources, so resizing from
        /// ApplyResources does not trigger a layout pass per property. ResumeLayout(false) then
        /// restores layout without forcing an immediate pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(K3HomingPage));
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_K3ParamListView
            // 
            resources.ApplyResources(this.m_K3ParamListView, "m_K3ParamListView");
            // 
            // m_k3StatusListView
            // 
            resources.ApplyResources(this.m_k3StatusListView, "m_k3StatusListView");
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "K3HomingPage";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
