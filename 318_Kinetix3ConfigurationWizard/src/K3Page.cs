/*
 * Builds a wizard page that shows a drive's live status and motor data in two list views and sends
 * device commands. AddStatus fills m_k3Status with titled groups. Each live row pairs a
 * K3ParameterMonitor, built from the monitor address and an item type, with a value parameter read
 * at the address CalMonitorValAdr derives. Motor-data rows read fixed K3ParamAddr addresses
 * instead. SetupStatusHidden hands each group to the status list view. A lowest-priority thread
 * refreshes each entry of m_k3Status while a ManualResetEvent is set, and StartUpdateInfo and
 * StopUpdateInfo toggle that event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace Kinetix3_Configuration_Wizard
{
    /// <summary>
    /// Base wizard page. AddParameters and SetupStatus are empty virtual hooks, and AddStatus and
    /// KillMonitorThead are virtual, so a subclass can fill the parameter list, adjust status rows
    /// after they exist, or replace the thread shutdown. This class keeps the shared status fields,
    /// the monitor thread and the device-command helpers.
    /// </summary>
    public class K3Page : RADrvWizardControls.WizardPage
    {
        /// <summary>
        /// Parameter list view. Rows appear here as soon as AddParamListView, CreateParaGroupTitle
        /// or CreateCollapseGroupTitle runs, and the parameterized constructor points its
        /// ParentPage at this page.
        /// </summary>
        protected K3ListView m_K3ParamListView;
        /// <summary>
        /// Status list view. Nothing is added to it while status rows are built, because
        /// AddStatusListView only creates items; SetupStatusHidden clears it and refills it from
        /// m_k3Status.
        /// </summary>
        protected K3ListView m_k3StatusListView;
        /// <summary>
        /// Outer splitter. Its Panel1 holds splitContainer1 and its Panel2 holds the status list;
        /// mouse-downs on it and on its Panel1 go to ProcessParamListView.
        /// </summary>
        public SplitContainer splitContainer2;
        /// <summary>
        /// Inner splitter inside splitContainer2.Panel1. Panel1 holds the parameter list and Panel2
        /// has no controls; mouse-downs on the splitter and on both panels also go to
        /// ProcessParamListView.
        /// </summary>
        public SplitContainer splitContainer1;

        protected int m_pageIndex;
        /// <summary>
        /// Thread running UpdateStatusValue. It stays null until InitMonitorThread runs, and
        /// StopUpdateInfo and KillMonitorThead do nothing while it is null.
        /// </summary>
        private Thread m_MonitorThread;
        /// <summary>
        /// Gate for the monitor thread. It is created unsignalled, so no status refresh happens
        /// until StartUpdateInfo sets it while online. Reset in StopUpdateInfo makes the thread
        /// block at its next WaitOne.
        /// </summary>
        private ManualResetEvent m_monitorThreadResetEvent;
        /// <summary>
        /// Owning wizard, the source of DeviceAccessObj, IsOnline, ScaleUnitManager and
        /// PropertyPage for nearly every method here. Only the parameterized constructor assigns
        /// it.
        /// </summary>
        private K3ConfigurationWizard m_parentWizardsForm;
        /// <summary>
        /// Entries behind the parameter list, exposed through K3Params. The group-title helpers
        /// append each group here in the same call that adds its row to m_K3ParamListView, which
        /// keeps the two orders aligned.
        /// </summary>
        private List<K3Parameter> m_k3Paramters;
        /// <summary>
        /// Status groups in creation order. SetupStatusHidden shows them in this order and
        /// UpdateStatusValue refreshes them in this order. The monitor thread reads this list while
        /// UI-side methods such as UpdateParamUnit and UpdateAllParams also walk it.
        /// </summary>
        private List<K3Parameter> m_k3Status;
        protected bool m_isUpdate;

        #region K3ParamInit
        /// <summary>
        /// Each live status below has four fields. The first is a monitor built from the monitor
        /// address and a MonitorItemType. The second is the row made by AddStatusListView, and the
        /// third is the value parameter shown in that row. The fourth is the K3ParameterStatus that
        /// pairs monitor and value and is the member actually added to a group.
        /// </summary>
        private K3ParameterMonitor m_MonitorACmdVel;
        private K3ListViewItem m_ACmdVelViewItem;
        private K3ParameterFloat m_ACmdVel;
        private K3ParameterStatus m_ACmdVelStatus;

        private K3ParameterMonitor m_MonitorACmdCur;
        private K3ListViewItem m_ACmdCurViewItem;
        private K3ParameterFloat m_ACmdCur;
        private K3ParameterStatus m_ACmdCurStatus;

        private K3ParameterMonitor m_MonitorBusVoltage;
        private K3ListViewItem m_BusVoltageViewItem;
        private K3ParameterFloat m_BusVoltage;
        private K3ParameterStatus m_BusVoltageStatus;

        private K3ParameterMonitor m_MonitorCommutationAngle;
        private K3ListViewItem m_CommutationAngleViewItem;
        private K3ParameterFloat m_CommutationAngle;
        private K3ParameterStatus m_CommutationAngleStatus;

        private K3ParameterMonitor m_MonitorMechanicalAngle;
        private K3ListViewItem m_MechanicalAngleViewItem;
        private K3ParameterFloat m_MechanicalAngle;
        private K3ParameterStatus m_MechanicalAngleStatus;

        private K3ParameterMonitor m_monitorAbsolute;
        private K3ListViewItem m_AbsoluteItem;
        private K3ParameterFloat m_Absolute;
        private K3ParameterStatus m_AbsoluteStatus;

        /// <summary>
        /// Warning has no monitor and no status pairing; its enum reads a fixed STATUS_LIST slot
        /// directly and is itself the group member. The current operation mode further down has the
        /// same shape.
        /// </summary>
        private K3ListViewItem m_WarningItem;
        private K3ParameterEnum m_Warning;

        private K3ParameterMonitor m_MonitorMotorTemperature;
        private K3ListViewItem m_MotorTemperatureViewItem;
        private K3ParameterFloat m_MotorTemperature;
        private K3ParameterStatus m_MotorTemperatureStatus;

        private K3ParameterMonitor m_MonitorDriveUtilization;
        private K3ListViewItem m_DriveUtilizationViewItem;
        private K3ParameterFloat m_DriveUtilization;
        private K3ParameterStatus m_DriveUtilizationStatus;

        private K3ListViewItem m_CurOpModeViewItem;
        private K3ParameterEnum m_CurOpMode;

        private K3ParameterMonitor m_monitorBrake;
        private K3ListViewItem m_BrakeItem;
        private K3ParameterBool m_Brake;
        private K3ParameterStatus m_BrakeStatus;

        private K3ParameterMonitor m_monitorFeedbackPos;
        private K3ListViewItem m_FeedbackPosItem;
        private K3ParameterFloat m_FeedbackPos;
        private K3ParameterStatus m_FeedbackPosStatus;

        private K3ParameterMonitor m_monitorMasterPos;
        private K3ListViewItem m_masterPosItem;
        private K3ParameterFloat m_masterPos;
        private K3ParameterStatus m_masterPosStatus;

        private K3ParameterMonitor m_monitorFollowerPos;
        private K3ListViewItem m_followerPosItem;
        private K3ParameterFloat m_followerPos;
        private K3ParameterStatus m_followerPosStatus;

        private K3ParameterMonitor m_monitorPosError;
        private K3ListViewItem m_PosErrorItem;
        private K3ParameterFloat m_PosError;
        private K3ParameterStatus m_PositionErrorStatus;

        private K3ParameterMonitor m_monitorPosCmdFreq;
        private K3ListViewItem m_PosCmdFregItem;
        private K3ParameterFloat m_PosCmdFreg;
        private K3ParameterStatus m_PosCmdFregStatus;

        private K3ParameterMonitor m_monitorNegOvertravel;
        private K3ListViewItem m_NegOvertravelItem;
        private K3ParameterBool m_NegOvertravel;
        private K3ParameterStatus m_NegOvertravelStatus;

        private K3ParameterMonitor m_monitorPosOvertravel;
        private K3ListViewItem m_PosOvertravelItem;
        private K3ParameterBool m_PosOvertravel;
        private K3ParameterStatus m_PosOvertravelStatus;

        private K3ParameterMonitor m_monitorAbPosValid;
        private K3ListViewItem m_AbPosValidItem;
        private K3ParameterBool m_AbPosValid;
        private K3ParameterStatus m_AbPosValidStatus;

        private K3ParameterMonitor m_monitorWithinNearWin;
        private K3ListViewItem m_WithinNearWinItem;
        private K3ParameterBool m_WithinNearWin;
        private K3ParameterStatus m_WithinNearWinStatus;

        private K3ParameterMonitor m_monitorVelFB;
        private K3ListViewItem m_velFeedbackItem;
        private K3ParameterFloat m_velFeedback;
        private K3ParameterStatus m_VelFeedbackStatus;

        private K3ParameterMonitor m_monitorVelCmd;
        private K3ListViewItem m_velCmdItem;
        private K3ParameterFloat m_velCmd;
        private K3ParameterStatus m_VelCommandStatus;

        private K3ParameterMonitor m_monitorVelError;
        private K3ListViewItem m_velErrorItem;
        private K3ParameterFloat m_velError;
        private K3ParameterStatus m_VelErrorStatus;

        private K3ParameterMonitor m_monitorVelLimited;
        private K3ListViewItem m_VelLimitedItem;
        private K3ParameterBool m_VelLimited;
        private K3ParameterStatus m_VelLimitedStatus;

        private K3ParameterMonitor m_monitorIntInhibit;
        private K3ListViewItem m_IntInhibitItem;
        private K3ParameterBool m_IntInhibit;
        private K3ParameterStatus m_IntInhibitStatus;

        private K3ParameterMonitor m_monitorCurCmd;
        private K3ListViewItem m_curCmdItem;
        private K3ParameterFloat m_curCmd;
        private K3ParameterStatus m_CurCmdStatus;

        private K3ParameterMonitor m_monitorCurFeedback;
        private K3ListViewItem m_curFeedbackItem;
        private K3ParameterFloat m_curFeedback;
        private K3ParameterStatus m_CurFeedbackStatus;

        private K3ParameterMonitor m_monitorCurU;
        private K3ListViewItem m_CurUItem;
        private K3ParameterFloat m_CurU;
        private K3ParameterStatus m_CurUStatus;

        private K3ParameterMonitor m_monitorCurV;
        private K3ListViewItem m_CurVItem;
        private K3ParameterFloat m_CurV;
        private K3ParameterStatus m_CurVStatus;

        private K3ParameterMonitor m_monitorCurW;
        private K3ListViewItem m_CurWItem;
        private K3ParameterFloat m_CurW;
        private K3ParameterStatus m_CurWStatus;

        private K3ParameterMonitor m_monitorCurLimited;
        private K3ListViewItem m_CurLimitedItem;
        private K3ParameterBool m_CurLimited;
        private K3ParameterStatus m_CurLimitedStatus;

        private K3ParameterMonitor m_monitorCurLimitNeg;
        private K3ListViewItem m_CurLimitNegItem;
        private K3ParameterBool m_CurLimitNeg;
        private K3ParameterStatus m_CurLimitNegStatus;

        private K3ParameterMonitor m_monitorCurLimitPos;
        private K3ListViewItem m_CurLimitPosItem;
        private K3ParameterBool m_CurLimitPos;
        private K3ParameterStatus m_CurLimitPosStatus;


        private K3ParameterMonitor m_monitorHallStateS1;
        private K3ListViewItem m_HallStateS1Item;
        private K3ParameterBool m_HallStateS1;
        private K3ParameterStatus m_HallStateS1Status;

        private K3ParameterMonitor m_monitorHallStateS2;
        private K3ListViewItem m_HallStateS2Item;
        private K3ParameterBool m_HallStateS2;
        private K3ParameterStatus m_HallStateS2Status;

        private K3ParameterMonitor m_monitorHallStateS3;
        private K3ListViewItem m_HallStateS3Item;
        private K3ParameterBool m_HallStateS3;
        private K3ParameterStatus m_HallStateS3Status;

        /// <summary>
        /// One monitor shared by the ten digital input rows and six digital output rows. Those rows
        /// have no monitor field of their own and differ only in the bit index they pass, so
        /// AddDigitalMonitor must run before any of them is built.
        /// </summary>
        private K3ParameterMonitor m_digitalMonitor;
        private K3ListViewItem m_DiInput1StateViewItem;
        private K3ParameterBool m_DiInput1State;
        private K3ParameterStatus m_DiInput1Status;

        private K3ListViewItem m_DiInput2StateViewItem;
        private K3ParameterBool m_DiInput2State;
        private K3ParameterStatus m_DiInput2Status;

        private K3ListViewItem m_DiInput3StateViewItem;
        private K3ParameterBool m_DiInput3State;
        private K3ParameterStatus m_DiInput3Status;

        private K3ListViewItem m_DiInput4StateViewItem;
        private K3ParameterBool m_DiInput4State;
        private K3ParameterStatus m_DiInput4Status;

        private K3ListViewItem m_DiInput5StateViewItem;
        private K3ParameterBool m_DiInput5State;
        private K3ParameterStatus m_DiInput5Status;

        private K3ListViewItem m_DiInput6StateViewItem;
        private K3ParameterBool m_DiInput6State;
        private K3ParameterStatus m_DiInput6Status;

        private K3ListViewItem m_DiInput7StateViewItem;
        private K3ParameterBool m_DiInput7State;
        private K3ParameterStatus m_DiInput7Status;

        private K3ListViewItem m_DiInput8StateViewItem;
        private K3ParameterBool m_DiInput8State;
        private K3ParameterStatus m_DiInput8Status;

        private K3ListViewItem m_DiInput9StateViewItem;
        private K3ParameterBool m_DiInput9State;
        private K3ParameterStatus m_DiInput9Status;

        private K3ListViewItem m_DiInput10StateViewItem;
        private K3ParameterBool m_DiInput10State;
        private K3ParameterStatus m_DiInput10Status;

        private K3ListViewItem m_DoInput1StateViewItem;
        private K3ParameterBool m_DoInput1State;
        private K3ParameterStatus m_DoInput1Status;

        private K3ListViewItem m_DoInput2StateViewItem;
        private K3ParameterBool m_DoInput2State;
        private K3ParameterStatus m_DoInput2Status;

        private K3ListViewItem m_DoInput3StateViewItem;
        private K3ParameterBool m_DoInput3State;
        private K3ParameterStatus m_DoInput3Status;

        private K3ListViewItem m_DoInput4StateViewItem;
        private K3ParameterBool m_DoInput4State;
        private K3ParameterStatus m_DoInput4Status;

        private K3ListViewItem m_DoInput5StateViewItem;
        private K3ParameterBool m_DoInput5State;
        private K3ParameterStatus m_DoInput5Status;

        private K3ListViewItem m_DoInput6StateViewItem;
        private K3ParameterBool m_DoInput6State;
        private K3ParameterStatus m_DoInput6Status;


        private K3ParameterMonitor m_MonitorShuntPowerLimitRatio;
        private K3ListViewItem m_ShuntPowerLimitRatioViewItem;
        private K3ParameterFloat m_ShuntPowerLimitRatio;
        private K3ParameterStatus m_ShuntPowerLimitRatioStatus;

        private K3ParameterMonitor m_MonitorInstShuntPower;
        private K3ListViewItem m_InstShuntPowerViewItem;
        private K3ParameterFloat m_InstShuntPower;
        private K3ParameterStatus m_InstShuntPowerStatus;


        private K3ParameterMonitor m_monitorPresetSel0;
        private K3ListViewItem m_PresetSel0Item;
        private K3ParameterBool m_PresetSel0;
        private K3ParameterStatus m_PresetSel0Status;
       

        private K3ParameterMonitor m_monitorPresetSel1;
        private K3ListViewItem m_PresetSel1Item;
        private K3ParameterBool m_PresetSel1;
        private K3ParameterStatus m_PresetSel1Status;

        private K3ParameterMonitor m_monitorPresetSel2;
        private K3ListViewItem m_PresetSel2Item;
        private K3ParameterBool m_PresetSel2;
        private K3ParameterStatus m_PresetSel2Status;

        private K3ParameterMonitor m_monitorPresetDirection;
        private K3ListViewItem m_PresetDirectionItem;
        private K3ParameterBool m_PresetDirection;
        private K3ParameterStatus m_PresetDirectionStatus;

        /// <summary>
        /// Both index monitors use the same monitor address and differ only in item type. The input
        /// monitor backs twelve homing and indexing rows and the output monitor backs ten, so
        /// AddIndexMonitor must run before AddHomingGroup and AddIndexingGroup.
        /// </summary>
        private K3ParameterMonitor m_monitorIndexInput;
        private K3ParameterMonitor m_monitorIndexOutput;
        private K3ListViewItem m_homeSensorViewItem;
        private K3ParameterBool m_homeSensor;
        private K3ParameterStatus m_homeSensorStatus;

        private K3ListViewItem m_startHomingViewItem;
        private K3ParameterBool m_startHoming;
        private K3ParameterStatus m_startHomingStatus;

        private K3ListViewItem m_stopHomingViewItem;
        private K3ParameterBool m_stopHoming;
        private K3ParameterStatus m_stopHomingStatus;

        private K3ListViewItem m_axisHomedViewItem;
        private K3ParameterBool m_axisHomed;
        private K3ParameterStatus m_axisHomedStatus;

        private K3ListViewItem m_InDwellViewItem;
        private K3ParameterBool m_InDwell;
        private K3ParameterStatus m_InDwellStatus;

        private K3ListViewItem m_InMotionViewItem;
        private K3ParameterBool m_InMotion;
        private K3ParameterStatus m_InMotionStatus;

        private K3ListViewItem m_PauseIndexViewItem;
        private K3ParameterBool m_PauseIndex;
        private K3ParameterStatus m_PauseIndexStatus;

        private K3ListViewItem m_StartIndexingViewItem;
        private K3ParameterBool m_StartIndexing;
        private K3ParameterStatus m_StartIndexingStatus;

        private K3ListViewItem m_StopIndexingViewItem;
        private K3ParameterBool m_StopIndexing;
        private K3ParameterStatus m_StopIndexingStatus;

        private K3ListViewItem m_EndSequenceViewItem;
        private K3ParameterBool m_EndSequence;
        private K3ParameterStatus m_EndSequenceStatus;

        private K3ListViewItem m_Index0InputViewItem;
        private K3ParameterBool m_Index0Input;
        private K3ParameterStatus m_Index0InputStatus;

        private K3ListViewItem m_Index1InputViewItem;
        private K3ParameterBool m_Index1Input;
        private K3ParameterStatus m_Index1InputStatus;

        private K3ListViewItem m_Index2InputViewItem;
        private K3ParameterBool m_Index2Input;
        private K3ParameterStatus m_Index2InputStatus;

        private K3ListViewItem m_Index3InputViewItem;
        private K3ParameterBool m_Index3Input;
        private K3ParameterStatus m_Index3InputStatus;

        private K3ListViewItem m_Index4InputViewItem;
        private K3ParameterBool m_Index4Input;
        private K3ParameterStatus m_Index4InputStatus;

        private K3ListViewItem m_Index5InputViewItem;
        private K3ParameterBool m_Index5Input;
        private K3ParameterStatus m_Index5InputStatus;

        private K3ListViewItem m_Index0OutputViewItem;
        private K3ParameterBool m_Index0Output;
        private K3ParameterStatus m_Index0OutputStatus;

        private K3ListViewItem m_Index1OutputViewItem;
        private K3ParameterBool m_Index1Output;
        private K3ParameterStatus m_Index1OutputStatus;

        private K3ListViewItem m_Index2OutputViewItem;
        private K3ParameterBool m_Index2Output;
        private K3ParameterStatus m_Index2OutputStatus;

        private K3ListViewItem m_Index3OutputViewItem;
        private K3ParameterBool m_Index3Output;
        private K3ParameterStatus m_Index3OutputStatus;

        private K3ListViewItem m_Index4OutputViewItem;
        private K3ParameterBool m_Index4Output;
        private K3ParameterStatus m_Index4OutputStatus;
   
        private K3ListViewItem m_Index5OutputViewItem;
        private K3ParameterBool m_Index5Output;
        private K3ParameterStatus m_Index5OutputStatus;

    
        /// <summary>
        /// Motor data: each setting has a row and a read-only parameter at a fixed K3ParamAddr
        /// address, with no monitor. SetMotorParameterValue hands these parameter objects to a
        /// MotorObject.
        /// </summary>
        private K3ListViewItem m_motorFlagViewItem;
        private K3ParameterEnum m_motorFlag;

        private K3ListViewItem m_motorTypeViewItem;
        private K3ParameterEnum m_motorType;

        private K3ListViewItem m_torqueConstantViewItem;
        private K3ParameterFloat m_torqueConstant;

        private K3ListViewItem m_inertiaViewItem;
        private K3ParameterFloat m_inertia;

        private K3ListViewItem m_polesRevViewItem;
        private K3ParameterFloat m_polesRev;

        private K3ListViewItem m_forceConstantViewItem;
        private K3ParameterFloat m_forceConstant;

        private K3ListViewItem m_massViewItem;
        private K3ParameterFloat m_mass;

        private K3ListViewItem m_elecCycleViewItem;
        private K3ParameterFloat m_elecCycle;

        private K3ListViewItem m_integralLimitsViewItem;
        private K3ParameterEnum m_integralLimits;

        private K3ListViewItem m_ratedVoltViewItem;
        private K3ParameterFloat m_ratedVolt;

        private K3ListViewItem m_resistanceViewItem;
        private K3ParameterFloat m_resistance;

        private K3ListViewItem m_inductanceViewItem;
        private K3ParameterFloat m_inductance;

        private K3ListViewItem m_maxRotarySpeedViewItem;
        private K3ParameterFloat m_maxRotarySpeed;

        private K3ListViewItem m_maxLinearSpeedViewItem;
        private K3ParameterFloat m_maxLinearSpeed;

        private K3ListViewItem m_intermittentCurViewItem;
        private K3ParameterFloat m_intermittentCur;

        private K3ListViewItem m_continuousCurViewItem;
        private K3ParameterFloat m_continuousCur;

	    private K3ListViewItem m_encoderTypeViewItem;
        private K3ParameterEnum m_encoderType;

        private K3ListViewItem m_commutationTypeViewItem;
        private K3ParameterEnum m_commutationType;

        private K3ListViewItem m_sinusoidalStartupViewItem;
        private K3ParameterEnum m_sinusoidalStartup;

        private K3ListViewItem m_hallInOffsetViewItem;
        private K3ParameterFloat m_hallInOffset;

        private K3ListViewItem m_linesRevolutionViewItem;
        private K3ParameterFloat m_linesRevolution;

        private K3ListViewItem m_linesMeterViewItem;
        private K3ParameterFloat m_linesMeter;

        private K3ListViewItem m_integralThermViewItem;
        private K3ParameterEnum m_integralTherm;

        private K3ListViewItem m_swProtectionViewItem;
        private K3ParameterEnum m_swProtection;

        private K3ListViewItem m_rthWeViewItem;
        private K3ParameterFloat m_rthWe;

        private K3ListViewItem m_cthWeViewItem;
        private K3ParameterFloat m_cthWe;

        private K3ListViewItem m_rthWaViewItem;
        private K3ParameterFloat m_rthWa;

        private K3ListViewItem m_cthWaViewItem;
        private K3ParameterFloat m_cthWa;


        /// <summary>
        /// Groups kept for the public accessors, ShowALLMotorParameters and SetupStatus overrides;
        /// they stay null until AddStatus runs. The hall, power and preset groups are locals and
        /// live only in m_k3Status.
        /// </summary>
        private K3ParameterGroup driveStatusGroup;
        private K3ParameterGroup positionSignalsGroup;
        private K3ParameterGroup velLoopGroup;
        private K3ParameterGroup curLoopGroup;
	    private K3ParameterGroup homingGroup;
        private K3ParameterGroup indexingGroup;
        private K3ParameterGroup diOutputsGroup;
        private K3ParameterGroup diInputsGroup;
        private K3ParameterGroup general;
        private K3ParameterGroup electGroup;
        private K3ParameterGroup RatingsGroup;
        private K3ParameterGroup FeedbackGroup;
        private K3ParameterGroup ThermalGroup;

        #endregion

        /// <summary>
        /// Designer component container. InitializeComponent never assigns it, so it stays null and
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public int PageIndex
        {
            get { return m_pageIndex; }
            set { m_pageIndex = value; }
        }

        /// <summary>
        /// Null on a page built with the parameterless constructor.
        /// </summary>
        public K3ConfigurationWizard ParentWizardsForm
        {
            get { return m_parentWizardsForm; }
        }
        /// <summary>
        /// Returns the list object itself rather than a copy, so anything a caller adds is walked
        /// by UpdateAllParams, UpdateParamUnit and UpdateParamUnitScale.
        /// </summary>
        public List<K3Parameter> K3Params
        {
            get { return m_k3Paramters; }
        }

        /// <summary>
        /// Returns the status list object itself, the same list the monitor thread iterates.
        /// </summary>
        public List<K3Parameter> K3Statuses
        {
            get { return m_k3Status; }
        }

        public bool IsUpdate
        {
            get { return m_isUpdate; }
            set { m_isUpdate = value; }
        }

        /// <summary>
        /// Builds only the controls. The lists, the parent wizard and both list views' ParentPage
        /// stay null, so a page made this way cannot run AddStatus or any device method, since they
        /// all go through ParentWizardsForm or the lists.
        /// </summary>
        public K3Page()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Placeholder row given by ref to every K3ParameterMonitor in place of a row from
        /// AddStatusListView; it is never added to a list view here. As a field initializer it
        /// exists before either constructor body runs.
        /// </summary>
        private K3ListViewItem m_emptyViewItem = new K3ListViewItem(0, "", "", false);
        /// <summary>
        /// Runtime constructor. It lays out the controls, wires both list views back to this page
        /// and creates the empty lists; AddStatus or AddParameters must still be called to fill
        /// them.
        /// </summary>
        public K3Page(K3ConfigurationWizard parentForm)
        {
            InitializeComponent();

            // These settings must follow InitializeComponent, which sets ParentPage to null and
            // IsStatusList to false on both list views. Only the status view is switched to status
            // mode.
            m_k3StatusListView.ParentPage = this;
            m_k3StatusListView.SetListViewName(My.Resources.Resources.Status);
            m_k3StatusListView.IsStatusList = true;

            m_K3ParamListView.ParentPage = this;
            
            // Fresh lists per page; every later method that walks them assumes they are non-null.
            m_k3Paramters = new List<K3Parameter>();
            m_k3Status = new List<K3Parameter>();
            m_parentWizardsForm = parentForm;
            m_isUpdate = false;

        }

        /// <summary>
        /// Maps a monitor address to the address its value parameter reads. The distance from
        /// MONITOR_DATA is doubled and the two status-list offsets are added. For example, a
        /// monitorAdr 3 above MONITOR_DATA gives MONITOR_DATA + 6 + OFFSET_STATUS_LIST +
        /// STATUS_VALUE_OFFSET, and monitorAdr equal to MONITOR_DATA gives MONITOR_DATA plus the
        /// two offsets. Every live value parameter in this file passes the same monitorValue here,
        /// so they all get one address. They differ only in their monitor's item type and, for
        /// flags, the bit index.
        /// </summary>
        private int CalMonitorValAdr(int monitorAdr)
        {
            return KConstantHelper.MONITOR_DATA + (monitorAdr - KConstantHelper.MONITOR_DATA)*2 + KConstantHelper.OFFSET_STATUS_LIST + KConstantHelper.STATUS_VALUE_OFFSET;
        }
        /// <summary>
        /// Public accessors like this one replace only the paired status object. The private
        /// monitor, row and value fields it was built from keep their old references.
        /// </summary>
        public K3ParameterStatus StatusACmdVel
        {
            get { return m_ACmdVelStatus; }
            set { m_ACmdVelStatus = value; }
        }

        /// <summary>
        /// Builds the analog velocity command row. The row must exist before the value parameter,
        /// because the parameter receives the row field by ref and would otherwise get null. The
        /// status pairing comes last because it needs both the monitor and the value. The same four
        /// steps repeat in each Add...Status method below that creates its own monitor.
        /// </summary>
        private void AddAnalogCmdVelStatus(K3ParameterGroup group, int monitorValue)
        {
            m_MonitorACmdVel = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.ANALOG_CMD_VELOCITY, ref m_emptyViewItem, ParamUnitType.FixUnit);
            AddStatusListView(ref m_ACmdVelViewItem, My.Resources.Resources.AnalogComdVelocity, My.Resources.Resources.Volts, 0);
            // Factor 100 and the 64-bit register size go to K3ParameterFloat. As a FixUnit row it
            // gets no immediate UpdateParamUnitScale call, unlike the PositionUnit and
            // VelocityUnit rows further down.
            m_ACmdVel = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_ACmdVelViewItem, 100, ParamUnitType.FixUnit);
            m_ACmdVelStatus = new K3ParameterStatus(m_MonitorACmdVel, m_ACmdVel);
            group.AddMemberItem(m_ACmdVelStatus);

        }

        public K3ParameterStatus StatusACmdCurl
        {
            get { return m_ACmdCurStatus; }
            set { m_ACmdCurStatus = value; }
        }

        /// <summary>
        /// Same as the velocity command row but with item type ANALOG_CMD_CURRENT. Its value
        /// parameter gets the identical address from CalMonitorValAdr.
        /// </summary>
        private void AddAnalogCmdCurStatus(K3ParameterGroup group, int monitorValue)
        {
            m_MonitorACmdCur = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.ANALOG_CMD_CURRENT, ref m_emptyViewItem, ParamUnitType.FixUnit);
            AddStatusListView(ref m_ACmdCurViewItem, My.Resources.Resources.AnalogComdCurrent, My.Resources.Resources.Volts, 0);
            m_ACmdCur = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_ACmdCurViewItem, 100, ParamUnitType.FixUnit);
            m_ACmdCurStatus = new K3ParameterStatus(m_MonitorACmdCur, m_ACmdCur);
            group.AddMemberItem(m_ACmdCurStatus);
        }

        public K3ParameterStatus StatusBusVoltage
        {
            get { return m_BusVoltageStatus; }
            set { m_BusVoltageStatus = value; }
        }

        /// <summary>
        /// Bus voltage uses factor 1 where the two analog command rows use 100, with the same Volts
        /// label and the same value address.
        /// </summary>
        private void AddBusVoltageStatus(K3ParameterGroup group, int monitorValue)
        {
            m_MonitorBusVoltage = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BUS_VOLTAGE, ref m_emptyViewItem, ParamUnitType.FixUnit);
            AddStatusListView(ref m_BusVoltageViewItem, My.Resources.Resources.BusVoltage, My.Resources.Resources.Volts, 0);
            m_BusVoltage = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_BusVoltageViewItem, 1, ParamUnitType.FixUnit);
            m_BusVoltageStatus = new K3ParameterStatus(m_MonitorBusVoltage, m_BusVoltage);
            group.AddMemberItem(m_BusVoltageStatus);
        }

        public K3ParameterStatus StatusCommutationAngle
        {
            get { return m_CommutationAngleStatus; }
            set { m_CommutationAngleStatus = value; }
        }

        /// <summary>
        /// The commutation and mechanical angle rows both use factor 10 and the degrees label. They
        /// differ only in item type, COMM_ANGLE versus FEEDBACK_ANGLE.
        /// </summary>
        private void AddCommutationAngleStatus(K3ParameterGroup group, int monitorValue)
        {
            m_MonitorCommutationAngle = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.COMM_ANGLE, ref m_emptyViewItem, ParamUnitType.FixUnit);
            AddStatusListView(ref m_CommutationAngleViewItem, My.Resources.Resources.CommutationAngle, My.Resources.Resources.degrees, 0);
            m_CommutationAngle = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_CommutationAngleViewItem, 10, ParamUnitType.FixUnit);
            m_CommutationAngleStatus = new K3ParameterStatus(m_MonitorCommutationAngle, m_CommutationAngle);
            group.AddMemberItem(m_CommutationAngleStatus);
        }

        public K3ParameterStatus StatusMechanicalAngle
        {
            get { return m_MechanicalAngleStatus; }
            set { m_MechanicalAngleStatus = value; }
        }

        private void AddMechanicalAngleStatus(K3ParameterGroup group, int monitorValue)
        {
            m_MonitorMechanicalAngle = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.FEEDBACK_ANGLE, ref m_emptyViewItem, ParamUnitType.FixUnit);
            AddStatusListView(ref m_MechanicalAngleViewItem, My.Resources.Resources.MechanicalAngle, My.Resources.Resources.degrees, 0);
            m_MechanicalAngle = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_MechanicalAngleViewItem, 10, ParamUnitType.FixUnit);
            m_MechanicalAngleStatus = new K3ParameterStatus(m_MonitorMechanicalAngle, m_MechanicalAngle);
            group.AddMemberItem(m_MechanicalAngleStatus);
        }

        public K3ParameterStatus StatusAbsolute
        {
            get { return m_AbsoluteStatus; }
            set { m_AbsoluteStatus = value; }
        }

        /// <summary>
        /// Absolute rotations. The monitor is built with NoUnit, while the value parameter is
        /// FixUnit with factor 1 and the revolutions label.
        /// </summary>
        private void AddAbsoluteStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorAbsolute = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.TOTAL_FEEDBACK_POS, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_AbsoluteItem, My.Resources.Resources.AbsoluteRotations,My.Resources.Resources.Revs , 0);
            m_Absolute = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_AbsoluteItem, 1, ParamUnitType.FixUnit);
            m_AbsoluteStatus = new K3ParameterStatus(m_monitorAbsolute, m_Absolute);
            group.AddMemberItem(m_AbsoluteStatus);
        }

        /// <summary>
        /// Fault row. It is an enum read straight from STATUS_LIST + FAULT_STATUS rather than
        /// through a monitor, so the enum itself is the group member. Its control type is 1, like
        /// the other enums and the drive-status flags.
        /// </summary>
        private void AddWarningStatus(K3ParameterGroup group)
        {
            AddStatusListView(ref m_WarningItem, My.Resources.Resources.Warning, "", 1);
            m_Warning = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, KConstantHelper.STATUS_LIST + (int)MonitorItemType.FAULT_STATUS, 0, 0, ParamAccessType.ReadOnly, ref m_WarningItem, ParamUnitType.NoUnit);
            // Value 0 maps to the no-fault label, and each later entry maps one KConstantHelper
            // fault code to its resource string. Adding a code therefore needs both a constant and
            // a resource entry.
            m_Warning.AddEnumItem(My.Resources.Resources.NoFaultWarning, 0);
            m_Warning.AddEnumItem(My.Resources.Resources.BAT, KConstantHelper.ISN_BAT);
            m_Warning.AddEnumItem(My.Resources.Resources.CNT, KConstantHelper.ISN_CNT);
            m_Warning.AddEnumItem(My.Resources.Resources.PRE, KConstantHelper.ISN_PRE);
            m_Warning.AddEnumItem(My.Resources.Resources.OCC, KConstantHelper.ISN_OCC);
            m_Warning.AddEnumItem(My.Resources.Resources.OSC, KConstantHelper.ISN_OSC);
            m_Warning.AddEnumItem(My.Resources.Resources.PIN, KConstantHelper.ISN_PIN);
            m_Warning.AddEnumItem(My.Resources.Resources.CAP, KConstantHelper.ISN_CAP);
            m_Warning.AddEnumItem(My.Resources.Resources.MTROT, KConstantHelper.ISN_MTROT);
            m_Warning.AddEnumItem(My.Resources.Resources.IPMFT, KConstantHelper.ISN_IPFT);
            m_Warning.AddEnumItem(My.Resources.Resources.UDVTG, KConstantHelper.ISN_UDVTG);
            m_Warning.AddEnumItem(My.Resources.Resources.OVVTG, KConstantHelper.ISN_OVVTG);
            m_Warning.AddEnumItem(My.Resources.Resources.HFAIL, KConstantHelper.ISN_HFAIL);
            m_Warning.AddEnumItem(My.Resources.Resources.OVSPD, KConstantHelper.ISN_OVSPD);
            m_Warning.AddEnumItem(My.Resources.Resources.POSER, KConstantHelper.ISN_POSER);
            m_Warning.AddEnumItem(My.Resources.Resources.CONOL, KConstantHelper.ISN_CONOL);
            m_Warning.AddEnumItem(My.Resources.Resources.DRVOL, KConstantHelper.ISN_DRVOL);
            m_Warning.AddEnumItem(My.Resources.Resources.SENSR, KConstantHelper.ISN_SENSR);
            m_Warning.AddEnumItem(My.Resources.Resources.NOTHM, KConstantHelper.ISN_NOTHM);
            m_Warning.AddEnumItem(My.Resources.Resources.ENCDE, KConstantHelper.ISN_ENCDE);
            m_Warning.AddEnumItem(My.Resources.Resources.ENCOP, KConstantHelper.ISN_ENCOP);
            m_Warning.AddEnumItem(My.Resources.Resources.ENCPE, KConstantHelper.ISN_ENCPE);
            m_Warning.AddEnumItem(My.Resources.Resources.DRVOT, KConstantHelper.ISN_DRVOT);
            m_Warning.AddEnumItem(My.Resources.Resources.ACOFF, KConstantHelper.ISN_ACOFF);
            m_Warning.AddEnumItem(My.Resources.Resources.PINIT, KConstantHelper.ISN_PINIT);
            m_Warning.AddEnumItem(My.Resources.Resources.OFSET, KConstantHelper.ISN_OFSET);
            m_Warning.AddEnumItem(My.Resources.Resources.CHSUM, KConstantHelper.ISN_CHSUM);
            m_Warning.AddEnumItem(My.Resources.Resources.CPUFT, KConstantHelper.ISN_CPUFT);
            m_Warning.AddEnumItem(My.Resources.Resources.HWARE, KConstantHelper.ISN_HWARE);
            m_Warning.AddEnumItem(My.Resources.Resources.RANGE, KConstantHelper.ISN_RANGE);
            m_Warning.AddEnumItem(My.Resources.Resources.DINIT, KConstantHelper.ISN_DINIT);
            m_Warning.AddEnumItem(My.Resources.Resources.SHTOL, KConstantHelper.ISN_SHTOL);
            m_Warning.AddEnumItem(My.Resources.Resources.SHTOC, KConstantHelper.ISN_SHTOC);
            m_Warning.AddEnumItem(My.Resources.Resources.ABSBE, KConstantHelper.ISN_ABSBE);
            m_Warning.AddEnumItem(My.Resources.Resources.ABSOS, KConstantHelper.ISN_ABSOS);
            m_Warning.AddEnumItem(My.Resources.Resources.ABSCT, KConstantHelper.ISN_ABSCT);
            m_Warning.AddEnumItem(My.Resources.Resources.ENCCT, KConstantHelper.ISN_ENCCT);
            m_Warning.AddEnumItem(My.Resources.Resources.DSETUP, KConstantHelper.ISN_DSETUP);
            m_Warning.AddEnumItem(My.Resources.Resources.CABLE, KConstantHelper.ISN_CABLE);
            m_Warning.AddEnumItem(My.Resources.Resources.INSOL, KConstantHelper.ISN_INSOL);
            m_Warning.AddEnumItem(My.Resources.Resources.MATCH, KConstantHelper.ISN_MATCH);
            m_Warning.AddEnumItem(My.Resources.Resources.PWROL, KConstantHelper.ISN_PWROL);
            m_Warning.AddEnumItem(My.Resources.Resources.ENCTP, KConstantHelper.ISN_ENCTP);
            m_Warning.AddEnumItem(My.Resources.Resources.ENCCE, KConstantHelper.ISN_ENCCE);
            m_Warning.AddEnumItem(My.Resources.Resources.SERCE, KConstantHelper.ISN_SERCE);
            m_Warning.AddEnumItem(My.Resources.Resources.CDFRE, KConstantHelper.ISN_CDFRE);
            m_Warning.AddEnumItem(My.Resources.Resources.ESTOP, KConstantHelper.ISN_ESTOP);
            m_Warning.AddEnumItem(My.Resources.Resources.IRANG, KConstantHelper.ISN_IRANG);
            m_Warning.AddEnumItem(My.Resources.Resources.OVCUR, KConstantHelper.ISN_OVCUR);
            group.AddMemberItem(m_Warning);
        }

        public K3ParameterStatus StatusMotorTemperature
        {
            get { return m_MotorTemperatureStatus; }
            set { m_MotorTemperatureStatus = value; }
        }

        /// <summary>
        /// Motor temperature and, below it, drive utilization use factor 1 and the percent label,
        /// and neither is rescaled after creation.
        /// </summary>
        private void AddMotorTemperatureStatus(K3ParameterGroup group, int monitorValue)
        {
            m_MonitorMotorTemperature = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.MOTOR_TEMPERATURE, ref m_emptyViewItem, ParamUnitType.FixUnit);
            AddStatusListView(ref m_MotorTemperatureViewItem, My.Resources.Resources.MotorTemp, My.Resources.Resources.Perc, 0);
            m_MotorTemperature = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_MotorTemperatureViewItem, 1, ParamUnitType.FixUnit);
            m_MotorTemperatureStatus = new K3ParameterStatus(m_MonitorMotorTemperature, m_MotorTemperature);
            group.AddMemberItem(m_MotorTemperatureStatus);
        }

        public K3ParameterStatus StatusDriveUtilization
        {
            get { return m_DriveUtilizationStatus; }
            set { m_DriveUtilizationStatus = value; }
        }

        private void AddDriveUtilizationStatus(K3ParameterGroup group, int monitorValue)
        {
            m_MonitorDriveUtilization = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.DRIVE_UTILIZATION, ref m_emptyViewItem, ParamUnitType.FixUnit);
            AddStatusListView(ref m_DriveUtilizationViewItem, My.Resources.Resources.DriveUtilization, My.Resources.Resources.Perc, 0);         
            m_DriveUtilization = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_DriveUtilizationViewItem, 1, ParamUnitType.FixUnit);
            m_DriveUtilizationStatus = new K3ParameterStatus(m_MonitorDriveUtilization, m_DriveUtilization);
            group.AddMemberItem(m_DriveUtilizationStatus);

        }
        

        /// <summary>
        /// Operation mode row. It is an enum read from STATUS_LIST + OP_MODE_STATUS with eleven
        /// labelled codes, built like the fault row without a monitor or status pairing.
        /// </summary>
        private void AddCurrentOperationModes(K3ParameterGroup group)
        {
            AddStatusListView(ref m_CurOpModeViewItem, My.Resources.Resources.CurrentOperationModes, "", 1);
            m_CurOpMode = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, KConstantHelper.STATUS_LIST+(int)MonitorItemType.OP_MODE_STATUS, 0, 0, ParamAccessType.ReadOnly, ref m_CurOpModeViewItem, ParamUnitType.NoUnit);
            m_CurOpMode.AddEnumItem(My.Resources.Resources.FollowerNone, KConstantHelper.ISN_FOLLOW_NONE);
            m_CurOpMode.AddEnumItem(My.Resources.Resources.AnalogVelocityInputNone, KConstantHelper.ISN_ANALOG_VEL_NONE);
            m_CurOpMode.AddEnumItem(My.Resources.Resources.AnalogCurrentInputNone, KConstantHelper.ISN_ANALOG_CUR_NONE);
            m_CurOpMode.AddEnumItem(My.Resources.Resources.AnalogVelocityInputFollower, KConstantHelper.ISN_ANALOG_VEL_FOLLOW);
            m_CurOpMode.AddEnumItem(My.Resources.Resources.AnalogCurInFollower, KConstantHelper.ISN_ANALOG_CUR_FOLLOW);
            m_CurOpMode.AddEnumItem(My.Resources.Resources.AnalogCurInAnalogVel, KConstantHelper.ISN_ANALOG_CUR_VEL);
            m_CurOpMode.AddEnumItem(My.Resources.Resources.PresetVelocityNone, KConstantHelper.ISN_PRESET_VEL_NONE);
            m_CurOpMode.AddEnumItem(My.Resources.Resources.PresetVelocityFollower, KConstantHelper.ISN_PRESET_VEL_FOLLOW);
            m_CurOpMode.AddEnumItem(My.Resources.Resources.PresetVelAnalogVel, KConstantHelper.ISN_PRESET_VEL_VEL);
            m_CurOpMode.AddEnumItem(My.Resources.Resources.PresetVelAnalogCur, KConstantHelper.ISN_PRESET_VEL_CUR);

            m_CurOpMode.AddEnumItem(My.Resources.Resources.IndexingNone, KConstantHelper.ISN_INDEX_NONE);
            group.AddMemberItem(m_CurOpMode);
        }

        public K3ParameterStatus StatusBrake
        {
            get { return m_BrakeStatus; }
            set { m_BrakeStatus = value; }
        }

        /// <summary>
        /// Brake flag. K3ParameterBool takes no size, access or factor arguments, only the address,
        /// the row and the bit constant BOATTR_BRAKE; the monitor uses item type BOATTRabit.
        /// </summary>
        private void AddBrakeStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorBrake = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTRabit, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_BrakeItem, My.Resources.Resources.Brake, "", 1);
            m_Brake = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_BrakeItem, KConstantHelper.BOATTR_BRAKE);
            m_BrakeStatus = new K3ParameterStatus(m_monitorBrake, m_Brake);
            group.AddMemberItem(m_BrakeStatus);
        }
        public K3ParameterStatus StatusFeedbackPos
        {
            get { return m_FeedbackPosStatus; }
            set { m_FeedbackPosStatus = value; }
        }

        /// <summary>
        /// Feedback position is PositionUnit with an empty unit label. UpdateParamUnitScale is
        /// called at once with the wizard rather than waiting for the page-wide
        /// UpdateParamUnitScale.
        /// </summary>
        private void AddFeedbackPosStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorFeedbackPos = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.FEEDBACK_POS, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_FeedbackPosItem, My.Resources.Resources.MotorFeedbackPosition, "", 0);
            m_FeedbackPos = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_FeedbackPosItem, 1, ParamUnitType.PositionUnit);
            m_FeedbackPos.UpdateParamUnitScale(ParentWizardsForm);
            m_FeedbackPosStatus = new K3ParameterStatus(m_monitorFeedbackPos, m_FeedbackPos);
            group.AddMemberItem(m_FeedbackPosStatus);
        }

        public K3ParameterStatus StatusMasterPos
        {
            get { return m_masterPosStatus; }
            set { m_masterPosStatus = value; }
        }

        /// <summary>
        /// Master position is also PositionUnit and rescaled at once, but it starts with the Counts
        /// label instead of an empty one.
        /// </summary>
        private void AddMasterPositionStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorMasterPos = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.MASTER_POS, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_masterPosItem, My.Resources.Resources.MasterPositio, My.Resources.Resources.Counts, 0);
            m_masterPos = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_masterPosItem, 1, ParamUnitType.PositionUnit);
            m_masterPos.UpdateParamUnitScale(ParentWizardsForm);
            m_masterPosStatus = new K3ParameterStatus(m_monitorMasterPos, m_masterPos);
            group.AddMemberItem(m_masterPosStatus);
        }

        public K3ParameterStatus StatusFollowerPos
        {
            get { return m_followerPosStatus; }
            set { m_followerPosStatus = value; }
        }

        /// <summary>
        /// Follower position mirrors feedback position: PositionUnit, empty label and an immediate
        /// UpdateParamUnitScale call.
        /// </summary>
        private void AddFollowerPositionStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorFollowerPos = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.FOLLOWER_POS, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_followerPosItem, My.Resources.Resources.FollowerPosition, "", 0);
            m_followerPos = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_followerPosItem, 1, ParamUnitType.PositionUnit);
            m_followerPos.UpdateParamUnitScale(ParentWizardsForm);
            m_followerPosStatus = new K3ParameterStatus(m_monitorFollowerPos, m_followerPos);
            group.AddMemberItem(m_followerPosStatus);
        }

        public K3ParameterStatus StatusPositionError
        {
            get { return m_PositionErrorStatus; }
            set { m_PositionErrorStatus = value; }
        }

        /// <summary>
        /// Position error follows the same PositionUnit pattern as the other position rows, with
        /// item type POSITION_ERROR.
        /// </summary>
        private void AddPositionErrorStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorPosError = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.POSITION_ERROR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_PosErrorItem, My.Resources.Resources.PositionError, "", 0);
            m_PosError = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_PosErrorItem, 1, ParamUnitType.PositionUnit);
            m_PosError.UpdateParamUnitScale(ParentWizardsForm);
            m_PositionErrorStatus = new K3ParameterStatus(m_monitorPosError, m_PosError);
            group.AddMemberItem(m_PositionErrorStatus);
        }

        public K3ParameterStatus StatusPosCmdFreg
        {
            get { return m_PosCmdFregStatus; }
            set { m_PosCmdFregStatus = value; }
        }

        /// <summary>
        /// Command count frequency is FixUnit with factor 10 and the kilo-counts-per-second label,
        /// so, unlike the position rows, it gets no immediate UpdateParamUnitScale call.
        /// </summary>
        private void AddPosCmdCountFreqStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorPosCmdFreq = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.POS_CMD_COUNT_FREQ, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_PosCmdFregItem, My.Resources.Resources.PositionCmdCountFreq, My.Resources.Resources.KilloCountsPerSec, 0);
            m_PosCmdFreg = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_PosCmdFregItem, 10, ParamUnitType.FixUnit);
            m_PosCmdFregStatus = new K3ParameterStatus(m_monitorPosCmdFreq, m_PosCmdFreg);
            group.AddMemberItem(m_PosCmdFregStatus);
        }

        public K3ParameterStatus StatusNegOvertravel
        {
            get { return m_NegOvertravelStatus; }
            set { m_NegOvertravelStatus = value; }
        }

        /// <summary>
        /// Negative overtravel. The monitor item type is BOATTR_POSERR and the bit is
        /// BOATTR_NEGERR; K3ParameterBool also gets a trailing true that only the two overtravel
        /// rows pass.
        /// </summary>
        private void AddNegOvertravelStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorNegOvertravel = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTR_POSERR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_NegOvertravelItem, My.Resources.Resources.NegativeOvertravel, "", 1);
            m_NegOvertravel = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_NegOvertravelItem, KConstantHelper.BOATTR_NEGERR, true);
            m_NegOvertravelStatus = new K3ParameterStatus(m_monitorNegOvertravel, m_NegOvertravel);
            group.AddMemberItem(m_NegOvertravelStatus);
        }

        public K3ParameterStatus StatusPosOvertravel
        {
            get { return m_PosOvertravelStatus; }
            set { m_PosOvertravelStatus = value; }
        }

        /// <summary>
        /// Positive overtravel uses BOATTR_POSERR both as the monitor item type and as the bit,
        /// plus the same trailing true as negative overtravel.
        /// </summary>
        private void AddPosOvertravelStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorPosOvertravel = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTR_POSERR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_PosOvertravelItem, My.Resources.Resources.PositiveOvertravel, "", 1);
            m_PosOvertravel = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_PosOvertravelItem, KConstantHelper.BOATTR_POSERR, true);
            m_PosOvertravelStatus = new K3ParameterStatus(m_monitorPosOvertravel, m_PosOvertravel);
            group.AddMemberItem(m_PosOvertravelStatus);
        }

        public K3ParameterStatus StatusAbPosValid
        {
            get { return m_AbPosValidStatus; }
            set { m_AbPosValidStatus = value; }
        }

        /// <summary>
        /// Absolute-position-valid flag: monitor item type BOATTRabit, bit BOATTR_ABPOSVALID and no
        /// trailing flag.
        /// </summary>
        private void AddAbsolutePosValidStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorAbPosValid = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTRabit, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_AbPosValidItem, My.Resources.Resources.AbsolutePosValid, "", 1);
            m_AbPosValid = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_AbPosValidItem, KConstantHelper.BOATTR_ABPOSVALID);
            m_AbPosValidStatus = new K3ParameterStatus(m_monitorAbPosValid, m_AbPosValid);
            group.AddMemberItem(m_AbPosValidStatus);
        }

        public K3ParameterStatus StatusWithinNearWin
        {
            get { return m_WithinNearWinStatus; }
            set { m_WithinNearWinStatus = value; }
        }

        /// <summary>
        /// Near-window flag, built the same way as the absolute-valid flag but with bit
        /// BOATTR_WITHINNEARWIN.
        /// </summary>
        private void AddWithinNearWinStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorWithinNearWin = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTRabit, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_WithinNearWinItem, My.Resources.Resources.WithinNearWin, "", 1);
            m_WithinNearWin = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_WithinNearWinItem, KConstantHelper.BOATTR_WITHINNEARWIN);
            m_WithinNearWinStatus = new K3ParameterStatus(m_monitorWithinNearWin, m_WithinNearWin);
            group.AddMemberItem(m_WithinNearWinStatus);
        }

        public K3ParameterStatus StatusVelFeedback
        {
            get { return m_VelFeedbackStatus; }
            set { m_VelFeedbackStatus = value; }
        }

        /// <summary>
        /// Velocity feedback is VelocityUnit with an empty label and is rescaled through the wizard
        /// immediately; velocity command and velocity error are handled the same way.
        /// </summary>
        private void AddVelocityFeedbackStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorVelFB = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.VEL_FBACK, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_velFeedbackItem, My.Resources.Resources.VelocityFeedback, "", 0);
            m_velFeedback = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_velFeedbackItem, 1, ParamUnitType.VelocityUnit);
            m_velFeedback.UpdateParamUnitScale(ParentWizardsForm);
            m_VelFeedbackStatus = new K3ParameterStatus(m_monitorVelFB, m_velFeedback);
            group.AddMemberItem(m_VelFeedbackStatus);
        }

        public K3ParameterStatus StatusVelCommand
        {
            get { return m_VelCommandStatus; }
            set { m_VelCommandStatus = value; }
        }

        /// <summary>
        /// Velocity command, item type VEL_COMMAND. The group lists it before feedback because
        /// AddVelcoitySignalsGroup calls it first.
        /// </summary>
        private void AddVelocityCommandStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorVelCmd = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.VEL_COMMAND, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_velCmdItem, My.Resources.Resources.VelocityCmd, "", 0);
            m_velCmd = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_velCmdItem, 1, ParamUnitType.VelocityUnit);
            m_velCmd.UpdateParamUnitScale(ParentWizardsForm);
            m_VelCommandStatus = new K3ParameterStatus(m_monitorVelCmd, m_velCmd);
            group.AddMemberItem(m_VelCommandStatus);
        }

        public K3ParameterStatus StatusVelError
        {
            get { return m_VelErrorStatus; }
            set { m_VelErrorStatus = value; }
        }

        /// <summary>
        /// Velocity error, item type VEL_ERROR, with the same VelocityUnit handling and immediate
        /// rescale.
        /// </summary>
        private void AddVelErrorStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorVelError = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.VEL_ERROR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_velErrorItem, My.Resources.Resources.VelocityError, "", 0);
            m_velError = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_velErrorItem, 1, ParamUnitType.VelocityUnit);
            m_velError.UpdateParamUnitScale(ParentWizardsForm);
            m_VelErrorStatus = new K3ParameterStatus(m_monitorVelError, m_velError);
            group.AddMemberItem(m_VelErrorStatus);
        }

        public K3ParameterStatus StatusVelLimited
        {
            get { return m_VelLimitedStatus; }
            set { m_VelLimitedStatus = value; }
        }

        /// <summary>
        /// Velocity-limited flag: monitor item type BOATTRabit, bit BOATTR_VELLIMITED.
        /// </summary>
        private void AddVelLimitedStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorVelLimited = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTRabit, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_VelLimitedItem, My.Resources.Resources.VelocityLimited, "", 1);
            m_VelLimited = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_VelLimitedItem, KConstantHelper.BOATTR_VELLIMITED);
            m_VelLimitedStatus = new K3ParameterStatus(m_monitorVelLimited, m_VelLimited);
            group.AddMemberItem(m_VelLimitedStatus);

        }

        public K3ParameterStatus StatusIntInhibit
        {
            get { return m_IntInhibitStatus; }
            set { m_IntInhibitStatus = value; }
        }

        /// <summary>
        /// Integrator-inhibit flag with bit BOATTR_INTINHIBIT. Its monitor item type is
        /// BOATTR_POSERR, as for the overtravel, current-limit direction and preset rows.
        /// </summary>
        private void AddIntegratorInhibitStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorIntInhibit = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTR_POSERR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_IntInhibitItem, My.Resources.Resources.IntegratorInhibit, "", 1);
            m_IntInhibit = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_IntInhibitItem, KConstantHelper.BOATTR_INTINHIBIT);
            m_IntInhibitStatus = new K3ParameterStatus(m_monitorIntInhibit, m_IntInhibit);
            group.AddMemberItem(m_IntInhibitStatus);
        }

        public K3ParameterStatus StatusCurCmd
        {
            get { return m_CurCmdStatus; }
            set { m_CurCmdStatus = value; }
        }

        /// <summary>
        /// Current command uses factor 1000 with the Amps label; current feedback and the three
        /// phase currents use the same factor and label.
        /// </summary>
        private void AddCurrentCommandStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorCurCmd = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.CUR_COMMAND, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_curCmdItem, My.Resources.Resources.CurrentCommand, My.Resources.Resources.Amps, 0);
            m_curCmd = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_curCmdItem, 1000, ParamUnitType.FixUnit);
            m_CurCmdStatus = new K3ParameterStatus(m_monitorCurCmd, m_curCmd);
            group.AddMemberItem(m_CurCmdStatus); 
        }

        public K3ParameterStatus StatusCurFeedback
        {
            get { return m_CurFeedbackStatus; }
            set { m_CurFeedbackStatus = value; }
        }

        private void AddCurrentFeedbackStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorCurFeedback = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.CUR_FBACK, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_curFeedbackItem, My.Resources.Resources.CurrentFeedback, My.Resources.Resources.Amps, 0);
            m_curFeedback = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_curFeedbackItem, 1000, ParamUnitType.FixUnit);
            m_CurFeedbackStatus = new K3ParameterStatus(m_monitorCurFeedback, m_curFeedback);
            group.AddMemberItem(m_CurFeedbackStatus); 
        }

        public K3ParameterStatus StatusCurU
        {
            get { return m_CurUStatus; }
            set { m_CurUStatus = value; }
        }

        /// <summary>
        /// Phase U current, item type CUR_U. The V and W rows below differ only in item type and
        /// label.
        /// </summary>
        private void AddCurrentUStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorCurU = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.CUR_U, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_CurUItem, My.Resources.Resources.UPhaseCurrent, My.Resources.Resources.Amps, 0);
            m_CurU = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_CurUItem, 1000, ParamUnitType.FixUnit);
            m_CurUStatus = new K3ParameterStatus(m_monitorCurU, m_CurU);
            group.AddMemberItem(m_CurUStatus);    
        }

        public K3ParameterStatus StatusCurV
        {
            get { return m_CurVStatus; }
            set { m_CurVStatus = value; }
        }

        private void AddCurrentVStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorCurV = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.CUR_V, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_CurVItem, My.Resources.Resources.VPhaseCurrent, My.Resources.Resources.Amps, 0);
            m_CurV = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_CurVItem, 1000, ParamUnitType.FixUnit);
            m_CurVStatus = new K3ParameterStatus(m_monitorCurV, m_CurV);
            group.AddMemberItem(m_CurVStatus);    
        }

        public K3ParameterStatus StatusCurW
        {
            get { return m_CurWStatus; }
            set { m_CurWStatus = value; }
        }

        private void AddCurrentWStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorCurW = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.CUR_W, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_CurWItem, My.Resources.Resources.WPhaseCurrent, My.Resources.Resources.Amps, 0);
            m_CurW = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_CurWItem, 1000, ParamUnitType.FixUnit);
            m_CurWStatus = new K3ParameterStatus(m_monitorCurW, m_CurW);
            group.AddMemberItem(m_CurWStatus);  
        }

        public K3ParameterStatus StatusCurLimited
        {
            get { return m_CurLimitedStatus; }
            set { m_CurLimitedStatus = value; }
        }

        /// <summary>
        /// The current-limited flag uses the BOATTRabit item type, whereas the negative and
        /// positive limit flags below use BOATTR_POSERR.
        /// </summary>
        private void AddCurLimitedStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorCurLimited = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTRabit, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_CurLimitedItem, My.Resources.Resources.CurrentLimited, "", 1);
            m_CurLimited = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_CurLimitedItem, KConstantHelper.BOATTR_CURLIMITED);
            m_CurLimitedStatus = new K3ParameterStatus(m_monitorCurLimited, m_CurLimited);
            group.AddMemberItem(m_CurLimitedStatus);    
        }

        public K3ParameterStatus StatusCurLimitNeg
        {
            get { return m_CurLimitNegStatus; }
            set { m_CurLimitNegStatus = value; }
        }

        /// <summary>
        /// Negative current limit flag, bit BOATTR_CURLIMITNEG; the positive one uses
        /// BOATTR_CURLIMITPOS.
        /// </summary>
        private void AddCurLimitNegStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorCurLimitNeg = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTR_POSERR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_CurLimitNegItem, My.Resources.Resources.CurrentLimitNegative, "", 1);
            m_CurLimitNeg = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_CurLimitNegItem, KConstantHelper.BOATTR_CURLIMITNEG);
            m_CurLimitNegStatus = new K3ParameterStatus(m_monitorCurLimitNeg, m_CurLimitNeg);
            group.AddMemberItem(m_CurLimitNegStatus);    
        }

        public K3ParameterStatus StatusCurLimitPos
        {
            get { return m_CurLimitPosStatus; }
            set { m_CurLimitPosStatus = value; }
        }

        private void AddCurLimitPosStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorCurLimitPos = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTR_POSERR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_CurLimitPosItem, My.Resources.Resources.CurrentLimitPositive, "", 1);
            m_CurLimitPos = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_CurLimitPosItem, KConstantHelper.BOATTR_CURLIMITPOS);
            m_CurLimitPosStatus = new K3ParameterStatus(m_monitorCurLimitPos, m_CurLimitPos);
            group.AddMemberItem(m_CurLimitPosStatus);
        }

        public K3ParameterStatus StatusHallStateS1
        {
            get { return m_HallStateS1Status; }
            set { m_HallStateS1Status = value; }
        }

        /// <summary>
        /// Hall sensor S1. Each of the three hall rows builds its own HALL_STATE monitor on the
        /// same address, unlike the digital rows, which share one. The three rows pass HALL_BIT1,
        /// HALL_BIT2 and HALL_BIT3.
        /// </summary>
        private void AddHallStateS1Status(K3ParameterGroup group, int monitorValue)
        {
            m_monitorHallStateS1 = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.HALL_STATE, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_HallStateS1Item, My.Resources.Resources.HallStateS1, "", 1);
            m_HallStateS1 = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_HallStateS1Item, KConstantHelper.HALL_BIT1);
            m_HallStateS1Status = new K3ParameterStatus(m_monitorHallStateS1, m_HallStateS1);
            group.AddMemberItem(m_HallStateS1Status);
        }

        public K3ParameterStatus StatusHallStateS2
        {
            get { return m_HallStateS2Status; }
            set { m_HallStateS2Status = value; }
        }

        private void AddHallStateS2Status(K3ParameterGroup group, int monitorValue)
        {
            m_monitorHallStateS2 = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.HALL_STATE, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_HallStateS2Item, My.Resources.Resources.HallStateS2, "", 1);
            m_HallStateS2 = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_HallStateS2Item, KConstantHelper.HALL_BIT2);
            m_HallStateS2Status = new K3ParameterStatus(m_monitorHallStateS2, m_HallStateS2); 
            group.AddMemberItem(m_HallStateS2Status);
        }
        
        public K3ParameterStatus StatusHallStateS3
        {
            get { return m_HallStateS3Status; }
            set { m_HallStateS3Status = value; }
        }

        private void AddHallStateS3Status(K3ParameterGroup group, int monitorValue)
        {
            m_monitorHallStateS3 = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.HALL_STATE, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_HallStateS3Item, My.Resources.Resources.HallStateS3, "", 1);
            m_HallStateS3 = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_HallStateS3Item, KConstantHelper.HALL_BIT3);
            m_HallStateS3Status = new K3ParameterStatus(m_monitorHallStateS3, m_HallStateS3);
            group.AddMemberItem(m_HallStateS3Status);
        }

        /// <summary>
        /// Creates the single DIGITAL_INPUTS monitor used by every digital input and output row. It
        /// gets no row and is not put in any group.
        /// </summary>
        private void AddDigitalMonitor(int monitorValue)
        {
            m_digitalMonitor = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.DIGITAL_INPUTS, ref m_emptyViewItem, ParamUnitType.NoUnit);
        }

        public K3ParameterStatus StatusDiInput1State
        {
            get { return m_DiInput1Status; }
            set { m_DiInput1Status = value; }
        }

        /// <summary>
        /// Digital input 1. No monitor is created here; the row pairs m_digitalMonitor with a flag
        /// on DIGITAL_BIT1. Its control type is 0, unlike the flag rows of the drive, loop and
        /// preset groups.
        /// </summary>
        private void AddDiInput1Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DiInput1StateViewItem, My.Resources.Resources.Input1State, "", 0);
            m_DiInput1State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DiInput1StateViewItem, KConstantHelper.DIGITAL_BIT1);
            // If AddDigitalMonitor has not run, m_digitalMonitor is still null here, and the
            // status is paired with null.
            m_DiInput1Status = new K3ParameterStatus(m_digitalMonitor, m_DiInput1State);
            group.AddMemberItem(m_DiInput1Status);
        }

        public K3ParameterStatus StatusDiInput2State
        {
            get { return m_DiInput2Status; }
            set { m_DiInput2Status = value; }
        }

        private void AddDiInput2Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DiInput2StateViewItem, My.Resources.Resources.Input2State, "", 0);
            m_DiInput2State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DiInput2StateViewItem, KConstantHelper.DIGITAL_BIT2);
            m_DiInput2Status = new K3ParameterStatus(m_digitalMonitor, m_DiInput2State);
            group.AddMemberItem(m_DiInput2Status);
        }

        public K3ParameterStatus StatusDiInput3State
        {
            get { return m_DiInput3Status; }
            set { m_DiInput3Status = value; }
        }

        private void AddDiInput3Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DiInput3StateViewItem, My.Resources.Resources.Input3State, "", 0);
            m_DiInput3State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DiInput3StateViewItem, KConstantHelper.DIGITAL_BIT3);
            m_DiInput3Status = new K3ParameterStatus(m_digitalMonitor, m_DiInput3State);
            group.AddMemberItem(m_DiInput3Status); 
        }

        public K3ParameterStatus StatusDiInput4State
        {
            get { return m_DiInput4Status; }
            set { m_DiInput4Status = value; }
        }

        private void AddDiInput4Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DiInput4StateViewItem, My.Resources.Resources.Input4State, "", 0);
            m_DiInput4State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DiInput4StateViewItem, KConstantHelper.DIGITAL_BIT4);
            m_DiInput4Status = new K3ParameterStatus(m_digitalMonitor, m_DiInput4State);
            group.AddMemberItem(m_DiInput4Status);
        }

        public K3ParameterStatus StatusDiInput5State
        {
            get { return m_DiInput5Status; }
            set { m_DiInput5Status = value; }
        }

        private void AddDiInput5Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DiInput5StateViewItem, My.Resources.Resources.Input5State, "", 0);
            m_DiInput5State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DiInput5StateViewItem, KConstantHelper.DIGITAL_BIT5);
            m_DiInput5Status = new K3ParameterStatus(m_digitalMonitor, m_DiInput5State);
            group.AddMemberItem(m_DiInput5Status);
        }

        public K3ParameterStatus StatusDiInput6State
        {
            get { return m_DiInput6Status; }
            set { m_DiInput6Status = value; }
        }

        private void AddDiInput6Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DiInput6StateViewItem, My.Resources.Resources.Input6State, "", 0);
            m_DiInput6State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DiInput6StateViewItem, KConstantHelper.DIGITAL_BIT6);
            m_DiInput6Status = new K3ParameterStatus(m_digitalMonitor, m_DiInput6State);
            group.AddMemberItem(m_DiInput6Status);
        }

        public K3ParameterStatus StatusDiInput7State
        {
            get { return m_DiInput7Status; }
            set { m_DiInput7Status = value; }
        }

        private void AddDiInput7Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DiInput7StateViewItem, My.Resources.Resources.Input7State, "", 0);
            m_DiInput7State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DiInput7StateViewItem, KConstantHelper.DIGITAL_BIT7);
            m_DiInput7Status = new K3ParameterStatus(m_digitalMonitor, m_DiInput7State);
            group.AddMemberItem(m_DiInput7Status);
        }

        public K3ParameterStatus StatusDiInput8State
        {
            get { return m_DiInput8Status; }
            set { m_DiInput8Status = value; }
        }

        private void AddDiInput8Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DiInput8StateViewItem, My.Resources.Resources.Input8State, "", 0);
            m_DiInput8State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DiInput8StateViewItem, KConstantHelper.DIGITAL_BIT8);
            m_DiInput8Status = new K3ParameterStatus(m_digitalMonitor, m_DiInput8State);
            group.AddMemberItem(m_DiInput8Status);
        }

        public K3ParameterStatus StatusDiInput9State
        {
            get { return m_DiInput9Status; }
            set { m_DiInput9Status = value; }
        }

        private void AddDiInput9Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DiInput9StateViewItem, My.Resources.Resources.Input9State, "", 0);
            m_DiInput9State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DiInput9StateViewItem, KConstantHelper.DIGITAL_BIT9);
            m_DiInput9Status = new K3ParameterStatus(m_digitalMonitor, m_DiInput9State);
            group.AddMemberItem(m_DiInput9Status);
        }

        public K3ParameterStatus StatusDiInput10State
        {
            get { return m_DiInput10Status; }
            set { m_DiInput10Status = value; }
        }

        private void AddDiInput10Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DiInput10StateViewItem, My.Resources.Resources.Input10State, "", 0);
            m_DiInput10State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DiInput10StateViewItem, KConstantHelper.DIGITAL_BIT10);
            m_DiInput10Status = new K3ParameterStatus(m_digitalMonitor, m_DiInput10State);
            group.AddMemberItem(m_DiInput10Status);
        }

        public K3ParameterStatus StatusDoInput1State
        {
            get { return m_DoInput1Status; }
            set { m_DoInput1Status = value; }
        }

        /// <summary>
        /// Digital output 1 reads the same DIGITAL_INPUTS monitor, using a bit index equal to an
        /// input constant plus 10.
        /// </summary>
        private void AddDoInput1Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DoInput1StateViewItem, My.Resources.Resources.Output1State, "", 0);
            // The six outputs use DIGITAL_BIT2, BIT3, BIT4, BIT6, BIT7 and BIT8, each plus 10, in
            // that order.
            m_DoInput1State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DoInput1StateViewItem, KConstantHelper.DIGITAL_BIT2+10);
            m_DoInput1Status = new K3ParameterStatus(m_digitalMonitor, m_DoInput1State);
            group.AddMemberItem(m_DoInput1Status);
        }

        public K3ParameterStatus StatusDoInput2State
        {
            get { return m_DoInput2Status; }
            set { m_DoInput2Status = value; }
        }

        private void AddDoInput2Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DoInput2StateViewItem, My.Resources.Resources.Output2State, "", 0);
            m_DoInput2State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DoInput2StateViewItem, KConstantHelper.DIGITAL_BIT3+10);
            m_DoInput2Status = new K3ParameterStatus(m_digitalMonitor, m_DoInput2State);
            group.AddMemberItem(m_DoInput2Status);
        }

        public K3ParameterStatus StatusDoInput3State
        {
            get { return m_DoInput3Status; }
            set { m_DoInput3Status = value; }
        }

        private void AddDoInput3Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DoInput3StateViewItem, My.Resources.Resources.Output3State, "", 0);
            m_DoInput3State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DoInput3StateViewItem, KConstantHelper.DIGITAL_BIT4+10);
            m_DoInput3Status = new K3ParameterStatus(m_digitalMonitor, m_DoInput3State);
            group.AddMemberItem(m_DoInput3Status);
        }

        public K3ParameterStatus StatusDoInput4State
        {
            get { return m_DoInput4Status; }
            set { m_DoInput4Status = value; }
        }

        private void AddDoInput4Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DoInput4StateViewItem, My.Resources.Resources.Output4State, "", 0);
            m_DoInput4State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DoInput4StateViewItem, KConstantHelper.DIGITAL_BIT6+10);
            m_DoInput4Status = new K3ParameterStatus(m_digitalMonitor, m_DoInput4State);
            group.AddMemberItem(m_DoInput4Status);
        }

        public K3ParameterStatus StatusDoInput5State
        {
            get { return m_DoInput5Status; }
            set { m_DoInput5Status = value; }
        }

        private void AddDoInput5Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DoInput5StateViewItem, My.Resources.Resources.Output5State, "", 0);
            m_DoInput5State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DoInput5StateViewItem, KConstantHelper.DIGITAL_BIT7+10);
            m_DoInput5Status = new K3ParameterStatus(m_digitalMonitor, m_DoInput5State);
            group.AddMemberItem(m_DoInput5Status);
        }

        public K3ParameterStatus StatusDoInput6State
        {
            get { return m_DoInput6Status; }
            set { m_DoInput6Status = value; }
        }

        private void AddDoInput6Status(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_DoInput6StateViewItem, My.Resources.Resources.Output6State, "", 0);
            m_DoInput6State = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_DoInput6StateViewItem, KConstantHelper.DIGITAL_BIT8+10);
            m_DoInput6Status = new K3ParameterStatus(m_digitalMonitor, m_DoInput6State);
            group.AddMemberItem(m_DoInput6Status);
        }

        public K3ParameterStatus StatusShuntPowerLimitRatio
        {
            get { return m_ShuntPowerLimitRatioStatus; }
            set { m_ShuntPowerLimitRatioStatus = value; }
        }

        /// <summary>
        /// Shunt power limit ratio: item type SHUNT_POWER_LIM, FixUnit, factor 1, percent label.
        /// </summary>
        private void AddShuntPowerLimitRatioStatus(K3ParameterGroup group, int monitorValue)
        {
            m_MonitorShuntPowerLimitRatio = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.SHUNT_POWER_LIM, ref m_emptyViewItem, ParamUnitType.FixUnit);
            AddStatusListView(ref m_ShuntPowerLimitRatioViewItem, My.Resources.Resources.ShuntPowerLimitRatio, My.Resources.Resources.Perc, 0);
            m_ShuntPowerLimitRatio = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_ShuntPowerLimitRatioViewItem, 1, ParamUnitType.FixUnit);
            m_ShuntPowerLimitRatioStatus = new K3ParameterStatus(m_MonitorShuntPowerLimitRatio, m_ShuntPowerLimitRatio);
            group.AddMemberItem(m_ShuntPowerLimitRatioStatus);
        }

        public K3ParameterStatus StatusInstShuntPower
        {
            get { return m_InstShuntPowerStatus; }
            set { m_InstShuntPowerStatus = value; }
        }

        /// <summary>
        /// Instantaneous shunt power: item type SHUNT_POWER, factor 1, Watts label.
        /// </summary>
        private void AddInstShuntPowerStatus(K3ParameterGroup group, int monitorValue)
        {
            m_MonitorInstShuntPower = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.SHUNT_POWER, ref m_emptyViewItem, ParamUnitType.FixUnit);
            AddStatusListView(ref m_InstShuntPowerViewItem, My.Resources.Resources.InstShuntPower, My.Resources.Resources.Watts, 0);
            m_InstShuntPower = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_InstShuntPowerViewItem, 1, ParamUnitType.FixUnit);
            m_InstShuntPowerStatus = new K3ParameterStatus(m_MonitorInstShuntPower, m_InstShuntPower);
            group.AddMemberItem(m_InstShuntPowerStatus);
        }

        public K3ParameterStatus StatusPresetSel0
        {
            get { return m_PresetSel0Status; }
            set { m_PresetSel0Status = value; }
        }

        /// <summary>
        /// Preset select 0 has its own BOATTR_POSERR monitor with bit BOATTR_PRESET_SEL0. Selects 1
        /// and 2 and the direction row follow the same shape with their own bits.
        /// </summary>
        private void AddPresetSelect0Status(K3ParameterGroup group, int monitorValue)
        {
            m_monitorPresetSel0 = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTR_POSERR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_PresetSel0Item, My.Resources.Resources.PresetSelect0, "", 1);
            m_PresetSel0 = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_PresetSel0Item, KConstantHelper.BOATTR_PRESET_SEL0);
            m_PresetSel0Status = new K3ParameterStatus(m_monitorPresetSel0, m_PresetSel0);
            group.AddMemberItem(m_PresetSel0Status);
        }

        public K3ParameterStatus StatusPresetSel1
        {
            get { return m_PresetSel1Status; }
            set { m_PresetSel1Status = value; }
        }

        private void AddPresetSelect1Status(K3ParameterGroup group, int monitorValue)
        {
            m_monitorPresetSel1 = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTR_POSERR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_PresetSel1Item, My.Resources.Resources.PresetSelect1, "", 1);
            m_PresetSel1 = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_PresetSel1Item, KConstantHelper.BOATTR_PRESET_SEL1);
            m_PresetSel1Status = new K3ParameterStatus(m_monitorPresetSel1, m_PresetSel1);
            group.AddMemberItem(m_PresetSel1Status);
        }

        public K3ParameterStatus StatusPresetSel2
        {
            get { return m_PresetSel2Status; }
            set { m_PresetSel2Status = value; }
        }

        private void AddPresetSelect2Status(K3ParameterGroup group, int monitorValue)
        {
            m_monitorPresetSel2 = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTR_POSERR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_PresetSel2Item, My.Resources.Resources.PresetSelect2, "", 1);
            m_PresetSel2 = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_PresetSel2Item, KConstantHelper.BOATTR_PRESET_SEL2);
            m_PresetSel2Status = new K3ParameterStatus(m_monitorPresetSel2, m_PresetSel2);
            group.AddMemberItem(m_PresetSel2Status);
        }

        public K3ParameterStatus StatusPresetDirection
        {
            get { return m_PresetDirectionStatus; }
            set { m_PresetDirectionStatus = value; }
        }

        private void AddPresetDirectionStatus(K3ParameterGroup group, int monitorValue)
        {
            m_monitorPresetDirection = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.BOATTR_POSERR, ref m_emptyViewItem, ParamUnitType.NoUnit);
            AddStatusListView(ref m_PresetDirectionItem, My.Resources.Resources.PresetDirection, "", 1);
            m_PresetDirection = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_PresetDirectionItem, KConstantHelper.BOATTR_PRESET_DIR);
            m_PresetDirectionStatus = new K3ParameterStatus(m_monitorPresetDirection, m_PresetDirection);
            group.AddMemberItem(m_PresetDirectionStatus);
        }

        /// <summary>
        /// Creates both index monitors on one address, with item types INDEX_INPUTS and
        /// INDEX_OUTPUTS. Neither gets a row or a group.
        /// </summary>
        private void AddIndexMonitor(int monitorValue)
        {
            m_monitorIndexInput = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.INDEX_INPUTS, ref m_emptyViewItem, ParamUnitType.NoUnit);
            m_monitorIndexOutput = new K3ParameterMonitor(ParentWizardsForm.DeviceAccessObj, monitorValue, (int)MonitorItemType.INDEX_OUTPUTS, ref m_emptyViewItem, ParamUnitType.NoUnit);
        }

        public K3ParameterStatus StatusHomeSensor
        {
            get { return m_homeSensorStatus; }
            set { m_homeSensorStatus = value; }
        }

        /// <summary>
        /// Home sensor is paired with m_monitorIndexInput and bit Index_Home. Every homing and
        /// indexing row reuses one of the two shared index monitors instead of creating its own.
        /// </summary>
        private void AddHomeSensorStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_homeSensorViewItem, My.Resources.Resources.HomeSensor, "", 0);
            m_homeSensor = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_homeSensorViewItem, KConstantHelper.Index_Home);
            m_homeSensorStatus = new K3ParameterStatus(m_monitorIndexInput, m_homeSensor);
            group.AddMemberItem(m_homeSensorStatus);
        }

        public K3ParameterStatus StatusStartHoming
        {
            get { return m_startHomingStatus; }
            set { m_startHomingStatus = value; }
        }

        /// <summary>
        /// Start homing also reads the input monitor, with bit Index_SHoming; stop homing uses
        /// Index_SING.
        /// </summary>
        private void AddStartHomingStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_startHomingViewItem, My.Resources.Resources.StartHoming, "", 0);
            m_startHoming = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_startHomingViewItem, KConstantHelper.Index_SHoming);
            m_startHomingStatus = new K3ParameterStatus(m_monitorIndexInput, m_startHoming);
            group.AddMemberItem(m_startHomingStatus);
        }

        public K3ParameterStatus StatusStopHoming
        {
            get { return m_stopHomingStatus; }
            set { m_stopHomingStatus = value; }
        }

        private void AddStopHomingStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_stopHomingViewItem, My.Resources.Resources.StopHoming, "", 0);
            m_stopHoming = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_stopHomingViewItem, KConstantHelper.Index_SING);
            m_stopHomingStatus = new K3ParameterStatus(m_monitorIndexInput, m_stopHoming);
            group.AddMemberItem(m_stopHomingStatus);
        }

        public K3ParameterStatus StatusAxisHomed
        {
            get { return m_axisHomedStatus; }
            set { m_axisHomedStatus = value; }
        }

        private void AddAxisHomedStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_axisHomedViewItem, My.Resources.Resources.AxisHomed, "", 0);
            // Axis homed reads the output monitor and passes the literal bit index 2 rather than a
            // named constant.
            m_axisHomed = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_axisHomedViewItem, 2);
            m_axisHomedStatus = new K3ParameterStatus(m_monitorIndexOutput, m_axisHomed);
            group.AddMemberItem(m_axisHomedStatus);
        }

        public K3ParameterStatus StatusInDwell
        {
            get { return m_InDwellStatus; }
            set { m_InDwellStatus = value; }
        }

        /// <summary>
        /// In dwell reads the output monitor with bit Index_ING.
        /// </summary>
        private void AddInDwellStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_InDwellViewItem, My.Resources.Resources.InDwell, "", 0);
            m_InDwell = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_InDwellViewItem, KConstantHelper.Index_ING);
            m_InDwellStatus = new K3ParameterStatus(m_monitorIndexOutput, m_InDwell);
            group.AddMemberItem(m_InDwellStatus);
        }

        public K3ParameterStatus StatusInMotion
        {
            get { return m_InMotionStatus; }
            set { m_InMotionStatus = value; }
        }

        /// <summary>
        /// In motion reads the output monitor with bit Index_MRef.
        /// </summary>
        private void AddInMotionStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_InMotionViewItem, My.Resources.Resources.InMotion, "", 0);
            m_InMotion = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_InMotionViewItem, KConstantHelper.Index_MRef);
            m_InMotionStatus = new K3ParameterStatus(m_monitorIndexOutput, m_InMotion);
            group.AddMemberItem(m_InMotionStatus);
        }

        public K3ParameterStatus StatusPauseIndex
        {
            get { return m_PauseIndexStatus; }
            set { m_PauseIndexStatus = value; }
        }

        /// <summary>
        /// Pause index reads the input monitor with bit Index_SPT, as start and stop indexing do
        /// with Index_SST and Index_SSP.
        /// </summary>
        private void AddPauseIndexStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_PauseIndexViewItem, My.Resources.Resources.PauseIndex, "", 0);
            m_PauseIndex = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_PauseIndexViewItem, KConstantHelper.Index_SPT);
            m_PauseIndexStatus = new K3ParameterStatus(m_monitorIndexInput, m_PauseIndex);
            group.AddMemberItem(m_PauseIndexStatus);
        }

        public K3ParameterStatus StatusStartIndexing
        {
            get { return m_StartIndexingStatus; }
            set { m_StartIndexingStatus = value; }
        }

        private void AddStartIndexingStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_StartIndexingViewItem, My.Resources.Resources.StartIndexing, "", 0);
            m_StartIndexing = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_StartIndexingViewItem, KConstantHelper.Index_SST);
            m_StartIndexingStatus = new K3ParameterStatus(m_monitorIndexInput, m_StartIndexing);
            group.AddMemberItem(m_StartIndexingStatus);
        }

        public K3ParameterStatus StatusStopIndexing
        {
            get { return m_StopIndexingStatus; }
            set { m_StopIndexingStatus = value; }
        }

        private void AddStopIndexingStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_StopIndexingViewItem, My.Resources.Resources.StopIndexing, "", 0);
            m_StopIndexing = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_StopIndexingViewItem, KConstantHelper.Index_SSP);
            m_StopIndexingStatus = new K3ParameterStatus(m_monitorIndexInput, m_StopIndexing);
            group.AddMemberItem(m_StopIndexingStatus);
        }

        public K3ParameterStatus StatusEndSequence
        {
            get { return m_EndSequenceStatus; }
            set { m_EndSequenceStatus = value; }
        }

        /// <summary>
        /// End of sequence reads the output monitor with bit Index_SerR.
        /// </summary>
        private void AddEndSequenceStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_EndSequenceViewItem, My.Resources.Resources.EndofSequence, "", 0);
            m_EndSequence = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_EndSequenceViewItem, KConstantHelper.Index_SerR);
            m_EndSequenceStatus = new K3ParameterStatus(m_monitorIndexOutput, m_EndSequence);
            group.AddMemberItem(m_EndSequenceStatus);
        }

        public K3ParameterStatus StatusIndex0Input
        {
            get { return m_Index0InputStatus; }
            set { m_Index0InputStatus = value; }
        }

        /// <summary>
        /// Index input rows 0 to 5 read the input monitor with Index_SS0 through Index_SS5.
        /// </summary>
        private void AddIndex0InputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index0InputViewItem, My.Resources.Resources.Index0Input, "", 0);
            m_Index0Input = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index0InputViewItem, KConstantHelper.Index_SS0);
            m_Index0InputStatus = new K3ParameterStatus(m_monitorIndexInput, m_Index0Input);
            group.AddMemberItem(m_Index0InputStatus);
        }

        public K3ParameterStatus StatusIndex1Input
        {
            get { return m_Index1InputStatus; }
            set { m_Index1InputStatus = value; }
        }

        private void AddIndex1InputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index1InputViewItem, My.Resources.Resources.Index1Input, "", 0);
            m_Index1Input = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index1InputViewItem, KConstantHelper.Index_SS1);
            m_Index1InputStatus = new K3ParameterStatus(m_monitorIndexInput, m_Index1Input);
            group.AddMemberItem(m_Index1InputStatus);
        }

        public K3ParameterStatus StatusIndex2Input
        {
            get { return m_Index2InputStatus; }
            set { m_Index2InputStatus = value; }
        }

        private void AddIndex2InputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index2InputViewItem, My.Resources.Resources.Index2Input, "", 0);
            m_Index2Input = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index2InputViewItem, KConstantHelper.Index_SS2);
            m_Index2InputStatus = new K3ParameterStatus(m_monitorIndexInput, m_Index2Input);
            group.AddMemberItem(m_Index2InputStatus);
        }

        public K3ParameterStatus StatusIndex3Input
        {
            get { return m_Index3InputStatus; }
            set { m_Index3InputStatus = value; }
        }

        private void AddIndex3InputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index3InputViewItem, My.Resources.Resources.Index3Input, "", 0);
            m_Index3Input = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index3InputViewItem, KConstantHelper.Index_SS3);
            m_Index3InputStatus = new K3ParameterStatus(m_monitorIndexInput, m_Index3Input);
            group.AddMemberItem(m_Index3InputStatus);
        }

        public K3ParameterStatus StatusIndex4Input
        {
            get { return m_Index4InputStatus; }
            set { m_Index4InputStatus = value; }
        }

        private void AddIndex4InputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index4InputViewItem, My.Resources.Resources.Index4Input, "", 0);
            m_Index4Input = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index4InputViewItem, KConstantHelper.Index_SS4);
            m_Index4InputStatus = new K3ParameterStatus(m_monitorIndexInput, m_Index4Input);
            group.AddMemberItem(m_Index4InputStatus);
        }

        public K3ParameterStatus StatusIndex5Input
        {
            get { return m_Index5InputStatus; }
            set { m_Index5InputStatus = value; }
        }

        private void AddIndex5InputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index5InputViewItem, My.Resources.Resources.Index5Input, "", 0);
            m_Index5Input = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index5InputViewItem, KConstantHelper.Index_SS5);
            m_Index5InputStatus = new K3ParameterStatus(m_monitorIndexInput, m_Index5Input);
            group.AddMemberItem(m_Index5InputStatus);
        }

        public K3ParameterStatus StatusIndex0Output
        {
            get { return m_Index0OutputStatus; }
            set { m_Index0OutputStatus = value; }
        }

        private void AddIndex0OutputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index0OutputViewItem, My.Resources.Resources.IndexSelect0Output, "", 0);
            // Index select output rows 0 to 5 read the output monitor with the literal bit indexes
            // 4 through 9.
            m_Index0Output = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index0OutputViewItem, 4);
            m_Index0OutputStatus = new K3ParameterStatus(m_monitorIndexOutput, m_Index0Output);
            group.AddMemberItem(m_Index0OutputStatus);
        }

        public K3ParameterStatus StatusIndex1Output
        {
            get { return m_Index1OutputStatus; }
            set { m_Index1OutputStatus = value; }
        }

        private void AddIndex1OutputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index1OutputViewItem, My.Resources.Resources.IndexSelect1Output, "", 0);
            m_Index1Output = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index1OutputViewItem, 5);
            m_Index1OutputStatus = new K3ParameterStatus(m_monitorIndexOutput, m_Index1Output);
            group.AddMemberItem(m_Index1OutputStatus);
        }

        public K3ParameterStatus StatusIndex2Output
        {
            get { return m_Index2OutputStatus; }
            set { m_Index2OutputStatus = value; }
        }

        private void AddIndex2OutputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index2OutputViewItem, My.Resources.Resources.IndexSelect2Output, "", 0);
            m_Index2Output = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index2OutputViewItem, 6);
            m_Index2OutputStatus = new K3ParameterStatus(m_monitorIndexOutput, m_Index2Output);
            group.AddMemberItem(m_Index2OutputStatus);
        }

        public K3ParameterStatus StatusIndex3Output
        {
            get { return m_Index3OutputStatus; }
            set { m_Index3OutputStatus = value; }
        }

        private void AddIndex3OutputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index3OutputViewItem, My.Resources.Resources.IndexSelect3Output, "", 0);
            m_Index3Output = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index3OutputViewItem, 7);
            m_Index3OutputStatus = new K3ParameterStatus(m_monitorIndexOutput, m_Index3Output);
            group.AddMemberItem(m_Index3OutputStatus);
        }

        public K3ParameterStatus StatusIndex4Output
        {
            get { return m_Index4OutputStatus; }
            set { m_Index4OutputStatus = value; }
        }

        private void AddIndex4OutputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index4OutputViewItem, My.Resources.Resources.IndexSelect4Output, "", 0);
            m_Index4Output = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index4OutputViewItem, 8);
            m_Index4OutputStatus = new K3ParameterStatus(m_monitorIndexOutput, m_Index4Output);
            group.AddMemberItem(m_Index4OutputStatus);
        }

        public K3ParameterStatus StatusIndex5Output
        {
            get { return m_Index5OutputStatus; }
            set { m_Index5OutputStatus = value; }
        }

        private void AddIndex5OutputStatus(K3ParameterGroup group, int monitorValue)
        {
            AddStatusListView(ref m_Index5OutputViewItem, My.Resources.Resources.IndexSelect5Output, "", 0);
            m_Index5Output = new K3ParameterBool(ParentWizardsForm.DeviceAccessObj, CalMonitorValAdr(monitorValue), ref m_Index5OutputViewItem, 9);
            m_Index5OutputStatus = new K3ParameterStatus(m_monitorIndexOutput, m_Index5Output);
            group.AddMemberItem(m_Index5OutputStatus);
        }

     
        /// <summary>
        /// Motor flag row: an enum at K3ParamAddr.MOTOR_FLAG with Custom and Standard entries. It
        /// is read-only here, and SetMotorParameterValue passes it to MotorObject.SetMotorFlag.
        /// </summary>
        private void AddMotorFlag(K3ParameterGroup group)
        {
            AddStatusListView(ref m_motorFlagViewItem, My.Resources.Resources.MotorFlag, "", 1);
            m_motorFlag = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.MOTOR_FLAG, 0, 0, ParamAccessType.ReadOnly, ref m_motorFlagViewItem, ParamUnitType.NoUnit);
            m_motorFlag.AddEnumItem(My.Resources.Resources.Custom, (int)MotorFlagType.CUSTOM_M);
            m_motorFlag.AddEnumItem(My.Resources.Resources.Standard, (int)MotorFlagType.STANDARD_M);
            group.AddMemberItem(m_motorFlag);
        }

        /// <summary>
        /// Motor type row with rotary and linear entries. SetMotorParameterValue reads it only when
        /// the scale unit manager's motor type differs from the MotorObject's.
        /// </summary>
        private void AddMotorType(K3ParameterGroup group)
        {
            AddStatusListView(ref m_motorTypeViewItem, My.Resources.Resources.MotorType, "", 1);
            m_motorType = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.MOTOR_TYPE, 0, 0, ParamAccessType.ReadOnly, ref m_motorTypeViewItem, ParamUnitType.NoUnit);
            m_motorType.AddEnumItem(My.Resources.Resources.Rotary, (int)MotorTypeFlag.ROTARY_TYPE);
            m_motorType.AddEnumItem(My.Resources.Resources.Linear, (int)MotorTypeFlag.LINEAR_TYPE);
            group.AddMemberItem(m_motorType);
        }

        /// <summary>
        /// Torque constant uses the short register size and factor 10000. SetMaxMinValue takes the
        /// maximum first and the minimum second.
        /// </summary>
        private void AddTorqueConstant(K3ParameterGroup group)
        {
            AddStatusListView(ref m_torqueConstantViewItem, My.Resources.Resources.TorqueConstant, My.Resources.Resources.NmPerA, 0);
            m_torqueConstant = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.TORQUE_CONSTANT, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_torqueConstantViewItem, 10000, ParamUnitType.FixUnit);
            m_torqueConstant.SetMaxMinValue(KConstantHelper.MAX_TORQUE_CONSTANT, KConstantHelper.MIN_TORQUE_CONSTANT);
            m_torqueConstant.SetScale(2.44140625);//10000/2^12
            group.AddMemberItem(m_torqueConstant);
        }

        /// <summary>
        /// Inertia uses the 64-bit register and factor 1000, with MAX_DINT_VALUE as its upper
        /// limit. The scale 0.0152587890625 equals 1000/2^16, the same form as the commented
        /// scales.
        /// </summary>
        private void AddInertia(K3ParameterGroup group)
        {
            AddStatusListView(ref m_inertiaViewItem, My.Resources.Resources.Inertia, My.Resources.Resources.KgCm2, 0);
            m_inertia = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.INERTIA, K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_inertiaViewItem, 1000, ParamUnitType.FixUnit);
            m_inertia.SetMaxMinValue(K3Constants.MAX_DINT_VALUE, KConstantHelper.MIN_INERTIA);
            m_inertia.SetScale(0.0152587890625);
            group.AddMemberItem(m_inertia);
        }

        /// <summary>
        /// Poles per revolution: factor 1 and NoUnit, with limits but no SetScale call.
        /// </summary>
        private void AddPolesRevolution(K3ParameterGroup group)
        {
            AddStatusListView(ref m_polesRevViewItem, My.Resources.Resources.PolesPerRevolution, "", 0);
            m_polesRev = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.POLES_REVOLUTION, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_polesRevViewItem, 1, ParamUnitType.NoUnit);
            m_polesRev.SetMaxMinValue(KConstantHelper.MAX_POLES_REVOLUTION, KConstantHelper.MIN_POLES);
            group.AddMemberItem(m_polesRev);
        }

        /// <summary>
        /// Force constant is one of the linear-motor parameters. It passes NoUnit where its
        /// neighbours pass FixUnit, and its scale 6.25 equals 100/2^4.
        /// </summary>
        private void AddForceConstant(K3ParameterGroup group)
        {
            AddStatusListView(ref m_forceConstantViewItem, My.Resources.Resources.ForceConstant, My.Resources.Resources.NPerA, 0);
            m_forceConstant = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.FORCE_CONSTANT, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_forceConstantViewItem, 100, ParamUnitType.NoUnit);
            m_forceConstant.SetMaxMinValue(KConstantHelper.MAX_FORCE_CONSTANT, KConstantHelper.MIN_FORCE_CONSTANT);
            m_forceConstant.SetScale(6.25);
            group.AddMemberItem(m_forceConstant);
        }

        /// <summary>
        /// Mass mirrors inertia: 64-bit register, factor 1000, MAX_DINT_VALUE upper limit and a
        /// scale of 1000/2^16.
        /// </summary>
        private void AddMass(K3ParameterGroup group)
        {
            AddStatusListView(ref m_massViewItem, My.Resources.Resources.Mass, My.Resources.Resources.Kg, 0);
            m_mass = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.MASS, K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_massViewItem, 1000, ParamUnitType.FixUnit);
            m_mass.SetMaxMinValue(K3Constants.MAX_DINT_VALUE, KConstantHelper.MIN_MASS);
            m_mass.SetScale(0.0152587890625);
            group.AddMemberItem(m_mass);
        }

        /// <summary>
        /// Electrical cycle length: short register and factor 10, with limits and no SetScale call.
        /// </summary>
        private void AddElecCycle(K3ParameterGroup group)
        {
            AddStatusListView(ref m_elecCycleViewItem, My.Resources.Resources.ElectricalCycle, My.Resources.Resources.Mm, 0);
            m_elecCycle = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.ELEC_CYCLE, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_elecCycleViewItem, 10, ParamUnitType.FixUnit);
            m_elecCycle.SetMaxMinValue(KConstantHelper.MAX_ELEC_CYCLE, KConstantHelper.MIN_ELEC_CYCLE);
            group.AddMemberItem(m_elecCycle);
        }

        /// <summary>
        /// Integral limits is the only enum here given SetMaxMinValue. Its No and Yes entries use
        /// the INTEGRAL_OFF and INTEGRAL_ON values.
        /// </summary>
        private void AddIntegralLimits(K3ParameterGroup group)
        {
            AddStatusListView(ref m_integralLimitsViewItem, My.Resources.Resources.IntegralLimits, "", 1);
            m_integralLimits = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.INTEGRAL_LIMITS, 0, 0, ParamAccessType.ReadOnly, ref m_integralLimitsViewItem, ParamUnitType.NoUnit);
            m_integralLimits.AddEnumItem(My.Resources.Resources.No, (int)BooleanControlType.INTEGRAL_OFF);
            m_integralLimits.AddEnumItem(My.Resources.Resources.Yes, (int)BooleanControlType.INTEGRAL_ON);
            m_integralLimits.SetMaxMinValue(KConstantHelper.MAX_INTEGRAL_LIMITS, KConstantHelper.MIN_INTEGRAL_LIMITS);
            group.AddMemberItem(m_integralLimits);
        }

        /// <summary>
        /// Rated voltage: factor 1, with limits and no scale.
        /// </summary>
        private void AddRatedVoltage(K3ParameterGroup group)
        {
            AddStatusListView(ref m_ratedVoltViewItem, My.Resources.Resources.RatedVoltage, My.Resources.Resources.Volts, 0);
            m_ratedVolt = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.RATED_VOLTAGE, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_ratedVoltViewItem, 1, ParamUnitType.FixUnit);
            m_ratedVolt.SetMaxMinValue(KConstantHelper.MAX_RATED_VOLTAGE, KConstantHelper.MIN_RATED_VOLTAGE);
            group.AddMemberItem(m_ratedVolt);
        }

        /// <summary>
        /// Resistance and inductance share factor 1000 and the scale commented as 1000/2^8.
        /// </summary>
        private void AddResistance(K3ParameterGroup group)
        {
            AddStatusListView(ref m_resistanceViewItem, My.Resources.Resources.Resistance, My.Resources.Resources.Ohms, 0);
            m_resistance = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.RESISTANCE, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_resistanceViewItem, 1000, ParamUnitType.FixUnit);
            m_resistance.SetMaxMinValue(KConstantHelper.MAX_RESISTANCE, KConstantHelper.MIN_RESISTANCE);
            m_resistance.SetScale(3.90625);//1000/2^8
            group.AddMemberItem(m_resistance);
        }

        private void AddInductance(K3ParameterGroup group)
        {
            AddStatusListView(ref m_inductanceViewItem, My.Resources.Resources.Inductance, My.Resources.Resources.mH, 0);
            m_inductance = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.INDUCTANCE, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_inductanceViewItem, 1000, ParamUnitType.FixUnit);
            m_inductance.SetMaxMinValue(KConstantHelper.MAX_INDUCTANCE, KConstantHelper.MIN_INDUCTANCE);
            m_inductance.SetScale(3.90625);//1000/2^8
            group.AddMemberItem(m_inductance);
        }

        /// <summary>
        /// Maximum rotary speed: factor 1 in RPM, with limits. It is passed to the motor only for
        /// rotary motors.
        /// </summary>
        private void AddMaxRotarySpeed(K3ParameterGroup group)
        {
            AddStatusListView(ref m_maxRotarySpeedViewItem, My.Resources.Resources.MaxRotarySpeed, My.Resources.Resources.RPM, 0);
            m_maxRotarySpeed = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.MAX_ROTARY_SPEED, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_maxRotarySpeedViewItem, 1, ParamUnitType.FixUnit);
            m_maxRotarySpeed.SetMaxMinValue(KConstantHelper.MAX_ROTARY_SPEED, KConstantHelper.MIN_ROTARY_SPEED);
            group.AddMemberItem(m_maxRotarySpeed);
        }

        /// <summary>
        /// Maximum linear speed uses factor 100 and scale 0.390625, which equals 100/2^8. It is
        /// passed to the motor only for linear motors.
        /// </summary>
        private void AddMaxLinearSpeed(K3ParameterGroup group)
        {
            AddStatusListView(ref m_maxLinearSpeedViewItem, My.Resources.Resources.MaxLinearSpeed, My.Resources.Resources.MPerSec, 0);
            m_maxLinearSpeed = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.MAX_LINEAR_SPEED, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_maxLinearSpeedViewItem, 100, ParamUnitType.FixUnit);
            m_maxLinearSpeed.SetMaxMinValue(KConstantHelper.MAX_LINEAR_SPEED, KConstantHelper.MIN_LINEAR_SPEED);
            m_maxLinearSpeed.SetScale(0.390625);
            group.AddMemberItem(m_maxLinearSpeed);
        }

        /// <summary>
        /// Intermittent and continuous current share the MAX_CURRENT and MIN_CURRENT limits, factor
        /// 100 and the commented scale.
        /// </summary>
        private void AddIntermittentCurrent(K3ParameterGroup group)
        {
            AddStatusListView(ref m_intermittentCurViewItem, My.Resources.Resources.IntermittentCurrent, My.Resources.Resources.Amps, 0);
            m_intermittentCur = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.INTERMITTENT_CURRENT, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_intermittentCurViewItem, 100, ParamUnitType.FixUnit);
            m_intermittentCur.SetMaxMinValue(KConstantHelper.MAX_CURRENT, KConstantHelper.MIN_CURRENT);
            m_intermittentCur.SetScale(0.78125);//100/2^7
            group.AddMemberItem(m_intermittentCur);
        }

        private void AddContinuousCurrent(K3ParameterGroup group)
        {
            AddStatusListView(ref m_continuousCurViewItem, My.Resources.Resources.ContinuousCurrent, My.Resources.Resources.Amps, 0);
            m_continuousCur = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.CONTINUOUS_CURRENT, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_continuousCurViewItem, 100, ParamUnitType.FixUnit);
            m_continuousCur.SetMaxMinValue(KConstantHelper.MAX_CURRENT, KConstantHelper.MIN_CURRENT);
            m_continuousCur.SetScale(0.78125);//100/2^7
            group.AddMemberItem(m_continuousCur);
        }

        /// <summary>
        /// Encoder row with two entries, read from ENCODER_TYPE and passed to SetEncoderType.
        /// </summary>
        private void AddEncoderType(K3ParameterGroup group)
        {
            AddStatusListView(ref m_encoderTypeViewItem, My.Resources.Resources.Encoder, "", 1);
            m_encoderType = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.ENCODER_TYPE, 0, 0, ParamAccessType.ReadOnly, ref m_encoderTypeViewItem, ParamUnitType.NoUnit);
            m_encoderType.AddEnumItem(My.Resources.Resources.Incremental, (int)EncoderType.KFB_INC);
            m_encoderType.AddEnumItem(My.Resources.Resources.SA35, (int)EncoderType.KFB_SA35);
            group.AddMemberItem(m_encoderType);
        }

        /// <summary>
        /// Commutation row; it lists a single sinusoidal entry.
        /// </summary>
        private void AddCommutationType(K3ParameterGroup group)
        {

            AddStatusListView(ref m_commutationTypeViewItem, My.Resources.Resources.Commutation, "", 1);
            m_commutationType = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.COMMUTATION, 0, 0, ParamAccessType.ReadOnly, ref m_commutationTypeViewItem, ParamUnitType.NoUnit);
            m_commutationType.AddEnumItem(My.Resources.Resources.Sinusoidal, (int)CommutationType.SINUSOIDAL);
            group.AddMemberItem(m_commutationType);
        }

        /// <summary>
        /// Startup source with hall-input and serial entries; SetMotorParameterValue passes it to
        /// SetStartupType.
        /// </summary>
        private void AddSinusoidalStartup(K3ParameterGroup group)
        {
            AddStatusListView(ref m_sinusoidalStartupViewItem, My.Resources.Resources.SinusoidalStartup, "", 1);
            m_sinusoidalStartup = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.SINUSOIDAL_STARTUP, 0, 0, ParamAccessType.ReadOnly, ref m_sinusoidalStartupViewItem, ParamUnitType.NoUnit);
            m_sinusoidalStartup.AddEnumItem(My.Resources.Resources.HallInputs, (int)StartupType.HALL);
            m_sinusoidalStartup.AddEnumItem(My.Resources.Resources.Serial, (int)StartupType.SERIAL);
            group.AddMemberItem(m_sinusoidalStartup);
        }

        /// <summary>
        /// Hall input offset in degrees: factor 1, with limits and no scale.
        /// </summary>
        private void AddHallInputOffset(K3ParameterGroup group)
        {
            AddStatusListView(ref m_hallInOffsetViewItem, My.Resources.Resources.HallInputOffset, My.Resources.Resources.degrees, 0);
            m_hallInOffset = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.HALL_INPUT_OFFSET, K3Constants.REG_ADDR_SIZE, ParamAccessType.ReadOnly, ref m_hallInOffsetViewItem, 1, ParamUnitType.FixUnit);
            m_hallInOffset.SetMaxMinValue(KConstantHelper.MAX_HALL_INPUT_OFFSET, KConstantHelper.MIN_HALL_INPUT_OFFSET);
            group.AddMemberItem(m_hallInOffset);
        }

        /// <summary>
        /// Lines per revolution uses the 64-bit register with factor 1 and limits. It sits in the
        /// feedback group and is passed to the motor only for rotary motors.
        /// </summary>
        private void AddLinesRevolution(K3ParameterGroup group)
        {
            AddStatusListView(ref m_linesRevolutionViewItem, My.Resources.Resources.LinesPerRevolution, "", 0);
            m_linesRevolution = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.LINE_REVOLUTIONCM, K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_linesRevolutionViewItem, 1, ParamUnitType.FixUnit);
            m_linesRevolution.SetMaxMinValue(KConstantHelper.MAX_LINES_REVOLUTION, KConstantHelper.MIN_LINES);
            group.AddMemberItem(m_linesRevolution);
        }

        /// <summary>
        /// Lines per meter, the linear counterpart, is built only inside the linear-motor group.
        /// </summary>
        private void AddLinesMeter(K3ParameterGroup group)
        {
            AddStatusListView(ref m_linesMeterViewItem, My.Resources.Resources.LinesPerMeter, "", 0);
            m_linesMeter = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.LINE_METER, K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_linesMeterViewItem, 1, ParamUnitType.FixUnit);
            m_linesMeter.SetMaxMinValue(KConstantHelper.MAX_LINES_METER, KConstantHelper.MIN_LINES_METER);
            group.AddMemberItem(m_linesMeter);
        }
        /// <summary>
        /// Integral thermostat, with No and Yes mapped to STHERM_OFF and STHERM_ON.
        /// </summary>
        private void AddIntegralThermostat(K3ParameterGroup group)
        {

            AddStatusListView(ref m_integralThermViewItem,My.Resources.Resources.IntegralThermostat, "", 1);
            m_integralTherm = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.INTEGRAL_THERM, 0, 0, ParamAccessType.ReadOnly, ref m_integralThermViewItem, ParamUnitType.NoUnit);
            m_integralTherm.AddEnumItem(My.Resources.Resources.No, (int)BooleanControlType.STHERM_OFF);
            m_integralTherm.AddEnumItem(My.Resources.Resources.Yes, (int)BooleanControlType.STHERM_ON);
            group.AddMemberItem(m_integralTherm);
        }

        /// <summary>
        /// Software protection, with No and Yes mapped to SW_OFF and SW_ON. SetMotorParameterValue
        /// passes the four thermal values to the motor only when the motor's SWProtection is true
        /// after this parameter has been applied.
        /// </summary>
        private void AddSoftwareProtection(K3ParameterGroup group)
        {
            AddStatusListView(ref m_swProtectionViewItem, My.Resources.Resources.SoftwareProtection, "", 1);
            m_swProtection = new K3ParameterEnum(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.SW_PROTECTION, 0, 0, ParamAccessType.ReadOnly, ref m_swProtectionViewItem, ParamUnitType.NoUnit);
            m_swProtection.AddEnumItem(My.Resources.Resources.No, (int)BooleanControlType.SW_OFF);
            m_swProtection.AddEnumItem(My.Resources.Resources.Yes, (int)BooleanControlType.SW_ON);
            group.AddMemberItem(m_swProtection);
        }

        /// <summary>
        /// Thermal resistance rows use factor 100 and scale 0.00152587890625, which equals
        /// 100/2^16.
        /// </summary>
        private void AddRthWe(K3ParameterGroup group)
        {
            AddStatusListView(ref m_rthWeViewItem, My.Resources.Resources.Rthwe, My.Resources.Resources.CPerW, 0);
            m_rthWe = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.RTHWE, K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_rthWeViewItem, 100, ParamUnitType.FixUnit);
            m_rthWe.SetMaxMinValue(K3Constants.MAX_DINT_VALUE, KConstantHelper.MIN_RTH_WE);
            m_rthWe.SetScale(0.00152587890625);
            group.AddMemberItem(m_rthWe);
        }

        /// <summary>
        /// Thermal capacitance rows use factor 100 and scale 0.390625, which equals 100/2^8.
        /// </summary>
        private void AddCthWe(K3ParameterGroup group)
        {
            AddStatusListView(ref m_cthWeViewItem, My.Resources.Resources.Cthwe, My.Resources.Resources.WsPerC, 0);
            m_cthWe = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.CTHWE, K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_cthWeViewItem, 100, ParamUnitType.FixUnit);
            m_cthWe.SetMaxMinValue(K3Constants.MAX_DINT_VALUE, KConstantHelper.MIN_CTH_WE);
            m_cthWe.SetScale(0.390625);
            group.AddMemberItem(m_cthWe);
        }

        /// <summary>
        /// Same settings as RthWe, but at the RTHWA address with the MIN_RTH_WA lower limit.
        /// </summary>
        private void AddRthWa(K3ParameterGroup group)
        {
            AddStatusListView(ref m_rthWaViewItem, My.Resources.Resources.Rthwa, My.Resources.Resources.CPerW, 0);
            m_rthWa = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.RTHWA, K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_rthWaViewItem, 100, ParamUnitType.FixUnit);
            m_rthWa.SetMaxMinValue(K3Constants.MAX_DINT_VALUE, KConstantHelper.MIN_RTH_WA);
            m_rthWa.SetScale(0.00152587890625);
            group.AddMemberItem(m_rthWa);
        }

        /// <summary>
        /// Same settings as CthWe, but at the CTHWA address with the MIN_CTH_WA lower limit.
        /// </summary>
        private void AddCthWa(K3ParameterGroup group)
        {
            AddStatusListView(ref m_cthWaViewItem, My.Resources.Resources.Cthwa, My.Resources.Resources.WsPerC, 0);
            m_cthWa = new K3ParameterFloat(ParentWizardsForm.DeviceAccessObj, K3ParamAddr.CTHWA, K3Constants.REG_ADDR64_SIZE, ParamAccessType.ReadOnly, ref m_cthWaViewItem, 100, ParamUnitType.FixUnit);
            m_cthWa.SetMaxMinValue(K3Constants.MAX_DINT_VALUE, KConstantHelper.MIN_CTH_WA);
            m_cthWa.SetScale(0.390625);
            group.AddMemberItem(m_cthWa);
        }

        /// <summary>
        /// These group accessors return null until AddStatus has created the groups.
        /// </summary>
        public K3ParameterGroup DriveStatusGroup{
            get { return driveStatusGroup; }
        }

        public K3ParameterGroup PositionSignalsGroup
        {
            get { return positionSignalsGroup; }
        }

        public K3ParameterGroup VelLoopGroup
        {
            get { return velLoopGroup; }
        }

        public K3ParameterGroup CurLoopGroup
        {
            get { return curLoopGroup; }
        }

	    public K3ParameterGroup HomingGroup
        {
            get { return homingGroup; }
        }

        public K3ParameterGroup IndexingGroup
        {
            get { return indexingGroup; }
        }

        public K3ParameterGroup DiOutputsGroup
        {
            get { return diOutputsGroup; }
        }

        public K3ParameterGroup DiInputsGroup
        {
            get { return diInputsGroup; }
        }


        /// <summary>
        /// Creates the drive status group and fills it in call order, which is also row order. The
        /// fault and operation-mode rows take no monitor value because they read fixed status
        /// slots.
        /// </summary>
        private void AddDriveStatusGroup(int monitorValue)
        {
            driveStatusGroup = CreateStatusGroupTitle(My.Resources.Resources.DriveStatus);
            AddAnalogCmdVelStatus(driveStatusGroup, monitorValue);
            AddAnalogCmdCurStatus(driveStatusGroup, monitorValue);
            AddBusVoltageStatus(driveStatusGroup, monitorValue);
            AddCommutationAngleStatus(driveStatusGroup, monitorValue);
            AddMechanicalAngleStatus(driveStatusGroup, monitorValue);
            AddAbsoluteStatus(driveStatusGroup, monitorValue);
            AddWarningStatus(driveStatusGroup);
            AddMotorTemperatureStatus(driveStatusGroup, monitorValue);
            AddDriveUtilizationStatus(driveStatusGroup, monitorValue);
            AddCurrentOperationModes(driveStatusGroup);
            AddBrakeStatus(driveStatusGroup, monitorValue);
        }

        /// <summary>
        /// Position group: nine rows, five values followed by four flags.
        /// </summary>
        private void AddPositionSignalsGroup(int monitorValue)
        {
            positionSignalsGroup = CreateStatusGroupTitle(My.Resources.Resources.PositionLoop);
            AddFeedbackPosStatus(positionSignalsGroup, monitorValue);
            AddMasterPositionStatus(positionSignalsGroup, monitorValue);
            AddFollowerPositionStatus(positionSignalsGroup, monitorValue);
            AddPositionErrorStatus(positionSignalsGroup, monitorValue);
            AddPosCmdCountFreqStatus(positionSignalsGroup, monitorValue);
            AddNegOvertravelStatus(positionSignalsGroup, monitorValue);
            AddPosOvertravelStatus(positionSignalsGroup, monitorValue);
            AddAbsolutePosValidStatus(positionSignalsGroup, monitorValue);
            AddWithinNearWinStatus(positionSignalsGroup, monitorValue);
        }

        /// <summary>
        /// Velocity group: the command, feedback and error values, then the limited and
        /// integrator-inhibit flags.
        /// </summary>
        private void AddVelcoitySignalsGroup(int monitorValue)
        {
            velLoopGroup = CreateStatusGroupTitle(My.Resources.Resources.VelocityLoop);
            AddVelocityCommandStatus(velLoopGroup, monitorValue);
            AddVelocityFeedbackStatus(velLoopGroup, monitorValue);//velocity Feedback status
            AddVelErrorStatus(velLoopGroup, monitorValue);//velocity Error status
            AddVelLimitedStatus(velLoopGroup, monitorValue);
            AddIntegratorInhibitStatus(velLoopGroup, monitorValue);
        }

        /// <summary>
        /// Current group: command, feedback and the three phase currents, then the three
        /// current-limit flags.
        /// </summary>
        private void AddCurrentSignalsGroup(int monitorValue)
        {
            curLoopGroup = CreateStatusGroupTitle(My.Resources.Resources.CurrentLoop);
            AddCurrentCommandStatus(curLoopGroup, monitorValue);//Current CMD Status
            AddCurrentFeedbackStatus(curLoopGroup, monitorValue);
            AddCurrentUStatus(curLoopGroup, monitorValue);
            AddCurrentVStatus(curLoopGroup, monitorValue);
            AddCurrentWStatus(curLoopGroup, monitorValue);
            AddCurLimitedStatus(curLoopGroup, monitorValue);
            AddCurLimitNegStatus(curLoopGroup, monitorValue);
            AddCurLimitPosStatus(curLoopGroup, monitorValue);
        }

        /// <summary>
        /// The hall group is kept only by m_k3Status; nothing else holds the local.
        /// </summary>
        private void AddHallStatesGroup(int monitorValue)
        {
            K3ParameterGroup group = CreateStatusGroupTitle(My.Resources.Resources.HallSignals);
            AddHallStateS1Status(group, monitorValue);
            AddHallStateS2Status(group, monitorValue);
            AddHallStateS3Status(group, monitorValue);
        }

        /// <summary>
        /// Digital input group. All ten rows pair with m_digitalMonitor, so this must follow
        /// AddDigitalMonitor.
        /// </summary>
        private void AddDigitalInputsGroup(int monitorValue)
        {
            diInputsGroup = CreateStatusGroupTitle(My.Resources.Resources.DigitalInputs);
            AddDiInput1Status(diInputsGroup, monitorValue);//Digital Input 1 status
            AddDiInput2Status(diInputsGroup, monitorValue);
            AddDiInput3Status(diInputsGroup, monitorValue);
            AddDiInput4Status(diInputsGroup, monitorValue);
            AddDiInput5Status(diInputsGroup, monitorValue);
            AddDiInput6Status(diInputsGroup, monitorValue);
            AddDiInput7Status(diInputsGroup, monitorValue);
            AddDiInput8Status(diInputsGroup, monitorValue);
            AddDiInput9Status(diInputsGroup, monitorValue);
            AddDiInput10Status(diInputsGroup, monitorValue);//Digital Input 10 status
        }

        /// <summary>
        /// Digital output group: six rows on the same shared monitor.
        /// </summary>
        private void AddDigitalOutputsGroup(int monitorValue)
        {
            diOutputsGroup = CreateStatusGroupTitle(My.Resources.Resources.DigitalOutputs);
            AddDoInput1Status(diOutputsGroup, monitorValue);//Digital Output 1 status
            AddDoInput2Status(diOutputsGroup, monitorValue);
            AddDoInput3Status(diOutputsGroup, monitorValue);
            AddDoInput4Status(diOutputsGroup, monitorValue);
            AddDoInput5Status(diOutputsGroup, monitorValue);
            AddDoInput6Status(diOutputsGroup, monitorValue);//Digital Output 6 status
        }

        /// <summary>
        /// Power group holding the two shunt rows; only m_k3Status keeps it.
        /// </summary>
        private void AddPowerStatusGroup(int monitorValue)
        {
            K3ParameterGroup group = CreateStatusGroupTitle(My.Resources.Resources.PowerStatus);
            AddShuntPowerLimitRatioStatus(group, monitorValue);
            AddInstShuntPowerStatus(group, monitorValue);
        }

        /// <summary>
        /// Preset group with three select flags and the direction flag; only m_k3Status keeps it.
        /// </summary>
        private void AddPresetGroup(int monitorValue)
        {
            K3ParameterGroup group = CreateStatusGroupTitle(My.Resources.Resources.Preset);
            AddPresetSelect0Status(group, monitorValue);
            AddPresetSelect1Status(group, monitorValue);
            AddPresetSelect2Status(group, monitorValue);
            AddPresetDirectionStatus(group, monitorValue);
        }

        /// <summary>
        /// Homing group. Its rows reuse the two index monitors, so AddIndexMonitor must run first.
        /// </summary>
        private void AddHomingGroup(int monitorValue)
        {
            homingGroup = CreateStatusGroupTitle(My.Resources.Resources.Homing);
            AddHomeSensorStatus(homingGroup, monitorValue);
            AddStartHomingStatus(homingGroup, monitorValue);
            AddStopHomingStatus(homingGroup, monitorValue);
            AddAxisHomedStatus(homingGroup, monitorValue);
        }

        /// <summary>
        /// Indexing group: six indexing flags, then six index inputs and six select outputs.
        /// IndexingGroup returns the object just stored in indexingGroup.
        /// </summary>
        private void AddIndexingGroup(int monitorValue)
        {
            indexingGroup = CreateStatusGroupTitle(My.Resources.Resources.Indexing);
            AddInDwellStatus(IndexingGroup, monitorValue);
            AddInMotionStatus(IndexingGroup, monitorValue);
            AddPauseIndexStatus(IndexingGroup, monitorValue);
            AddStartIndexingStatus(IndexingGroup, monitorValue);
            AddStopIndexingStatus(IndexingGroup, monitorValue);
            AddEndSequenceStatus(IndexingGroup, monitorValue);
            AddIndex0InputStatus(IndexingGroup, monitorValue);
            AddIndex1InputStatus(IndexingGroup, monitorValue);
            AddIndex2InputStatus(IndexingGroup, monitorValue);
            AddIndex3InputStatus(IndexingGroup, monitorValue);
            AddIndex4InputStatus(IndexingGroup, monitorValue);
            AddIndex5InputStatus(IndexingGroup, monitorValue);
            AddIndex0OutputStatus(IndexingGroup, monitorValue);
            AddIndex1OutputStatus(IndexingGroup, monitorValue);
            AddIndex2OutputStatus(IndexingGroup, monitorValue);
            AddIndex3OutputStatus(IndexingGroup, monitorValue);
            AddIndex4OutputStatus(IndexingGroup, monitorValue);
            AddIndex5OutputStatus(IndexingGroup, monitorValue);
        }

        /// <summary>
        /// The motor data groups take no monitor value because their parameters read fixed
        /// addresses. General holds the flag, type, torque constant, inertia, poles and integral
        /// limits.
        /// </summary>
        private void AddGeneralGroup()
        {
            general = CreateStatusGroupTitle(My.Resources.Resources.StatusGeneral);
            AddMotorFlag(general);
            AddMotorType(general);
            AddTorqueConstant(general);
            AddInertia(general);
            AddPolesRevolution(general);
            AddIntegralLimits(general);
        }

        /// <summary>
        /// Electrical group: rated voltage, resistance and inductance.
        /// </summary>
        private void AddElectGroup()
        {
            electGroup = CreateStatusGroupTitle(My.Resources.Resources.StatusElectrical);
            AddRatedVoltage(electGroup);
            AddResistance(electGroup);
            AddInductance(electGroup);
        }

        /// <summary>
        /// Ratings group: the rotary speed and the two currents. The linear speed is built in the
        /// linear-motor group instead.
        /// </summary>
        private void AddRatingsGroup()
        {
            RatingsGroup = CreateStatusGroupTitle(My.Resources.Resources.StatusRatings);
            AddMaxRotarySpeed(RatingsGroup);
            AddIntermittentCurrent(RatingsGroup);
            AddContinuousCurrent(RatingsGroup);
        }

        /// <summary>
        /// Feedback group: encoder, commutation, startup, hall offset and lines per revolution.
        /// </summary>
        private void AddFeedbackGroup()
        {
            FeedbackGroup = CreateStatusGroupTitle(My.Resources.Resources.StatusFeedback);
            AddEncoderType(FeedbackGroup);
            AddCommutationType(FeedbackGroup);
            AddSinusoidalStartup(FeedbackGroup);
            AddHallInputOffset(FeedbackGroup);
            AddLinesRevolution(FeedbackGroup);
        }

        /// <summary>
        /// SetMotorParameterValue writes these for a linear motor. They get no status rows, as the
        /// status setup tree pairs its rows with the rotary members only, so their group stays out
        /// of m_k3Status.
        /// </summary>
        private void AddLinearMotorParameters()
        {
            // The group object and its row are locals and are never stored, so these five
            // parameters are reachable only through their fields.
            K3ListViewItem item = new K3ListViewItem(K3ControlType.GROUP, "", "", true);
            K3ParameterGroup linearGroup = new K3ParameterGroup(ref item, "");
            AddForceConstant(linearGroup);
            AddMass(linearGroup);
            AddElecCycle(linearGroup);
            AddMaxLinearSpeed(linearGroup);
            AddLinesMeter(linearGroup);
        }

        /// <summary>
        /// Thermal group: the two switches followed by the four thermal values.
        /// </summary>
        private void AddThermalGroup()
        {
            ThermalGroup = CreateStatusGroupTitle(My.Resources.Resources.StatusThermal);
            AddIntegralThermostat(ThermalGroup);
            AddSoftwareProtection(ThermalGroup);
            AddRthWe(ThermalGroup);
            AddCthWe(ThermalGroup);
            AddRthWa(ThermalGroup);
            AddCthWa(ThermalGroup);
        }

        /// <summary>
        /// Empty hook. AddStatus calls it last, when every status field and group exists.
        /// </summary>
        public virtual void SetupStatus()
        {

        }

        /// <summary>
        /// Unhides every member of the five motor data groups. AddStatus must have run first, or
        /// the first call dereferences a null group.
        /// </summary>
        public void ShowALLMotorParameters()
        {
            general.SetAllMemberHidden(false);
            electGroup.SetAllMemberHidden(false);
            RatingsGroup.SetAllMemberHidden(false);
            FeedbackGroup.SetAllMemberHidden(false);
            ThermalGroup.SetAllMemberHidden(false);

        }
        /// <summary>
        /// Builds every status group in a fixed order, which sets the display order in m_k3Status.
        /// Monitors shared by several rows must exist before the groups that use them. The motor
        /// data groups and the linear group follow the live groups.
        /// </summary>
        public virtual void AddStatus(int monitorAdr)
        {
            AddDriveStatusGroup(monitorAdr);
            AddPositionSignalsGroup(monitorAdr);
            AddVelcoitySignalsGroup(monitorAdr);
            AddCurrentSignalsGroup(monitorAdr);
            AddHallStatesGroup(monitorAdr);
            // Must precede the digital input and output groups, which pair their rows with
            // m_digitalMonitor.
            AddDigitalMonitor(monitorAdr);
            AddDigitalInputsGroup(monitorAdr);
            AddDigitalOutputsGroup(monitorAdr);
            AddPowerStatusGroup(monitorAdr);
            AddPresetGroup(monitorAdr);
            // Must precede the homing and indexing groups, which pair their rows with the two
            // index monitors.
            AddIndexMonitor(monitorAdr);
            AddHomingGroup(monitorAdr);
            AddIndexingGroup(monitorAdr);
            AddGeneralGroup();
            AddElectGroup();
            AddRatingsGroup();
            AddFeedbackGroup();
            AddThermalGroup();
            AddLinearMotorParameters();
            // Runs after all groups exist, so an override can change any of them.
            SetupStatus();

        }

        /// <summary>
        /// Starts the status refresh thread with its gate closed, and is the only place the thread
        /// and event are created. It must run before StartUpdateInfo, which uses the event without
        /// a null check.
        /// </summary>
        public void InitMonitorThread()
        {
            
            m_monitorThreadResetEvent = new ManualResetEvent(false );
            m_MonitorThread = new Thread(UpdateStatusValue);
            // Lowest priority ranks the endless refresh loop below the other threads in
            // scheduling.
            m_MonitorThread.Priority = ThreadPriority.Lowest;
            m_MonitorThread.Start();
        }

        /// <summary>
        /// Closes the gate. The thread finishes any UpdateParameterUI call in progress and then
        /// blocks at its next WaitOne; this method does not wait for that.
        /// </summary>
        public void StopUpdateInfo()
        {
            if (m_MonitorThread != null)
            {
                m_monitorThreadResetEvent.Reset();
            }
        }
        
        /// <summary>
        /// Opens the gate only while the wizard reports it is online. Offline the call does
        /// nothing, and a stopped thread stays blocked.
        /// </summary>
        public void StartUpdateInfo()
        {
            if (ParentWizardsForm.IsOnline)
            {
                    m_monitorThreadResetEvent.Set();
                
            }
        }

        /// <summary>
        /// Ends the refresh thread with Thread.Abort. The thread is a foreground thread running an
        /// endless loop, so this call is what stops it.
        /// </summary>
        public virtual void KillMonitorThead()
        {
            if (m_MonitorThread != null)
            {
                m_MonitorThread.Abort();
            }
        }

        /// <summary>
        /// Passes the unit type and label to every parameter entry, then to every status entry.
        /// What each entry does with them is up to its own UpdateParamUnit.
        /// </summary>
        public void UpdateParamUnit(ParamUnitType type, string unit)
        {
            for (int i = 0; i < m_k3Paramters.Count; i++)
            {
                m_k3Paramters[i].UpdateParamUnit(type, unit);
            }

            for (int i = 0; i < m_k3Status.Count; i++)
            {
                m_k3Status[i].UpdateParamUnit(type, unit);
            }
        }
        /// <summary>
        /// Repeats the per-entry scale update across both lists with the wizard, the same call the
        /// position and velocity rows made when they were built.
        /// </summary>
        public void UpdateParamUnitScale()
        {
            for (int i = 0; i < m_k3Paramters.Count; i++)
            {
                m_k3Paramters[i].UpdateParamUnitScale(ParentWizardsForm);
            }

            for (int i = 0; i < m_k3Status.Count; i++)
            {
                m_k3Status[i].UpdateParamUnitScale(ParentWizardsForm);
            }
        }

        /// <summary>
        /// Refreshes the displayed parameters. Offline, every entry of both lists is updated.
        /// Online, only the parameter list is touched and collapsed groups are skipped; the status
        /// list is left to the monitor thread.
        /// </summary>
        public void UpdateAllParams()
        {
            if (!ParentWizardsForm.IsOnline)
            {
                for (int i = 0; i < K3Params.Count; i++)
                {
                    m_k3Paramters[i].UpdateParameterUI(true);
                }

                for (int i = 0; i < m_k3Status.Count; i++)
                {
                    m_k3Status[i].UpdateParameterUI(true);
                }
            }
            else
            {

                for (int i = 0; i < K3Params.Count; i++)
                {
                    // Exact type comparison: only entries whose runtime type is K3ParameterGroup
                    // take the expanded check, so a subclass of the group would be updated like a
                    // plain parameter.
                    if (m_k3Paramters[i].GetType() == typeof(K3ParameterGroup))
                    {
                        // An expanded group is marked IsUpdate before its refresh. A collapsed
                        // group keeps whatever IsUpdate state it had and is not refreshed.
                        if (((K3ParameterGroup)m_k3Paramters[i]).IsExpand)
                        {
                            ((K3ParameterGroup)m_k3Paramters[i]).IsUpdate = true;
                            m_k3Paramters[i].UpdateParameterUI(true);
                        }
                    }
                    else
                    {
                        m_k3Paramters[i].UpdateParameterUI(true);
                    }
                }
            }
        }

        /// <summary>
        /// Body of the refresh thread. It waits at the gate before each pass and before each entry,
        /// so a Reset takes effect within one entry. While the gate is open it loops with no delay
        /// between passes, and with an empty m_k3Status it repeats the outer WaitOne without pause.
        /// </summary>
        public void UpdateStatusValue()
        {
            while (true)
            {
                m_monitorThreadResetEvent.WaitOne();
                
                for (int i = 0; i < m_k3Status.Count; i++)
                {
                    m_monitorThreadResetEvent.WaitOne();
                    // Passes false here, whereas UpdateAllParams passes true to the same method.
                    m_k3Status[i].UpdateParameterUI(false);
                }
            }
        }

        /// <summary>
        /// Asks the drive to write its parameters and polls for the end of that task, sleeping one
        /// second before each poll. It returns false if the command write fails or the poll limit
        /// is reached, and it blocks the calling thread the whole time.
        /// </summary>
        private bool K3SaveParameters()
        {
            int iStatus = 0;
            int iTimeOut = 0;
            if (ParentWizardsForm.DeviceAccessObj.SetParameterValue(K3Constants.K3DRIVE_ID, K3Constants.INNER_TASK_CMD, K3Constants.INNER_TASK_WRITE_PARAMETER) != (int)RADrvAPIError.RADRV_ERR_NO_ERROR)
            {
                return false;
            }
            do
            {
                Thread.Sleep(1000);
                // Post-increment compares the count before adding one. With a WRITE_TIMEOUT of 3,
                // three status reads happen and the fourth pass returns false after four seconds
                // of sleep.
                if (K3Constants.WRITE_TIMEOUT == iTimeOut++)
                {
                    return false;
                }
                // The read's own return code is not checked. Any status other than
                // INNER_TASK_STATUS_IN_PROGRESS ends the loop and is treated as success.
                ParentWizardsForm.DeviceAccessObj.GetParameterValue(K3Constants.K3DRIVE_ID, K3Constants.INNER_TASK_STATUS, out iStatus);
            }
            while (K3Constants.INNER_TASK_STATUS_IN_PROGRESS == iStatus);

            return true;
        }
        /// <summary>
        /// Save button handler. Offline it returns silently; online it runs the blocking save on
        /// the calling thread and shows an error box if the save reports failure.
        /// </summary>
        public void m_SaveParamsBtn_Click(object sender, EventArgs e)
        {
            if (!ParentWizardsForm.IsOnline)
            {
                return;
            }
            if (!K3SaveParameters())
            {
                MessageBox.Show(My.Resources.Resources.SaveFailed, My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Pushes a new monitor address to status entries whose exact type is K3ParameterGroup or
        /// K3ParameterMonitor; entries of other types are skipped. The entries this class builds in
        /// m_k3Status are all groups.
        /// </summary>
        public void SetStatusAddress(int adr)
        {
            for (int i = 0; i < m_k3Status.Count; i++)
            {
                if (m_k3Status[i].GetType() == typeof(K3ParameterGroup) || m_k3Status[i].GetType() ==typeof(K3ParameterMonitor))
                {
                    m_k3Status[i].SetParamAddress(adr);
                }
            }
        }
        
        /// <summary>
        /// Copies the page's motor parameter objects into currentMotor through its setters.
        /// AddStatus must have run, since every field read here is created there. Order matters:
        /// the motor type is settled before the rotary/linear branch, and software protection is
        /// set before it is tested.
        /// </summary>
        public void SetMotorParameterValue(MotorObject currentMotor)
        {
            currentMotor.SetMotorFlag(m_motorFlag);
            // The type is copied only when the scale unit manager disagrees with the motor. The
            // manager is then given the motor's new type.
            if (ParentWizardsForm.ScaleUnitManager.MotorType != currentMotor.MotorType)
            {
                currentMotor.SetMotorType(m_motorType);
                
                //refresh scale unit manager
                ParentWizardsForm.ScaleUnitManager.SetMotorType(currentMotor.MotorType);
            }
            // Rotary motors take the torque constant, inertia, poles, lines per revolution and
            // rotary speed. The linear branch takes the five parameters from the linear-motor
            // group.
            if (currentMotor.MotorType == MotorTypeFlag.ROTARY_TYPE)
            {
                currentMotor.SetTorqueConstant(m_torqueConstant);
                currentMotor.SetInertia(m_inertia);
                currentMotor.SetPolesRevolution(m_polesRev);
                currentMotor.SetLinesRevolution(m_linesRevolution);
                currentMotor.SetMaxRotarySpeed(m_maxRotarySpeed);
            }
            else
            {
                currentMotor.SetMass(m_mass);
                currentMotor.SetLinesPerMeter(m_linesMeter);
                currentMotor.SetForceConstant(m_forceConstant);
                currentMotor.SetElectricalCycleLen(m_elecCycle);
                currentMotor.SetMaxLinearSpeed(m_maxLinearSpeed);
            }
            currentMotor.SetIntegralLimits(m_integralLimits);
            currentMotor.SetElectRatedVoltage(m_ratedVolt);
            currentMotor.SetElectResistance(m_resistance);
            currentMotor.SetElectInductance(m_inductance);
            currentMotor.SetIntermittentCurrent(m_intermittentCur);
            currentMotor.SetContinuousCurrent(m_continuousCur);
            currentMotor.SetEncoderType(m_encoderType);
            currentMotor.SetStartupType(m_sinusoidalStartup);
            currentMotor.SetHallInputOffset(m_hallInOffset);
            currentMotor.SetIntegralThermostat(m_integralTherm);
            currentMotor.SetSwProtection(m_swProtection);
            // SWProtection is read after the SetSwProtection call just above. When it is false,
            // the four thermal values are not passed to the motor.
            if (currentMotor.SWProtection)
            {
                currentMotor.SetRthWE(m_rthWe);
                currentMotor.SetCthWE(m_cthWe);
                currentMotor.SetRthWA(m_rthWa);
                currentMotor.SetCthWA(m_cthWa);
            }
            // Runs last, so the property page recalculates with the motor values just set.
            ParentWizardsForm.PropertyPage.UpdateAccelDecelTime();
        }

        /// <summary>
        /// Returns data with bit (index - 1) set or cleared; index must be 1 to 8, and anything
        /// else throws ArgumentOutOfRangeException. For data 0, index 3 and flag true, the mask is
        /// 4 and the result is 4. For data 0xFF, index 8 and flag false, the result is 0x7F.
        /// </summary>
        private byte set_bit(byte data, int index, bool flag)
        {           
            if (index > 8 || index < 1)
            {
                throw new ArgumentOutOfRangeException();
            }
            int mask = 0;
            // Index 1 gives mask 1. From index 2 up, 2 << (index - 2) gives 2, 4 and so on up to
            // 128, so the mask always equals 1 << (index - 1).
            mask = index < 2 ? index : 2 << (index - 2);
            if (!flag)
            {
                return (byte)(data & ~(mask));
            }
            return (byte)(data | mask);
        }      

        /// <summary>
        /// Writes a logic command byte with only bit cmd set: cmd 0 writes 1, cmd 3 writes 8 and
        /// cmd 7 writes 128. Any cmd of 8 or more reaches set_bit with an index outside 1 to 8 and
        /// throws. Returns whether the write reported no error.
        /// </summary>
        protected bool ExecutCommLogicCmd(uint cmd)
        {
            byte cmdData = set_bit(0, (int)cmd + 1, true);
            if (ParentWizardsForm.DeviceAccessObj.SetParameterValue(K3Constants.K3DRIVE_ID, K3Constants.LOGIC_COMMAND, (int)cmdData) != (int)RADrvAPIError.RADRV_ERR_NO_ERROR)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Adds an expanded group to the parameter list. Column 0 shows the '-' marker and
        /// SubItems[1] the title, so the row type must provide a second subitem. The group goes
        /// into m_k3Paramters and its row into the list view in the same call, keeping the two
        /// orders aligned.
        /// </summary>
        protected K3ParameterGroup CreateParaGroupTitle(string title)
        {
            K3ListViewItem item = new K3ListViewItem(K3ControlType.GROUP, "", "", true);
            item.Text = "-";
            item.SubItems[1].Text = title;
            item.IsGroup = true;
            K3ParameterGroup paraGroupBase = new K3ParameterGroup(ref item, title);
            m_k3Paramters.Add(paraGroupBase);
            m_K3ParamListView.Items.Add(item);
            return paraGroupBase;
        }
        
        /// <summary>
        /// Same as CreateParaGroupTitle, but the group starts collapsed with the '+' marker and
        /// IsExpand false, so online UpdateAllParams skips it until it is expanded.
        /// </summary>
        protected K3ParameterGroup CreateCollapseGroupTitle(string title)
        {
            K3ListViewItem item = new K3ListViewItem(K3ControlType.GROUP, "", "", true);
            item.Text = "+";
            item.SubItems[1].Text = title;
            item.IsGroup = true;
            K3ParameterGroup paraGroupBase = new K3ParameterGroup(ref item, title);
            paraGroupBase.IsExpand = false;
            m_k3Paramters.Add(paraGroupBase);
            m_K3ParamListView.Items.Add(item);
            return paraGroupBase;
        }

        /// <summary>
        /// Re-applies the expanded title look to a status group. SetupStatusHidden calls it on
        /// every rebuild, so every status group reopens expanded each time.
        /// </summary>
        private void SetStatusGroupTitle(K3ParameterGroup groupPara)
        {
            groupPara.ListItem.Text = "-";
            groupPara.ListItem.SubItems[1].Text = groupPara.GroupName;
            groupPara.ListItem.IsGroup = true;
            groupPara.IsExpand = true;

        }

        /// <summary>
        /// Creates a status group already marked IsUpdate and expanded, and appends it to
        /// m_k3Status only. Its row reaches the status list view later, through SetupStatusHidden.
        /// </summary>
        protected K3ParameterGroup CreateStatusGroupTitle(string title)
        {
            K3ListViewItem item = new K3ListViewItem(K3ControlType.GROUP, "", "", true);
            K3ParameterGroup paraGroupBase = new K3ParameterGroup(ref item, title);
            paraGroupBase.IsUpdate = true;
            SetStatusGroupTitle(paraGroupBase);
            m_k3Status.Add(paraGroupBase);
            return paraGroupBase;
        }
        /// <summary>
        /// Creates a parameter row and adds it to the parameter list view at once. The row is
        /// stored through K3Item, so the caller's field and the list hold the same row.
        /// </summary>
        protected void AddParamListView(ref K3ListViewItem K3Item, string paramName, string unit, int controlType)
        {
            K3Item = new K3ListViewItem(controlType, paramName, unit, false);
            m_K3ParamListView.Items.Add(K3Item);
        }

        /// <summary>
        /// Creates a status row through K3Item without adding it to any list view. The last
        /// constructor argument is true here and false in AddParamListView.
        /// </summary>
        protected void AddStatusListView(ref K3ListViewItem K3Item, string paramName, string unit, int controlType)
        {
            K3Item = new K3ListViewItem(controlType, paramName, unit, true);
        }


        /// <summary>
        /// Resets the second enum's channel when two different objects have the same selected
        /// index. Passing the same object twice does nothing.
        /// </summary>
        protected void CompareFunction(K3ParameterEnumExtend K3ParamOrg, K3ParameterEnumExtend K3ParamObj)
        {
            if (K3ParamOrg != K3ParamObj)
            {
                if (K3ParamOrg.SelectIndex == K3ParamObj.SelectIndex)
                {
                    //set org selected index to reset
                    K3ParamObj.ResetChannel();
                }
            }
        }

        /// <summary>
        /// Asks the user to confirm and resets the drive only on Yes.
        /// </summary>
        protected void ResetDriveEffect()
        {
            if (DialogResult.Yes == MessageBox.Show(My.Resources.Resources.ResetDriveEffect, My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                ResetK3Drive();
            }

        }

        /// <summary>
        /// Saves the parameters, then sends the restart request. A save failure shows an error box,
        /// but the restart is still sent.
        /// </summary>
        protected void ResetK3Drive()
        {
            if (!K3SaveParameters())
            {
                MessageBox.Show(My.Resources.Resources.SaveFailed, My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            ///////reset drive here
            byte[] sendxData = new byte[1];
            // sendxData and iReplyPacketSize are passed by ref, so SendGeneric may change them;
            // neither is read afterwards.
            int iReplyPacketSize = K3Constants.RESTART_DEVICE_REPLY_DATA_LENGTH;
            sendxData[0] = K3Constants.RESTART_MONITOR;
            int iStatus = m_parentWizardsForm.DeviceAccessObj.SendGeneric(K3Constants.K3DRIVE_ID, K3Constants.RESTART_DEVICE_TARGET_SUB,
                K3Constants.RESTART_DEVICE_OP_CODE, K3Constants.RESTART_DEVICE_SUB_OP_CODE, K3Constants.RESTART_DEVICE_DATA_LENGTH, ref sendxData, ref iReplyPacketSize); 
            
            // Only a return of -1 counts as success and leads to the post-reset sleep; every other
            // value shows the reset failure message.
            if (-1 == iStatus)
            {
                Thread.Sleep(DataHelper.SLEEPTIME_AFTER_RESET);
            }
            else
            {
                MessageBox.Show(My.Resources.Resources.ResetDriveFailed, My.Resources.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Mouse-downs on both splitters and their panels land here and are forwarded to the
        /// parameter list's column-click handler with null arguments.
        /// </summary>
        public void ProcessParamListView(object sender, MouseEventArgs e)
        {
            m_K3ParamListView.K3ListView_ColumnClick(null, null);
        }

        /// <summary>
        /// Wired to the page's Load event by InitializeComponent; it does nothing.
        /// </summary>
        protected void K3Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty hook for filling the parameter list; nothing in this class calls it.
        /// </summary>
        public virtual void AddParameters()
        {

        }

        /// <summary>
        /// Rebuilds the status list view from m_k3Status. It clears the view, resets the title look
        /// of each entry whose exact type is K3ParameterGroup, then lets every entry add its own
        /// rows in list order.
        /// </summary>
        public void SetupStatusHidden()
        {
            m_k3StatusListView.Items.Clear();
            foreach (K3Parameter item in m_k3Status)
            {
                if (item.GetType() == typeof(K3ParameterGroup))
                {
                    SetStatusGroupTitle((K3ParameterGroup)item);
                }
                item.AddListViewItem(ref m_k3StatusListView);
            }
        }

        /// <summary>
        /// Starts a function by writing its number to TASK_CMD_OTHER_FUN, then polls
        /// TASK_STATUS_OTHER_FUN until it reads TASK_FUNC_STATISIFY. A write error returns false at
        /// once; read errors and other statuses just retry. It blocks the calling thread.
        /// </summary>
        public bool ProcessOtherFunc(OtherFunctionNumber number)
        {
            int cmd = (int)number;           
            if (ParentWizardsForm.DeviceAccessObj.SetParameterValue(K3Constants.K3DRIVE_ID, K3Constants.TASK_CMD_OTHER_FUN, cmd) != (int)RADrvAPIError.RADRV_ERR_NO_ERROR)
            {
                return false;
            }
            int status = 0;
            int count = 0;
            // The loop makes TIME_OUT_TIMES + 1 polls. With a limit of 2 it polls three times,
            // sleeping after each failed poll, and then returns false.
            do
            {
                if (ParentWizardsForm.DeviceAccessObj.GetParameterValue(K3Constants.K3DRIVE_ID,
                    K3Constants.TASK_STATUS_OTHER_FUN, out status) == (int)RADrvAPIError.RADRV_ERR_NO_ERROR
                    && status == K3Constants.TASK_FUNC_STATISIFY)
                {
                    //exceute success
                    return true;
                }
                Thread.Sleep(TimeHelper.SLEEP_TIME_FOR_READ_TASK);
                
            } while (TimeHelper.TIME_OUT_TIMES != count++);

            return false;
        }

        /// <summary>
        /// Same write-and-poll scheme as ProcessOtherFunc, on the AUTO_TASK_CMD and
        /// AUTO_TASK_STATUS registers, with the same TIME_OUT_TIMES + 1 poll limit.
        /// </summary>
        public bool ProcessAutomaticTask(TATNumber number)
        {
            int cmd = (int)number;
            if (ParentWizardsForm.DeviceAccessObj.SetParameterValue(K3Constants.K3DRIVE_ID, K3Constants.AUTO_TASK_CMD, cmd) == (int)RADrvAPIError.RADRV_ERR_NO_ERROR)
            {
                int status = 0;
                int count = 0;
                do
                {
                    if (ParentWizardsForm.DeviceAccessObj.GetParameterValue(K3Constants.K3DRIVE_ID,
                        K3Constants.AUTO_TASK_STATUS, out status) == (int)RADrvAPIError.RADRV_ERR_NO_ERROR
                        && status == K3Constants.TASK_FUNC_STATISIFY)
                    {
                        //exceute success
                        return true;
                    }
                    Thread.Sleep(TimeHelper.SLEEP_TIME_FOR_READ_TASK);

                } while (TimeHelper.TIME_OUT_TIMES != count++);

                return false;
            }
            return false;
            
        }
        #region "Component Designer generated code "

        //Component overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Only the managed dispose path releases components; base.Dispose then releases the
            // child controls.
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(K3Page));
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_K3ParamListView = new Kinetix3_Configuration_Wizard.K3ListView();
            this.m_k3StatusListView = new Kinetix3_Configuration_Wizard.K3ListView();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            this.splitContainer2.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProcessParamListView);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.m_k3StatusListView);
            this.splitContainer2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProcessParamListView);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.m_K3ParamListView);
            this.splitContainer1.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProcessParamListView);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProcessParamListView);
            this.splitContainer1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProcessParamListView);
            // 
            // m_K3ParamListView
            // 
            resources.ApplyResources(this.m_K3ParamListView, "m_K3ParamListView");
            this.m_K3ParamListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_K3ParamListView.FullRowSelect = true;
            this.m_K3ParamListView.GridLines = true;
            this.m_K3ParamListView.HideSelection = false;
            this.m_K3ParamListView.IsStatusList = false;
            this.m_K3ParamListView.MultiSelect = false;
            this.m_K3ParamListView.Name = "m_K3ParamListView";
            this.m_K3ParamListView.ParentPage = null;
            this.m_K3ParamListView.ShowGroups = false;
            this.m_K3ParamListView.ShowItemToolTips = true;
            this.m_K3ParamListView.UseCompatibleStateImageBehavior = false;
            this.m_K3ParamListView.View = System.Windows.Forms.View.Details;
            // 
            // m_k3StatusListView
            // 
            resources.ApplyResources(this.m_k3StatusListView, "m_k3StatusListView");
            this.m_k3StatusListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_k3StatusListView.FullRowSelect = true;
            this.m_k3StatusListView.GridLines = true;
            this.m_k3StatusListView.HideSelection = false;
            this.m_k3StatusListView.IsStatusList = false;
            this.m_k3StatusListView.MultiSelect = false;
            this.m_k3StatusListView.Name = "m_k3StatusListView";
            this.m_k3StatusListView.ParentPage = null;
            this.m_k3StatusListView.ShowGroups = false;
            this.m_k3StatusListView.ShowItemToolTips = true;
            this.m_k3StatusListView.UseCompatibleStateImageBehavior = false;
            this.m_k3StatusListView.View = System.Windows.Forms.View.Details;
            // 
            // K3Page
            // 
            resources.ApplyResources(this, "$this");
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.splitContainer2);
            this.DoubleBuffered = true;
            this.Name = "K3Page";
            this.Load += new System.EventHandler(this.K3Page_Load);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
