/*
 * Builds a drive-tuning page for a configuration wizard, with regulator gains, filters, autotuning
 * and gain-switching settings shown as list rows, each bound to a device parameter object. The
 * full constructor runs a fixed order: it builds the parameter rows (two ungrouped, the rest in
 * collapsible groups), then the status rows, which reuse many of those same objects, then starts
 * the base page's monitor. Handlers react to user edits. The integrator-mode enum changes the
 * access and unit of the disable threshold, and two enums call the base ResetDriveEffect. The
 * Start Autotuning button checks the drive state before running the tuning task. The copy buttons
 * write the main regulator values into the second, third and fourth gain sets.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using RADrvWizardControls;

namespace Kinetix3_Configuration_Wizard
{
	using Resources = My.Resources.Resources;

	/// <summary>
	/// Relies on members inherited from K3Page, including K3Params, K3Statuses,
	/// CreateCollapseGroupTitle, AddParamListView, the status groups, the split containers and the
	/// list views laid out in InitializeComponent.
	/// </summary>
	public class K3TuningPage : K3Page
	{
		/// <summary>
		/// Builds only the buttons and layout. No parameters, status rows or monitor thread are
		/// created, so every parameter field stays null and the copy buttons need the other
		/// constructor to have run.
		/// </summary>
		public K3TuningPage()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The order is required. AddParameters assigns the fields that AddStatus(1011) then adds
		/// to K3Statuses, and InitMonitorThread starts only after both lists are filled.
		/// </summary>
		public K3TuningPage(K3ConfigurationWizard parentForm) : base(parentForm)
		{
			this.InitializeComponent();
			this.AddParameters();
			this.AddStatus(1011);
			this.InitMonitorThread();
		}

		/// <summary>
		/// One of only two rows added straight to K3Params instead of to a collapsible group, so it
		/// sits above all groups.
		/// </summary>
		private void AddVelRegRespLevel()
		{
			// The item is passed by ref so AddParamListView can create the row before the
			// parameter constructor receives it.
			this.AddParamListView(ref this.m_VelRegRespLevelItem, Resources.VelocityRegulatorResLevel, Resources.Perc, 0);
			// Every parameter object takes the shared device access object from the parent form.
			// The cast assumes ParentWizardsForm is an RADrvAPIForm.
			this.m_VelRegRespLevel = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 100U, 1U, ParamAccessType.Write, ref this.m_VelRegRespLevelItem, 1U, ParamUnitType.FixUnit);
			// The maximum is given first and the minimum second, which allows 1 to 150 here.
			this.m_VelRegRespLevel.SetMaxMinValue(150u, 1u);
			base.K3Params.Add(this.m_VelRegRespLevel);
		}

		/// <summary>
		/// Same pattern as AddVelRegRespLevel, with an allowed range of 10 to 500.
		/// </summary>
		private void AddSystemGain()
		{
			this.AddParamListView(ref this.m_SystemGainItem, Resources.SystemGain, Resources.Hz, 0);
			this.m_SystemGain = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 101U, 1U, ParamAccessType.Write, ref this.m_SystemGainItem, 1U, ParamUnitType.FixUnit);
			this.m_SystemGain.SetMaxMinValue(500u, 10u);
			base.K3Params.Add(this.m_SystemGain);
		}

		/// <summary>
		/// Grouped rows build their K3ListViewItem directly. Every float row passes 0 as the first
		/// item argument and every enum row passes 1, and the row joins the group through
		/// AddMemberItem instead of K3Params.
		/// </summary>
		private void AddMainP(K3ParameterGroup group)
		{
			this.m_mainPItem = new K3ListViewItem(0, Resources.P, "", false);
			// NoUnit with an empty unit label, so the value shows without a unit. The allowed
			// range is 0 to 10000.
			this.m_mainP = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 102U, 1U, ParamAccessType.Write, ref this.m_mainPItem, 1U, ParamUnitType.NoUnit);
			this.m_mainP.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_mainP);
		}

		private void AddMainIGain(K3ParameterGroup group)
		{
			this.m_mainIGainItem = new K3ListViewItem(0, Resources.IntegratorGain, "", false);
			this.m_mainIGain = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 103U, 1U, ParamAccessType.Write, ref this.m_mainIGainItem, 1U, ParamUnitType.NoUnit);
			this.m_mainIGain.SetMaxMinValue(60000u, 0u);
			group.AddMemberItem(this.m_mainIGain);
		}

		/// <summary>
		/// Builds the integrator mode enum. Its selection drives the disable-threshold row built
		/// right after it.
		/// </summary>
		private void AddMainIMode(K3ParameterGroup group)
		{
			this.m_mainIModeItem = new K3ListViewItem(1, Resources.IntegratorMode, "", false);
			this.m_mainIMode = new K3ParameterEnum(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 117U, 0U, 0, ParamAccessType.Write, ref this.m_mainIModeItem, ParamUnitType.NoUnit);
			// The item indices 0 to 4 must match the case labels in mainIMode_OperationEvent.
			// Adding or reordering items here means updating that switch too.
			this.m_mainIMode.AddEnumItem(Resources.AlwaysOn, 0);
			this.m_mainIMode.AddEnumItem(Resources.HighCurrentDisable, 1);
			this.m_mainIMode.AddEnumItem(Resources.VelocityCommandDisable, 2);
			this.m_mainIMode.AddEnumItem(Resources.PositionErrorDisable, 3);
			this.m_mainIMode.AddEnumItem(Resources.AutomaticDisable, 4);
			// No other enum on this page makes this call after adding its items.
			this.m_mainIMode.UpdateParameterUI(true);
			// The handler reads m_mainIGainDisTh, which does not exist until
			// AddMainIGainDisableThreshold runs. That is why AddMainVelGainGroup calls this method
			// first and the threshold method directly after.
			this.m_mainIMode.OperationEvent += this.mainIMode_OperationEvent;
			group.AddMemberItem(this.m_mainIMode);
		}

		/// <summary>
		/// Maps the selected integrator mode to the threshold's access and unit. The k3Param
		/// argument is ignored, which lets AddMainIGainDisableThreshold call it with null to sync
		/// the initial state.
		/// </summary>
		public void mainIMode_OperationEvent(K3Parameter k3Param)
		{
			// SelectIndex is the position of the chosen enum item. For example, index 2 makes the
			// threshold writable in velocity units, and index 3 makes it writable in position
			// units.
			switch (this.m_mainIMode.SelectIndex)
			{
			// Indices 0 and 4 both make the threshold read-only and keep it in fixed PerMotor
			// units. Index 1 keeps the same unit but allows writes.
			case 0:
			case 4:
				this.m_mainIGainDisTh.AccessCtrlType = ParamAccessType.ReadOnly;
				this.m_mainIGainDisTh.SetParamUnitType(ParamUnitType.FixUnit, Resources.PerMotor, 1U);
				return;
			case 1:
				this.m_mainIGainDisTh.AccessCtrlType = ParamAccessType.Write;
				this.m_mainIGainDisTh.SetParamUnitType(ParamUnitType.FixUnit, Resources.PerMotor, 1U);
				return;
			case 2:
				this.m_mainIGainDisTh.AccessCtrlType = ParamAccessType.Write;
				this.m_mainIGainDisTh.SetParamUnitType(ParamUnitType.VelocityUnit, "", 1U);
				return;
			case 3:
				this.m_mainIGainDisTh.AccessCtrlType = ParamAccessType.Write;
				this.m_mainIGainDisTh.SetParamUnitType(ParamUnitType.PositionUnit, "", 1U);
				return;
			// Any other index, such as a value outside 0 to 4, leaves the threshold's access and
			// unit untouched.
			default:
				return;
			}
		}

		/// <summary>
		/// Builds the threshold row. Its access and unit depend on the integrator mode row built
		/// just before it.
		/// </summary>
		private void AddMainIGainDisableThreshold(K3ParameterGroup group)
		{
			this.m_mainIGainDisThItem = new K3ListViewItem(0, Resources.IGainDisableThreshold, "", false);
			this.m_mainIGainDisTh = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 118U, 1U, ParamAccessType.Write, ref this.m_mainIGainDisThItem, 1U, ParamUnitType.PositionUnit);
			// The object is created with PositionUnit, but this call immediately replaces that
			// with whatever the current mode selects, so the initial state matches the mode row.
			this.mainIMode_OperationEvent(null);
			// The range is 0 to 3000 and is set after the unit switch.
			this.m_mainIGainDisTh.SetMaxMinValue(3000u, 0u);
			// Runs after the handler has chosen the unit type, so the scale lookup sees that unit.
			// Every velocity or position unit parameter on this page calls UpdateParamUnitScale.
			this.m_mainIGainDisTh.UpdateParamUnitScale(this.ParentWizardsForm);
			group.AddMemberItem(this.m_mainIGainDisTh);
		}

		/// <summary>
		/// The derivative row has a range of 0 to 1000 and no unit.
		/// </summary>
		private void AddMainD(K3ParameterGroup group)
		{
			this.m_mainDItem = new K3ListViewItem(0, Resources.D, "", false);
			this.m_mainD = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 104U, 1U, ParamAccessType.Write, ref this.m_mainDItem, 1U, ParamUnitType.NoUnit);
			this.m_mainD.SetMaxMinValue(1000u, 0u);
			group.AddMemberItem(this.m_mainD);
		}

		/// <summary>
		/// This bandwidth is later copied into each secondary set's velocity-regulator low-pass row
		/// by the copy methods.
		/// </summary>
		private void AddVelLowPassFilterBandW(K3ParameterGroup group)
		{
			this.m_VelLowPassFiltBandWItem = new K3ListViewItem(0, Resources.LowPassFilterBandwidth, Resources.Hz, false);
			this.m_VelLowPassFiltBandW = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 108U, 1U, ParamAccessType.Write, ref this.m_VelLowPassFiltBandWItem, 1U, ParamUnitType.FixUnit);
			this.m_VelLowPassFiltBandW.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_VelLowPassFiltBandW);
		}

		/// <summary>
		/// The error filter bandwidth has a range of 0 to 2500 Hz. It is shown as status but is not
		/// copied to the secondary sets.
		/// </summary>
		private void AddErrorFilterBandW(K3ParameterGroup group)
		{
			this.m_ErrorFiltBandWItem = new K3ListViewItem(0, Resources.ErrorFilterBandwidth, Resources.Hz, false);
			this.m_ErrorFiltBandW = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 105U, 1U, ParamAccessType.Write, ref this.m_ErrorFiltBandWItem, 1U, ParamUnitType.FixUnit);
			this.m_ErrorFiltBandW.SetMaxMinValue(2500u, 0u);
			group.AddMemberItem(this.m_ErrorFiltBandW);
		}

		/// <summary>
		/// Rows appear in call order within the group. AddMainIMode must stay before
		/// AddMainIGainDisableThreshold because of the handler dependency.
		/// </summary>
		private void AddMainVelGainGroup()
		{
			K3ParameterGroup group = base.CreateCollapseGroupTitle(Resources.MainVelRegulatorGains);
			this.AddMainP(group);
			this.AddMainIGain(group);
			this.AddMainIMode(group);
			// This step must follow AddMainIMode.
			this.AddMainIGainDisableThreshold(group);
			this.AddMainD(group);
			this.AddVelLowPassFilterBandW(group);
			this.AddErrorFilterBandW(group);
		}

		/// <summary>
		/// Kp is limited to 0 to 700 Hz, the same range as the secondary Kp rows it is copied into.
		/// </summary>
		private void AddMainKp(K3ParameterGroup group)
		{
			this.m_MainKpItem = new K3ListViewItem(0, Resources.Kp, Resources.Hz, false);
			this.m_MainKp = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 106U, 1U, ParamAccessType.Write, ref this.m_MainKpItem, 1U, ParamUnitType.FixUnit);
			this.m_MainKp.SetMaxMinValue(700u, 0u);
			group.AddMemberItem(this.m_MainKp);
		}

		private void AddMainKff(K3ParameterGroup group)
		{
			this.m_MainKffItem = new K3ListViewItem(0, Resources.Kff, Resources.Perc, false);
			this.m_MainKff = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 115U, 1U, ParamAccessType.Write, ref this.m_MainKffItem, 1U, ParamUnitType.FixUnit);
			this.m_MainKff.SetMaxMinValue(100u, 0u);
			group.AddMemberItem(this.m_MainKff);
		}

		private void AddMainKffLow(K3ParameterGroup group)
		{
			this.m_MainKffLowItem = new K3ListViewItem(0, Resources.KffLowPassFilterBandwidth, Resources.Hz, false);
			this.m_MainKffLow = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 116U, 1U, ParamAccessType.Write, ref this.m_MainKffLowItem, 1U, ParamUnitType.FixUnit);
			this.m_MainKffLow.SetMaxMinValue(2500u, 0u);
			group.AddMemberItem(this.m_MainKffLow);
		}

		private void AddPosLowPassFilter(K3ParameterGroup group)
		{
			this.m_PosLowPassFilterItem = new K3ListViewItem(0, Resources.Low1PassFilterBandwidth, Resources.Hz, false);
			this.m_PosLowPassFilter = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 109U, 1U, ParamAccessType.Write, ref this.m_PosLowPassFilterItem, 1U, ParamUnitType.FixUnit);
			this.m_PosLowPassFilter.SetMaxMinValue(1000u, 0u);
			group.AddMemberItem(this.m_PosLowPassFilter);
		}

		/// <summary>
		/// A velocity-unit row with no fixed unit label. Its displayed scale comes from
		/// UpdateParamUnitScale.
		/// </summary>
		private void AddPosHiErOutputOffset(K3ParameterGroup group)
		{
			this.m_PosHiErOutOffsetItem = new K3ListViewItem(0, Resources.HighErrorOutputOffset, "", false);
			this.m_PosHiErOutOffset = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 119U, 1U, ParamAccessType.Write, ref this.m_PosHiErOutOffsetItem, 1U, ParamUnitType.VelocityUnit);
			this.m_PosHiErOutOffset.SetMaxMinValue(450u, 0u);
			// Without this call the row would keep whatever default scale the parameter object
			// starts with.
			this.m_PosHiErOutOffset.UpdateParamUnitScale(this.ParentWizardsForm);
			group.AddMemberItem(this.m_PosHiErOutOffset);
		}

		private void AddPosHiErOutputThreshold(K3ParameterGroup group)
		{
			this.m_PosRegHiErThreItem = new K3ListViewItem(0, Resources.HighErrorOutputThreshold, "", false);
			this.m_PosRegHiErThre = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 120U, 1U, ParamAccessType.Write, ref this.m_PosRegHiErThreItem, 1U, ParamUnitType.PositionUnit);
			this.m_PosRegHiErThre.SetMaxMinValue(50000u, 0u);
			this.m_PosRegHiErThre.UpdateParamUnitScale(this.ParentWizardsForm);
			group.AddMemberItem(this.m_PosRegHiErThre);
		}

		/// <summary>
		/// Builds the position-regulator group of six rows. Of these, only Kp is copied to the
		/// secondary sets.
		/// </summary>
		private void AddMainPosGrainGroup()
		{
			K3ParameterGroup group = base.CreateCollapseGroupTitle(Resources.MainPositionRegulatorGains);
			this.AddMainKp(group);
			this.AddMainKff(group);
			this.AddMainKffLow(group);
			this.AddPosLowPassFilter(group);
			this.AddPosHiErOutputOffset(group);
			this.AddPosHiErOutputThreshold(group);
		}

		/// <summary>
		/// Builds the current-regulator gain enum. Item 0 is High, 1 is Medium and 2 is Low.
		/// </summary>
		private void AddMainGain(K3ParameterGroup group)
		{
			this.m_mainGainItem = new K3ListViewItem(1, Resources.Gain, "", false);
			this.m_mainGain = new K3ParameterEnum(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 121U, 0U, 0, ParamAccessType.Write, ref this.m_mainGainItem, ParamUnitType.NoUnit);
			this.m_mainGain.AddEnumItem(Resources.High, 0);
			this.m_mainGain.AddEnumItem(Resources.Medium, 1);
			this.m_mainGain.AddEnumItem(Resources.Low, 2);
			// Every change of this enum reaches ResetDriveEffect through the adapter below.
			this.m_mainGain.OperationEvent += this.ResetDriveEffectPara;
			group.AddMemberItem(this.m_mainGain);
		}

		/// <summary>
		/// Adapts the base page's ResetDriveEffect to the OperationEvent signature. The parameter
		/// is ignored, and the same adapter also serves the gain-change enable row.
		/// </summary>
		public void ResetDriveEffectPara(K3Parameter K3Param)
		{
			this.ResetDriveEffect();
		}

		/// <summary>
		/// The current low-pass bandwidth is the source for each secondary set's current-regulator
		/// low-pass row when copying.
		/// </summary>
		private void AddCurLowPassFilter(K3ParameterGroup group)
		{
			this.m_CurLowPassFilterItem = new K3ListViewItem(0, Resources.LowPassFilterBandwidth, Resources.Hz, false);
			this.m_CurLowPassFilter = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 107U, 1U, ParamAccessType.Write, ref this.m_CurLowPassFilterItem, 1U, ParamUnitType.FixUnit);
			this.m_CurLowPassFilter.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_CurLowPassFilter);
		}

		/// <summary>
		/// The first and second frequency rows both allow 0 to 10000 Hz. Both are also added to the
		/// status list.
		/// </summary>
		private void Add1stResFrqSupFilter(K3ParameterGroup group)
		{
			this.m_1stResFrqSupFilterItem = new K3ListViewItem(0, Resources.FirstResFreqSupFilter, Resources.Hz, false);
			this.m_1stResFrqSupFilter = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 110U, 1U, ParamAccessType.Write, ref this.m_1stResFrqSupFilterItem, 1U, ParamUnitType.FixUnit);
			this.m_1stResFrqSupFilter.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_1stResFrqSupFilter);
		}

		private void Add2ndResFrqSupFilter(K3ParameterGroup group)
		{
			this.m_2ndResFrqSupFilterItem = new K3ListViewItem(0, Resources.SecondResFreqSupFilter, Resources.Hz, false);
			this.m_2ndResFrqSupFilter = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 112U, 1U, ParamAccessType.Write, ref this.m_2ndResFrqSupFilterItem, 1U, ParamUnitType.FixUnit);
			this.m_2ndResFrqSupFilter.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_2ndResFrqSupFilter);
		}

		/// <summary>
		/// The two width rows use a minimum of 1 instead of 0, giving a range of 1 to 20.
		/// </summary>
		private void Add1stResFrqSupFilterWidth(K3ParameterGroup group)
		{
			this.m_1stResFrqSupFiWdItem = new K3ListViewItem(0, Resources.FirstResFreqSuppFilterWidth, "", false);
			this.m_1stResFrqSupFiWd = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 111U, 1U, ParamAccessType.Write, ref this.m_1stResFrqSupFiWdItem, 1U, ParamUnitType.NoUnit);
			this.m_1stResFrqSupFiWd.SetMaxMinValue(20u, 1u);
			group.AddMemberItem(this.m_1stResFrqSupFiWd);
		}

		private void Add2ndResFrqSupFilterWidth(K3ParameterGroup group)
		{
			this.m_2ndResFrqSupFiWdItem = new K3ListViewItem(0, Resources.SecondResFreqSuppFilterWidth, "", false);
			this.m_2ndResFrqSupFiWd = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 113U, 1U, ParamAccessType.Write, ref this.m_2ndResFrqSupFiWdItem, 1U, ParamUnitType.NoUnit);
			this.m_2ndResFrqSupFiWd.SetMaxMinValue(20u, 1u);
			group.AddMemberItem(this.m_2ndResFrqSupFiWd);
		}

		/// <summary>
		/// The depth row is limited to 0 to 100 with no unit.
		/// </summary>
		private void Add2ndResFrqSupFilterDepth(K3ParameterGroup group)
		{
			this.m_2ndResFrqSupFiDeItem = new K3ListViewItem(0, Resources.SecondResFreqSuppFilterDepth, "", false);
			this.m_2ndResFrqSupFiDe = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 114U, 1U, ParamAccessType.Write, ref this.m_2ndResFrqSupFiDeItem, 1U, ParamUnitType.NoUnit);
			this.m_2ndResFrqSupFiDe.SetMaxMinValue(100u, 0u);
			group.AddMemberItem(this.m_2ndResFrqSupFiDe);
		}

		/// <summary>
		/// The group lists the gain enum, the low-pass filter, then the frequency, width and depth
		/// rows in that order.
		/// </summary>
		private void AddMainCurGainGroup()
		{
			K3ParameterGroup group = this.CreateCollapseGroupTitle(Resources.MainCurRegulatorGains);
			this.AddMainGain(group);
			this.AddCurLowPassFilter(group);
			this.Add1stResFrqSupFilter(group);
			this.Add2ndResFrqSupFilter(group);
			this.Add1stResFrqSupFilterWidth(group);
			this.Add2ndResFrqSupFilterWidth(group);
			this.Add2ndResFrqSupFilterDepth(group);
		}

		/// <summary>
		/// The autotuning speed is the only K3ParameterFloatExtend on the page. It is stored in a
		/// K3ParameterFloat field, so it must be assignable to that type.
		/// </summary>
		private void AddAutotuningSpeed(K3ParameterGroup group)
		{
			this.m_autotuningSpItem = new K3ListViewItem(0, Resources.AutotuningSpeed, "", false);
			// Shares the first number 4 with the offline tuning mode row, differing only in the
			// second number (2 here, 0 there).
			this.m_autotuningSp = new K3ParameterFloatExtend(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 4U, 2U, 1U, ParamAccessType.Write, ref this.m_autotuningSpItem, 100, ParamUnitType.VelocityUnit);
			// Here the scale is updated before the range is set (2 to 9), the opposite order from
			// the other unit-scaled rows.
			this.m_autotuningSp.UpdateParamUnitScale(this.ParentWizardsForm);
			this.m_autotuningSp.SetMaxMinValue(9U, 2U);
			group.AddMemberItem(this.m_autotuningSp);
		}

		private void AddOffLineTuningMode(K3ParameterGroup group)
		{
			this.m_offLineTuningModeItem = new K3ListViewItem(1, Resources.OffLineTuningMode, "", false);
			// Items 0 to 2 cover the three offline tuning choices in the order listed.
			this.m_offLineTuningMode = new K3ParameterEnum(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 4U, 0U, 1, ParamAccessType.Write, ref this.m_offLineTuningModeItem, ParamUnitType.NoUnit);
			this.m_offLineTuningMode.AddEnumItem(Resources.InertiaMomentEstimation, 0);
			this.m_offLineTuningMode.AddEnumItem(Resources.InMomEstResFreqDete, 1);
			this.m_offLineTuningMode.AddEnumItem(Resources.ResonantFreqDetection, 2);
			group.AddMemberItem(this.m_offLineTuningMode);
		}

		private void AddOnLineVibSupMode(K3ParameterGroup group)
		{
			this.m_onLineVibSupModeItem = new K3ListViewItem(1, Resources.OnLineVibSuppMode, "", false);
			// The vibration suppression mode and gain rows share the first number 122 and differ
			// only in the second number, 0 and 1.
			this.m_onLineVibSupMode = new K3ParameterEnum(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 122U, 0U, 1, ParamAccessType.Write, ref this.m_onLineVibSupModeItem, ParamUnitType.NoUnit);
			this.m_onLineVibSupMode.AddEnumItem(Resources.DisableText, 0);
			this.m_onLineVibSupMode.AddEnumItem(Resources.NorHiVelocity, 1);
			this.m_onLineVibSupMode.AddEnumItem(Resources.SlowVelInitValue, 2);
			group.AddMemberItem(this.m_onLineVibSupMode);
		}

		private void AddOnLineVibSupGain(K3ParameterGroup group)
		{
			this.m_onLineVibSupGainItem = new K3ListViewItem(1, Resources.OnLineVibSuppGain, "", false);
			// A two-item enum: 0 is Low and 1 is High.
			this.m_onLineVibSupGain = new K3ParameterEnum(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 122U, 1U, 1, ParamAccessType.Write, ref this.m_onLineVibSupGainItem, ParamUnitType.NoUnit);
			this.m_onLineVibSupGain.AddEnumItem(Resources.Low, 0);
			this.m_onLineVibSupGain.AddEnumItem(Resources.High, 1);
			group.AddMemberItem(this.m_onLineVibSupGain);
		}

		/// <summary>
		/// The autotuning settings are grouped here, but the tuning run itself is triggered by
		/// StartAutotuningBtn_Click.
		/// </summary>
		private void AddAutoTuningGroup()
		{
			K3ParameterGroup group = base.CreateCollapseGroupTitle(Resources.Autotuning);
			this.AddAutotuningSpeed(group);
			this.AddOffLineTuningMode(group);
			this.AddOnLineVibSupMode(group);
			this.AddOnLineVibSupGain(group);
		}

		/// <summary>
		/// The velocity command filter follower enum: 0 is disabled and 1 is enabled.
		/// </summary>
		private void AddVelCmdFiltFollower(K3ParameterGroup group)
		{
			this.m_velCmdFiFollowerItem = new K3ListViewItem(1, Resources.VelCmdFilterFollower, "", false);
			this.m_velCmdFiFollower = new K3ParameterEnum(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 123U, 0U, 0, ParamAccessType.Write, ref this.m_velCmdFiFollowerItem, ParamUnitType.NoUnit);
			this.m_velCmdFiFollower.AddEnumItem(Resources.DisableText, 0);
			this.m_velCmdFiFollower.AddEnumItem(Resources.EnableText, 1);
			group.AddMemberItem(this.m_velCmdFiFollower);
		}

		/// <summary>
		/// This group holds a single row.
		/// </summary>
		private void AddVelRegConfGroup()
		{
			K3ParameterGroup group = base.CreateCollapseGroupTitle(Resources.VelRegConf);
			this.AddVelCmdFiltFollower(group);
		}

		/// <summary>
		/// The gain-change enable uses numbers 6 and 2, the mode switch row uses 7 and 2, and both
		/// pass 1 as the third constructor argument.
		/// </summary>
		private void AddGainChangeEnable(K3ParameterGroup group)
		{
			this.m_gainChangeEnItem = new K3ListViewItem(1, Resources.GainChangeEnable, "", false);
			this.m_gainChangeEn = new K3ParameterEnum(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 6U, 2U, 1, ParamAccessType.Write, ref this.m_gainChangeEnItem, ParamUnitType.NoUnit);
			this.m_gainChangeEn.AddEnumItem(Resources.DisableText, 0);
			this.m_gainChangeEn.AddEnumItem(Resources.EnableText, 1);
			// As with the current gain enum, toggling this row calls ResetDriveEffect.
			this.m_gainChangeEn.OperationEvent += this.ResetDriveEffectPara;
			group.AddMemberItem(this.m_gainChangeEn);
		}

		/// <summary>
		/// Ten switching sources, indexed 0 to 9 in the order they are added here.
		/// </summary>
		private void AddModeGainSwitching(K3ParameterGroup group)
		{
			this.m_modeGainSwitchItem = new K3ListViewItem(1, Resources.ModeGainSwitching, "", false);
			this.m_modeGainSwitch = new K3ParameterEnum(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 7U, 2U, 1, ParamAccessType.Write, ref this.m_modeGainSwitchItem, ParamUnitType.NoUnit);
			this.m_modeGainSwitch.AddEnumItem(Resources.FirstGainFix, 0);
			this.m_modeGainSwitch.AddEnumItem(Resources.SecondGainFix, 1);
			this.m_modeGainSwitch.AddEnumItem(Resources.DigitalInputGSEL, 2);
			this.m_modeGainSwitch.AddEnumItem(Resources.TorqueCommand, 3);
			this.m_modeGainSwitch.AddEnumItem(Resources.VelocityCmd, 4);
			this.m_modeGainSwitch.AddEnumItem(Resources.PositionError, 5);
			this.m_modeGainSwitch.AddEnumItem(Resources.PositionCommand, 6);
			this.m_modeGainSwitch.AddEnumItem(Resources.InPosition, 7);
			this.m_modeGainSwitch.AddEnumItem(Resources.Velocity, 8);
			this.m_modeGainSwitch.AddEnumItem(Resources.PositionCommandSpeed, 9);
			group.AddMemberItem(this.m_modeGainSwitch);
		}

		/// <summary>
		/// A fixed-unit time row labeled PointMs, with a range of 0 to 10000.
		/// </summary>
		private void AddDelayTimeGainSwitch(K3ParameterGroup group)
		{
			this.m_delayTimeGainSwitchItem = new K3ListViewItem(0, Resources.DelayTimeGainSwitching, Resources.PointMs, false);
			this.m_delayTimeGainSwitch = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 124U, 1U, ParamAccessType.Write, ref this.m_delayTimeGainSwitchItem, 1U, ParamUnitType.FixUnit);
			this.m_delayTimeGainSwitch.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_delayTimeGainSwitch);
		}

		/// <summary>
		/// The level and hysteresis rows both allow 0 to 10000 and carry no unit.
		/// </summary>
		private void AddLevelGainSwitch(K3ParameterGroup group)
		{
			this.m_levelGainSwItem = new K3ListViewItem(0, Resources.LevelGainSwitching, "", false);
			this.m_levelGainSw = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 125U, 1U, ParamAccessType.Write, ref this.m_levelGainSwItem, 1U, ParamUnitType.NoUnit);
			this.m_levelGainSw.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_levelGainSw);
		}

		private void AddHystersisGainSwitch(K3ParameterGroup group)
		{
			this.m_hystersisGainSwItem = new K3ListViewItem(0, Resources.HystersisGainSwitching, "", false);
			this.m_hystersisGainSw = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 126U, 1U, ParamAccessType.Write, ref this.m_hystersisGainSwItem, 1U, ParamUnitType.NoUnit);
			this.m_hystersisGainSw.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_hystersisGainSw);
		}

		private void AddPosGainSwTime(K3ParameterGroup group)
		{
			this.m_posGainSwTimeItem = new K3ListViewItem(0, Resources.PositionGainSwitchingTime, Resources.PointMs, false);
			this.m_posGainSwTime = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 127U, 1U, ParamAccessType.Write, ref this.m_posGainSwTimeItem, 1U, ParamUnitType.FixUnit);
			this.m_posGainSwTime.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_posGainSwTime);
		}

		/// <summary>
		/// The gain-switching group holds the enable, mode, delay, level, hysteresis and
		/// position-switch-time rows, in that order.
		/// </summary>
		private void AddGainSwitchGroup()
		{
			K3ParameterGroup group = base.CreateCollapseGroupTitle(Resources.GainSwitching);
			this.AddGainChangeEnable(group);
			this.AddModeGainSwitching(group);
			this.AddDelayTimeGainSwitch(group);
			this.AddLevelGainSwitch(group);
			this.AddHystersisGainSwitch(group);
			this.AddPosGainSwTime(group);
		}

		/// <summary>
		/// The second gain set is the target of CopyMainTo2nd. Its P range of 0 to 10000 equals the
		/// main P range it is copied from.
		/// </summary>
		private void Add2ndRegGainsP(K3ParameterGroup group)
		{
			this.m_2ndRegGainPItem = new K3ListViewItem(0, Resources.P, "", false);
			this.m_2ndRegGainP = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 128U, 1U, ParamAccessType.Write, ref this.m_2ndRegGainPItem, 1U, ParamUnitType.NoUnit);
			this.m_2ndRegGainP.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_2ndRegGainP);
		}

		/// <summary>
		/// The range of 0 to 60000 matches the main integrator gain that CopyMainTo2nd copies here.
		/// </summary>
		private void Add2ndIGain(K3ParameterGroup group)
		{
			this.m_2ndIGainItem = new K3ListViewItem(0, Resources.IntegratorGain, "", false);
			this.m_2ndIGain = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 129U, 1U, ParamAccessType.Write, ref this.m_2ndIGainItem, 1U, ParamUnitType.NoUnit);
			this.m_2ndIGain.SetMaxMinValue(60000u, 0u);
			group.AddMemberItem(this.m_2ndIGain);
		}

		/// <summary>
		/// Shown third in the group, although its number (132) is the highest of the five in this
		/// set.
		/// </summary>
		private void Add2ndLowPassFilterBandW(K3ParameterGroup group)
		{
			this.m_2ndLowPassFiltBandWItem = new K3ListViewItem(0, Resources.LowPassBandwidthVReg, Resources.Hz, false);
			this.m_2ndLowPassFiltBandW = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 132U, 1U, ParamAccessType.Write, ref this.m_2ndLowPassFiltBandWItem, 1U, ParamUnitType.FixUnit);
			this.m_2ndLowPassFiltBandW.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_2ndLowPassFiltBandW);
		}

		/// <summary>
		/// Kp is limited to 0 to 700 Hz, the same as the main Kp source.
		/// </summary>
		private void Add2ndRegulatorKp(K3ParameterGroup group)
		{
			this.m_2ndRegKpItem = new K3ListViewItem(0, Resources.Kp, Resources.Hz, false);
			this.m_2ndRegKp = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 130U, 1U, ParamAccessType.Write, ref this.m_2ndRegKpItem, 1U, ParamUnitType.FixUnit);
			this.m_2ndRegKp.SetMaxMinValue(700u, 0u);
			group.AddMemberItem(this.m_2ndRegKp);
		}

		/// <summary>
		/// Receives the main current low-pass bandwidth when copying. Both allow 0 to 10000.
		/// </summary>
		private void Add2ndLowPassFilBWIReg(K3ParameterGroup group)
		{
			this.m_2ndLowPassFBWIRegItem = new K3ListViewItem(0, Resources.LowPassBandwidthIReg, Resources.Hz, false);
			this.m_2ndLowPassFBWIReg = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 131U, 1U, ParamAccessType.Write, ref this.m_2ndLowPassFBWIRegItem, 1U, ParamUnitType.FixUnit);
			this.m_2ndLowPassFBWIReg.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_2ndLowPassFBWIReg);
		}

		/// <summary>
		/// Rows appear as P, I, velocity-regulator low-pass, Kp, then current-regulator low-pass.
		/// The numbers are 128, 129, 132, 130 and 131.
		/// </summary>
		private void AddSecondRegGainGroup()
		{
			K3ParameterGroup group = this.CreateCollapseGroupTitle(Resources.SecondRegulatorGains);
			this.Add2ndRegGainsP(group);
			this.Add2ndIGain(group);
			this.Add2ndLowPassFilterBandW(group);
			this.Add2ndRegulatorKp(group);
			this.Add2ndLowPassFilBWIReg(group);
		}

		/// <summary>
		/// The third set mirrors the second, with numbers 133 to 137 and the same ranges.
		/// </summary>
		private void Add3rdRegGainsP(K3ParameterGroup group)
		{
			this.m_3rdRegGainPItem = new K3ListViewItem(0, Resources.P, "", false);
			this.m_3rdRegGainP = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 133U, 1U, ParamAccessType.Write, ref this.m_3rdRegGainPItem, 1U, ParamUnitType.NoUnit);
			this.m_3rdRegGainP.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_3rdRegGainP);
		}

		private void Add3rdIGain(K3ParameterGroup group)
		{
			this.m_3rdIGainItem = new K3ListViewItem(0, Resources.IntegratorGain, "", false);
			this.m_3rdIGain = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 134U, 1U, ParamAccessType.Write, ref this.m_3rdIGainItem, 1U, ParamUnitType.NoUnit);
			this.m_3rdIGain.SetMaxMinValue(60000u, 0u);
			group.AddMemberItem(this.m_3rdIGain);
		}

		private void Add3rdLowPassFilterBandW(K3ParameterGroup group)
		{
			this.m_3rdLowPassFiltBandWItem = new K3ListViewItem(0, Resources.LowPassBandwidthVReg, Resources.Hz, false);
			this.m_3rdLowPassFiltBandW = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 137U, 1U, ParamAccessType.Write, ref this.m_3rdLowPassFiltBandWItem, 1U, ParamUnitType.FixUnit);
			this.m_3rdLowPassFiltBandW.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_3rdLowPassFiltBandW);
		}

		private void Add3rdRegulatorKp(K3ParameterGroup group)
		{
			this.m_3rdRegKpItem = new K3ListViewItem(0, Resources.Kp, Resources.Hz, false);
			this.m_3rdRegKp = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 135U, 1U, ParamAccessType.Write, ref this.m_3rdRegKpItem, 1U, ParamUnitType.FixUnit);
			this.m_3rdRegKp.SetMaxMinValue(700u, 0u);
			group.AddMemberItem(this.m_3rdRegKp);
		}

		private void Add3rdLowPassFilBWIReg(K3ParameterGroup group)
		{
			this.m_3rdLowPassFBWIRegItem = new K3ListViewItem(0, Resources.LowPassBandwidthIReg, Resources.Hz, false);
			this.m_3rdLowPassFBWIReg = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 136U, 1U, ParamAccessType.Write, ref this.m_3rdLowPassFBWIRegItem, 1U, ParamUnitType.FixUnit);
			this.m_3rdLowPassFBWIReg.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_3rdLowPassFBWIReg);
		}

		/// <summary>
		/// Same row order and number layout as the second set, with an offset of 5.
		/// </summary>
		private void AddThirdRegGainGroup()
		{
			K3ParameterGroup group = this.CreateCollapseGroupTitle(Resources.ThirdRegulatorGains);
			this.Add3rdRegGainsP(group);
			this.Add3rdIGain(group);
			this.Add3rdLowPassFilterBandW(group);
			this.Add3rdRegulatorKp(group);
			this.Add3rdLowPassFilBWIReg(group);
		}

		/// <summary>
		/// The fourth set mirrors the second, with numbers 138 to 142 and the same ranges.
		/// </summary>
		private void Add4thRegGainsP(K3ParameterGroup group)
		{
			this.m_4thRegGainPItem = new K3ListViewItem(0, Resources.P, "", false);
			this.m_4thRegGainP = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 138U, 1U, ParamAccessType.Write, ref this.m_4thRegGainPItem, 1U, ParamUnitType.NoUnit);
			this.m_4thRegGainP.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_4thRegGainP);
		}

		private void Add4thIGain(K3ParameterGroup group)
		{
			this.m_4thIGainItem = new K3ListViewItem(0, Resources.IntegratorGain, "", false);
			this.m_4thIGain = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 139U, 1U, ParamAccessType.Write, ref this.m_4thIGainItem, 1U, ParamUnitType.NoUnit);
			this.m_4thIGain.SetMaxMinValue(60000u, 0u);
			group.AddMemberItem(this.m_4thIGain);
		}

		private void Add4thLowPassFilterBandW(K3ParameterGroup group)
		{
			this.m_4thLowPassFiltBandWItem = new K3ListViewItem(0, Resources.LowPassBandwidthVReg, Resources.Hz, false);
			this.m_4thLowPassFiltBandW = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 142U, 1U, ParamAccessType.Write, ref this.m_4thLowPassFiltBandWItem, 1U, ParamUnitType.FixUnit);
			this.m_4thLowPassFiltBandW.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_4thLowPassFiltBandW);
		}

		private void Add4thRegulatorKp(K3ParameterGroup group)
		{
			this.m_4thRegKpItem = new K3ListViewItem(0, Resources.Kp, Resources.Hz, false);
			this.m_4thRegKp = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 140U, 1U, ParamAccessType.Write, ref this.m_4thRegKpItem, 1U, ParamUnitType.FixUnit);
			this.m_4thRegKp.SetMaxMinValue(700u, 0u);
			group.AddMemberItem(this.m_4thRegKp);
		}

		private void Add4thLowPassFilBWIReg(K3ParameterGroup group)
		{
			this.m_4thLowPassFBWIRegItem = new K3ListViewItem(0, Resources.LowPassBandwidthIReg, Resources.Hz, false);
			this.m_4thLowPassFBWIReg = new K3ParameterFloat(((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj, 141U, 1U, ParamAccessType.Write, ref this.m_4thLowPassFBWIRegItem, 1U, ParamUnitType.FixUnit);
			this.m_4thLowPassFBWIReg.SetMaxMinValue(10000u, 0u);
			group.AddMemberItem(this.m_4thLowPassFBWIReg);
		}

		/// <summary>
		/// The last group added, so its rows appear at the end of the parameter list.
		/// </summary>
		private void AddFourthRegGainGroup()
		{
			K3ParameterGroup group = this.CreateCollapseGroupTitle(Resources.FourthRegulatorGains);
			this.Add4thRegGainsP(group);
			this.Add4thIGain(group);
			this.Add4thLowPassFilterBandW(group);
			this.Add4thRegulatorKp(group);
			this.Add4thLowPassFilBWIReg(group);
		}

		/// <summary>
		/// Creates every parameter field used elsewhere on the page. Any method that reads those
		/// fields, including AddStatus and the copy handlers, must run after this.
		/// </summary>
		public override void AddParameters()
		{
			this.AddVelRegRespLevel();
			this.AddSystemGain();
			this.AddMainVelGainGroup();
			this.AddMainPosGrainGroup();
			this.AddMainCurGainGroup();
			this.AddAutoTuningGroup();
			this.AddVelRegConfGroup();
			this.AddGainSwitchGroup();
			this.AddSecondRegGainGroup();
			this.AddThirdRegGainGroup();
			this.AddFourthRegGainGroup();
		}

		/// <summary>
		/// Chooses which members of the base page's status groups are shown, by index: 1 to 3 of
		/// the position signals, 0 to 2 of the velocity loop, and 0 of the current loop.
		/// </summary>
		public override void SetupStatus()
		{
			this.PositionSignalsGroup.SetMemberShown(1);
			this.PositionSignalsGroup.SetMemberShown(2);
			this.PositionSignalsGroup.SetMemberShown(3);
			this.VelLoopGroup.SetMemberShown(0);
			this.VelLoopGroup.SetMemberShown(1);
			this.VelLoopGroup.SetMemberShown(2);
			this.CurLoopGroup.SetMemberShown(0);
		}

		/// <summary>
		/// The base call first sets up monitoring at the given address (1011 from the constructor),
		/// then sixteen of this page's parameter objects are added as status entries.
		/// </summary>
		public override void AddStatus(int monitorAdr)
		{
			// Must run before the additions below so the base status list is set up first.
			base.AddStatus(monitorAdr);
			// These objects are the same instances used as parameter rows, not copies. A null
			// field here means AddParameters has not run.
			base.K3Statuses.Add(this.m_SystemGain);
			base.K3Statuses.Add(this.m_mainP);
			base.K3Statuses.Add(this.m_mainIGain);
			base.K3Statuses.Add(this.m_mainIGainDisTh);
			base.K3Statuses.Add(this.m_mainD);
			base.K3Statuses.Add(this.m_VelLowPassFiltBandW);
			base.K3Statuses.Add(this.m_ErrorFiltBandW);
			base.K3Statuses.Add(this.m_MainKp);
			base.K3Statuses.Add(this.m_MainKff);
			base.K3Statuses.Add(this.m_MainKffLow);
			base.K3Statuses.Add(this.m_PosLowPassFilter);
			base.K3Statuses.Add(this.m_PosHiErOutOffset);
			base.K3Statuses.Add(this.m_PosRegHiErThre);
			base.K3Statuses.Add(this.m_CurLowPassFilter);
			base.K3Statuses.Add(this.m_1stResFrqSupFilter);
			base.K3Statuses.Add(this.m_2ndResFrqSupFilter);
			// Runs after all entries are added so the hidden-state setup covers the complete list.
			this.SetupStatusHidden();
		}

		/// <summary>
		/// Copies five main regulator values into the second set. Each value is read as the string
		/// shown in the source row's list item and passed to WriteParamValue, so a main P row
		/// showing "250" results in WriteParamValue("250") on the second-set P.
		/// </summary>
		private void CopyMainTo2nd()
		{
			// The source and target ranges match for each of the five pairs: P, integrator,
			// velocity low-pass, Kp and current low-pass.
			this.m_2ndRegGainP.WriteParamValue(this.m_mainP.ListItem.GetValueString());
			this.m_2ndIGain.WriteParamValue(this.m_mainIGain.ListItem.GetValueString());
			this.m_2ndLowPassFiltBandW.WriteParamValue(this.m_VelLowPassFiltBandW.ListItem.GetValueString());
			this.m_2ndRegKp.WriteParamValue(this.m_MainKp.ListItem.GetValueString());
			this.m_2ndLowPassFBWIReg.WriteParamValue(this.m_CurLowPassFilter.ListItem.GetValueString());
		}

		/// <summary>
		/// Same five copies as CopyMainTo2nd, written to the third set.
		/// </summary>
		private void CopyMainTo3rd()
		{
			this.m_3rdRegGainP.WriteParamValue(this.m_mainP.ListItem.GetValueString());
			this.m_3rdIGain.WriteParamValue(this.m_mainIGain.ListItem.GetValueString());
			this.m_3rdLowPassFiltBandW.WriteParamValue(this.m_VelLowPassFiltBandW.ListItem.GetValueString());
			this.m_3rdRegKp.WriteParamValue(this.m_MainKp.ListItem.GetValueString());
			this.m_3rdLowPassFBWIReg.WriteParamValue(this.m_CurLowPassFilter.ListItem.GetValueString());
		}

		/// <summary>
		/// Same five copies, written to the fourth set.
		/// </summary>
		private void CopyMainTo4th()
		{
			this.m_4thRegGainP.WriteParamValue(this.m_mainP.ListItem.GetValueString());
			this.m_4thIGain.WriteParamValue(this.m_mainIGain.ListItem.GetValueString());
			this.m_4thLowPassFiltBandW.WriteParamValue(this.m_VelLowPassFiltBandW.ListItem.GetValueString());
			this.m_4thRegKp.WriteParamValue(this.m_MainKp.ListItem.GetValueString());
			this.m_4thLowPassFBWIReg.WriteParamValue(this.m_CurLowPassFilter.ListItem.GetValueString());
		}

		/// <summary>
		/// Runs autotuning after three gates: the drive must be online, the user must confirm, and
		/// if a status bit is set, the user must agree to clear it first. The default cursor is
		/// restored on every exit path.
		/// </summary>
		private void StartAutotuningBtn_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// Offline: warn, restore the cursor and stop before any device access.
			if (!this.ParentWizardsForm.IsOnline)
			{
				MessageBox.Show(Resources.DriveOffline, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.Cursor = Cursors.Default;
				return;
			}
			// Answering No skips this block and falls through to the cursor reset at the end.
			if (DialogResult.Yes == MessageBox.Show(Resources.AutotuningWarn, Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				this.Cursor = Cursors.WaitCursor;
				int logicStatus = 0;
				float feedback = 0.0f;
				((RADrvAPIForm)this.ParentWizardsForm).DeviceAccessObj.GetLogicStatusAndFeedBack(out logicStatus, out feedback);
				// The cast to byte keeps the low 8 bits and the shift leaves bit 7. For example,
				// 0x85 becomes 0x85 >> 7 = 1, which triggers the prompt, while 0x105 becomes 0x05
				// >> 7 = 0, which skips it.
				if ((byte)logicStatus >> 7 == 1)
				{
					if (DialogResult.Yes == MessageBox.Show(Resources.AutoTuningClearFault, Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
					{
						// Declining this prompt returns without starting the tuning task.
						if (!this.ExecutCommLogicCmd(3U))
						{
							// The wait happens only when the command returns false. In both cases
							// execution continues to the tuning task below.
							Thread.Sleep(4000);
						}
					}
					else
					{
						this.Cursor = Cursors.Default;
						return;
					}
				}
				// A false result from ProcessAutomaticTask produces an error message, but the
				// cursor is still reset afterward.
				if (!this.ProcessAutomaticTask(TATNumber.AutoTuning))
				{
					MessageBox.Show(Resources.AutotuningFailed, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				this.Cursor = Cursors.Default;
				return;
			}
			// Reached only when the user declined the autotuning confirmation.
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The three single-set copy buttons each call one copy method. Every call re-reads the
		/// main rows at the moment of the click.
		/// </summary>
		private void CopyTo2Btn_Click(object sender, EventArgs e)
		{
			this.CopyMainTo2nd();
		}

		private void CopyTo3Btn_Click(object sender, EventArgs e)
		{
			this.CopyMainTo3rd();
		}

		private void CopyTo4Btn_Click(object sender, EventArgs e)
		{
			this.CopyMainTo4th();
		}

		/// <summary>
		/// Copies to the second, third and fourth sets in turn, so three separate batches of writes
		/// occur.
		/// </summary>
		private void CopyToAllBtn_Click(object sender, EventArgs e)
		{
			this.CopyMainTo2nd();
			this.CopyMainTo3rd();
			this.CopyMainTo4th();
		}

		/// <summary>
		/// Disposes the components container only when called with disposing true and when it
		/// exists, then always hands off to the base page.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the five buttons, adds them to the second panel of splitContainer1 and wires
		/// their Click handlers. Text and layout come from the class's resource file through
		/// ApplyResources. The list views and split containers belong to the base page, and each
		/// SuspendLayout has a matching ResumeLayout at the end.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(K3TuningPage));
			this.StartAutotuningBtn = new Button();
			this.CopyToAllBtn = new Button();
			this.CopyTo2Btn = new Button();
			this.CopyTo3Btn = new Button();
			this.CopyTo4Btn = new Button();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			base.SuspendLayout();
			resources.ApplyResources(this.m_K3ParamListView, "m_K3ParamListView");
			resources.ApplyResources(this.m_k3StatusListView, "m_k3StatusListView");
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
			this.splitContainer1.Panel2.Controls.Add(this.CopyTo4Btn);
			this.splitContainer1.Panel2.Controls.Add(this.CopyTo3Btn);
			this.splitContainer1.Panel2.Controls.Add(this.CopyTo2Btn);
			this.splitContainer1.Panel2.Controls.Add(this.CopyToAllBtn);
			this.splitContainer1.Panel2.Controls.Add(this.StartAutotuningBtn);
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			resources.ApplyResources(this.StartAutotuningBtn, "StartAutotuningBtn");
			this.StartAutotuningBtn.Name = "StartAutotuningBtn";
			this.StartAutotuningBtn.UseVisualStyleBackColor = true;
			this.StartAutotuningBtn.Click += this.StartAutotuningBtn_Click;
			resources.ApplyResources(this.CopyToAllBtn, "CopyToAllBtn");
			this.CopyToAllBtn.Name = "CopyToAllBtn";
			this.CopyToAllBtn.UseVisualStyleBackColor = true;
			this.CopyToAllBtn.Click += this.CopyToAllBtn_Click;
			resources.ApplyResources(this.CopyTo2Btn, "CopyTo2Btn");
			this.CopyTo2Btn.Name = "CopyTo2Btn";
			this.CopyTo2Btn.UseVisualStyleBackColor = true;
			this.CopyTo2Btn.Click += this.CopyTo2Btn_Click;
			resources.ApplyResources(this.CopyTo3Btn, "CopyTo3Btn");
			this.CopyTo3Btn.Name = "CopyTo3Btn";
			this.CopyTo3Btn.UseVisualStyleBackColor = true;
			this.CopyTo3Btn.Click += this.CopyTo3Btn_Click;
			resources.ApplyResources(this.CopyTo4Btn, "CopyTo4Btn");
			this.CopyTo4Btn.Name = "CopyTo4Btn";
			this.CopyTo4Btn.UseVisualStyleBackColor = true;
			this.CopyTo4Btn.Click += this.CopyTo4Btn_Click;
			base.Name = "K3TuningPage";
			resources.ApplyResources(this, "$this");
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Each parameter object is paired with an item field passed by ref to its constructor.
		/// AddParamListView creates the item for the two ungrouped rows, and the grouped rows
		/// create theirs in their Add methods.
		/// </summary>
		private K3ListViewItem m_VelRegRespLevelItem;

		private K3ParameterFloat m_VelRegRespLevel;

		private K3ListViewItem m_SystemGainItem;

		private K3ParameterFloat m_SystemGain;

		private K3ListViewItem m_mainPItem;

		private K3ParameterFloat m_mainP;

		private K3ListViewItem m_mainIGainItem;

		private K3ParameterFloat m_mainIGain;

		private K3ListViewItem m_mainIModeItem;

		/// <summary>
		/// Its SelectIndex drives mainIMode_OperationEvent.
		/// </summary>
		private K3ParameterEnum m_mainIMode;

		private K3ListViewItem m_mainIGainDisThItem;

		/// <summary>
		/// Its access and unit are switched by mainIMode_OperationEvent. It also appears in the
		/// status list.
		/// </summary>
		private K3ParameterFloat m_mainIGainDisTh;

		private K3ListViewItem m_mainDItem;

		private K3ParameterFloat m_mainD;

		private K3ListViewItem m_VelLowPassFiltBandWItem;

		private K3ParameterFloat m_VelLowPassFiltBandW;

		private K3ListViewItem m_ErrorFiltBandWItem;

		private K3ParameterFloat m_ErrorFiltBandW;

		private K3ListViewItem m_MainKpItem;

		private K3ParameterFloat m_MainKp;

		private K3ListViewItem m_MainKffItem;

		private K3ParameterFloat m_MainKff;

		private K3ListViewItem m_MainKffLowItem;

		private K3ParameterFloat m_MainKffLow;

		private K3ListViewItem m_PosLowPassFilterItem;

		private K3ParameterFloat m_PosLowPassFilter;

		private K3ListViewItem m_PosHiErOutOffsetItem;

		private K3ParameterFloat m_PosHiErOutOffset;

		private K3ListViewItem m_PosRegHiErThreItem;

		private K3ParameterFloat m_PosRegHiErThre;

		private K3ListViewItem m_mainGainItem;

		private K3ParameterEnum m_mainGain;

		private K3ListViewItem m_CurLowPassFilterItem;

		private K3ParameterFloat m_CurLowPassFilter;

		private K3ListViewItem m_1stResFrqSupFilterItem;

		private K3ParameterFloat m_1stResFrqSupFilter;

		private K3ListViewItem m_2ndResFrqSupFilterItem;

		private K3ParameterFloat m_2ndResFrqSupFilter;

		private K3ListViewItem m_1stResFrqSupFiWdItem;

		private K3ParameterFloat m_1stResFrqSupFiWd;

		private K3ListViewItem m_2ndResFrqSupFiWdItem;

		private K3ParameterFloat m_2ndResFrqSupFiWd;

		private K3ListViewItem m_2ndResFrqSupFiDeItem;

		private K3ParameterFloat m_2ndResFrqSupFiDe;

		private K3ListViewItem m_autotuningSpItem;

		/// <summary>
		/// Holds a K3ParameterFloatExtend instance even though it is typed as K3ParameterFloat.
		/// </summary>
		private K3ParameterFloat m_autotuningSp;

		private K3ListViewItem m_offLineTuningModeItem;

		private K3ParameterEnum m_offLineTuningMode;

		private K3ListViewItem m_onLineVibSupModeItem;

		private K3ParameterEnum m_onLineVibSupMode;

		private K3ListViewItem m_onLineVibSupGainItem;

		private K3ParameterEnum m_onLineVibSupGain;

		private K3ListViewItem m_velCmdFiFollowerItem;

		private K3ParameterEnum m_velCmdFiFollower;

		private K3ListViewItem m_gainChangeEnItem;

		private K3ParameterEnum m_gainChangeEn;

		private K3ListViewItem m_modeGainSwitchItem;

		private K3ParameterEnum m_modeGainSwitch;

		private K3ListViewItem m_delayTimeGainSwitchItem;

		private K3ParameterFloat m_delayTimeGainSwitch;

		private K3ListViewItem m_levelGainSwItem;

		private K3ParameterFloat m_levelGainSw;

		private K3ListViewItem m_hystersisGainSwItem;

		private K3ParameterFloat m_hystersisGainSw;

		private K3ListViewItem m_posGainSwTimeItem;

		private K3ParameterFloat m_posGainSwTime;

		/// <summary>
		/// These fields, through m_4thLowPassFBWIReg, are written only by the copy methods and the
		/// user. Each set of five is filled from the main rows.
		/// </summary>
		private K3ListViewItem m_2ndRegGainPItem;

		private K3ParameterFloat m_2ndRegGainP;

		private K3ListViewItem m_2ndIGainItem;

		private K3ParameterFloat m_2ndIGain;

		private K3ListViewItem m_2ndLowPassFiltBandWItem;

		private K3ParameterFloat m_2ndLowPassFiltBandW;

		private K3ListViewItem m_2ndRegKpItem;

		private K3ParameterFloat m_2ndRegKp;

		private K3ListViewItem m_2ndLowPassFBWIRegItem;

		private K3ParameterFloat m_2ndLowPassFBWIReg;

		private K3ListViewItem m_3rdRegGainPItem;

		private K3ParameterFloat m_3rdRegGainP;

		private K3ListViewItem m_3rdIGainItem;

		private K3ParameterFloat m_3rdIGain;

		private K3ListViewItem m_3rdLowPassFiltBandWItem;

		private K3ParameterFloat m_3rdLowPassFiltBandW;

		private K3ListViewItem m_3rdRegKpItem;

		private K3ParameterFloat m_3rdRegKp;

		private K3ListViewItem m_3rdLowPassFBWIRegItem;

		private K3ParameterFloat m_3rdLowPassFBWIReg;

		private K3ListViewItem m_4thRegGainPItem;

		private K3ParameterFloat m_4thRegGainP;

		private K3ListViewItem m_4thIGainItem;

		private K3ParameterFloat m_4thIGain;

		private K3ListViewItem m_4thLowPassFiltBandWItem;

		private K3ParameterFloat m_4thLowPassFiltBandW;

		private K3ListViewItem m_4thRegKpItem;

		private K3ParameterFloat m_4thRegKp;

		private K3ListViewItem m_4thLowPassFBWIRegItem;

		private K3ParameterFloat m_4thLowPassFBWIReg;

		/// <summary>
		/// Read only by Dispose.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// The five buttons are created, placed and wired in InitializeComponent.
		/// </summary>
		private Button CopyTo4Btn;

		private Button CopyTo3Btn;

		private Button CopyTo2Btn;

		private Button CopyToAllBtn;

		private Button StartAutotuningBtn;
	}
}
