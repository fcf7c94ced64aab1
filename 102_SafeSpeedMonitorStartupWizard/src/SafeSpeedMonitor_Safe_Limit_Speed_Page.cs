/*
 * Runs a wizard page that edits the drive's safe limited speed parameters for one port and draws
 * an explanatory speed-over-time graph. The cached safety mode value decides which of two tabs is
 * shown, which controls are enabled, zeroed or bounded, and whether the graph shows the fault
 * variant or the hysteresis variant. SetupForSafetyModeValue runs on load, after an apply without
 * major errors, and whenever the cached mode changes. SetupNewGraph rebuilds every named graph
 * element, and the Validated handlers later move those same elements by name using values kept in
 * fields. Two radio buttons track the pulse test parameter, which is written separately after the
 * base write.
 */
using ZenmeTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RADrvWizardControls;
using System.Drawing;
// Start of VB project level imports
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing.Drawing2D;
using System.Collections;
// End of VB project level imports


namespace SafeSpeedMonitorStartupWizard
{
	public partial class SafeSpeedMonitor_Safe_Limit_Speed_Page : WizardPage
	{
		#region Constants

		/// <summary>
		/// Parameter numbers read from the wizard's cache on this page's port. Parameter 73 has no
		/// parameter control of its own: the two radio buttons edit it and ApplyChanges writes it
		/// itself.
		/// </summary>
		private const int Param_SafetyMode = 21;
		private const int Param_FeedbackUnits = 29;
		private const int Param_PulseSLS = 73;

		#endregion

		#region Fields

		/// <summary>
		/// Set by SetupForSafetyModeValue. Safety modes 5 and 6 enable ESM with a delay of 5 graph
		/// units; every other mode disables it with a delay of 0. The delay shifts the ESM line and
		/// the door unlock label to the right of the monitoring delay line.
		/// </summary>
		private bool ESMEnabled = false;
		private int ESMDelay = 5;

		// drawing pens for the custom graph
		private Pen DottedLinePen = new Pen(Color.Black, 1f);
		private Pen TwoThicknessBlackPen = new Pen(Color.Black, 2f);
		/// <summary>
		/// OnLoad finishes these pens. The red dotted pen gets a dash pattern and a start arrow,
		/// the other arrow pens get only a start arrow, and RangePen gets arrows at both ends for
		/// the range labels.
		/// </summary>
		private Pen RedDottedLinePenWithArrow = new Pen(Color.Red, 1f);
		private Pen RedLinePenWithArrow = new Pen(Color.Red, 1f);
		private Pen LinePenWithArrow = new Pen(Color.Black, 1f);
		private Pen BlueLinePenWithArrow = new Pen(Color.Blue, 1f);
		private Pen RangePen = new Pen(Color.Black, 1f);

		// graph values
		private double nSafeLimitedSpeedRequest = 20;
		/// <summary>
		/// Y extents and randomness of the named random lines. They are kept so the Validated
		/// handlers can move lines added by SetupNewGraph without rebuilding the graph.
		/// SetupNewGraph and SafeSpeedLimitParameterTextBox_TextChanged both recompute them.
		/// </summary>
		private double nRandomLineStartY;
		private double nRandomLineEndY;
		private double nRandomtivity;
		private double nRandomMonitoringLineStartY;
		private double nRandomMonitoringLineEndY;
		private double nRandomtivityMonitoring1;
		private double nRandomtivityMonitoring2;
		private double nSafeSpeedLimitValue;
		private double nSafeLimitedSpeedMonitoringDelayValue;
		/// <summary>
		/// Hysteresis percent. It is read from the cache only in STATUS_ONLY paths, and the limit
		/// and delay handlers reuse whatever was stored last.
		/// </summary>
		private double nSafeLimitedSpeedHysterisisValue;

		/// <summary>
		/// Selects the graph variant. It defaults to STATUS_ONLY, the enum's first member, until
		/// SetupForSafetyModeValue assigns it, and the branch for modes 1, 2 and 8 leaves it
		/// unchanged.
		/// </summary>
		private StatusCatagory oStatusCatagory;

		#endregion

		/// <summary>
		/// Builds only the designer layout, so the parameter controls keep the port 0 IDs set in
		/// InitializeComponent.
		/// </summary>
		public SafeSpeedMonitor_Safe_Limit_Speed_Page()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Casts the parent to RADrvAPIForm, so a parent of any other type throws
		/// InvalidCastException. Each description control's ParameterID is then rebuilt on the
		/// parent's port with its number and type kept, and each editor's PortNumber is pointed at
		/// the same port.
		/// </summary>
		public SafeSpeedMonitor_Safe_Limit_Speed_Page(TreeWizardForm parent)
		{
			//This call is required by the Windows Form Designer.
			this.InitializeComponent();
			this.portNumber = ((RADrvAPIForm)parent).PortNumber;

			//Add any initialization after the InitForm call

			SpeedHysteresisParameterDescUnits.ParameterID = new ParameterID(this.portNumber, SpeedHysteresisParameterDescUnits.ParameterID.Number, SpeedHysteresisParameterDescUnits.ParameterID.Type);
			SpeedHysteresisParameterTextBox.PortNumber = this.portNumber;
			LimitSpeedInputParameterDescUnits.ParameterID = new ParameterID(this.portNumber, LimitSpeedInputParameterDescUnits.ParameterID.Number, LimitSpeedInputParameterDescUnits.ParameterID.Type);
			LimitSpeedInputParameterComboBox.PortNumber = this.portNumber;
			SafeSpeedLimitParameterDescUnits.ParameterID = new ParameterID(this.portNumber, SafeSpeedLimitParameterDescUnits.ParameterID.Number, SafeSpeedLimitParameterDescUnits.ParameterID.Type);
			SafeSpeedLimitParameterTextBox.PortNumber = this.portNumber;
			LimitSpeedMonDelayParameterDescUnits.ParameterID = new ParameterID(this.portNumber, LimitSpeedMonDelayParameterDescUnits.ParameterID.Number, LimitSpeedMonDelayParameterDescUnits.ParameterID.Type);
			LimitSpeedMonDelayParameterTextBox.PortNumber = this.portNumber;

		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on an explicit Dispose, not from a finalizer,
			// and then lets the base release the controls.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// the owning wizard as the drive API form
		private new RADrvAPIForm Wizard
		{
			// Hides the base Wizard property and casts it on every access. A null base value
			// passes through the cast, which the pulse handlers test for.
			get { return (RADrvAPIForm)base.Wizard; }
		}

		#region Enums

		/// <summary>
		/// SAFE_LIMITED_SPEED draws monitoring out to the end of the X axis with a fault label.
		/// STATUS_ONLY draws a shorter monitoring range, a hysteresis line and an output off label.
		/// </summary>
		public enum StatusCatagory
		{
			STATUS_ONLY,
			SAFE_LIMITED_SPEED,
		}

		#endregion

		#region Control Event Handlers

		protected override void OnLoad(EventArgs e)
		{
			// In the designer only the base load runs; no pens, tooltips, event subscriptions or
			// cache reads happen there.
			if (DesignMode) {
				base.OnLoad(e);
				return;
			}

			//setup drawing pens required for custom graph
			DottedLinePen.DashPattern = new float[] { 3, 3 };
			// The dash is 3 on, 3 off. Each arrow cap is twice the pen width on both sides (2 by 2
			// for these 1-pixel pens) and filled.
			RedDottedLinePenWithArrow.DashPattern = new float[] { 3, 3 };
			RedDottedLinePenWithArrow.StartCap = LineCap.Custom;
			RedDottedLinePenWithArrow.CustomStartCap = new AdjustableArrowCap(RedDottedLinePenWithArrow.Width * 2, RedDottedLinePenWithArrow.Width * 2, true);
			// RangePen carries arrows at both ends so the range labels between two named vertical
			// lines point at both lines.
			RangePen.EndCap = LineCap.Custom;
			RangePen.CustomEndCap = new AdjustableArrowCap(RangePen.Width * 2, RangePen.Width * 2, true);
			RangePen.StartCap = LineCap.Custom;
			RangePen.CustomStartCap = new AdjustableArrowCap(RangePen.Width * 2, RangePen.Width * 2, true);

			// These pens get only a start arrow, which points from the label to the spot it marks.
			RedLinePenWithArrow.StartCap = LineCap.Custom;
			RedLinePenWithArrow.CustomStartCap = new AdjustableArrowCap(RedLinePenWithArrow.Width * 2, RedLinePenWithArrow.Width * 2, true);
			LinePenWithArrow.StartCap = LineCap.Custom;
			LinePenWithArrow.CustomStartCap = new AdjustableArrowCap(LinePenWithArrow.Width * 2, LinePenWithArrow.Width * 2, true);
			BlueLinePenWithArrow.StartCap = LineCap.Custom;
			BlueLinePenWithArrow.CustomStartCap = new AdjustableArrowCap(BlueLinePenWithArrow.Width * 2, BlueLinePenWithArrow.Width * 2, true);

			// The group box and both radio buttons share one tooltip: the number 73 and the cached
			// parameter's name inside square brackets.
			Wizard.WizardToolTip.SetToolTip(this.PulseGroupBox, "[" + Param_PulseSLS.ToString() + " - " + Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(PulseTestOn, "[" + Param_PulseSLS.ToString() + " - " + Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(PulseTestOff, "[" + Param_PulseSLS.ToString() + " - " + Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).pi.strName + "]");

			// add event handlers
			Wizard.GetCachedParameter(this.portNumber, Param_SafetyMode).ParameterValueChangeEvent += ChangeEventSafetyMode;
			// After this subscription, each change to the cached safety mode or feedback units
			// re-runs the matching setup method on this page.
			Wizard.GetCachedParameter(this.portNumber, Param_FeedbackUnits).ParameterValueChangeEvent += ChangeEventFeedbackUnits;

			// setup the wizard page
			int iCachedSafetyModeValue = Wizard.GetCachedParameter(this.portNumber, Param_SafetyMode).InternalValue;
			int iCachedFeedbackUnitsValue = Wizard.GetCachedParameter(this.portNumber, Param_FeedbackUnits).InternalValue;
			// SetupForSafetyModeValue also rebuilds the graph, so the pens must be configured
			// before it. SetupPulseTest may mark the page dirty when the cached pulse value is
			// outside 0 and 1.
			SetupForSafetyModeValue(iCachedSafetyModeValue);
			SetupFeedbackUnits(iCachedFeedbackUnitsValue);
			SetupPulseTest();

			// Overrides the designer's true setting, because the axis values are graph units
			// rather than real readings.
			safelimitspeedCustomGraph.ShowAxisNumbers = false;

			// call the on load operations
			base.OnLoad(e);

			// make the PageTab-hidden tabs (EnabledTabControl and DisabledTabControl) refresh properly on the graph
			safelimitspeedCustomGraph.RefreshLayout();

		}

		#region Apply Changes and Write Parameters

		/// <summary>
		/// Writes in three stages: the page's parameter controls through the base, then parameter
		/// 73 from the cache, then a refresh of the page from the cache. A major error at either
		/// write returns at once and skips the later stages.
		/// </summary>
		public override WriteResult ApplyChanges()
		{
			WriteResult Result;

			if (!WizardPageLoaded) {
				// if the tab wasn't loaded, don't write and don't update the dirty state
				Result = new WriteResult();
			} else {
				// make the enabled controls enabled otherwise ApplyChanges will not process them
				if (!LimitSpeedMonDelayParameterTextBox.Enabled) {
					// Controls enabled here stay enabled after the write unless
					// SetupForSafetyModeValue below disables them again, which it does only for
					// the hysteresis pair in modes other than 0, 7 and 10.
					LimitSpeedMonDelayParameterTextBox.Enabled = true;
					LimitSpeedMonDelayParameterDescUnits.Enabled = true;
				}
				if (!SafeSpeedLimitParameterTextBox.Enabled) {
					SafeSpeedLimitParameterTextBox.Enabled = true;
					SafeSpeedLimitParameterDescUnits.Enabled = true;
				}
				if (!SpeedHysteresisParameterTextBox.Enabled) {
					SpeedHysteresisParameterTextBox.Enabled = true;
					SpeedHysteresisParameterDescUnits.Enabled = true;
				}
				if (!LimitSpeedInputParameterComboBox.Enabled) {
					LimitSpeedInputParameterComboBox.Enabled = true;
					LimitSpeedInputParameterDescUnits.Enabled = true;
				}

				// apply the changes and need to write the normal way
				Result = base.ApplyChanges();

				// if there weren't any major write errors, do the custom write and update the dirty state
				if (Result.HasMajorErrors) {
					// A major error in the base write returns before the pulse parameter is
					// written and before the controls are refreshed.
					return Result;
				} else {

					// The cached internal value is turned into a string and back into Int64 for
					// WriteInternalValueToParameter. Its result is added to the base result with
					// WriteResult's + operator.
					string sValue = Conversions.ToString(Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).InternalValue);
					Result = Result + Wizard.WriteInternalValueToParameter(System.Convert.ToInt64(sValue), Param_PulseSLS);

					if (Result.HasMajorErrors) {
						return Result;
					}

					// Dirty is cleared only when neither write reported any error. Errors that are
					// not major leave the page dirty but still fall through to the refresh.
					if (!Result.HasAnyErrors) {
						Dirty = false;
					}

					// set this pages controls according to the new value
					int iSafetyModeValue = Wizard.GetCachedParameter(this.portNumber, Param_SafetyMode).InternalValue;
					int iFeedbackUnitsValue = Wizard.GetCachedParameter(this.portNumber, Param_FeedbackUnits).InternalValue;
					// Re-reads the cache after writing, so the tab, the enabled controls, the
					// units label and the graph follow the values just applied.
					SetupForSafetyModeValue(iSafetyModeValue);
					SetupFeedbackUnits(iFeedbackUnitsValue);

					// finally return a valid result
					return Result;
				}
			}
			// Reached only from the branch where the page was never loaded.
			return Result;
		}

		public override System.Collections.ArrayList GetPendingChanges()
		{
			// Builds the list shown before writing: base changes first, then a zero entry for each
			// disabled parameter control, then parameter 73 with its cached engineering string.
			ArrayList GeneratedPendingItems = new ArrayList();

			// add the normal pending changes
			GeneratedPendingItems.AddRange(base.GetPendingChanges());

			// add special disabled controls as zero
			if (!LimitSpeedMonDelayParameterTextBox.Enabled) {
				// A disabled control is listed as going to "0", whatever its text currently shows.
				GeneratedPendingItems.AddRange(Wizard.GetPendingChangesForParameter(LimitSpeedMonDelayParameterTextBox.ParameterNumber, Conversions.ToString((int)0)));
			}
			if (!SafeSpeedLimitParameterTextBox.Enabled) {
				GeneratedPendingItems.AddRange(Wizard.GetPendingChangesForParameter(SafeSpeedLimitParameterTextBox.ParameterNumber, Conversions.ToString((int)0)));
			}
			if (!SpeedHysteresisParameterTextBox.Enabled) {
				GeneratedPendingItems.AddRange(Wizard.GetPendingChangesForParameter(SpeedHysteresisParameterTextBox.ParameterNumber, Conversions.ToString((int)0)));
			}
			if (!LimitSpeedInputParameterComboBox.Enabled) {
				GeneratedPendingItems.AddRange(Wizard.GetPendingChangesForParameter(LimitSpeedInputParameterComboBox.ParameterNumber, Conversions.ToString((int)0)));
			}

			// add custom write pending changes
			GeneratedPendingItems.AddRange(Wizard.GetPendingChangesForParameter(Param_PulseSLS, Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).piEng.strEngValue));

			return GeneratedPendingItems;
		}

		#endregion

		/// <summary>
		/// Rebuilds the graph on every show, after the base logic, so cached values changed
		/// elsewhere are drawn anew.
		/// </summary>
		public override void OnPageShow()
		{
			// call main function first
			base.OnPageShow();

			// Hide pagetabs
			if (!DesignMode) {
				// With the designer's fixed tab size mode the headers shrink to one pixel, so only
				// SelectTab calls in SetupForSafetyModeValue decide which tab is visible.
				PageTabs.ItemSize = new Size(0, 1);
			}

			// setup the custom graph
			SetupNewGraph();

		}

		#endregion

		#region Cached Parameter Event Handlers

		/// <summary>
		/// Receives the new internal value from the cached parameter's change event, so the page
		/// follows changes made outside it.
		/// </summary>
		private void ChangeEventSafetyMode(object sender, ParameterValueEventArgs e)
		{
			SetupForSafetyModeValue(e.InternalValue);
		}

		private void ChangeEventFeedbackUnits(object sender, ParameterValueEventArgs e)
		{
			SetupFeedbackUnits(e.InternalValue);
		}

		#endregion

		#region Setup Functions

		/// <summary>
		/// Maps a safety mode value to page state. Modes 1, 2 and 8 show the disabled tab and zero
		/// nonzero cached values through the controls. Mode 0 shows the enabled tab and keeps input
		/// choice 0. Modes 7 and 10 allow hysteresis from 10 to 100 and choose STATUS_ONLY. Every
		/// other mode zeroes and disables hysteresis and chooses SAFE_LIMITED_SPEED. ESM is set
		/// first and the graph is rebuilt last in every case.
		/// </summary>
		private void SetupForSafetyModeValue(int SafetyModeValue)
		{
			// refresh the combobox
			LimitSpeedInputParameterComboBox.LoadParameterComboBox();

			// enable the ESM delay
			if (SafetyModeValue == 5 | SafetyModeValue == 6) {
				// When ESM is off the delay is 0, so the door unlock label sits on the monitoring
				// delay line instead of 5 units past it.
				ESMEnabled = true;
				ESMDelay = 5;
			} else {
				ESMEnabled = false;
				ESMDelay = 0;
			}

			// select the right safety mode
			if (SafetyModeValue == 1 | SafetyModeValue == 2 | SafetyModeValue == 8) {
				// --> Safe Limited Speed is not selected
				// if there is a value for the inhibited controls, clear it to enforce comparability
				// this select the disabled page where this happens because this message
				// is disabled and we need to make sure it was able to be cahced before disabling the controls
				PageTabs.SelectTab(DisabledTabControl);

				// Each check reads the cache by the control's own parameter number. Only nonzero
				// values are overwritten, so a parameter that is already zero is left alone.
				if (Wizard.GetCachedParameter(this.portNumber, this.LimitSpeedMonDelayParameterTextBox.ParameterNumber).InternalValue != 0) {
					LimitSpeedMonDelayParameterTextBox.Text = Conversions.ToString((int)0);
				}
				// if there is a value for the inhibited controls, clear it to enforce comparability
				// this select the disabled page where this happens because this message
				// is disabled and we need to make sure it was able to be cahced before disabling the controls
				if (Wizard.GetCachedParameter(this.portNumber, this.SafeSpeedLimitParameterTextBox.ParameterNumber).InternalValue != 0) {
					SafeSpeedLimitParameterTextBox.Text = Conversions.ToString((int)0);
				}
				if (Wizard.GetCachedParameter(this.portNumber, this.LimitSpeedInputParameterComboBox.ParameterNumber).InternalValue != 0) {
					// The combo box is reset by selecting enum 0 rather than by setting text.
					LimitSpeedInputParameterComboBox.SelectedEnum = 0;
				}
				if (Wizard.GetCachedParameter(this.portNumber, this.SpeedHysteresisParameterTextBox.ParameterNumber).InternalValue != 0) {
					SpeedHysteresisParameterTextBox.Text = Conversions.ToString((int)0);
				}
			} else {
				// --> Safe Limited Speed is selected
				PageTabs.SelectTab(EnabledTabControl);
				// select an action to use in the custom graph
				oStatusCatagory = StatusCatagory.SAFE_LIMITED_SPEED;

				//safe limited speed hysteresis
				if (SafetyModeValue == 7 | SafetyModeValue == 10) {
					//setupcontrols
					this.SpeedHysteresisParameterTextBox.OverrideParameterBounds = true;
					// Overriding the bounds limits entries to 10 through 100 engineering units in
					// these modes.
					this.SpeedHysteresisParameterTextBox.UserEngMaxValue = "100";
					this.SpeedHysteresisParameterTextBox.UserEngMinValue = "10";
					SpeedHysteresisParameterTextBox.Enabled = true;
					SpeedHysteresisParameterDescUnits.Enabled = true;
					// The cache holds internal units, so the lower bound of 10 is scaled by
					// nMultiplier first. For example, with a multiplier of 10 an internal value of
					// 50 is below 100, and the text becomes "10". The checked context makes an
					// overflowing product throw OverflowException.
					if (Wizard.GetCachedParameter(this.portNumber, this.SpeedHysteresisParameterTextBox.ParameterNumber).InternalValue < checked(10 * Wizard.GetCachedParameter(this.portNumber, this.SpeedHysteresisParameterTextBox.ParameterNumber).pi.nMultiplier)) {
						SpeedHysteresisParameterTextBox.Text = "10";
					}

					// setup the graph
					oStatusCatagory = StatusCatagory.STATUS_ONLY;

				} else if (SafetyModeValue == 0) {
					//reset controls for next page
					this.SpeedHysteresisParameterTextBox.OverrideParameterBounds = false;
				} else {
					// disable since it is ignored in other SLS modes
					SpeedHysteresisParameterTextBox.Text = Conversions.ToString((int)0);
					// The text is zeroed before disabling, so the control shows 0 and
					// GetPendingChanges lists 0 for it.
					SpeedHysteresisParameterTextBox.Enabled = false;
					SpeedHysteresisParameterDescUnits.Enabled = false;
					this.SpeedHysteresisParameterTextBox.OverrideParameterBounds = false;
				}

				//handle potential mode mismatches
				if (SafetyModeValue != 0) { //selecting non reserved modes
					// If choice 0 is selected, the box moves to choice 1 before choice 0 is
					// removed, so the selection does not stay on a removed choice.
					if (LimitSpeedInputParameterComboBox.SelectedEnum == 0) {
						//if current control is reserved
						LimitSpeedInputParameterComboBox.SelectedEnum = 1;
					}

					LimitSpeedInputParameterComboBox.RemoveEnum(0);
				}
			}

			// update the graph
			SetupNewGraph();
		}

		/// <summary>
		/// Only value 0 gives RPM; any other value, including ones outside the known set, shows
		/// mm/s. Only the units of the safe speed limit label change.
		/// </summary>
		void SetupFeedbackUnits(int FeedbackUnitsValue)
		{
			// change units if counts per second or millimeters per second
			if (FeedbackUnitsValue == 0) {
				SafeSpeedLimitParameterDescUnits.Units = "RPM";
			} else {
				SafeSpeedLimitParameterDescUnits.Units = "mm/s";
			}
		}

		/// <summary>
		/// Clears the graph and re-adds every named element from the cached limit and delay, adding
		/// named lines before the range labels that name them. Example: limit 100 and delay 10 give
		/// an X range of (20 + 10) × 1.5 = 45 and a Y range of 300. The limit line sits at 100 and
		/// the delay line at x 30. Green shading covers x 30 to 45 below 100, and red shading
		/// covers the same x span above it.
		/// </summary>
		private void SetupNewGraph()
		{

			//reload the graph
			safelimitspeedCustomGraph.ClearGraph();

			// Get the control values
			nSafeSpeedLimitValue = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, this.SafeSpeedLimitParameterTextBox.ParameterNumber).piEng.strEngValue);
			// Both values come from the cache as engineering strings, not from the text boxes.
			nSafeLimitedSpeedMonitoringDelayValue = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, this.LimitSpeedMonDelayParameterTextBox.ParameterNumber).piEng.strEngValue);

			// setup the graph
			safelimitspeedCustomGraph.XAxisRangeZeroTo = (nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue) * 1.5;
			// The Y range is three times the limit, so a limit of 0 gives a Y range of 0.
			safelimitspeedCustomGraph.YAxisRangeZeroTo = 3 * nSafeSpeedLimitValue;

			safelimitspeedCustomGraph.AddHorizontalLine("SafeSpeedLimit", nSafeSpeedLimitValue, My.Resources.SafeSpeedMonitor_Safe_Limit_Speed_Page2.SafeSpeedLimit, DottedLinePen);

			// initial randomtivity lines
			nRandomLineStartY = safelimitspeedCustomGraph.YAxisRangeZeroTo * 0.9;
			// The descending line starts at 90% of the Y range and ends at 90% of the limit,
			// floored at 5% of the Y range. For limit 100 it runs from 270 down to max(90, 15) =
			// 90. Because the Y range is three times the limit, the floor is 15% of the limit and
			// never wins for a positive limit.
			nRandomLineEndY = Math.Max(nSafeSpeedLimitValue * 0.9, safelimitspeedCustomGraph.YAxisRangeZeroTo * 0.05);
			nRandomtivity = 0.7;

			//safe limited speed request line
			safelimitspeedCustomGraph.AddVerticalLine("SafeLimitedSpeedRequest", nSafeLimitedSpeedRequest, My.Resources.SafeSpeedMonitor_Safe_Limit_Speed_Page2.SafeLimitedSpeedRequest, RedDottedLinePenWithArrow);

			// monitoring line
			safelimitspeedCustomGraph.AddVerticalLine("SafeLimitedSpeedMonitorDelayLine", nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue, "", Pens.Black);

			// ESM Delay and line
			if (ESMEnabled) {
				// esm line
				safelimitspeedCustomGraph.AddVerticalLine("ESMLine", nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + ESMDelay, "", Pens.Black);

				// esm labels
				safelimitspeedCustomGraph.AddRangeXLabel(My.Resources.SafeSpeedMonitor_Safe_Limit_Speed_Page2.ESMDelay, "SafeLimitedSpeedMonitorDelayLine", "ESMLine", false, RangePen);
			}

			// safe limited speed monitor delay
			safelimitspeedCustomGraph.AddRangeXLabel(My.Resources.SafeSpeedMonitor_Safe_Limit_Speed_Page2.SafeLimitedSpeedMonitorDelay, "SafeLimitedSpeedRequest", "SafeLimitedSpeedMonitorDelayLine", false, RangePen);

			//add randomtivity
			safelimitspeedCustomGraph.AddRandomLine("RandomLine", 0, nRandomLineStartY, nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue, nRandomLineEndY, nRandomtivity, Pens.Black);

			//add shaded region
			safelimitspeedCustomGraph.AddShadedRegion("GreenShadedRegion", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue), (float)nSafeSpeedLimitValue, (float)safelimitspeedCustomGraph.XAxisRangeZeroTo, 0.0f, Brushes.LightGreen);
			// Red shading runs from the limit up to the top of the Y range over the same x span as
			// the green region.
			safelimitspeedCustomGraph.AddShadedRegion("RedShadedRegion", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue), (float)safelimitspeedCustomGraph.YAxisRangeZeroTo, (float)safelimitspeedCustomGraph.XAxisRangeZeroTo, (float)nSafeSpeedLimitValue, Brushes.Red);

			nRandomMonitoringLineEndY = nSafeSpeedLimitValue * 0.5;
			if (nSafeSpeedLimitValue == 0) {
				//remove monitoring lines
				nRandomtivityMonitoring1 = 0;
				nRandomtivityMonitoring2 = 0;
				nRandomMonitoringLineStartY = 0;
			} else {
				nRandomtivityMonitoring1 = 0.1;
				nRandomtivityMonitoring2 = 0.35;
				nRandomMonitoringLineStartY = nRandomLineEndY;
			}

			//add monitoring line data
			safelimitspeedCustomGraph.AddRandomLine("RandomLineMonitoring1", nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue, nRandomMonitoringLineStartY, nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + 5, nRandomMonitoringLineEndY, nRandomtivityMonitoring1, Pens.Black);
			safelimitspeedCustomGraph.AddRandomLine("RandomLineMonitoring2", nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + 5, nRandomMonitoringLineEndY, nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + (safelimitspeedCustomGraph.XAxisRangeZeroTo / 3), nRandomMonitoringLineEndY, nRandomtivityMonitoring2, Pens.Black);

			//ESM label
			safelimitspeedCustomGraph.AddArrowLabel("DoorControlUnlock", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + ESMDelay), (float)nRandomMonitoringLineStartY, My.Resources.SafeSpeedMonitor_Safe_Limit_Speed_Page2.DoorControlOutputUnlock, true, BlueLinePenWithArrow, Brushes.Black);

			// setup specific labels
			if (oStatusCatagory == StatusCatagory.SAFE_LIMITED_SPEED) {
				//safe limited speed monitoring in process

				safelimitspeedCustomGraph.ShowGraph = true;

				//add monitoring lines
				safelimitspeedCustomGraph.AddVerticalLine("EndSafeLimitedSpeedMonitoring", safelimitspeedCustomGraph.XAxisRangeZeroTo, "", Pens.Black);

				//add range for safelimited speed full monitoring
				safelimitspeedCustomGraph.AddRangeXLabel(My.Resources.SafeSpeedMonitor_Safe_Limit_Speed_Page2.SafeLimitedSpeedMonitoringinProcess, "SafeLimitedSpeedMonitorDelayLine", "EndSafeLimitedSpeedMonitoring", false, RangePen);

				//safelimited speed fault label
				safelimitspeedCustomGraph.AddArrowLabel("SafeLimitedSpeedFault", (float)(safelimitspeedCustomGraph.XAxisRangeZeroTo * 0.95), (float)(safelimitspeedCustomGraph.YAxisRangeZeroTo * 0.95), My.Resources.SafeSpeedMonitor_Safe_Limit_Speed_Page2.SafeLimitedSpeedFault, true, LinePenWithArrow, Brushes.Black);

			} else if (oStatusCatagory == StatusCatagory.STATUS_ONLY) {
				// safe limited speed hysteresis

				safelimitspeedCustomGraph.ShowGraph = true;

				// get hysteresis
				nSafeLimitedSpeedHysterisisValue = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, this.SpeedHysteresisParameterTextBox.ParameterNumber).piEng.strEngValue);

				//add monitoring lines
				safelimitspeedCustomGraph.AddVerticalLine("EndSafeLimitedSpeedMonitoring", nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + (safelimitspeedCustomGraph.XAxisRangeZeroTo / 3), "", Pens.Black);
				//add range for safelimited speed full monitoring
				safelimitspeedCustomGraph.AddRangeXLabel(My.Resources.SafeSpeedMonitor_Safe_Limit_Speed_Page2.SafeLimitedSpeedMonitoringinProcess, "SafeLimitedSpeedMonitorDelayLine", "EndSafeLimitedSpeedMonitoring", false, RangePen);

				// add hysterisis line
				safelimitspeedCustomGraph.AddHorizontalLine("Hysterisis", nSafeSpeedLimitValue * (1.0 - (nSafeLimitedSpeedHysterisisValue / 100)), nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue, double.NaN, My.Resources.SafeSpeedMonitor_Safe_Limit_Speed_Page2.SafeLimitedSpeedHysterisis, DottedLinePen);

				// safelimited speed output off
				safelimitspeedCustomGraph.AddArrowLabel("SafeLimitedSpeedOutputOff", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + (safelimitspeedCustomGraph.XAxisRangeZeroTo / 3.5)), (float)(safelimitspeedCustomGraph.YAxisRangeZeroTo * 0.95), My.Resources.SafeSpeedMonitor_Safe_Limit_Speed_Page2.SafeLimitedSpeedOutputOff, true, LinePenWithArrow, Brushes.Black);

			} else {
				// just remove the graph
				safelimitspeedCustomGraph.ShowGraph = false;
			}
		}

		#region Auto Updating

		// used to update safelimitspeedCustomGraph when parameters changed
		private void SpeedHysteresisParameterTextBox_TextChanged(object sender, EventArgs e)
		{

			// Runs on the text box's Validated event, as wired in InitializeComponent.
			// SetupNewGraph adds the Hysterisis line only for STATUS_ONLY, so other categories
			// skip the move. The new height is limit × (1 − percent/100); for example, 100 and 10
			// give 90. The line starts at request plus delay and has NaN as its end.
			if (oStatusCatagory == StatusCatagory.STATUS_ONLY) {
				//get hysteresis
				nSafeLimitedSpeedHysterisisValue = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, this.SpeedHysteresisParameterTextBox.ParameterNumber).piEng.strEngValue);
				//change hysteresis
				safelimitspeedCustomGraph.ChangeHorizontalLineLocation("Hysterisis", nSafeSpeedLimitValue * (1.0 - (nSafeLimitedSpeedHysterisisValue / 100)), nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue, double.NaN);

			}

		}

		// used to update safelimitspeedCustomGraph when parameters changed
		private void SafeSpeedLimitParameterTextBox_TextChanged(object sender, EventArgs e)
		{
			// Repeats the limit-dependent part of SetupNewGraph but moves the existing elements by
			// name instead of re-adding them. An explicit Refresh follows only when the Y range
			// changed.
			bool bNeedToRefreshGraph = false;

			//get slat and recalculate values
			nSafeSpeedLimitValue = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, this.SafeSpeedLimitParameterTextBox.ParameterNumber).piEng.strEngValue);

			// For example, changing the limit from 100 to 50 turns a Y range of 300 into 150 and
			// sets the flag; validating an unchanged limit leaves the flag false.
			if (safelimitspeedCustomGraph.YAxisRangeZeroTo != 3 * nSafeSpeedLimitValue) {
				bNeedToRefreshGraph = true;
				safelimitspeedCustomGraph.YAxisRangeZeroTo = 3 * nSafeSpeedLimitValue;
			}

			nRandomLineStartY = safelimitspeedCustomGraph.YAxisRangeZeroTo * 0.9;
			// These formulas repeat SetupNewGraph's, so a change to one must be made in both, or
			// the incremental update will differ from a full rebuild.
			nRandomLineEndY = Math.Max(nSafeSpeedLimitValue * 0.9, safelimitspeedCustomGraph.YAxisRangeZeroTo * 0.05);

			// update randomtivity line
			safelimitspeedCustomGraph.ChangeRandomLineLocationY("RandomLine", nRandomLineStartY, nRandomLineEndY);

			//update the slat line
			safelimitspeedCustomGraph.ChangeHorizontalLineLocation("SafeSpeedLimit", nSafeSpeedLimitValue);

			//update shaded regions
			safelimitspeedCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue), (float)nSafeSpeedLimitValue, (float)safelimitspeedCustomGraph.XAxisRangeZeroTo, 0.0f);
			safelimitspeedCustomGraph.ChangeShadedRegionLocation("RedShadedRegion", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue), (float)safelimitspeedCustomGraph.YAxisRangeZeroTo, (float)safelimitspeedCustomGraph.XAxisRangeZeroTo, (float)nSafeSpeedLimitValue);

			// Monitoring line randomness and start are recomputed exactly as in SetupNewGraph,
			// including the zero-limit case.
			nRandomMonitoringLineEndY = nSafeSpeedLimitValue * 0.5;
			if (nSafeSpeedLimitValue == 0) {
				//remove monitoring lines
				nRandomtivityMonitoring1 = 0;
				nRandomtivityMonitoring2 = 0;
				nRandomMonitoringLineStartY = 0;
			} else {
				nRandomtivityMonitoring1 = 0.1;
				nRandomtivityMonitoring2 = 0.35;
				nRandomMonitoringLineStartY = nRandomLineEndY;
			}

			// update monitoring lines
			safelimitspeedCustomGraph.ChangeRandomLineRandomtivity("RandomLineMonitoring1", nRandomtivityMonitoring1);
			safelimitspeedCustomGraph.ChangeRandomLineRandomtivity("RandomLineMonitoring2", nRandomtivityMonitoring2);

			safelimitspeedCustomGraph.ChangeRandomLineLocationY("RandomLineMonitoring1", nRandomMonitoringLineStartY, nRandomMonitoringLineEndY);
			safelimitspeedCustomGraph.ChangeRandomLineLocationY("RandomLineMonitoring2", nRandomMonitoringLineEndY, nRandomMonitoringLineEndY);

			//move label
			safelimitspeedCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + ESMDelay), (float)nRandomMonitoringLineStartY);

			//set labels for specific labels
			if (oStatusCatagory == StatusCatagory.SAFE_LIMITED_SPEED) {
				//move faults label
				safelimitspeedCustomGraph.ChangeArrowLabelLocation("SafeLimitedSpeedFault", (float)(safelimitspeedCustomGraph.XAxisRangeZeroTo * 0.95), (float)(safelimitspeedCustomGraph.YAxisRangeZeroTo * 0.95));

			} else if (oStatusCatagory == StatusCatagory.STATUS_ONLY) {
				// move hysterisis
				safelimitspeedCustomGraph.ChangeHorizontalLineLocation("Hysterisis", nSafeSpeedLimitValue * (1.0 - (nSafeLimitedSpeedHysterisisValue / 100)), nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue, double.NaN);

				// move safelimited speed output off
				safelimitspeedCustomGraph.ChangeArrowLabelLocation("SafeLimitedSpeedOutputOff", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + (safelimitspeedCustomGraph.XAxisRangeZeroTo / 3.5)), (float)(safelimitspeedCustomGraph.YAxisRangeZeroTo * 0.95));
			}

			// An explicit redraw happens only after an axis range change; otherwise only the
			// Change calls above update the graph.
			if (bNeedToRefreshGraph) {
				safelimitspeedCustomGraph.Refresh();
			}

		}

		// used to update safelimitspeedCustomGraph when parameters changed
		private void LimitSpeedMonDelayParameterTextBox_TextChanged(object sender, EventArgs e)
		{
			// Moves every element whose x position depends on the monitoring delay. For example, a
			// delay of 10 gives an X range of 45, and a delay of 20 gives 60 and sets the refresh
			// flag.
			bool bNeedToRefreshGraph = false;

			// get monitoring time
			nSafeLimitedSpeedMonitoringDelayValue = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, this.LimitSpeedMonDelayParameterTextBox.ParameterNumber).piEng.strEngValue);

			if (safelimitspeedCustomGraph.XAxisRangeZeroTo != (nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue) * 1.5) {
				bNeedToRefreshGraph = true;
				safelimitspeedCustomGraph.XAxisRangeZeroTo = (nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue) * 1.5;
			}

			// move the monitor delay line
			safelimitspeedCustomGraph.ChangeVerticalLineLocation("SafeLimitedSpeedMonitorDelayLine", nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue);

			// move the ESM line
			if (ESMEnabled) {
				// Uses the same test as SetupNewGraph, because SetupForSafetyModeValue sets
				// ESMEnabled and then rebuilds, so ESMLine exists exactly when the flag is true.
				safelimitspeedCustomGraph.ChangeVerticalLineLocation("ESMLine", nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + ESMDelay);
			}

			// update randomtivity line
			safelimitspeedCustomGraph.ChangeRandomLineLocationX("RandomLine", 0, nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue);

			//update shaded regions
			safelimitspeedCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue), (float)nSafeSpeedLimitValue, (float)safelimitspeedCustomGraph.XAxisRangeZeroTo, 0.0f);
			safelimitspeedCustomGraph.ChangeShadedRegionLocation("RedShadedRegion", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue), (float)safelimitspeedCustomGraph.YAxisRangeZeroTo, (float)safelimitspeedCustomGraph.XAxisRangeZeroTo, (float)nSafeSpeedLimitValue);

			// update monitoring lines
			safelimitspeedCustomGraph.ChangeRandomLineLocationX("RandomLineMonitoring1", nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue, nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + 5);
			safelimitspeedCustomGraph.ChangeRandomLineLocationX("RandomLineMonitoring2", nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + 5, nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + (safelimitspeedCustomGraph.XAxisRangeZeroTo / 3));

			//move ESM label
			safelimitspeedCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + ESMDelay), (float)nRandomMonitoringLineStartY);

			// set labels for specific labels
			if (oStatusCatagory == StatusCatagory.SAFE_LIMITED_SPEED) {
				//ends monitoring line for safe limited speed
				safelimitspeedCustomGraph.ChangeVerticalLineLocation("EndSafeLimitedSpeedMonitoring", safelimitspeedCustomGraph.XAxisRangeZeroTo);

				//move faults label
				safelimitspeedCustomGraph.ChangeArrowLabelLocation("SafeLimitedSpeedFault", (float)(safelimitspeedCustomGraph.XAxisRangeZeroTo * 0.95), (float)(safelimitspeedCustomGraph.YAxisRangeZeroTo * 0.95));

			} else if (oStatusCatagory == StatusCatagory.STATUS_ONLY) {
				//ends monitoring line for safe limited speed
				safelimitspeedCustomGraph.ChangeVerticalLineLocation("EndSafeLimitedSpeedMonitoring", nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + (safelimitspeedCustomGraph.XAxisRangeZeroTo / 3));
				//move hysterisis
				safelimitspeedCustomGraph.ChangeHorizontalLineLocation("Hysterisis", nSafeSpeedLimitValue * (1.0 - (nSafeLimitedSpeedHysterisisValue / 100)), nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue, double.NaN);

				// move safelimited speed output off
				safelimitspeedCustomGraph.ChangeArrowLabelLocation("SafeLimitedSpeedOutputOff", (float)(nSafeLimitedSpeedRequest + nSafeLimitedSpeedMonitoringDelayValue + (safelimitspeedCustomGraph.XAxisRangeZeroTo / 3.5)), (float)(safelimitspeedCustomGraph.YAxisRangeZeroTo * 0.95));
			}

			if (bNeedToRefreshGraph) {
				safelimitspeedCustomGraph.Refresh();
			}

		}

		#region Pulse Test

		/// <summary>
		/// Checking PulseTestOn stores 0 and marks the page dirty only when the cached value
		/// differs. The radio being unchecked also raises this event, but it fails the Checked
		/// test.
		/// </summary>
		private void PulseTestOn_CheckedChanged(object sender, EventArgs e)
		{
			if ((Wizard != null) && PulseTestOn.Checked && Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).InternalValue != 0) {
				Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).SetInternalValue((int)0);
				Dirty = true;
			}
		}

		/// <summary>
		/// Checking PulseTestOff stores 1 under the same only-if-different rule.
		/// </summary>
		private void PulseTestOff_CheckedChanged(object sender, EventArgs e)
		{
			if ((Wizard != null) && PulseTestOff.Checked && Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).InternalValue != 1) {
				Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).SetInternalValue((int)1);
				Dirty = true;
			}
		}

		/// <summary>
		/// Shows the cached pulse value on the radio buttons: 0 checks On and 1 checks Off.
		/// </summary>
		private void SetupPulseTest()
		{

			switch (Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).InternalValue) {
				case 0:
					// Setting Checked raises CheckedChanged, and the handler finds the cache
					// already matching, so Dirty is not set by it.
					PulseTestOn.Checked = true;
					break;
				case 1:
					PulseTestOff.Checked = true;
					break;
				// Any other cached value is reset to 0 and the page is marked dirty, so On is
				// shown and ApplyChanges later writes the cached 0.
				default:
                    // value out of bounds, set to 0
                    if (Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).InternalValue != 0)
                    {
						Dirty = true;
                        Wizard.GetCachedParameter(this.portNumber, Param_PulseSLS).SetInternalValue((int)0);
					}
					PulseTestOn.Checked = true;
					break;
			}
		}

		#endregion

		#endregion

		#endregion
	}
}
