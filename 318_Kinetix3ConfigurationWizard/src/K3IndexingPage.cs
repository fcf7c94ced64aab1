/*
 * Builds the drive's indexing setup page. It has two top-level rows (auto start and abort-index
 * deceleration), a local index-number field, and 64 collapsible index groups, each mapped onto
 * consecutive drive parameter addresses. The constructor runs InitializeComponent, AddParameters,
 * AddStatus and InitMonitorThread, in that order. Velocity, acceleration, deceleration and the
 * read-only time rows are cross-linked through RelatedValueParam, Related1ValueParam and
 * RelatedItem, so an event on any of them recomputes the millisecond times with GetAclTimeIndex.
 * Most buttons check that the drive is online and then write one drive parameter.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
using RADrvWizardControls;
using Kinetix3_Configuration_Wizard.My.Resources;
using K3ParameterItem = Kinetix3_Configuration_Wizard;

namespace Kinetix3_Configuration_Wizard
{
    public class K3IndexingPage : K3Page
    {
        #region auto start tables
        /// <summary>
        /// Row and parameter for the auto-start setting, written to address 5000 as an OFF/ON enum.
        /// </summary>
        private K3ListViewItem m_AutoStIndexViewItem;
        private K3ParameterEnum m_AutoStIndex;
        #endregion
        
        #region
        /// <summary>
        /// Row and parameter for the abort-index deceleration at address 5001, limited to at least
        /// 1.
        /// </summary>
        private K3ListViewItem m_AbortIndexDeceViewItem;
        private K3ParameterFloat m_AbortIndexDece;
        #endregion

        #region index control

        /// <summary>
        /// Index chosen for the button commands, read by ExecutIndexFunc, which packs it into the
        /// low byte of the command word.
        /// </summary>
        private K3ListViewItem m_IndexNumViewItem;
        private K3ParameterLocalFloat m_IndexNum;

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button DisableDriveBtn;
        private System.Windows.Forms.Button EnableDriveBtn;
        private System.Windows.Forms.Button ClrFaultBtn;
        private System.Windows.Forms.Button StopHomingBtn;
        private System.Windows.Forms.Button StHomingBtn;
        private System.Windows.Forms.Button StIndexBtn;

        #region

        /// <summary>
        /// Builds only the buttons and layout; unlike the other constructor it creates no
        /// parameters or status rows and does not call InitMonitorThread.
        /// </summary>
        public K3IndexingPage()
        {
            InitializeComponent();
        }


        /// <summary>
        /// InitializeComponent runs first, so the inherited list views have their layout applied
        /// before AddParameters fills them. Status rows come from monitor address 1010, and
        /// InitMonitorThread is called last.
        /// </summary>
        public K3IndexingPage(K3ConfigurationWizard parentForm)
            : base(parentForm)
        {
            InitializeComponent();

            AddParameters();

            AddStatus(1010);

            InitMonitorThread();

        }

        /// <summary>
        /// Creates the auto-start row with the base helper and binds it to an enum at address 5000,
        /// with OFF = 0 and ON = 1. Like the abort row, it goes into K3Params rather than into a
        /// group.
        /// </summary>
        private void AddAutoStartIndexing()
        {
            //auto start indexing

            AddParamListView(ref m_AutoStIndexViewItem, Resources.AutoStartIndexing, "", (int)K3PageCtrlType.K3CoboBoxCtrl);

            m_AutoStIndex = new K3ParameterEnum(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 5000, 0, 0, ParamAccessType.Write,
                ref m_AutoStIndexViewItem, K3ParameterItem.ParamUnitType.NoUnit);

            m_AutoStIndex.AddEnumItem(Resources.OFF, 0);
            m_AutoStIndex.AddEnumItem(Resources.ON, 1);

            K3Params.Add(m_AutoStIndex);            
        }

        private void AddAbortIndexDece()
        {
            //abort index decelerate

            AddParamListView(ref m_AbortIndexDeceViewItem, Resources.AbortIndexDece, "", (int)K3PageCtrlType.K3NumericUpDownCtrl);

            m_AbortIndexDece = new K3ParameterFloat(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 5001, 2,
                ParamAccessType.Write, ref m_AbortIndexDeceViewItem, 1, K3ParameterItem.ParamUnitType.AccelerationUnit);

            //set the parameter data object maxium and minimum values
            m_AbortIndexDece.SetMaxMinValue(Int32.MaxValue, 1);

            m_AbortIndexDece.UpdateParamUnitScale(ParentWizardsForm);            

            K3Params.Add(m_AbortIndexDece);
        }

        
        #endregion

        #region

        /// <summary>
        /// The index number is a local parameter row built without an address. Its 0..63 range
        /// matches the 64 groups built by AddIndexGroup.
        /// </summary>
        private void AddIndexNumber(K3ParameterGroup group)
        {
            m_IndexNumViewItem = new K3ListViewItem((int)K3PageCtrlType.K3NumericUpDownCtrl, Resources.IndexNumber, "", false);
            m_IndexNum = new K3ParameterLocalFloat(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, ref m_IndexNumViewItem, ParamAccessType.Write, 0);
            //set the parameter data object maxium and minimum values
            m_IndexNum.SetMaxMinValue(63, 0);

            group.AddMemberItem(m_IndexNum);
        }

        private void AddIndexControlGroup()
        {
            K3ParameterGroup group = CreateCollapseGroupTitle(Resources.IndexingControl);

            //add index number
            AddIndexNumber(group);
        }

        /// <summary>
        /// Mode enum for index count at 5400 + count, with Absolute = 0 and Incremental = 1.
        /// </summary>
        private void AddIndexMode(K3ParameterGroup group, int count)
        {
            K3ParameterEnum enumParam = null;
            K3ListViewItem viewItem = null;

            viewItem = new K3ListViewItem((int)K3PageCtrlType.K3CoboBoxCtrl, Resources.Mode, "", false);
            enumParam = new K3ParameterEnum(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 5400 + count, 0, 1, ParamAccessType.Write,
                ref viewItem, K3ParameterItem.ParamUnitType.NoUnit);

            enumParam.AddEnumItem(Resources.Absolute, 0);
            enumParam.AddEnumItem(Resources.Incremental, 1);

            group.AddMemberItem(enumParam);
        }

        /// <summary>
        /// Distance takes two address slots per index, so index 3 maps to 5800 + 6 = 5806. The
        /// minimum is Int32.MinValue + 1 rather than Int32.MinValue.
        /// </summary>
        private void AddIndexDistancePos(K3ParameterGroup group, int count)
        {
            K3ListViewItem viewItem = null;
            K3ParameterFloat param = null;

            viewItem = new K3ListViewItem((int)K3PageCtrlType.K3NumericUpDownCtrl, Resources.DistancePosition, "", false);
            param = new K3ParameterFloat(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 5800 + count*2, 2,
                ParamAccessType.Write, ref viewItem, 1, K3ParameterItem.ParamUnitType.PositionUnit);

            param.SetMaxMinValue( Int32.MaxValue, Int32.MinValue + 1);

            param.UpdateParamUnitScale(ParentWizardsForm);

            group.AddMemberItem(param);
        }

        /// <summary>
        /// Dwell in milliseconds at 6400 + count, limited to 0..65535 and shown with a fixed
        /// millisecond label.
        /// </summary>
        private void AddIndexDwell(K3ParameterGroup group, int count)
        {
            K3ListViewItem viewItem = null;
            K3ParameterFloat param = null;

            viewItem = new K3ListViewItem((int)K3PageCtrlType.K3NumericUpDownCtrl, Resources.Dwell, Resources.MilSec, false);
            param = new K3ParameterFloat(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 6400 + count, 1,
                ParamAccessType.Write, ref viewItem, 1, K3ParameterItem.ParamUnitType.FixUnit);

            //set the parameter data object maxium and minimum values
            param.SetMaxMinValue(65535, 0);

            group.AddMemberItem(param);
        }

        /// <summary>
        /// Adds the acceleration row at 7000 + 2*count and a read-only time row below it, then
        /// links them. Acceleration points to the time row (RelatedItem) and to velocity
        /// (RelatedValueParam), velocity points back to acceleration, and the time row points to
        /// acceleration. ProcessAccelTime and AcelDecelTimeOpEvent follow these links.
        /// </summary>
        private void AddAccelReated(K3ParameterGroup group, ref K3ParameterFloat VelParam, int count)
        {
            K3ListViewItem viewItem = null;
            K3ParameterFloat param = null;

            K3ListViewItem viewItem2 = null;
            K3ParameterLocalFloat param2 = null;

            viewItem = new K3ListViewItem((int)K3PageCtrlType.K3NumericUpDownCtrl, Resources.Acceleration, "", false);
            viewItem2 = new K3ListViewItem((int)K3PageCtrlType.K3NumericUpDownCtrl, Resources.AcelTime, Resources.MilSec, false);
            param2 = new K3ParameterLocalFloat(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, ref viewItem2, ParamAccessType.ReadOnly, 0);
            param = new K3ParameterFloat(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 7000 + count*2, 2,
                ParamAccessType.Write, ref viewItem, 100, K3ParameterItem.ParamUnitType.AccelerationUnit);

            //set the parameter data object maxium and minimum values
            param.SetMaxMinValue(Int32.MaxValue, 1);

            //initialize related item for caculating acceleration time
            param.RelatedItem = viewItem2;
            param.RelatedValueParam = VelParam;

            param.UpdateParamUnitScale(ParentWizardsForm);

            // Recomputes the time row whenever this acceleration raises its event, from its own
            // value and the linked velocity.
            param.OperationEvent += new OperationHandler(ProcessAccelTime);

            group.AddMemberItem(param);

            group.AddMemberItem(param2);

            //initialize related item for dsiplaying
            VelParam.RelatedValueParam = param;

            // AcelDecelTimeOpEvent reaches acceleration through this link, and velocity through
            // acceleration.
            param2.RelatedValueParam = param;

            param2.OperationEvent += new OperationHandler(AcelDecelTimeOpEvent);

        }

        /// <summary>
        /// Same as AddAccelReated, but for deceleration at 7200 + 2*count. Velocity stores this
        /// parameter in Related1ValueParam, leaving RelatedValueParam for acceleration.
        /// </summary>
        private void AddDecelReated(K3ParameterGroup group, ref K3ParameterFloat VelParam, int count)
        {
            K3ListViewItem viewItem = null;
            K3ParameterFloat param = null;

            K3ListViewItem viewItem2 = null;
            K3ParameterLocalFloat param2 = null;

            viewItem = new K3ListViewItem((int)K3PageCtrlType.K3NumericUpDownCtrl, Resources.Deceleration, "", false);
            viewItem2 = new K3ListViewItem((int)K3PageCtrlType.K3NumericUpDownCtrl, Resources.DeclTime, Resources.MilSec, false);
            param2 = new K3ParameterLocalFloat(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, ref viewItem2, ParamAccessType.ReadOnly, 0);
            param = new K3ParameterFloat(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 7200 + count*2, 2,
                ParamAccessType.Write, ref viewItem, 100, K3ParameterItem.ParamUnitType.AccelerationUnit);

            //set the parameter data object maxium and minimum values
            param.SetMaxMinValue(Int32.MaxValue, 1);

            //initialize related item for caculating acceleration time
            param.RelatedItem = viewItem2;
            param.RelatedValueParam = VelParam;

            param.UpdateParamUnitScale(ParentWizardsForm);

            param.OperationEvent += new OperationHandler(ProcessAccelTime);

            group.AddMemberItem(param);
            group.AddMemberItem(param2);

            //initialize related item for dsiplaying
            VelParam.Related1ValueParam = param;

            param2.RelatedValueParam = param;

            param2.OperationEvent += new OperationHandler(AcelDecelTimeOpEvent);

        }

        /// <summary>
        /// Velocity at 6600 + count, limited to 0..6000, followed by its acceleration and
        /// deceleration rows. Both helpers get the same velocity object and store links to and from
        /// it.
        /// </summary>
        private void AddVelocityAccelDecel(K3ParameterGroup group, int count)
        {
            K3ListViewItem viewItem = null;
            K3ParameterFloat param = null;

            viewItem = new K3ListViewItem((int)K3PageCtrlType.K3NumericUpDownCtrl, Resources.Velocity, "", false);
            param = new K3ParameterFloat(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 6600 + count, 1,
                ParamAccessType.Write, ref viewItem, 1, K3ParameterItem.ParamUnitType.VelocityUnit);


            //set the parameter data object maxium and minimum values
            param.SetMaxMinValue(6000, 0);

            param.UpdateParamUnitScale(ParentWizardsForm);

            //add parameter to group
            group.AddMemberItem(param);

            AddAccelReated(group, ref param, count);

            AddDecelReated(group, ref param, count);

            // Subscribed after both helpers have run, because VelocityOperationEvent dereferences
            // RelatedValueParam and Related1ValueParam, which those calls assign.
            param.OperationEvent += new OperationHandler(VelocityOperationEvent);
        }

        /// <summary>
        /// Next index at 7400 + count, limited to 0..63 so it can only name one of the 64 indexes.
        /// </summary>
        private void AddNextIndex(K3ParameterGroup group, int count)
        {
            K3ListViewItem viewItem = null;
            K3ParameterFloat param = null;

            viewItem = new K3ListViewItem((int)K3PageCtrlType.K3NumericUpDownCtrl, Resources.NextIndex, "", false);
            param = new K3ParameterFloat(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 7400 + count, 1,
                ParamAccessType.Write, ref viewItem, 1, K3ParameterItem.ParamUnitType.NoUnit);

            //set the parameter data object maxium and minimum values
            param.SetMaxMinValue(63, 0);

            group.AddMemberItem(param);
        }

        /// <summary>
        /// Completion action at the same 5400 + count as AddIndexMode, but with 1 instead of 0 as
        /// the third constructor argument. Stop = 0, start next index = 1, wait for start = 2.
        /// </summary>
        private void AddIndexAction(K3ParameterGroup group, int count)
        {
            K3ParameterEnum enumParam = null;
            K3ListViewItem viewItem = null;

            viewItem = new K3ListViewItem((int)K3PageCtrlType.K3CoboBoxCtrl, Resources.ActionWhenComplete, "", false);
            enumParam = new K3ParameterEnum(((RADrvWizardControls.RADrvAPIForm)ParentWizardsForm).DeviceAccessObj, 5400 + count, 1, 1,
                ParamAccessType.Write, ref viewItem, K3ParameterItem.ParamUnitType.NoUnit);

            enumParam.AddEnumItem(Resources.Stop, 0);
            enumParam.AddEnumItem(Resources.StartNextIndex, 1);
            enumParam.AddEnumItem(Resources.WaitForStart, 2);

            group.AddMemberItem(enumParam);
        }

        /// <summary>
        /// Builds groups for indexes 0 to 63; within each group, rows appear in call order. For
        /// index 3 the addresses are 5403 (mode and action), 5806, 6403, 6603, 7006, 7206 and 7403.
        /// </summary>
        private void AddIndexGroup()
        {

            for (int i = 0; i < 64;++i)
            {
                K3ParameterGroup group = CreateCollapseGroupTitle(Resources.Index + " " + i.ToString() + " " + Resources.Setup);
                //Mode
                AddIndexMode(group, i);

                //Distance position
                AddIndexDistancePos(group, i);
                //Dwell
                AddIndexDwell(group, i);
                //Velocity
                //Acceleration & Acc. Time
                //Decellration & Dece. Time
                AddVelocityAccelDecel(group, i);

                //Next Index
                AddNextIndex(group, i);

                //Action when Complete
                AddIndexAction(group, i);
            }
        }

        #endregion
        /// <summary>
        /// Shows status rows by their position within the indexing and homing groups, so reordering
        /// those groups' members changes which rows appear.
        /// </summary>
        public override void SetupStatus()
        {
            IndexingGroup.SetMemberShown(0);
            IndexingGroup.SetMemberShown(1);

            HomingGroup.SetMemberShown(3);
        }

        /// <summary>
        /// The base builds the status rows from the monitor address; SetupStatusHidden is then
        /// called on them, and SetupStatus picks individual members to show.
        /// </summary>
        public override void AddStatus(int monitorAdr)
        {
            base.AddStatus(monitorAdr);
            SetupStatusHidden();
        }

        #region
        /// <summary>
        /// Returns the time in whole milliseconds as text, roughly 1000*vel/Accel after unit
        /// scaling. With no scaling case matched, Accel 500 and vel 100 give dAclTime 0.01 and
        /// (1000/500)/0.01 = 200, so "200". Accel 0 returns "0". With no scaling case matched, vel
        /// 0 makes dAclTime infinite, so the result is also "0".
        /// </summary>
        private string GetAclTimeIndex(double Accel, int vel)
        {
            double aclTime = 0.0;
            
            string strAcclTime = "0";

            if (Accel != 0)
            {
                double dAclTime = 1.0 / vel; //turn vel to deceleration of time format
                
                //in micron model and lead screw, velocity unit= 0.6 microns per second
                switch (ParentWizardsForm.ScaleUnitManager.DisplayType)
                {
                    //engineering unit
                    case 12288:                    
                    case 12544:
                        //micron per second
                        if (ParentWizardsForm.ScaleUnitManager.MotorType == 0)
                        {
                            // Example: Accel 500 and vel 100 give dAclTime 0.006, so 2/0.006 =
                            // 333.3, shown as 333.
                            dAclTime = dAclTime * (double)0.6;
                        }
                        break;

                    //user unit
                    case 12800:
                        if (ParentWizardsForm.ScaleUnitManager.MotorType == 0)
                        {
                            dAclTime = dAclTime * (double)0.6;
                        }

                        // dAclTime is a reciprocal of velocity, so multiplying it by VelScale
                        // divides the effective velocity; a VelScale of 2 halves the resulting
                        // time.
                        dAclTime = dAclTime * ParentWizardsForm.ScaleUnitManager.VelScale;
                        break;
                }

                // Adding 0.5 before Floor rounds halves up, so 199.5 becomes 200.
                aclTime = (System.Math.Floor((1000 / Accel) / dAclTime + 0.5));

                strAcclTime = aclTime.ToString();
            }

            return strAcclTime;
        }
        /// <summary>
        /// Handles an acceleration or deceleration event: its own value and its linked velocity
        /// produce the text for the time row in RelatedItem.
        /// </summary>
        public void ProcessAccelTime(K3Parameter K3Param)
        {
            K3ParameterFloat param = (K3ParameterFloat)K3Param;

            param.RelatedItem.SetValueString(GetAclTimeIndex(param.ParamIntValue, param.RelatedValueParam.ParamIntValue));
        }

        /// <summary>
        /// Handles a time-row event: the row's linked acceleration or deceleration, and that
        /// parameter's linked velocity, recompute the text in the same time row.
        /// </summary>
        public void AcelDecelTimeOpEvent(K3Parameter K3Param)
        {
            K3ParameterFloat param = (K3ParameterFloat)K3Param;

            param.RelatedValueParam.RelatedItem.SetValueString(GetAclTimeIndex(param.RelatedValueParam.ParamIntValue, param.RelatedValueParam.RelatedValueParam.ParamIntValue));
        }
        /// <summary>
        /// A velocity event refreshes both time rows: acceleration through RelatedValueParam and
        /// deceleration through Related1ValueParam.
        /// </summary>
        public void VelocityOperationEvent(K3Parameter K3Param)
        {
            K3ParameterFloat param = (K3ParameterFloat)K3Param;

            param.RelatedValueParam.RelatedItem.SetValueString(GetAclTimeIndex(param.RelatedValueParam.ParamIntValue, param.ParamIntValue));
            param.Related1ValueParam.RelatedItem.SetValueString(GetAclTimeIndex(param.Related1ValueParam.ParamIntValue, param.ParamIntValue));
        }

        #endregion

        #region K3Page & K3IndexingTable

        /// <summary>
        /// Call order sets row order in the list: auto start, abort deceleration, index control,
        /// then the 64 index groups. m_IndexNum exists only after AddIndexControlGroup runs.
        /// </summary>
        public override void AddParameters()
        {
            AddAutoStartIndexing();
            AddAbortIndexDece();
            AddIndexControlGroup();
            AddIndexGroup();
        }               
        
        #endregion


        /// <summary>
        /// Shifts the command into the upper bits, adds the chosen index in the low byte, and
        /// writes the word to address 1006. For a command value of 2 and index 5, the word is 2*256
        /// + 5 = 517. Any status other than success returns false.
        /// </summary>
        private bool ExecutIndexFunc(int cmd)
        {
            int iMute = (cmd << 8) + m_IndexNum.ParamIntValue;

            if (((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj.SetParameterValue(0, 1006, iMute) != (int)CommDataStatus.CommDataStatusSuccess)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The online check comes first, so no write is tried while offline; the homing, stop and
        /// servo handlers use the same pattern.
        /// </summary>
        private void StIndexBtn_Click(object sender, EventArgs e)
        {
            if (!ParentWizardsForm.IsOnline)
            {
                MessageBox.Show(Resources.DriveOffline, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!ExecutIndexFunc((int)EnumIndexFunc.IndexFuncStartIndexing))
            {
                MessageBox.Show(Resources.StartIndexFail, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void StHomingBtn_Click(object sender, EventArgs e)
        {
            if (!ParentWizardsForm.IsOnline)
            {
                MessageBox.Show(Resources.DriveOffline, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!ExecutIndexFunc((int)EnumIndexFunc.IndexFuncStartHoming))
            {
                MessageBox.Show(Resources.StartHomingFail, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void StopHomingBtn_Click(object sender, EventArgs e)
        {
            if (!ParentWizardsForm.IsOnline)
            {
                MessageBox.Show(Resources.DriveOffline, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!ExecutIndexFunc((int)EnumIndexFunc.IndexFuncAbortMoving))
            {
                MessageBox.Show(Resources.StopHomingFail, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The three-second pause runs only when the command reports success. It runs on the click
        /// handler's thread, so the page does not respond while it lasts.
        /// </summary>
        private void ClrFaultBtn_Click(object sender, EventArgs e)
        {
            if (ExecutCommLogicCmd((UInt32)3))
            {
                //wait 3 seconds to finish clear fault actions on driver
                Thread.Sleep(3000);
            }       
        }

        /// <summary>
        /// Writes the servo state value to address 1033 and returns true only on a success status.
        /// </summary>
        private bool ExecuteServoCmd(int cmd)
        {
            if (((RADrvAPIForm)ParentWizardsForm).DeviceAccessObj.SetParameterValue(0, 1033, cmd) != (int)CommDataStatus.CommDataStatusSuccess)
            {
                return false;
            }

            return true;
        }
        private void EnableDriveBtn_Click(object sender, EventArgs e)
        {
            if (!ParentWizardsForm.IsOnline)
            {
                MessageBox.Show(Resources.DriveOffline, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!ExecuteServoCmd((int)EnumServoFunc.ServoStateEnable))
            {
                MessageBox.Show(Resources.EnableDriveFail, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            
        }

        private void DisableDriveBtn_Click(object sender, EventArgs e)
        {
            if (!ParentWizardsForm.IsOnline)
            {
                MessageBox.Show(Resources.DriveOffline, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!ExecuteServoCmd((int)EnumServoFunc.ServoStateDisable))
            {
                MessageBox.Show(Resources.DisableDriveFail, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the six buttons and puts them in the lower panel of the inherited
        /// splitContainer1. Layout of the inherited containers is suspended first and resumed at
        /// the end, so the localized resource values are applied in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(K3IndexingPage));
            this.StIndexBtn = new System.Windows.Forms.Button();
            this.StHomingBtn = new System.Windows.Forms.Button();
            this.StopHomingBtn = new System.Windows.Forms.Button();
            this.ClrFaultBtn = new System.Windows.Forms.Button();
            this.EnableDriveBtn = new System.Windows.Forms.Button();
            this.DisableDriveBtn = new System.Windows.Forms.Button();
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
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.DisableDriveBtn);
            this.splitContainer1.Panel2.Controls.Add(this.EnableDriveBtn);
            this.splitContainer1.Panel2.Controls.Add(this.ClrFaultBtn);
            this.splitContainer1.Panel2.Controls.Add(this.StopHomingBtn);
            this.splitContainer1.Panel2.Controls.Add(this.StHomingBtn);
            this.splitContainer1.Panel2.Controls.Add(this.StIndexBtn);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            // 
            // StIndexBtn
            // 
            resources.ApplyResources(this.StIndexBtn, "StIndexBtn");
            this.StIndexBtn.Name = "StIndexBtn";
            this.StIndexBtn.UseVisualStyleBackColor = true;
            this.StIndexBtn.Click += new System.EventHandler(this.StIndexBtn_Click);
            // 
            // StHomingBtn
            // 
            resources.ApplyResources(this.StHomingBtn, "StHomingBtn");
            this.StHomingBtn.Name = "StHomingBtn";
            this.StHomingBtn.UseVisualStyleBackColor = true;
            this.StHomingBtn.Click += new System.EventHandler(this.StHomingBtn_Click);
            // 
            // StopHomingBtn
            // 
            resources.ApplyResources(this.StopHomingBtn, "StopHomingBtn");
            this.StopHomingBtn.Name = "StopHomingBtn";
            this.StopHomingBtn.UseVisualStyleBackColor = true;
            this.StopHomingBtn.Click += new System.EventHandler(this.StopHomingBtn_Click);
            // 
            // ClrFaultBtn
            // 
            resources.ApplyResources(this.ClrFaultBtn, "ClrFaultBtn");
            this.ClrFaultBtn.Name = "ClrFaultBtn";
            this.ClrFaultBtn.UseVisualStyleBackColor = true;
            this.ClrFaultBtn.Click += new System.EventHandler(this.ClrFaultBtn_Click);
            // 
            // EnableDriveBtn
            // 
            resources.ApplyResources(this.EnableDriveBtn, "EnableDriveBtn");
            this.EnableDriveBtn.Name = "EnableDriveBtn";
            this.EnableDriveBtn.UseVisualStyleBackColor = true;
            this.EnableDriveBtn.Click += new System.EventHandler(this.EnableDriveBtn_Click);
            // 
            // DisableDriveBtn
            // 
            resources.ApplyResources(this.DisableDriveBtn, "DisableDriveBtn");
            this.DisableDriveBtn.Name = "DisableDriveBtn";
            this.DisableDriveBtn.UseVisualStyleBackColor = true;
            this.DisableDriveBtn.Click += new System.EventHandler(this.DisableDriveBtn_Click);
            // 
            // K3IndexingPage
            // 
            this.Name = "K3IndexingPage";
            resources.ApplyResources(this, "$this");
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
