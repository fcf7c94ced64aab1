/*
 * Wizard page that shows one of six detail panels below the speed reference selector (parameter
 * 545), chosen by the parameter that selector currently links to, and keeps those panels' bounds,
 * units and graph in step with the drive's settings. OnLoad subscribes to cached-parameter change
 * events and runs each handler once, so the page starts consistent with the current values.
 * cp_ParameterValue_IDChangeEvent then picks the panel and, for a matching port device, rebinds
 * the analog panel's controls to that input's parameters. ModifyMinMax and SetMinMax recompute and
 * clamp the speed limits when the pole count or the Hz/RPM selection changes, and SetupNewGraph
 * redraws the input-to-speed line through LineEquation. While the page is shown, an acquisition
 * polls the linked actual value into P6ActualValueTB, and changes to the aux velocity feedback
 * link are passed to the owning wizard so it can add or remove encoder pages.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Resources;

using RADrvWizardControls;
using ZenmeTro;
using ZenmeTro;

namespace PF755_StartupWizard
{
	/// <summary>
	/// Wizard page for the speed reference setup.
	/// </summary>
	public class PF755_Reference : WizardPage
    {
        /// <summary>
        /// Wizard that receives the encoder page add and remove requests; only the constructor that
        /// takes a wizard assigns it, and only outside design mode.
        /// </summary>
        private iPF750_encoderAddRemovable myparent;

        /// <summary>
        /// True when parameter 300 reads RPM_ID_VALUE; written in OnLoad and again at the end of
        /// every ModifyMinMax call.
        /// </summary>
        protected bool m_isRPM;
        /// <summary>
        /// Last aux velocity feedback link passed to the parent; OnLoad resets it to null, so the
        /// first handler call compares the current link against null.
        /// </summary>
        protected ParameterID m_pidOldAuxVelFdbkkLinked;

        //Just for actual speed so far.
        protected ParameterID PID_ActualVal;
        /// <summary>
        /// Created lazily by StartActualValUpdate and disposed and set back to null by
        /// StopActualValUpdate; its ParametersUpdate event feeds the actual value box.
        /// </summary>
        protected ZenmeTro.IRAAcquisitionUpdate m_AcqUpdate = null;
        /// <summary>
        /// Priority passed to each StartUpdates call; every assignment in this class sets
        /// UpdateAllAtRate.
        /// </summary>
        ZenmeTro.UpdatePriority m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
        /// <summary>
        /// Millisecond rate used when the update handler restarts polling, in place of the 501 ms
        /// that StartActualValUpdate requests.
        /// </summary>
        private const int m_UpdateMS = 1002;
        /// <summary>
        /// Comm statistics updated by LostCommEvent and the update handler; they are only written
        /// to Trace output.
        /// </summary>
        protected int m_commLossTotal = 0;
        protected int m_commLossSinceLastGood = 0;
        protected int m_totalUpdates = 0;
        /// <summary>
        /// Returned by StartActualValUpdate and cleared by StopActualValUpdate.
        /// </summary>
        private bool m_bActualValUpdateStarted = false;
        /// <summary>
        /// Filled from the device in OnLoad; StartActualValUpdate reads it when it chooses the
        /// priority.
        /// </summary>
        private bool m_bIsOnline = false;

        /// <summary>
        /// Set from the input's bit in port parameter 45; chooses the graph's X range, 0 to 20 when
        /// set and -10 to 10 when clear.
        /// </summary>
        private bool m_bP6IsCurrent = false;//for graph
        /// <summary>
        /// Position of the linked input in the port's indirect parameter list, or -1 when it is not
        /// found; used as the bit index into port parameters 45 and 46.
        /// </summary>
        private int m_nP6AnalogNum = -1;
        private const int RPM_ID_VALUE = 1; //id of RPM item in hertz enum list [Hz = 0,RPM = 1]

        /// <summary>
        /// Graph line state shared by SetupNewGraph, which writes it, and LineEquation, which the
        /// graph calls back for each point.
        /// </summary>
        bool m_LineSqrt = false;
        /// <summary>
        /// Cleared at the start of every SetupNewGraph call and set only after the fields below are
        /// filled, so LineEquation returns NaN while the line is stale.
        /// </summary>
        bool m_LineParamsValid = false;
        /// <summary>
        /// X-axis span of the analog signal: V and V2 from SetupNewGraph.
        /// </summary>
        double m_LineInputMin = 0;
        double m_LineInputMax = 0;
        double m_LineInputRange = 0;
        /// <summary>
        /// Values of the straight line m*x+b at the two ends of the input span, and their
        /// difference.
        /// </summary>
        double m_LineLinearOutputAtInputMin = 0;
        double m_LineLinearOutputAtInputMax = 0;
        double m_LineLinearOutputRange = 0;
        /// <summary>
        /// Clipping limits for the square-root curve; only the square-root branch of SetupNewGraph
        /// updates them.
        /// </summary>
        double m_LineRangeMin = 0;
        double m_LineRangeMax = 0;
        double m_line_m = double.NaN;//if this is equal to NaN, no line
        double m_line_b = double.NaN;// to find: Y = mX + b

        /// <summary>
        /// Re-entry guard for cp_ParameterValue_IDChangeEvent; SetupNewGraph also returns at once
        /// while it is set, so rebinding several controls does not redraw the graph part way
        /// through.
        /// </summary>
        private bool Executing_cp_ParameterValue_IDChangeEvent = false;
        /// <summary>
        /// Designer container, disposed in Dispose.
        /// </summary>
        private IContainer components;
        protected Label titleLabel;
        private ParameterComboBox P_1SpeedUnitsCB;
        /// <summary>
        /// Pop-up holder whose collapsible content is P_1SpeedRefParamIndir.
        /// </summary>
        private PopupParameterHolder P_1SpeedRefParamHolder;
        /// <summary>
        /// Top panel that holds the speed reference and speed units selectors; EnableBottomPanel
        /// never toggles it.
        /// </summary>
        private Panel P_1_Speed;
        protected GroupBox groupBox4;

        //Preset Speed Driven Panel
        private Panel P1_PresetSpeedPanel;
        protected Label P1DISpeedSelect0Label;
        private PopupParameterHolder P1DISpeedSelect0ParamHolder;
        private ParameterIndirectControl P1DISpeedSelect2IndirParam;
        private ParameterIndirectControl P1DISpeedSelect1IndirParam;
        private ParameterIndirectControl P1DISpeedSelect0IndirParam;
        protected Label P1DISpeedSelect2Label;
        private PopupParameterHolder P1DISpeedSelect2ParamHolder;
        protected Label P1DISpeedSelect1Label;
        private PopupParameterHolder P1DISpeedSelect1ParamHolder;
        private ParameterDescUnits P1DIPresetSpeed1DescUnits;
        private ParameterTextBox P1DIPresetSpeed1TB;
        private ParameterDescUnits P1DIPresetSpeed7DescUnits;
        private ParameterTextBox P1DIPresetSpeed7TB;
        private ParameterDescUnits P1DIPresetSpeed6DescUnits;
        private ParameterTextBox P1DIPresetSpeed6TB;
        private ParameterDescUnits P1DIPresetSpeed5DescUnits;
        private ParameterTextBox P1DIPresetSpeed5TB;
        private ParameterDescUnits P1DIPresetSpeed4DescUnits;
        private ParameterTextBox P1DIPresetSpeed4TB;
        private ParameterDescUnits P1DIPresetSpeed3DescUnits;
        private ParameterTextBox P1DIPresetSpeed3TB;
        private ParameterDescUnits P1DIPresetSpeed2DescUnits;
        private ParameterTextBox P1DIPresetSpeed2TB;
        //End of Preset Speed Driven Panel

        //MOP Speed Driven Panel
        private Panel P3_MOPPanel;
        //End o MOP Speed Driven Panel

        //Speed Port Driven Panel
        private Panel P2_PortPanel;
        /// <summary>
        /// Shows "port - device name" for the 871–878 port reference cases.
        /// </summary>
        private Label P2RefPortValLabel;
        private Label P2RefPortLabel;
        private PictureBox P2PortImage;
        //End o Speed Port Driven Panel

        private ParameterDescUnits P3MOPRateDescUnits;
        private ParameterTextBox P3MOPRateTB;
        private ParameterDescUnits P3MOPRefDescUnits;
        private ParameterTextBox P3MOPRefTB;

        //Speed Reference A Start Panel
        private ParameterTextBox parameterTextBox4;
        /// <summary>
        /// Panel shown when the reference links to parameter 546.
        /// </summary>
        private Panel P4_SpdRefAStptPanel;
        private ParameterDescUnits P4SpeedRefAstptDescUnits;
        private ParameterTextBox P4SpeedRefAStptTB;
        //End of Speed Reference A Start Panel

        private ParameterDescUnits P3DIMOPDecDescUnits;
        private PopupParameterHolder P3DIMOPDecParamHolder;
        private ParameterDescUnits P3DIMOPIncDescUnits;
        private PopupParameterHolder P3DIMOPIncParamHolder;
        /// <summary>
        /// Both checkboxes are bound to parameter 559; the b1 box is set to bit 1.
        /// </summary>
        private ParameterCheckBox P3SaveMOPRefb1CB;
        private ParameterCheckBox P3SaveMOPRefb0CB;

        //EncoderSpeedFeedback Panel
        private Panel P5_AuxVelFdbkPanel;
        /// <summary>
        /// Its Units text follows parameter 300 through ToggleDescriptionUnits rather than
        /// ModifyMinMax.
        /// </summary>
        private ParameterDescUnits P5AuxVelFdbkDescUnits;
        protected Label P5AuxVelFdbkSelLabel;
        /// <summary>
        /// Holder for the parameter 132 selector; OnLoad sets a tooltip on the label next to it.
        /// </summary>
        private PopupParameterHolder P5AuxVelFdbkSelParamHolder;
        private ParameterTextBox P5AuxVelFdbkTB;
        //End of EncoderSpeedFeedback Panel

        //Analog IO 1 Panel
        private Panel P6_AnalogIOPanel;
        /// <summary>
        /// Text becomes the formatted "port X analog in X" heading once the input index is found.
        /// </summary>
        protected Label P6AnalogIOLabel;
        private ParameterDescUnits P6SpeedRefAHiDescUnits;
        /// <summary>
        /// Bound to parameter 547; ModifyMinMax sets its bounds, and those bounds become the
        /// graph's Y axis range.
        /// </summary>
        private ParameterTextBox P6SpeedRefAHiTB;
        private Label P6AnalogTypeValLabel;
        protected Label P6AnalogTypeLabel;
        private ParameterDescUnits P6SpeedRefALowDescUnits;
        /// <summary>
        /// Bound to parameter 548; its text is the low speed point of the graph line.
        /// </summary>
        private ParameterTextBox P6SpeedRefALowTB;
        private ParameterDescUnits P6AnalogInLowDescUnits;
        /// <summary>
        /// Rebound to the linked analog parameter number plus 2 whenever the analog panel is
        /// selected for a new input.
        /// </summary>
        private ParameterTextBox P6AnalogInLowTB;
        private ParameterDescUnits P6AnalogInHiDescUnits;
        /// <summary>
        /// Rebound to the linked analog parameter number plus 1; its text is the X value of the
        /// high speed point.
        /// </summary>
        private ParameterTextBox P6AnalogInHiTB;
        /// <summary>
        /// Rebound to the linked analog parameter number plus 3.
        /// </summary>
        private ParameterComboBox P6AnalogInLossActionCB;
        private CustomGraph P6RefInputGraph;
        /// <summary>
        /// Selector bound to parameter 545; its ParameterLinkID decides which bottom panel is
        /// shown.
        /// </summary>
        private ParameterIndirectControl P_1SpeedRefParamIndir;

        /// <summary>
        /// Holder for the loss action combo box; it shares that box's rebinding.
        /// </summary>
        ParameterDescUnits P6AnalogInLossActionDescUnits;
        private ParameterDescUnits P6ActualValueLabelDescUnits;
        /// <summary>
        /// Rebound to the linked analog parameter itself; the acquisition writes its polled values
        /// into this box's cached parameter.
        /// </summary>
        private ParameterTextBox P6ActualValueTB;
        //End o Analog IO 1 Panel

		private ParameterIndirectControl P3DIMOPIncParamIndir;
		/// <summary>
		/// Its ParameterID is copied to P3DIMOPDecDescUnits in both constructors.
		/// </summary>
		private ParameterIndirectControl P3DIMOPDecParamIndir;
		private ParameterIndirectControl P5AuxVelFdbkSelParamIndir;
		private ParameterDescUnits P_1SpeedUnitsDU;
		private ParameterDescUnits P_1SpeedReferenceDU;

        //For Analog Types
        ParameterDescUnits P6AnalogInSqrtDescUnits;
        /// <summary>
        /// Rebound to port parameter 46, with BitNumber set to the input index; a change of its
        /// check state redraws the graph.
        /// </summary>
        ParameterCheckBox P6AnalogInSqrtCheck;
        //end of sqrt control

        public PF755_Reference()
        {
            // The designer controls must exist before their ParameterIDs are copied below.
            InitializeComponent();

            //Overwrite Parameter instead of ParameterID
            this.P3DIMOPIncDescUnits.ParameterID = this.P3DIMOPIncParamIndir.ParameterID;
            // The Dec description gets the same ID as its indirect control, matching the Inc line
            // above.
            this.P3DIMOPDecDescUnits.ParameterID = this.P3DIMOPDecParamIndir.ParameterID;
        }

        /// <summary>
        /// Constructor used by the wizard; the parent is needed later for the encoder page
        /// callbacks.
        /// </summary>
        public PF755_Reference(iPF750_encoderAddRemovable mywizard)
        {
            // In design mode no wizard is kept, so myparent stays null.
            if (!this.DesignMode)
            {
                this.myparent = mywizard;
            }

            InitializeComponent();
            // Hides the contents of all six bottom panels until OnLoad inspects the reference
            // link.
            EnableBottomPanel(null);

            //Overwrite Parameter instead of ParameterID
            this.P3DIMOPIncDescUnits.ParameterID = this.P3DIMOPIncParamIndir.ParameterID;
            this.P3DIMOPDecDescUnits.ParameterID = this.P3DIMOPDecParamIndir.ParameterID;
        }

        #region Form Override, Load, Show, and Hide
        /// <summary>
        /// Initilize operations that can be done only after management value exits.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The ten boxes marked here are exactly the ones whose UserEngMaxValue and
            // UserEngMinValue ModifyMinMax rewrites; the flag is set before base.OnLoad runs.
            this.P1DIPresetSpeed1TB.OverrideParameterBounds = true;
            this.P1DIPresetSpeed2TB.OverrideParameterBounds = true;
            this.P1DIPresetSpeed3TB.OverrideParameterBounds = true;
            this.P1DIPresetSpeed4TB.OverrideParameterBounds = true;
            this.P1DIPresetSpeed5TB.OverrideParameterBounds = true;
            this.P1DIPresetSpeed6TB.OverrideParameterBounds = true;
            this.P1DIPresetSpeed7TB.OverrideParameterBounds = true;
            this.P4SpeedRefAStptTB.OverrideParameterBounds = true;//This can be + or -.
            this.P6SpeedRefAHiTB.OverrideParameterBounds = true;
            this.P6SpeedRefALowTB.OverrideParameterBounds = true;

            // Every cached-parameter lookup through Wizard below runs after the base load.
            base.OnLoad(e);

            // Listens for changes to parameter 545, then calls the handler once with empty
            // arguments; the handler ignores its arguments and reads ParameterLinkID itself.
            CachedParameter ParameterBus = ((RADrvAPIForm)Wizard).GetCachedParameter(P_1SpeedRefParamIndir.ParameterID);
            ParameterBus.ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(cp_ParameterValue_IDChangeEvent);
            cp_ParameterValue_IDChangeEvent(this, new ParameterValue_IDChangeEventArgs(new ParameterValue_ID(null, null, 0, null)));

            // A pole count change alters the RPM range, so it redoes the bounds and the graph.
            ParameterBus = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 31, false, false));//31 motor poles
            ParameterBus.ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(poles_Value_IDChangeEvent);
            ParameterBus = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 300, ParameterType.RealParameter));//Hz or RPM selector
            ParameterBus.ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(hertz_ParameterValue_IDChangeEvent);
            // The event fires only on change, so the current unit is read here and the bounds are
            // set once by hand.
            m_isRPM = ParameterBus.InternalValue == RPM_ID_VALUE;
            ModifyMinMax();

            // Cleared before the first handler call, so the current link is registered with the
            // parent as a new encoder page.
            m_pidOldAuxVelFdbkkLinked = null;
            ParameterBus = ((RADrvAPIForm)Wizard).GetCachedParameter(this.P5AuxVelFdbkSelParamIndir.ParameterID);
            ParameterBus.ParameterValueChangeEvent += new ParameterValueEventHandler(P5AuxVelFdbkSelParamIndir_ParameterLinkIDChange);
            // Value changes of parameter 132 reach the same handler; this call runs it once for
            // the current link.
            P5AuxVelFdbkSelParamIndir_ParameterLinkIDChange(this, new ParameterValueEventArgs("", 0, 0, 0));

            ToolTip wizToolTip = ((RADrvAPIForm)Wizard).WizardToolTip;
            ParameterID pidTemp = this.P5AuxVelFdbkSelParamIndir.ParameterID;
            // For a parameter number of 132 the tooltip reads "[P132 - name]", with the name taken
            // from the cached parameter info.
            wizToolTip.SetToolTip(this.P5AuxVelFdbkSelLabel, "[P" + pidTemp.Number.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(pidTemp).pi.strName + "]");

            // Stored for StartActualValUpdate's priority choice.
            DeviceAccessObj.IsDeviceOnline(out m_bIsOnline);
        }

        /// <summary>
        /// Called when wizard tab is brought into view.
        /// </summary>
        public override void OnPageShow()
        {
            base.OnPageShow();
            // Polling starts only if the device reports that PID_ActualVal exists, so nothing is
            // polled until an analog input has been bound.
            StartActualValUpdate();
            // Refreshes the aux feedback unit label, which the load path does not set.
            ToggleDescriptionUnits();
        }

        /// <summary>
        /// Called when wizard tab is taken out of view.
        /// </summary>
        public override void OnPageUnshow()
        {
            base.OnPageUnshow();
            // Stops polling and disposes the acquisition while the page is hidden; the next
            // OnPageShow creates a new one.
            StopActualValUpdate();
        }
        #endregion //Form Override, Load, Show, and Hide

        #region Timer,CommLost Events and methods for reading ActualValue ParameterID
        #region Event ParameterUpdate, CommLost, Start Update, and Cancel Update Subs

        /// <summary>
        /// Poles parameter has changed, update min and max min and max values need to be changed respectively.
        /// </summary>
        private void poles_Value_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            // The graph's Y axis reads the speed bounds that ModifyMinMax has just rewritten, so
            // the order matters.
            ModifyMinMax();
            this.SetupNewGraph();
        }

        private void hertz_ParameterValue_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            ModifyMinMax();
            this.SetupNewGraph();
            // Only the Hz/RPM change touches the aux feedback unit label; a pole change leaves it
            // as it is.
            this.ToggleDescriptionUnits();
        }

        /// <summary>
        /// Sets the unit label of the aux feedback box; ModifyMinMax handles the other unit labels.
        /// </summary>
        private void ToggleDescriptionUnits()
        {
            String unit = GetDescriptionUnit();
            P5AuxVelFdbkDescUnits.Units = unit;
        }

        /// <summary>
        /// Reads parameter 300 from the cache on each call instead of using m_isRPM, so it cannot
        /// lag behind the handler order.
        /// </summary>
        private string GetDescriptionUnit()
        {
            CachedParameter cachedParameter = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 300, ParameterType.RealParameter));
            if (cachedParameter.InternalValue == RPM_ID_VALUE)
                return PF755_StartupWizardResources.PF755_StartupWizard2.RPM;
            else
                return PF755_StartupWizardResources.PF755_StartupWizard2.Hz;
        }

        /// <summary>
        /// Modify Min Max by checking motor poles
        /// </summary>
        protected void ModifyMinMax()
        {
            //if Hz range changes, set int min int max accordingly with new int min max.
            bool isRPM = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 300, ParameterType.RealParameter)).InternalValue == 1;

            // Unit text and bound strings for the current mode; the Eng pair applies to nine boxes
            // and the Int pair only to the Speed A Start box.
            string units;
            string strEngMin;
            string strEngMax;
            string strIntMin;
            string strIntMax;
            // Pole count read from the cache.
            int iPoles = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 31, ParameterType.RealParameter)).InternalValue;

            double RPMmax;

            if (isRPM)
            {
                units = PF755_StartupWizardResources.PF755_StartupWizard2.RPM;
                // With 4 poles this gives 60 * 120 / 4 = 1800, so the bounds become -1800 and
                // 1800. The numerator is a double, so 0 poles yields an infinite value instead of
                // throwing.
                RPMmax = 60.0 * 120.0 / iPoles;
                strEngMin = Math.Round(-1 * RPMmax, 2).ToString();
                strEngMax = Math.Round(1 * RPMmax, 2).ToString();
                strIntMin = "-14120" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                strIntMax = "14120" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
            }
            else
            {
                units = PF755_StartupWizardResources.PF755_StartupWizard2.Hz;
                // In Hz mode the bounds are fixed at ±60.0 whatever the pole count.
                strEngMin = "-60" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                strEngMax = "60" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                strIntMin = "-480" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                strIntMax = "480" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
            }

            //int Preset Speeds
            SetMinMax(ref this.P1DIPresetSpeed1TB, strEngMax, strEngMin);
            // All seven preset speed boxes get the same engineering range.
            SetMinMax(ref this.P1DIPresetSpeed2TB, strEngMax, strEngMin);
            SetMinMax(ref this.P1DIPresetSpeed3TB, strEngMax, strEngMin);
            SetMinMax(ref this.P1DIPresetSpeed4TB, strEngMax, strEngMin);
            SetMinMax(ref this.P1DIPresetSpeed5TB, strEngMax, strEngMin);
            SetMinMax(ref this.P1DIPresetSpeed6TB, strEngMax, strEngMin);
            SetMinMax(ref this.P1DIPresetSpeed7TB, strEngMax, strEngMin);

            //int Speed A Start
            SetMinMax(ref this.P4SpeedRefAStptTB, strIntMax, strIntMin);

            //int Analog In Hi and Analog In Lo
            SetMinMax(ref this.P6SpeedRefAHiTB, strEngMax, strEngMin);
            // The analog speed high and low boxes share the preset range, so the graph's Y axis
            // follows it.
            SetMinMax(ref this.P6SpeedRefALowTB, strEngMax, strEngMin);

            //Change Unit Labels to RPM or Hz.
            this.P1DIPresetSpeed1DescUnits.Units = units;
            // Unit labels switch together with the bounds, so the limits and their labels stay in
            // the same mode.
            this.P1DIPresetSpeed2DescUnits.Units = units;
            this.P1DIPresetSpeed3DescUnits.Units = units;
            this.P1DIPresetSpeed4DescUnits.Units = units;
            this.P1DIPresetSpeed5DescUnits.Units = units;
            this.P1DIPresetSpeed6DescUnits.Units = units;
            this.P1DIPresetSpeed7DescUnits.Units = units;
            this.P4SpeedRefAstptDescUnits.Units = units;
            this.P6SpeedRefAHiDescUnits.Units = units;
            this.P6SpeedRefALowDescUnits.Units = units;

            // Stored last, after the boxes have been updated.
            m_isRPM = isRPM;
        }

        /// <summary>
        /// If the box has a valid ID, the cached engineering value is compared with the new bounds.
        /// A value above the max or below the min is flagged on the box and overwritten with that
        /// bound, both in the text and in the cache, and then the bounds are stored on the box. For
        /// example, 2000 against a max of "1800" shows the error and writes 1800. A box with an
        /// invalid ID is left completely unchanged.
        /// </summary>
        public void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            if (myTextBox.ParameterID.IsValid)
            {
                // Both sides are parsed with the current culture; a string that does not parse
                // throws out of this method.
                if (Convert.ToDouble(((RADrvAPIForm)this.Wizard).GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue) > Convert.ToDouble(newMax))
                {
                    ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, String.Format(PF755_StartupWizardResources.PF755_StartupWizard2.NewMaxChange, 
                        ((RADrvAPIForm)Wizard).GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue, 
                        newMax));

                    // The text box is updated before the cache, and the value written is the bound
                    // string itself.
                    myTextBox.Text = newMax;
                    ((RADrvAPIForm)Wizard).SetCachedParameter(myTextBox.ParameterID, newMax);
                }
                else if (Convert.ToDouble(((RADrvAPIForm)this.Wizard).GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, String.Format(PF755_StartupWizardResources.PF755_StartupWizard2.NewMinChange, 
                        ((RADrvAPIForm)Wizard).GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue, 
                        newMin));

                    myTextBox.Text = newMin;
                    ((RADrvAPIForm)Wizard).SetCachedParameter(myTextBox.ParameterID, newMin);
                }


                // Bounds are stored whether or not a clamp happened; only one of the two clamps
                // can run.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }
        #endregion //Event ParameterUpdate, CommLost, Start Update, and Cancel Update Subs
        #endregion //Timer,CommLost Events and methods for reading ActualValue ParameterID

        /// <summary>
        /// Chooses the bottom panel from the parameter that the speed reference links to. On port 0
        /// it switches on the parameter number, on ports above 0 it may bind the analog panel, and
        /// any other port hides everything. Afterwards it redraws the graph only if an analog input
        /// index was resolved.
        /// </summary>
        private void cp_ParameterValue_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            // Skips nested calls raised while the controls are being rebound.
            if (Executing_cp_ParameterValue_IDChangeEvent) return;
            Executing_cp_ParameterValue_IDChangeEvent = true;

            bool bExists = false;
            bool bChange = false;
            ParameterIndirectControl indirCtrl = this.P_1SpeedRefParamIndir;
            // The linked target, not the value of parameter 545, drives the choice.
            ParameterID pid = indirCtrl.ParameterLinkID;

            ((RADrvAPIForm)Wizard).DeviceAccessObj.GetDoesParameterExists(pid, out bExists);
            // If the target does not exist, all panels are hidden and the guard is cleared before
            // returning; otherwise every later call, and SetupNewGraph, would stay blocked.
            if (!bExists)
            {
                EnableBottomPanel(null);
                Executing_cp_ParameterValue_IDChangeEvent = false;
                return;
            }

            int port;
            int pidNum;
            int driveID;
            int deviceRev;
            int ioConfig;
            bool bIsEIO;
            string profileName, deviceName;
            if (pid.Port == 0)//internal reference, no pages
            {
                switch (pid.Number)
                {
                    //no page
                    case 0:
                        // A link number of 0 shows no detail panel.
                        EnableBottomPanel(null);
                        break;
                    //preset speeds
                    case 571:
                    // Presets 571–577 all share one panel.
                    case 572:
                    case 573:
                    case 574:
                    case 575:
                    case 576:
                    case 577:
                        EnableBottomPanel(this.P1_PresetSpeedPanel);
                        break;
                    //port ref speeds
                    case 871:
                    case 872:
                    case 873:
                    case 874:
                    case 875:
                    case 876:
                    case 877:
                    case 878:

                        EnableBottomPanel(this.P2_PortPanel);
                        // 871–876 map to ports 1–6, and 877 and 878 map to ports 13 and 14; for
                        // example 873 gives 3 and 878 gives 14.
                        port = ((pid.Number) < 877) ? pid.Number - 870 : pid.Number - 864;

                        try
                        {
                            // A throwing lookup is caught, and the label then shows only the port
                            // number.
                            DeviceAccessObj.GetPortDeviceInfo(port, out driveID, out deviceRev, out ioConfig, out bIsEIO, out deviceName, out profileName);
                        }
                        catch (Exception)
                        {
                            deviceName = "";
                        }

                        // The out name can also come back null, so it is normalised before Trim.
                        if (deviceName == null) deviceName = "";
                        // For port 3 this gives "3 - " followed by the trimmed device name.
                        this.P2RefPortValLabel.Text = port.ToString() + " - " + deviceName.Trim();
                        break;

                    //motor operated pot driven speed
                    case 558://MOP reference
                        // MOP reference 558 selects the MOP panel.
                        EnableBottomPanel(this.P3_MOPPanel);
                        break;

                    //speed reference a start driven  page
                    case 546:
                        // Speed Ref A setpoint 546 selects its own panel.
                        EnableBottomPanel(this.P4_SpdRefAStptPanel);
                        break;

                    //aux velocity fdbk driven speed page
                    case 134:
                        // Parameter 134 selects the aux velocity feedback panel.
                        EnableBottomPanel(this.P5_AuxVelFdbkPanel);
                        break;

                    default:
                        // Any other port 0 number hides all panels.
                        EnableBottomPanel(null);
                        break;

                }//end switch pid.number
            }
            else if (pid.Port > 0)//if a port is referenced
            {

                // Unlike the port reference case, this lookup is not wrapped in a try.
                port = pid.Port;
                pidNum = pid.Number;
                DeviceAccessObj.GetPortDeviceInfo(port, out driveID, out deviceRev, out ioConfig, out bIsEIO, out deviceName, out profileName);

                // Only this revision and these ioConfig codes select the analog panel; for any
                // other device on the port no panel call is made, so the panels stay as they were
                // and the graph is not redrawn.
                if (deviceRev == 160 && (ioConfig == 1 || ioConfig == 2 || ioConfig == 3 || ioConfig == 5 || ioConfig == 6 || ioConfig == 7 || ioConfig == 37 || ioConfig == 38 || ioConfig == 39 || ioConfig == 41 || ioConfig == 42 || ioConfig == 43)) // device with analog input
                {
                    EnableBottomPanel(this.P6_AnalogIOPanel);//enable this panel
                    // Rebinds only when the linked input differs from the current one. For a link
                    // to port 4, parameter 50, the actual value uses 50, high uses 51, low uses 52
                    // and loss action uses 53, while square root always uses port parameter 46.
                    if (this.P6ActualValueTB.ParameterID != new ParameterID(port, pidNum, ParameterType.RealParameter))
                    {
                        this.P6ActualValueLabelDescUnits.ParameterID =
                        this.P6ActualValueTB.ParameterID = new ParameterID(port, pidNum, ParameterType.RealParameter);
                        this.P6AnalogInHiDescUnits.ParameterID =
                        this.P6AnalogInHiTB.ParameterID = new ParameterID(port, pidNum + 1, ParameterType.RealParameter);

                        this.P6AnalogInLowDescUnits.ParameterID =
                        this.P6AnalogInLowTB.ParameterID = new ParameterID(port, pidNum + 2, ParameterType.RealParameter);

                        this.P6AnalogInLossActionDescUnits.ParameterID =
                        this.P6AnalogInLossActionCB.ParameterID = new ParameterID(port, pidNum + 3, ParameterType.RealParameter);

                        //square root
                        this.P6AnalogInSqrtDescUnits.ParameterID =
                        this.P6AnalogInSqrtCheck.ParameterID = new ParameterID(port, 46, ParameterType.RealParameter);


                        // Polling follows the newly bound actual value parameter.
                        this.PID_ActualVal = P6ActualValueTB.ParameterID;
                        StartActualValUpdate();

                        // Each rebound control is told that its device context has changed so it
                        // reloads for the new ID.
                        this.P6ActualValueLabelDescUnits.DeviceContextSet();
                        this.P6ActualValueTB.DeviceContextSet();
                        this.P6AnalogInHiDescUnits.DeviceContextSet();
                        this.P6AnalogInHiTB.DeviceContextSet();
                        this.P6AnalogInLowDescUnits.DeviceContextSet();
                        this.P6AnalogInLowTB.DeviceContextSet();
                        this.P6AnalogInLossActionCB.DeviceContextSet();
                        this.P6AnalogInLossActionCB.DeviceContextSet();
                    }
                    // Reset so a missing input cannot leave the previous index in place.
                    m_nP6AnalogNum = -1;

                    // The port's candidate parameters for the indirect; the position of the linked
                    // number in this list is the input index.
                    ParameterName_ID[] paramList;
                    ((RADrvAPIForm)Wizard).DeviceAccessObj.GetParametersForIndirects(port, this.P_1SpeedRefParamIndir.ParameterID, out paramList);
                    // If the returned numbers are [50, 60] and pidNum is 60, the index is 1.
                    for (int i = 0; i < paramList.Length; i++)
                    {
                        if (paramList[i].ParameterID.Number == pidNum)
                        {
                            m_nP6AnalogNum = i;
                            break;
                        }
                    }

                    // Labels, units, the square-root bit and the redraw are updated only when the
                    // input is found in the list.
                    if (m_nP6AnalogNum > -1)//if a analog input is found
                    {
                        //start of sqrt control
                        this.P6AnalogIOLabel.Text = String.Format(PF755_ReferencesResources.PF755_References_Page2.PortXAnalogInXSetup, port.ToString(), m_nP6AnalogNum.ToString());
                        // The square-root checkbox reads this input's bit of port parameter 46.
                        P6AnalogInSqrtCheck.BitNumber = m_nP6AnalogNum;
                        P6AnalogInSqrtDescUnits.DeviceContextSet();
                        P6AnalogInSqrtCheck.DeviceContextSet();
                        //end of sqrt control
                        string units;
                        // Port parameter 45 holds one bit per input; a set bit gives current and
                        // mA, a clear bit gives voltage and volts.
                        CachedParameter UsingcachedParameter = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(port, 45, ParameterType.RealParameter));

                        // Index 1 gives mask 2, so bit 1 is tested.
                        UInt32 ftFlagMask = (UInt32)((UInt32)1 << m_nP6AnalogNum);
                        if ((UsingcachedParameter.InternalValue & ftFlagMask) == ftFlagMask)
                        {
                            this.P6AnalogTypeValLabel.Text = PF755_ReferencesResources.PF755_References_Page2.Current;
                            units = PF755_ReferencesResources.PF755_References_Page2.mA;
                            m_bP6IsCurrent = true;
                        }
                        else
                        {
                            this.P6AnalogTypeValLabel.Text = PF755_ReferencesResources.PF755_References_Page2.Voltage;
                            units = PF755_ReferencesResources.PF755_References_Page2.Volt;
                            m_bP6IsCurrent = false;
                        }
                        this.P6AnalogInHiDescUnits.Units = units;
                        this.P6AnalogInLowDescUnits.Units = units;
                        this.P6ActualValueLabelDescUnits.Units = units;
                        // Lets the graph redraw once the guard has been cleared below.
                        bChange = true;
                    }
	            }
            }
            else
            {
                // A negative port hides all panels.
                EnableBottomPanel(null);
            }
            // Cleared before SetupNewGraph, which returns at once while the flag is set.
            Executing_cp_ParameterValue_IDChangeEvent = false;//only doing once now.
            if (bChange)
                SetupNewGraph();
        }

        /// <summary>
        /// Draws the analog-in to speed line on P6RefInputGraph. It clears and hides the graph when
        /// any needed ID is invalid or any lookup fails, and otherwise sets the axes and passes
        /// LineEquation to the graph as the curve.
        /// </summary>
        protected void SetupNewGraph()
        {
            if (this.Executing_cp_ParameterValue_IDChangeEvent) return;

            // From here until the fields are refilled, LineEquation returns NaN.
            m_LineParamsValid = false;
            /* if either analog in hi or analog in low, or speed a hi or speed a lo don't hold parameter ids then clear graph, and disable*/
            if (!P6RefInputGraph.Enabled || !P6AnalogInHiTB.ParameterID.IsValid || !P6AnalogInLowTB.ParameterID.IsValid || !P6SpeedRefAHiTB.ParameterID.IsValid || !P6SpeedRefALowTB.ParameterID.IsValid || !P6AnalogInSqrtCheck.ParameterID.IsValid)
            {
                // The graph is a direct child of the analog panel, so EnableBottomPanel sets its
                // Enabled state and drawing is skipped while that panel is not selected.
                P6RefInputGraph.ClearGraph();
                P6RefInputGraph.ShowGraph = false;
                P6RefInputGraph.Enabled = false;
                return;
            }

            //screen everything else once to make sure selections are valid
            CachedParameter cpAnalogInHi;
            CachedParameter cpAnalogInLo;
            CachedParameter cpSpeedRefAHi;
            CachedParameter cpSpeedRefALo;
            CachedParameter cpAnalogSqrt;
            // Any lookup failure hides the graph instead of drawing with partial data.
            try
            {
                cpAnalogInHi = ((RADrvAPIForm)Wizard).GetCachedParameter(this.P6AnalogInHiTB.ParameterID);
                cpAnalogInLo = ((RADrvAPIForm)Wizard).GetCachedParameter(this.P6AnalogInLowTB.ParameterID);
                cpSpeedRefAHi = ((RADrvAPIForm)Wizard).GetCachedParameter(this.P6SpeedRefAHiTB.ParameterID);
                cpSpeedRefALo = ((RADrvAPIForm)Wizard).GetCachedParameter(this.P6SpeedRefALowTB.ParameterID);

                cpAnalogSqrt = ((RADrvAPIForm)Wizard).GetCachedParameter(this.P6AnalogInSqrtCheck.ParameterID);
                ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(this.P6AnalogInSqrtCheck.ParameterID.Port, 45, ParameterType.RealParameter));
            }
            catch (Exception)
            {
                P6RefInputGraph.ClearGraph();
                P6RefInputGraph.ShowGraph = false;
                P6RefInputGraph.Enabled = false;
                return;
            }

            #region Make Graph
            P6RefInputGraph.ClearGraph();
            P6RefInputGraph.ShowGraph = true;
            P6RefInputGraph.Enabled = true;

            double V = 0;
            double I=0;
            double V2 = 0;
            double I2=0;
            double SpeedRefAHigh = 0;
            double SpeedRefALow = 0;
            // Current mode spans 0 to 20 and voltage mode spans -10 to 10.
            if (m_bP6IsCurrent)
            {
				V = 0.0;
				V2 = 20.0;
            }
            else
            {
                V = -10;
                V2 = 10;
            }

            // If parsing any box fails, the method returns with the graph cleared but still shown.
            try
            {
                // The Y axis uses the bounds that ModifyMinMax set, for example ±60 in Hz mode.
                P6RefInputGraph.YAxisRangeZeroTo = Convert.ToDouble(this.P6SpeedRefAHiTB.UserEngMaxValue);
                P6RefInputGraph.YAxisRangeToZero = Convert.ToDouble(this.P6SpeedRefAHiTB.UserEngMinValue);

                P6RefInputGraph.XAxisRangeZeroTo = Convert.ToDouble(V2);
                P6RefInputGraph.XAxisRangeToZero = Convert.ToDouble(V);

                // The high and low input points are parsed from the box text, not from the cache.
                I = Convert.ToDouble(this.P6AnalogInHiTB.Text);
                I2 = Convert.ToDouble(this.P6AnalogInLowTB.Text);

                SpeedRefAHigh = Convert.ToDouble(this.P6SpeedRefAHiTB.Text);
                SpeedRefALow = Convert.ToDouble(this.P6SpeedRefALowTB.Text);
            }
            catch
            {
                return;
            }

            (P6RefInputGraph).XAxisLabel = P6AnalogInHiDescUnits.Units;
            (P6RefInputGraph).YAxisLabel = P6SpeedRefALowDescUnits.Units;
            // Sorted ends of the output and input ranges, because high may be set below low.
            double rangeOutMin = (SpeedRefAHigh < SpeedRefALow) ? SpeedRefAHigh : SpeedRefALow;
            double rangeOutMax = (SpeedRefAHigh < SpeedRefALow) ? SpeedRefALow : SpeedRefAHigh;

            double rangeInMin = (I < I2) ? I : I2;
            double rangeInMax = (I < I2) ? I2 : I;

            if (I - I2 < .0001 && I - I2 > -.0001)//if the values for x are basically the same. a vertical line
            {
                P6RefInputGraph.AddVerticalLine("AlgInSpeedRef", I, rangeOutMin, rangeOutMax, "", Pens.Black);
                return;
            }

            // Line through (I, SpeedRefAHigh) and (I2, SpeedRefALow). With I=10, I2=0, high=60 and
            // low=0: m=(0-60)/(0-10)=6 and b=60-10*6=0.
            m_line_m = (SpeedRefALow - SpeedRefAHigh) / (I2 - I);
            m_line_b = SpeedRefAHigh - I * m_line_m; //Y = mX + b

            // Tests this input's bit, taken from BitNumber, in the cached value of parameter 46.
            Int32 ftFlagMask = (byte)1 << (byte)P6AnalogInSqrtCheck.BitNumber;
            if ((cpAnalogSqrt.pi.nValue & ftFlagMask) == ftFlagMask)
            {
                //Update Slope and Equation values

                m_LineSqrt = true;
                // The square-root curve reuses the straight line's end values and adds output
                // clipping.
                m_LineInputMin = V;
                m_LineInputMax = V2;
                m_LineInputRange = V2 - V;
                m_LineLinearOutputAtInputMin = m_line_m * m_LineInputMin + m_line_b;
                m_LineLinearOutputAtInputMax = m_line_m * m_LineInputMax + m_line_b;
                // With m=6, b=0 and -10..10: the output at min is -60, at max 60, and the range is
                // 120.
                m_LineLinearOutputRange = m_line_m * (m_LineInputMax - m_LineInputMin);
                m_LineRangeMin = rangeOutMin;
                m_LineRangeMax = rangeOutMax;
                m_LineParamsValid = true;

                try
                {
                    (P6RefInputGraph).AddEquationLine("AlgInSpeedRef", rangeInMin, rangeInMax, new CustomGraph.EquationLineFunction(this.LineEquation), Pens.Black);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // The linear branch does not update the clipping limits, and LineEquation does not
                // read them in this mode.
                m_LineSqrt = false;
                m_LineInputMin = V;
                m_LineInputMax = V2;
                m_LineInputRange = V2 - V;
                m_LineLinearOutputAtInputMin = m_line_m * m_LineInputMin + m_line_b;
                m_LineLinearOutputAtInputMax = m_line_m * m_LineInputMax + m_line_b;
                m_LineLinearOutputRange = m_line_m * (m_LineInputMax - m_LineInputMin);
                // The line becomes valid only after every field it reads has been set.
                m_LineParamsValid = true;

                try
                {
                    (P6RefInputGraph).AddEquationLine("AlgInSpeedRef", rangeInMin, rangeInMax, new CustomGraph.EquationLineFunction(this.LineEquation), Pens.Black);
                }
                catch (Exception)
                {
                }
            }
            #endregion
        }

        /// <summary>
        /// Graph callback for each x. In linear mode it returns m*x+b with no clipping. In
        /// square-root mode it bends x across the input span and scales the result onto the linear
        /// output range, clipped to the output limits. With -10..10, m=6, b=0: x=2.5 gives
        /// sqrt(0.25)*10=5, then (5+10)*120/20-60=30.
        /// </summary>
        public double LineEquation(double x)
        {
            if (m_LineParamsValid)
            {
                if (m_LineSqrt)
                {
                    // Avoids dividing by zero: a zero span, a zero max, or a negative x when min
                    // is 0, as in current mode, returns NaN.
                    if (m_LineInputRange == 0 || m_LineInputMax == 0 || x < 0 && m_LineInputMin == 0)
                    {
                        return double.NaN;
                    }
                    double result;
                    if(x<0)
                    {
                        // Negative x is scaled by the input min; x=-2.5 gives sqrt(0.25)*-10=-5,
                        // then (-5+10)*6-60=-30.
                        result = (Math.Sqrt(x/m_LineInputMin)*m_LineInputMin - m_LineInputMin)*m_LineLinearOutputRange/m_LineInputRange + m_LineLinearOutputAtInputMin;
                    }
                    else
                    {
                        result = (Math.Sqrt(x/m_LineInputMax)*m_LineInputMax - m_LineInputMin)*m_LineLinearOutputRange/m_LineInputRange + m_LineLinearOutputAtInputMin;
                    }

                    // Clipped to the sorted speed range, so the ends cannot overshoot.
                    if (result < m_LineRangeMin) result = m_LineRangeMin;//clip within range
                    if (result > m_LineRangeMax) result = m_LineRangeMax;//clip as we work min to max if range 10 to 100, clip at 100
                    return result;
                }
                else
                {
                    return m_line_m * x + m_line_b;
                }
            }
            // Returned while the line is invalid, for example after a vertical line or an aborted
            // rebuild.
            return double.NaN;
        }

        /// <summary>
        /// True only for finite values.
        /// </summary>
        private bool IsDoubleValid(double i)
        {
            return !(double.IsNaN(i) || double.IsInfinity(i));
        }

        /// <summary>
        /// Sets Enabled and Visible of each direct child to the flag, writing only values that
        /// differ; the panel's own properties are not touched.
        /// </summary>
        protected void SetEnablePanel(Panel enablePanel, bool enabled)
        {
            foreach (Control control in enablePanel.Controls)
            {
                if (control.Enabled != enabled)
                    control.Enabled = enabled;

                if (control.Visible != enabled)
                    control.Visible = enabled;
            }
            //Visible state is set on the panel's components, not on the panel itself
        }

        /// <summary>
        /// Brings the chosen panel to the front, then shows only its children and hides those of
        /// the other five; passing null hides all six.
        /// </summary>
        protected void EnableBottomPanel(Panel enablePanel)
        {
            if (enablePanel != null) enablePanel.BringToFront();

            SetEnablePanel(this.P1_PresetSpeedPanel, enablePanel == this.P1_PresetSpeedPanel);
            SetEnablePanel(this.P2_PortPanel, enablePanel == this.P2_PortPanel);
            SetEnablePanel(this.P3_MOPPanel, enablePanel == this.P3_MOPPanel);
            SetEnablePanel(this.P4_SpdRefAStptPanel, enablePanel == this.P4_SpdRefAStptPanel);
            SetEnablePanel(this.P5_AuxVelFdbkPanel, enablePanel == this.P5_AuxVelFdbkPanel);
            SetEnablePanel(this.P6_AnalogIOPanel, enablePanel == this.P6_AnalogIOPanel);
        }

        /// <summary>
        /// Runs when the selector's link changes; it adds another handler to parameter 545's cached
        /// value and runs the panel selection at once with the new link.
        /// </summary>
        private void P_1SpeedRefParamIndir_ParameterLinkChangeEvent(object sender, ParameterLinkEventArgs e)
        {
            CachedParameter cachedParameter = ((RADrvAPIForm)Wizard).GetCachedParameter(this.P_1SpeedRefParamIndir.ParameterID);

            cachedParameter.ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(cp_ParameterValue_IDChangeEvent);
            cp_ParameterValue_IDChangeEvent(this, new ParameterValue_IDChangeEventArgs(new ParameterValue_ID(this.P_1SpeedRefParamIndir.ParameterID, cachedParameter.Value, cachedParameter.DriveInternalValue, this.P_1SpeedRefParamIndir.ParameterLinkID)));
        }

        /// <summary>
        /// Redraws only when all four graph boxes are bound; the square-root ID is checked inside
        /// SetupNewGraph. It is wired to the text of those boxes and to the square-root check
        /// state.
        /// </summary>
        private void P6ParamChange_TextChanged(object sender, EventArgs e)
        {
            if (P6AnalogInHiTB.ParameterID.IsValid && P6AnalogInLowTB.ParameterID.IsValid && P6SpeedRefAHiTB.ParameterID.IsValid && P6SpeedRefALowTB.ParameterID.IsValid)
            {
                this.SetupNewGraph();
            }
        }

        /// <summary>
        /// When the link differs from the last one passed on, the parent removes the page for the
        /// old link, the new link is recorded, and the parent adds a page for it with this page as
        /// owner.
        /// </summary>
        private void P5AuxVelFdbkSelParamIndir_ParameterLinkIDChange(object sender, ParameterValueEventArgs e)
        {
            if (m_pidOldAuxVelFdbkkLinked != this.P5AuxVelFdbkSelParamIndir.ParameterLinkID)
            {
                // Called before the field is overwritten, so the old link is what gets removed.
                this.myparent.RemoveEncoderPage(P5AuxVelFdbkSelParamIndir.ParameterID, m_pidOldAuxVelFdbkkLinked);
                m_pidOldAuxVelFdbkkLinked = this.P5AuxVelFdbkSelParamIndir.ParameterLinkID;
                this.myparent.AddEncoderPage(P5AuxVelFdbkSelParamIndir.ParameterID, P5AuxVelFdbkSelParamIndir.ParameterLinkID, this);
            }
        }

        #region Timer,CommLost Events and methods for reading ActualValue ParameterID
        #region Event ParameterUpdate, CommLost, Start Update, and Cancel Update Subs

        /// <summary>
        /// call this function to start updates of actual val. Don't forget to manually call StopActualValUpdate().
        /// </summary>
        /// <returns>Returns true if succeeded in starting ActualVal updates. otherwise, false.</returns>
        public bool StartActualValUpdate()
        {
            // Runs only if the device reports that PID_ActualVal exists; otherwise nothing changes
            // and the stored flag is returned.
            bool doesParameterExist = false;
            DeviceAccessObj.GetDoesParameterExists(PID_ActualVal, out doesParameterExist);
            if (doesParameterExist)
            {
                  // get a list of parameters that we want to do acquire updates for.
                List<ParameterID> paramList = new List<ParameterID>();
                // Only the actual value parameter is polled.
                paramList.Add(PID_ActualVal);

                // Created once per Start/Stop cycle, with LostCommEvent as its comm loss callback;
                // the update handler is hooked up only when it is created.
                if (m_AcqUpdate == null)
                {
                      //get acquisition and connect to DriveObj
                    m_AcqUpdate = DeviceAccessObj.GetNewAcquisitionUpdate(LostCommEvent);
                    //hook-up update event
                    m_AcqUpdate.ParametersUpdate += new ZenmeTro.Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
                }

                  // Add the parameters to the acquisition
                m_AcqUpdate.Parameters.AddUpdate(paramList);

                //give it priority 
                if(m_bIsOnline)
                    m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
                else
                    m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;

                // Seeds the cache with the current reading so the box has a value before the first
                // poll arrives.
                string strTemp = "";
                DeviceAccessObj.GetParameterEngineerValueString(PID_ActualVal, out strTemp);
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(P6ActualValueTB.ParameterID).SetValue(strTemp);

                  // start updates...  with update rate of 501ms
                m_AcqUpdate.Parameters.StartUpdates(501, m_UpdatePriority);
                // Set only on the path that really started updates.
                m_bActualValUpdateStarted = true;
            }
            // A failed existence check still returns true if an earlier call started updates and
            // no Stop has run since.
            return m_bActualValUpdateStarted;
        }

        /// <summary>
        /// Stops any running updates, removes PID_ActualVal, unhooks the handler and disposes the
        /// acquisition, then sets it to null so the next Start builds a new one.
        /// </summary>
        public void StopActualValUpdate()
        {
            //call this function to manually stop updates
            if (m_AcqUpdate != null)
            {
                //Make sure update is in progress.
                List<ParameterID> paramList = new List<ParameterID>();
                // Updates are stopped only when at least one parameter is registered.
                m_AcqUpdate.Parameters.GetUpdate(out paramList);
                if (paramList.Count >= 1)
                {
                    m_AcqUpdate.Parameters.StopUpdates();
                }

                //make sure it is fully disconnected from parameter updates even if subscribed to global update
                if (PID_ActualVal != null)
                {
                    // Removes the ID even after stopping, so it is fully detached from the
                    // acquisition.
                    List<ParameterID> pidRemoveList = new List<ParameterID>();
                    pidRemoveList.Add(PID_ActualVal);
                    m_AcqUpdate.Parameters.RemoveUpdate(pidRemoveList);
                }
                //disconnect event
                m_AcqUpdate.ParametersUpdate -= new ZenmeTro.Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);

                //destroy
                m_AcqUpdate.Dispose();
                // Cleared so that StartActualValUpdate creates a new acquisition.
                m_AcqUpdate = null;
            }
            // Cleared even when no acquisition existed.
            m_bActualValUpdateStarted = false;
        }

        /// <summary>
        /// Finds the entry whose ID hash matches PID_ActualVal and writes its engineering value
        /// into the actual value box's cache, then refreshes it.
        /// </summary>
        private void m_AcqUpdate_ParametersUpdate(object objSender, ZenmeTro.Parameters_ValIDEventArgs objParameter_ID)
        {
            // With no bound ID only the counters change.
            if (PID_ActualVal == null)
            {
                m_totalUpdates++;
                m_commLossSinceLastGood = 0;
                return;
            }
            foreach (ParameterValue_ID objPar_ID in objParameter_ID.ParameterInfo)
            {
                // IDs are matched by hash code, not by reference.
                if (PID_ActualVal.GetHashCode() == objPar_ID.ParameterID.GetHashCode())
                {
                    // This is the same ID as PID_ActualVal, because the panel handler sets both
                    // together.
                    CachedParameter cp = ((RADrvAPIForm)this.Wizard).GetCachedParameter(P6ActualValueTB.ParameterID);
                    cp.SetValue(objPar_ID.EngineeringValue);
                    cp.RefreshValue();
                    m_totalUpdates++;
                    m_commLossSinceLastGood = 0;
                    break;
                }
            }

            //go back to slow polling
            if (m_UpdatePriority == UpdatePriority.UpdateAllAtRate)
            {
                // The priority always equals UpdateAllAtRate here, so every update event restarts
                // polling at m_UpdateMS.
                m_AcqUpdate.Parameters.StopUpdates();
                m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
                m_AcqUpdate.Parameters.StartUpdates(m_UpdateMS, m_UpdatePriority);
            }
        }

        // comm loss event.  Do not call any RADrvAPI methods otherwise deadlock can occur.
        //if remote device, and/or bad comm, this can get call constantly.... 
        private void LostCommEvent(object objSender, ZenmeTro.CommLostEventArgs e)
        {
            // The trace text names the port, or the parameter when one is bound.
            string sTesterError = "port = " + e.PortNumber.ToString();
            if (PID_ActualVal != null)
            {
                sTesterError = "ParamID = " + PID_ActualVal.ToString();
            }
            // A loss increments all three loss-related counters; any other type counts as
            // regained.
            if (e.CommLossType == CommLostTypes.CommLost)
            {
                m_totalUpdates++;
                m_commLossSinceLastGood++;
                m_commLossTotal++;
                Trace.WriteLine("Comm Loss in ParameterIndirectsLinkedTextBox, " + sTesterError +
                    ", CommLosEventArgs = " + e.CommLossType + ", " +
                    m_totalUpdates.ToString() + ", " + m_commLossTotal.ToString() + ", " + m_commLossSinceLastGood.ToString());
            }
            else
            {
                m_totalUpdates++;
                Trace.WriteLine("Comm Regained in ParameterIndirectsLinkedTextBox, " + sTesterError
                    + ", CommLosEventArgs = " + e.CommLossType + ", " +
                    m_totalUpdates.ToString() + ", " + m_commLossTotal.ToString() + ", " + m_commLossSinceLastGood.ToString());
                // Reset only after the regained message has been traced.
                m_commLossSinceLastGood = 0;
            }
        }
        #endregion //Event ParameterUpdate, CommLost, Start Update, and Cancel Update Subs
        #endregion //Timer,CommLost Events and methods for reading ActualValue ParameterID

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the designer container; the base class always runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_Reference));
            this.titleLabel = new System.Windows.Forms.Label();
            this.P_1SpeedUnitsCB = new RADrvWizardControls.ParameterComboBox();
            this.P_1SpeedRefParamHolder = new RADrvWizardControls.PopupParameterHolder();
            this.P_1SpeedRefParamIndir = new RADrvWizardControls.ParameterIndirectControl();
            this.P_1_Speed = new System.Windows.Forms.Panel();
            this.P_1SpeedReferenceDU = new RADrvWizardControls.ParameterDescUnits();
            this.P_1SpeedUnitsDU = new RADrvWizardControls.ParameterDescUnits();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.P1_PresetSpeedPanel = new System.Windows.Forms.Panel();
            this.P1DIPresetSpeed7DescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P1DIPresetSpeed7TB = new RADrvWizardControls.ParameterTextBox();
            this.P1DIPresetSpeed6DescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P1DIPresetSpeed6TB = new RADrvWizardControls.ParameterTextBox();
            this.P1DIPresetSpeed5DescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P1DIPresetSpeed5TB = new RADrvWizardControls.ParameterTextBox();
            this.P1DIPresetSpeed4DescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P1DIPresetSpeed4TB = new RADrvWizardControls.ParameterTextBox();
            this.P1DIPresetSpeed3DescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P1DIPresetSpeed3TB = new RADrvWizardControls.ParameterTextBox();
            this.P1DIPresetSpeed2DescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P1DIPresetSpeed2TB = new RADrvWizardControls.ParameterTextBox();
            this.P1DIPresetSpeed1DescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P1DIPresetSpeed1TB = new RADrvWizardControls.ParameterTextBox();
            this.P1DISpeedSelect2Label = new System.Windows.Forms.Label();
            this.P1DISpeedSelect2ParamHolder = new RADrvWizardControls.PopupParameterHolder();
            this.P1DISpeedSelect2IndirParam = new RADrvWizardControls.ParameterIndirectControl();
            this.P1DISpeedSelect1Label = new System.Windows.Forms.Label();
            this.P1DISpeedSelect1ParamHolder = new RADrvWizardControls.PopupParameterHolder();
            this.P1DISpeedSelect1IndirParam = new RADrvWizardControls.ParameterIndirectControl();
            this.P1DISpeedSelect0Label = new System.Windows.Forms.Label();
            this.P1DISpeedSelect0ParamHolder = new RADrvWizardControls.PopupParameterHolder();
            this.P1DISpeedSelect0IndirParam = new RADrvWizardControls.ParameterIndirectControl();
            this.P3_MOPPanel = new System.Windows.Forms.Panel();
            this.P3SaveMOPRefb1CB = new RADrvWizardControls.ParameterCheckBox();
            this.P3SaveMOPRefb0CB = new RADrvWizardControls.ParameterCheckBox();
            this.P3DIMOPDecDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P3DIMOPDecParamHolder = new RADrvWizardControls.PopupParameterHolder();
            this.P3DIMOPDecParamIndir = new RADrvWizardControls.ParameterIndirectControl();
            this.P3DIMOPIncDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P3DIMOPIncParamHolder = new RADrvWizardControls.PopupParameterHolder();
            this.P3DIMOPIncParamIndir = new RADrvWizardControls.ParameterIndirectControl();
            this.P3MOPRateDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P3MOPRateTB = new RADrvWizardControls.ParameterTextBox();
            this.P3MOPRefDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P3MOPRefTB = new RADrvWizardControls.ParameterTextBox();
            this.P2_PortPanel = new System.Windows.Forms.Panel();
            this.P2RefPortValLabel = new System.Windows.Forms.Label();
            this.P2RefPortLabel = new System.Windows.Forms.Label();
            this.P2PortImage = new System.Windows.Forms.PictureBox();
            this.parameterTextBox4 = new RADrvWizardControls.ParameterTextBox();
            this.P4_SpdRefAStptPanel = new System.Windows.Forms.Panel();
            this.P4SpeedRefAstptDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P4SpeedRefAStptTB = new RADrvWizardControls.ParameterTextBox();
            this.P5_AuxVelFdbkPanel = new System.Windows.Forms.Panel();
            this.P5AuxVelFdbkSelLabel = new System.Windows.Forms.Label();
            this.P5AuxVelFdbkSelParamHolder = new RADrvWizardControls.PopupParameterHolder();
            this.P5AuxVelFdbkSelParamIndir = new RADrvWizardControls.ParameterIndirectControl();
            this.P5AuxVelFdbkDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P5AuxVelFdbkTB = new RADrvWizardControls.ParameterTextBox();
            this.P6_AnalogIOPanel = new System.Windows.Forms.Panel();
            this.P6AnalogInSqrtDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInSqrtCheck = new RADrvWizardControls.ParameterCheckBox();
            this.P6ActualValueLabelDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6ActualValueTB = new RADrvWizardControls.ParameterTextBox();
            this.P6AnalogInLossActionDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInLossActionCB = new RADrvWizardControls.ParameterComboBox();
            this.P6RefInputGraph = new RADrvWizardControls.CustomGraph();
            this.P6AnalogInLowDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInLowTB = new RADrvWizardControls.ParameterTextBox();
            this.P6AnalogInHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInHiTB = new RADrvWizardControls.ParameterTextBox();
            this.P6SpeedRefALowDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6SpeedRefALowTB = new RADrvWizardControls.ParameterTextBox();
            this.P6AnalogTypeValLabel = new System.Windows.Forms.Label();
            this.P6AnalogTypeLabel = new System.Windows.Forms.Label();
            this.P6AnalogIOLabel = new System.Windows.Forms.Label();
            this.P6SpeedRefAHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6SpeedRefAHiTB = new RADrvWizardControls.ParameterTextBox();
            this.P_1_Speed.SuspendLayout();
            this.P_1SpeedReferenceDU.SuspendLayout();
            this.P_1SpeedUnitsDU.SuspendLayout();
            this.P1_PresetSpeedPanel.SuspendLayout();
            this.P1DIPresetSpeed7DescUnits.SuspendLayout();
            this.P1DIPresetSpeed6DescUnits.SuspendLayout();
            this.P1DIPresetSpeed5DescUnits.SuspendLayout();
            this.P1DIPresetSpeed4DescUnits.SuspendLayout();
            this.P1DIPresetSpeed3DescUnits.SuspendLayout();
            this.P1DIPresetSpeed2DescUnits.SuspendLayout();
            this.P1DIPresetSpeed1DescUnits.SuspendLayout();
            this.P3_MOPPanel.SuspendLayout();
            this.P3DIMOPDecDescUnits.SuspendLayout();
            this.P3DIMOPIncDescUnits.SuspendLayout();
            this.P3MOPRateDescUnits.SuspendLayout();
            this.P3MOPRefDescUnits.SuspendLayout();
            this.P2_PortPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.P2PortImage)).BeginInit();
            this.P4_SpdRefAStptPanel.SuspendLayout();
            this.P4SpeedRefAstptDescUnits.SuspendLayout();
            this.P5_AuxVelFdbkPanel.SuspendLayout();
            this.P5AuxVelFdbkDescUnits.SuspendLayout();
            this.P6_AnalogIOPanel.SuspendLayout();
            this.P6AnalogInSqrtDescUnits.SuspendLayout();
            this.P6ActualValueLabelDescUnits.SuspendLayout();
            this.P6AnalogInLossActionDescUnits.SuspendLayout();
            this.P6AnalogInLowDescUnits.SuspendLayout();
            this.P6AnalogInHiDescUnits.SuspendLayout();
            this.P6SpeedRefALowDescUnits.SuspendLayout();
            this.P6SpeedRefAHiDescUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // P_1SpeedUnitsCB
            // 
            this.P_1SpeedUnitsCB.AllowReserved = false;
            this.P_1SpeedUnitsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.P_1SpeedUnitsCB.FormattingEnabled = true;
            this.P_1SpeedUnitsCB.HideReserved = true;
            this.P_1SpeedUnitsCB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P_1SpeedUnitsCB, "P_1SpeedUnitsCB");
            this.P_1SpeedUnitsCB.Name = "P_1SpeedUnitsCB";
            this.P_1SpeedUnitsCB.ParameterID = new ZenmeTro.ParameterID(0, 300, ZenmeTro.ParameterType.RealParameter);
            this.P_1SpeedUnitsCB.ParameterNumber = 300;
            this.P_1SpeedUnitsCB.PortNumber = 0;
            this.P_1SpeedUnitsCB.SelectedEnum = -1;
            // 
            // P_1SpeedRefParamHolder
            // 
            this.P_1SpeedRefParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.P_1SpeedRefParamHolder.CollapsibleControl = this.P_1SpeedRefParamIndir;
            resources.ApplyResources(this.P_1SpeedRefParamHolder, "P_1SpeedRefParamHolder");
            this.P_1SpeedRefParamHolder.Name = "P_1SpeedRefParamHolder";
            // 
            // P_1SpeedRefParamIndir
            // 
            this.P_1SpeedRefParamIndir.HideReserved = true;
            this.P_1SpeedRefParamIndir.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P_1SpeedRefParamIndir, "P_1SpeedRefParamIndir");
            this.P_1SpeedRefParamIndir.Name = "P_1SpeedRefParamIndir";
            this.P_1SpeedRefParamIndir.ParameterID = new ZenmeTro.ParameterID(0, 545, ZenmeTro.ParameterType.RealParameter);
            this.P_1SpeedRefParamIndir.ParameterLinkChangeEvent += new RADrvWizardControls.ParameterLinkEventHandler(this.P_1SpeedRefParamIndir_ParameterLinkChangeEvent);
            // 
            // P_1_Speed
            // 
            this.P_1_Speed.Controls.Add(this.P_1SpeedReferenceDU);
            this.P_1_Speed.Controls.Add(this.P_1SpeedUnitsDU);
            resources.ApplyResources(this.P_1_Speed, "P_1_Speed");
            this.P_1_Speed.Name = "P_1_Speed";
            // 
            // P_1SpeedReferenceDU
            // 
            this.P_1SpeedReferenceDU.Controls.Add(this.P_1SpeedRefParamHolder);
            resources.ApplyResources(this.P_1SpeedReferenceDU, "P_1SpeedReferenceDU");
            this.P_1SpeedReferenceDU.Name = "P_1SpeedReferenceDU";
            this.P_1SpeedReferenceDU.ParameterID = new ZenmeTro.ParameterID(0, 545, ZenmeTro.ParameterType.RealParameter);
            // 
            // P_1SpeedUnitsDU
            // 
            this.P_1SpeedUnitsDU.Controls.Add(this.P_1SpeedUnitsCB);
            resources.ApplyResources(this.P_1SpeedUnitsDU, "P_1SpeedUnitsDU");
            this.P_1SpeedUnitsDU.Name = "P_1SpeedUnitsDU";
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // P1_PresetSpeedPanel
            // 
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DIPresetSpeed7DescUnits);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DIPresetSpeed6DescUnits);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DIPresetSpeed5DescUnits);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DIPresetSpeed4DescUnits);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DIPresetSpeed3DescUnits);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DIPresetSpeed2DescUnits);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DIPresetSpeed1DescUnits);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DISpeedSelect2Label);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DISpeedSelect2ParamHolder);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DISpeedSelect1Label);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DISpeedSelect1ParamHolder);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DISpeedSelect0Label);
            this.P1_PresetSpeedPanel.Controls.Add(this.P1DISpeedSelect0ParamHolder);
            resources.ApplyResources(this.P1_PresetSpeedPanel, "P1_PresetSpeedPanel");
            this.P1_PresetSpeedPanel.Name = "P1_PresetSpeedPanel";
            // 
            // P1DIPresetSpeed7DescUnits
            // 
            this.P1DIPresetSpeed7DescUnits.Controls.Add(this.P1DIPresetSpeed7TB);
            resources.ApplyResources(this.P1DIPresetSpeed7DescUnits, "P1DIPresetSpeed7DescUnits");
            this.P1DIPresetSpeed7DescUnits.Name = "P1DIPresetSpeed7DescUnits";
            this.P1DIPresetSpeed7DescUnits.Tag = "";
            // 
            // P1DIPresetSpeed7TB
            // 
            this.P1DIPresetSpeed7TB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1DIPresetSpeed7TB, "P1DIPresetSpeed7TB");
            this.P1DIPresetSpeed7TB.Name = "P1DIPresetSpeed7TB";
            this.P1DIPresetSpeed7TB.OverrideParameterBounds = false;
            this.P1DIPresetSpeed7TB.ParameterID = new ZenmeTro.ParameterID(0, 577, ZenmeTro.ParameterType.RealParameter);
            this.P1DIPresetSpeed7TB.ParameterNumber = 577;
            this.P1DIPresetSpeed7TB.PortNumber = 0;
            this.P1DIPresetSpeed7TB.UserEngMaxValue = "0";
            this.P1DIPresetSpeed7TB.UserEngMinValue = "0";
            this.P1DIPresetSpeed7TB.UserInternalMaxValue = 0;
            this.P1DIPresetSpeed7TB.UserInternalMinValue = 0;
            // 
            // P1DIPresetSpeed6DescUnits
            // 
            this.P1DIPresetSpeed6DescUnits.Controls.Add(this.P1DIPresetSpeed6TB);
            resources.ApplyResources(this.P1DIPresetSpeed6DescUnits, "P1DIPresetSpeed6DescUnits");
            this.P1DIPresetSpeed6DescUnits.Name = "P1DIPresetSpeed6DescUnits";
            this.P1DIPresetSpeed6DescUnits.Tag = "";
            // 
            // P1DIPresetSpeed6TB
            // 
            this.P1DIPresetSpeed6TB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1DIPresetSpeed6TB, "P1DIPresetSpeed6TB");
            this.P1DIPresetSpeed6TB.Name = "P1DIPresetSpeed6TB";
            this.P1DIPresetSpeed6TB.OverrideParameterBounds = false;
            this.P1DIPresetSpeed6TB.ParameterID = new ZenmeTro.ParameterID(0, 576, ZenmeTro.ParameterType.RealParameter);
            this.P1DIPresetSpeed6TB.ParameterNumber = 576;
            this.P1DIPresetSpeed6TB.PortNumber = 0;
            this.P1DIPresetSpeed6TB.UserEngMaxValue = "0";
            this.P1DIPresetSpeed6TB.UserEngMinValue = "0";
            this.P1DIPresetSpeed6TB.UserInternalMaxValue = 0;
            this.P1DIPresetSpeed6TB.UserInternalMinValue = 0;
            // 
            // P1DIPresetSpeed5DescUnits
            // 
            this.P1DIPresetSpeed5DescUnits.Controls.Add(this.P1DIPresetSpeed5TB);
            resources.ApplyResources(this.P1DIPresetSpeed5DescUnits, "P1DIPresetSpeed5DescUnits");
            this.P1DIPresetSpeed5DescUnits.Name = "P1DIPresetSpeed5DescUnits";
            this.P1DIPresetSpeed5DescUnits.Tag = "";
            // 
            // P1DIPresetSpeed5TB
            // 
            this.P1DIPresetSpeed5TB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1DIPresetSpeed5TB, "P1DIPresetSpeed5TB");
            this.P1DIPresetSpeed5TB.Name = "P1DIPresetSpeed5TB";
            this.P1DIPresetSpeed5TB.OverrideParameterBounds = false;
            this.P1DIPresetSpeed5TB.ParameterID = new ZenmeTro.ParameterID(0, 575, ZenmeTro.ParameterType.RealParameter);
            this.P1DIPresetSpeed5TB.ParameterNumber = 575;
            this.P1DIPresetSpeed5TB.PortNumber = 0;
            this.P1DIPresetSpeed5TB.UserEngMaxValue = "0";
            this.P1DIPresetSpeed5TB.UserEngMinValue = "0";
            this.P1DIPresetSpeed5TB.UserInternalMaxValue = 0;
            this.P1DIPresetSpeed5TB.UserInternalMinValue = 0;
            // 
            // P1DIPresetSpeed4DescUnits
            // 
            this.P1DIPresetSpeed4DescUnits.Controls.Add(this.P1DIPresetSpeed4TB);
            resources.ApplyResources(this.P1DIPresetSpeed4DescUnits, "P1DIPresetSpeed4DescUnits");
            this.P1DIPresetSpeed4DescUnits.Name = "P1DIPresetSpeed4DescUnits";
            this.P1DIPresetSpeed4DescUnits.Tag = "";
            // 
            // P1DIPresetSpeed4TB
            // 
            this.P1DIPresetSpeed4TB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1DIPresetSpeed4TB, "P1DIPresetSpeed4TB");
            this.P1DIPresetSpeed4TB.Name = "P1DIPresetSpeed4TB";
            this.P1DIPresetSpeed4TB.OverrideParameterBounds = false;
            this.P1DIPresetSpeed4TB.ParameterID = new ZenmeTro.ParameterID(0, 574, ZenmeTro.ParameterType.RealParameter);
            this.P1DIPresetSpeed4TB.ParameterNumber = 574;
            this.P1DIPresetSpeed4TB.PortNumber = 0;
            this.P1DIPresetSpeed4TB.UserEngMaxValue = "0";
            this.P1DIPresetSpeed4TB.UserEngMinValue = "0";
            this.P1DIPresetSpeed4TB.UserInternalMaxValue = 0;
            this.P1DIPresetSpeed4TB.UserInternalMinValue = 0;
            // 
            // P1DIPresetSpeed3DescUnits
            // 
            this.P1DIPresetSpeed3DescUnits.Controls.Add(this.P1DIPresetSpeed3TB);
            resources.ApplyResources(this.P1DIPresetSpeed3DescUnits, "P1DIPresetSpeed3DescUnits");
            this.P1DIPresetSpeed3DescUnits.Name = "P1DIPresetSpeed3DescUnits";
            this.P1DIPresetSpeed3DescUnits.Tag = "";
            // 
            // P1DIPresetSpeed3TB
            // 
            this.P1DIPresetSpeed3TB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1DIPresetSpeed3TB, "P1DIPresetSpeed3TB");
            this.P1DIPresetSpeed3TB.Name = "P1DIPresetSpeed3TB";
            this.P1DIPresetSpeed3TB.OverrideParameterBounds = false;
            this.P1DIPresetSpeed3TB.ParameterID = new ZenmeTro.ParameterID(0, 573, ZenmeTro.ParameterType.RealParameter);
            this.P1DIPresetSpeed3TB.ParameterNumber = 573;
            this.P1DIPresetSpeed3TB.PortNumber = 0;
            this.P1DIPresetSpeed3TB.UserEngMaxValue = "0";
            this.P1DIPresetSpeed3TB.UserEngMinValue = "0";
            this.P1DIPresetSpeed3TB.UserInternalMaxValue = 0;
            this.P1DIPresetSpeed3TB.UserInternalMinValue = 0;
            // 
            // P1DIPresetSpeed2DescUnits
            // 
            this.P1DIPresetSpeed2DescUnits.Controls.Add(this.P1DIPresetSpeed2TB);
            resources.ApplyResources(this.P1DIPresetSpeed2DescUnits, "P1DIPresetSpeed2DescUnits");
            this.P1DIPresetSpeed2DescUnits.Name = "P1DIPresetSpeed2DescUnits";
            this.P1DIPresetSpeed2DescUnits.Tag = "";
            // 
            // P1DIPresetSpeed2TB
            // 
            this.P1DIPresetSpeed2TB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1DIPresetSpeed2TB, "P1DIPresetSpeed2TB");
            this.P1DIPresetSpeed2TB.Name = "P1DIPresetSpeed2TB";
            this.P1DIPresetSpeed2TB.OverrideParameterBounds = false;
            this.P1DIPresetSpeed2TB.ParameterID = new ZenmeTro.ParameterID(0, 572, ZenmeTro.ParameterType.RealParameter);
            this.P1DIPresetSpeed2TB.ParameterNumber = 572;
            this.P1DIPresetSpeed2TB.PortNumber = 0;
            this.P1DIPresetSpeed2TB.UserEngMaxValue = "0";
            this.P1DIPresetSpeed2TB.UserEngMinValue = "0";
            this.P1DIPresetSpeed2TB.UserInternalMaxValue = 0;
            this.P1DIPresetSpeed2TB.UserInternalMinValue = 0;
            // 
            // P1DIPresetSpeed1DescUnits
            // 
            this.P1DIPresetSpeed1DescUnits.Controls.Add(this.P1DIPresetSpeed1TB);
            resources.ApplyResources(this.P1DIPresetSpeed1DescUnits, "P1DIPresetSpeed1DescUnits");
            this.P1DIPresetSpeed1DescUnits.Name = "P1DIPresetSpeed1DescUnits";
            this.P1DIPresetSpeed1DescUnits.Tag = "";
            // 
            // P1DIPresetSpeed1TB
            // 
            this.P1DIPresetSpeed1TB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1DIPresetSpeed1TB, "P1DIPresetSpeed1TB");
            this.P1DIPresetSpeed1TB.Name = "P1DIPresetSpeed1TB";
            this.P1DIPresetSpeed1TB.OverrideParameterBounds = false;
            this.P1DIPresetSpeed1TB.ParameterID = new ZenmeTro.ParameterID(0, 571, ZenmeTro.ParameterType.RealParameter);
            this.P1DIPresetSpeed1TB.ParameterNumber = 571;
            this.P1DIPresetSpeed1TB.PortNumber = 0;
            this.P1DIPresetSpeed1TB.UserEngMaxValue = "0";
            this.P1DIPresetSpeed1TB.UserEngMinValue = "0";
            this.P1DIPresetSpeed1TB.UserInternalMaxValue = 0;
            this.P1DIPresetSpeed1TB.UserInternalMinValue = 0;
            // 
            // P1DISpeedSelect2Label
            // 
            this.P1DISpeedSelect2Label.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.P1DISpeedSelect2Label, "P1DISpeedSelect2Label");
            this.P1DISpeedSelect2Label.Name = "P1DISpeedSelect2Label";
            // 
            // P1DISpeedSelect2ParamHolder
            // 
            this.P1DISpeedSelect2ParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.P1DISpeedSelect2ParamHolder.CollapsibleControl = this.P1DISpeedSelect2IndirParam;
            resources.ApplyResources(this.P1DISpeedSelect2ParamHolder, "P1DISpeedSelect2ParamHolder");
            this.P1DISpeedSelect2ParamHolder.Name = "P1DISpeedSelect2ParamHolder";
            // 
            // P1DISpeedSelect2IndirParam
            // 
            this.P1DISpeedSelect2IndirParam.HideReserved = true;
            this.P1DISpeedSelect2IndirParam.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1DISpeedSelect2IndirParam, "P1DISpeedSelect2IndirParam");
            this.P1DISpeedSelect2IndirParam.Name = "P1DISpeedSelect2IndirParam";
            this.P1DISpeedSelect2IndirParam.ParameterID = new ZenmeTro.ParameterID(0, 175, ZenmeTro.ParameterType.RealParameter);
            // 
            // P1DISpeedSelect1Label
            // 
            this.P1DISpeedSelect1Label.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.P1DISpeedSelect1Label, "P1DISpeedSelect1Label");
            this.P1DISpeedSelect1Label.Name = "P1DISpeedSelect1Label";
            // 
            // P1DISpeedSelect1ParamHolder
            // 
            this.P1DISpeedSelect1ParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.P1DISpeedSelect1ParamHolder.CollapsibleControl = this.P1DISpeedSelect1IndirParam;
            resources.ApplyResources(this.P1DISpeedSelect1ParamHolder, "P1DISpeedSelect1ParamHolder");
            this.P1DISpeedSelect1ParamHolder.Name = "P1DISpeedSelect1ParamHolder";
            // 
            // P1DISpeedSelect1IndirParam
            // 
            this.P1DISpeedSelect1IndirParam.HideReserved = true;
            this.P1DISpeedSelect1IndirParam.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1DISpeedSelect1IndirParam, "P1DISpeedSelect1IndirParam");
            this.P1DISpeedSelect1IndirParam.Name = "P1DISpeedSelect1IndirParam";
            this.P1DISpeedSelect1IndirParam.ParameterID = new ZenmeTro.ParameterID(0, 174, ZenmeTro.ParameterType.RealParameter);
            // 
            // P1DISpeedSelect0Label
            // 
            this.P1DISpeedSelect0Label.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.P1DISpeedSelect0Label, "P1DISpeedSelect0Label");
            this.P1DISpeedSelect0Label.Name = "P1DISpeedSelect0Label";
            // 
            // P1DISpeedSelect0ParamHolder
            // 
            this.P1DISpeedSelect0ParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.P1DISpeedSelect0ParamHolder.CollapsibleControl = this.P1DISpeedSelect0IndirParam;
            resources.ApplyResources(this.P1DISpeedSelect0ParamHolder, "P1DISpeedSelect0ParamHolder");
            this.P1DISpeedSelect0ParamHolder.Name = "P1DISpeedSelect0ParamHolder";
            // 
            // P1DISpeedSelect0IndirParam
            // 
            this.P1DISpeedSelect0IndirParam.HideReserved = true;
            this.P1DISpeedSelect0IndirParam.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1DISpeedSelect0IndirParam, "P1DISpeedSelect0IndirParam");
            this.P1DISpeedSelect0IndirParam.Name = "P1DISpeedSelect0IndirParam";
            this.P1DISpeedSelect0IndirParam.ParameterID = new ZenmeTro.ParameterID(0, 173, ZenmeTro.ParameterType.RealParameter);
            // 
            // P3_MOPPanel
            // 
            this.P3_MOPPanel.Controls.Add(this.P3SaveMOPRefb1CB);
            this.P3_MOPPanel.Controls.Add(this.P3SaveMOPRefb0CB);
            this.P3_MOPPanel.Controls.Add(this.P3DIMOPDecDescUnits);
            this.P3_MOPPanel.Controls.Add(this.P3DIMOPIncDescUnits);
            this.P3_MOPPanel.Controls.Add(this.P3MOPRateDescUnits);
            this.P3_MOPPanel.Controls.Add(this.P3MOPRefDescUnits);
            resources.ApplyResources(this.P3_MOPPanel, "P3_MOPPanel");
            this.P3_MOPPanel.Name = "P3_MOPPanel";
            // 
            // P3SaveMOPRefb1CB
            // 
            resources.ApplyResources(this.P3SaveMOPRefb1CB, "P3SaveMOPRefb1CB");
            this.P3SaveMOPRefb1CB.BitNumber = 1;
            this.P3SaveMOPRefb1CB.KeepFocusWhenInvalid = false;
            this.P3SaveMOPRefb1CB.Name = "P3SaveMOPRefb1CB";
            this.P3SaveMOPRefb1CB.ParameterID = new ZenmeTro.ParameterID(0, 559, ZenmeTro.ParameterType.RealParameter);
            this.P3SaveMOPRefb1CB.ParameterNumber = 559;
            this.P3SaveMOPRefb1CB.UseVisualStyleBackColor = true;
            // 
            // P3SaveMOPRefb0CB
            // 
            resources.ApplyResources(this.P3SaveMOPRefb0CB, "P3SaveMOPRefb0CB");
            this.P3SaveMOPRefb0CB.KeepFocusWhenInvalid = false;
            this.P3SaveMOPRefb0CB.Name = "P3SaveMOPRefb0CB";
            this.P3SaveMOPRefb0CB.ParameterID = new ZenmeTro.ParameterID(0, 559, ZenmeTro.ParameterType.RealParameter);
            this.P3SaveMOPRefb0CB.ParameterNumber = 559;
            this.P3SaveMOPRefb0CB.UseVisualStyleBackColor = true;
            // 
            // P3DIMOPDecDescUnits
            // 
            this.P3DIMOPDecDescUnits.Controls.Add(this.P3DIMOPDecParamHolder);
            resources.ApplyResources(this.P3DIMOPDecDescUnits, "P3DIMOPDecDescUnits");
            this.P3DIMOPDecDescUnits.Name = "P3DIMOPDecDescUnits";
            // 
            // P3DIMOPDecParamHolder
            // 
            this.P3DIMOPDecParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.P3DIMOPDecParamHolder.CollapsibleControl = this.P3DIMOPDecParamIndir;
            resources.ApplyResources(this.P3DIMOPDecParamHolder, "P3DIMOPDecParamHolder");
            this.P3DIMOPDecParamHolder.Name = "P3DIMOPDecParamHolder";
            // 
            // P3DIMOPDecParamIndir
            // 
            this.P3DIMOPDecParamIndir.HideReserved = true;
            this.P3DIMOPDecParamIndir.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P3DIMOPDecParamIndir, "P3DIMOPDecParamIndir");
            this.P3DIMOPDecParamIndir.Name = "P3DIMOPDecParamIndir";
            this.P3DIMOPDecParamIndir.ParameterID = new ZenmeTro.ParameterID(0, 178, ZenmeTro.ParameterType.RealParameter);
            // 
            // P3DIMOPIncDescUnits
            // 
            this.P3DIMOPIncDescUnits.Controls.Add(this.P3DIMOPIncParamHolder);
            resources.ApplyResources(this.P3DIMOPIncDescUnits, "P3DIMOPIncDescUnits");
            this.P3DIMOPIncDescUnits.Name = "P3DIMOPIncDescUnits";
            // 
            // P3DIMOPIncParamHolder
            // 
            this.P3DIMOPIncParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.P3DIMOPIncParamHolder.CollapsibleControl = this.P3DIMOPIncParamIndir;
            resources.ApplyResources(this.P3DIMOPIncParamHolder, "P3DIMOPIncParamHolder");
            this.P3DIMOPIncParamHolder.Name = "P3DIMOPIncParamHolder";
            // 
            // P3DIMOPIncParamIndir
            // 
            this.P3DIMOPIncParamIndir.HideReserved = true;
            this.P3DIMOPIncParamIndir.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P3DIMOPIncParamIndir, "P3DIMOPIncParamIndir");
            this.P3DIMOPIncParamIndir.Name = "P3DIMOPIncParamIndir";
            this.P3DIMOPIncParamIndir.ParameterID = new ZenmeTro.ParameterID(0, 177, ZenmeTro.ParameterType.RealParameter);
            // 
            // P3MOPRateDescUnits
            // 
            this.P3MOPRateDescUnits.Controls.Add(this.P3MOPRateTB);
            resources.ApplyResources(this.P3MOPRateDescUnits, "P3MOPRateDescUnits");
            this.P3MOPRateDescUnits.Name = "P3MOPRateDescUnits";
            this.P3MOPRateDescUnits.Tag = "";
            // 
            // P3MOPRateTB
            // 
            this.P3MOPRateTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P3MOPRateTB, "P3MOPRateTB");
            this.P3MOPRateTB.Name = "P3MOPRateTB";
            this.P3MOPRateTB.OverrideParameterBounds = false;
            this.P3MOPRateTB.ParameterID = new ZenmeTro.ParameterID(0, 560, ZenmeTro.ParameterType.RealParameter);
            this.P3MOPRateTB.ParameterNumber = 560;
            this.P3MOPRateTB.PortNumber = 0;
            this.P3MOPRateTB.UserEngMaxValue = "0";
            this.P3MOPRateTB.UserEngMinValue = "0";
            this.P3MOPRateTB.UserInternalMaxValue = 0;
            this.P3MOPRateTB.UserInternalMinValue = 0;
            // 
            // P3MOPRefDescUnits
            // 
            this.P3MOPRefDescUnits.Controls.Add(this.P3MOPRefTB);
            resources.ApplyResources(this.P3MOPRefDescUnits, "P3MOPRefDescUnits");
            this.P3MOPRefDescUnits.Name = "P3MOPRefDescUnits";
            this.P3MOPRefDescUnits.Tag = "";
            // 
            // P3MOPRefTB
            // 
            this.P3MOPRefTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P3MOPRefTB, "P3MOPRefTB");
            this.P3MOPRefTB.Name = "P3MOPRefTB";
            this.P3MOPRefTB.OverrideParameterBounds = false;
            this.P3MOPRefTB.ParameterID = new ZenmeTro.ParameterID(0, 558, ZenmeTro.ParameterType.RealParameter);
            this.P3MOPRefTB.ParameterNumber = 558;
            this.P3MOPRefTB.PortNumber = 0;
            this.P3MOPRefTB.ReadOnly = true;
            this.P3MOPRefTB.UserEngMaxValue = "0";
            this.P3MOPRefTB.UserEngMinValue = "0";
            this.P3MOPRefTB.UserInternalMaxValue = 0;
            this.P3MOPRefTB.UserInternalMinValue = 0;
            // 
            // P2_PortPanel
            // 
            this.P2_PortPanel.Controls.Add(this.P2RefPortValLabel);
            this.P2_PortPanel.Controls.Add(this.P2RefPortLabel);
            this.P2_PortPanel.Controls.Add(this.P2PortImage);
            resources.ApplyResources(this.P2_PortPanel, "P2_PortPanel");
            this.P2_PortPanel.Name = "P2_PortPanel";
            // 
            // P2RefPortValLabel
            // 
            resources.ApplyResources(this.P2RefPortValLabel, "P2RefPortValLabel");
            this.P2RefPortValLabel.Name = "P2RefPortValLabel";
            // 
            // P2RefPortLabel
            // 
            resources.ApplyResources(this.P2RefPortLabel, "P2RefPortLabel");
            this.P2RefPortLabel.Name = "P2RefPortLabel";
            // 
            // P2PortImage
            // 
            resources.ApplyResources(this.P2PortImage, "P2PortImage");
            this.P2PortImage.Name = "P2PortImage";
            this.P2PortImage.TabStop = false;
            // 
            // parameterTextBox4
            // 
            this.parameterTextBox4.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.parameterTextBox4, "parameterTextBox4");
            this.parameterTextBox4.Name = "parameterTextBox4";
            this.parameterTextBox4.OverrideParameterBounds = false;
            this.parameterTextBox4.ParameterID = new ZenmeTro.ParameterID(0, 571, ZenmeTro.ParameterType.RealParameter);
            this.parameterTextBox4.ParameterNumber = 571;
            this.parameterTextBox4.PortNumber = 0;
            this.parameterTextBox4.UserEngMaxValue = "0";
            this.parameterTextBox4.UserEngMinValue = "0";
            this.parameterTextBox4.UserInternalMaxValue = 0;
            this.parameterTextBox4.UserInternalMinValue = 0;
            // 
            // P4_SpdRefAStptPanel
            // 
            this.P4_SpdRefAStptPanel.Controls.Add(this.P4SpeedRefAstptDescUnits);
            resources.ApplyResources(this.P4_SpdRefAStptPanel, "P4_SpdRefAStptPanel");
            this.P4_SpdRefAStptPanel.Name = "P4_SpdRefAStptPanel";
            // 
            // P4SpeedRefAstptDescUnits
            // 
            this.P4SpeedRefAstptDescUnits.Controls.Add(this.P4SpeedRefAStptTB);
            resources.ApplyResources(this.P4SpeedRefAstptDescUnits, "P4SpeedRefAstptDescUnits");
            this.P4SpeedRefAstptDescUnits.Name = "P4SpeedRefAstptDescUnits";
            this.P4SpeedRefAstptDescUnits.Tag = "";
            // 
            // P4SpeedRefAStptTB
            // 
            this.P4SpeedRefAStptTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P4SpeedRefAStptTB, "P4SpeedRefAStptTB");
            this.P4SpeedRefAStptTB.Name = "P4SpeedRefAStptTB";
            this.P4SpeedRefAStptTB.OverrideParameterBounds = false;
            this.P4SpeedRefAStptTB.ParameterID = new ZenmeTro.ParameterID(0, 546, ZenmeTro.ParameterType.RealParameter);
            this.P4SpeedRefAStptTB.ParameterNumber = 546;
            this.P4SpeedRefAStptTB.PortNumber = 0;
            this.P4SpeedRefAStptTB.UserEngMaxValue = "0";
            this.P4SpeedRefAStptTB.UserEngMinValue = "0";
            this.P4SpeedRefAStptTB.UserInternalMaxValue = 0;
            this.P4SpeedRefAStptTB.UserInternalMinValue = 0;
            // 
            // P5_AuxVelFdbkPanel
            // 
            this.P5_AuxVelFdbkPanel.Controls.Add(this.P5AuxVelFdbkSelLabel);
            this.P5_AuxVelFdbkPanel.Controls.Add(this.P5AuxVelFdbkSelParamHolder);
            this.P5_AuxVelFdbkPanel.Controls.Add(this.P5AuxVelFdbkDescUnits);
            resources.ApplyResources(this.P5_AuxVelFdbkPanel, "P5_AuxVelFdbkPanel");
            this.P5_AuxVelFdbkPanel.Name = "P5_AuxVelFdbkPanel";
            // 
            // P5AuxVelFdbkSelLabel
            // 
            this.P5AuxVelFdbkSelLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.P5AuxVelFdbkSelLabel, "P5AuxVelFdbkSelLabel");
            this.P5AuxVelFdbkSelLabel.Name = "P5AuxVelFdbkSelLabel";
            // 
            // P5AuxVelFdbkSelParamHolder
            // 
            this.P5AuxVelFdbkSelParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.P5AuxVelFdbkSelParamHolder.CollapsibleControl = this.P5AuxVelFdbkSelParamIndir;
            resources.ApplyResources(this.P5AuxVelFdbkSelParamHolder, "P5AuxVelFdbkSelParamHolder");
            this.P5AuxVelFdbkSelParamHolder.Name = "P5AuxVelFdbkSelParamHolder";
            // 
            // P5AuxVelFdbkSelParamIndir
            // 
            this.P5AuxVelFdbkSelParamIndir.HideReserved = true;
            this.P5AuxVelFdbkSelParamIndir.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P5AuxVelFdbkSelParamIndir, "P5AuxVelFdbkSelParamIndir");
            this.P5AuxVelFdbkSelParamIndir.Name = "P5AuxVelFdbkSelParamIndir";
            this.P5AuxVelFdbkSelParamIndir.ParameterID = new ZenmeTro.ParameterID(0, 132, ZenmeTro.ParameterType.RealParameter);
            // 
            // P5AuxVelFdbkDescUnits
            // 
            this.P5AuxVelFdbkDescUnits.Controls.Add(this.P5AuxVelFdbkTB);
            resources.ApplyResources(this.P5AuxVelFdbkDescUnits, "P5AuxVelFdbkDescUnits");
            this.P5AuxVelFdbkDescUnits.Name = "P5AuxVelFdbkDescUnits";
            this.P5AuxVelFdbkDescUnits.Tag = "";
            // 
            // P5AuxVelFdbkTB
            // 
            this.P5AuxVelFdbkTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P5AuxVelFdbkTB, "P5AuxVelFdbkTB");
            this.P5AuxVelFdbkTB.Name = "P5AuxVelFdbkTB";
            this.P5AuxVelFdbkTB.OverrideParameterBounds = false;
            this.P5AuxVelFdbkTB.ParameterID = new ZenmeTro.ParameterID(0, 134, ZenmeTro.ParameterType.RealParameter);
            this.P5AuxVelFdbkTB.ParameterNumber = 134;
            this.P5AuxVelFdbkTB.PortNumber = 0;
            this.P5AuxVelFdbkTB.ReadOnly = true;
            this.P5AuxVelFdbkTB.UserEngMaxValue = "0";
            this.P5AuxVelFdbkTB.UserEngMinValue = "0";
            this.P5AuxVelFdbkTB.UserInternalMaxValue = 0;
            this.P5AuxVelFdbkTB.UserInternalMinValue = 0;
            // 
            // P6_AnalogIOPanel
            // 
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInSqrtDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6ActualValueLabelDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInLossActionDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6RefInputGraph);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInLowDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInHiDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6SpeedRefALowDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogTypeValLabel);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogTypeLabel);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogIOLabel);
            this.P6_AnalogIOPanel.Controls.Add(this.P6SpeedRefAHiDescUnits);
            resources.ApplyResources(this.P6_AnalogIOPanel, "P6_AnalogIOPanel");
            this.P6_AnalogIOPanel.Name = "P6_AnalogIOPanel";
            // 
            // P6AnalogInSqrtDescUnits
            // 
            this.P6AnalogInSqrtDescUnits.Controls.Add(this.P6AnalogInSqrtCheck);
            resources.ApplyResources(this.P6AnalogInSqrtDescUnits, "P6AnalogInSqrtDescUnits");
            this.P6AnalogInSqrtDescUnits.Name = "P6AnalogInSqrtDescUnits";
            this.P6AnalogInSqrtDescUnits.Tag = "";
            // 
            // P6AnalogInSqrtCheck
            // 
            resources.ApplyResources(this.P6AnalogInSqrtCheck, "P6AnalogInSqrtCheck");
            this.P6AnalogInSqrtCheck.KeepFocusWhenInvalid = false;
            this.P6AnalogInSqrtCheck.Name = "P6AnalogInSqrtCheck";
            this.P6AnalogInSqrtCheck.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.P6AnalogInSqrtCheck.UseVisualStyleBackColor = true;
            this.P6AnalogInSqrtCheck.CheckStateChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P6ActualValueLabelDescUnits
            // 
            this.P6ActualValueLabelDescUnits.Controls.Add(this.P6ActualValueTB);
            resources.ApplyResources(this.P6ActualValueLabelDescUnits, "P6ActualValueLabelDescUnits");
            this.P6ActualValueLabelDescUnits.Name = "P6ActualValueLabelDescUnits";
            this.P6ActualValueLabelDescUnits.Tag = "";
            // 
            // P6ActualValueTB
            // 
            this.P6ActualValueTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6ActualValueTB, "P6ActualValueTB");
            this.P6ActualValueTB.Name = "P6ActualValueTB";
            this.P6ActualValueTB.OverrideParameterBounds = false;
            this.P6ActualValueTB.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.P6ActualValueTB.PortNumber = 0;
            this.P6ActualValueTB.ReadOnly = true;
            this.P6ActualValueTB.TabStop = false;
            this.P6ActualValueTB.UserEngMaxValue = "0";
            this.P6ActualValueTB.UserEngMinValue = "0";
            this.P6ActualValueTB.UserInternalMaxValue = 0;
            this.P6ActualValueTB.UserInternalMinValue = 0;
            // 
            // P6AnalogInLossActionDescUnits
            // 
            this.P6AnalogInLossActionDescUnits.Controls.Add(this.P6AnalogInLossActionCB);
            resources.ApplyResources(this.P6AnalogInLossActionDescUnits, "P6AnalogInLossActionDescUnits");
            this.P6AnalogInLossActionDescUnits.Name = "P6AnalogInLossActionDescUnits";
            this.P6AnalogInLossActionDescUnits.Tag = "";
            // 
            // P6AnalogInLossActionCB
            // 
            this.P6AnalogInLossActionCB.AllowReserved = false;
            this.P6AnalogInLossActionCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.P6AnalogInLossActionCB.FormattingEnabled = true;
            this.P6AnalogInLossActionCB.HideReserved = true;
            this.P6AnalogInLossActionCB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6AnalogInLossActionCB, "P6AnalogInLossActionCB");
            this.P6AnalogInLossActionCB.Name = "P6AnalogInLossActionCB";
            this.P6AnalogInLossActionCB.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.P6AnalogInLossActionCB.PortNumber = 0;
            this.P6AnalogInLossActionCB.SelectedEnum = -1;
            // 
            // P6RefInputGraph
            // 
            this.P6RefInputGraph.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.P6RefInputGraph, "P6RefInputGraph");
            this.P6RefInputGraph.Name = "P6RefInputGraph";
            this.P6RefInputGraph.ShowAxisNumbers = true;
            this.P6RefInputGraph.ShowGraph = true;
            this.P6RefInputGraph.TabStop = false;
            this.P6RefInputGraph.XAxisColor = System.Drawing.Color.Black;
            this.P6RefInputGraph.XAxisRangeToZero = -20D;
            this.P6RefInputGraph.XAxisRangeZeroTo = 20D;
            this.P6RefInputGraph.YAxisColor = System.Drawing.Color.Black;
            this.P6RefInputGraph.YAxisRangeToZero = -60D;
            this.P6RefInputGraph.YAxisRangeZeroTo = 60D;
            // 
            // P6AnalogInLowDescUnits
            // 
            this.P6AnalogInLowDescUnits.Controls.Add(this.P6AnalogInLowTB);
            resources.ApplyResources(this.P6AnalogInLowDescUnits, "P6AnalogInLowDescUnits");
            this.P6AnalogInLowDescUnits.Name = "P6AnalogInLowDescUnits";
            this.P6AnalogInLowDescUnits.Tag = "";
            // 
            // P6AnalogInLowTB
            // 
            this.P6AnalogInLowTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6AnalogInLowTB, "P6AnalogInLowTB");
            this.P6AnalogInLowTB.Name = "P6AnalogInLowTB";
            this.P6AnalogInLowTB.OverrideParameterBounds = false;
            this.P6AnalogInLowTB.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.P6AnalogInLowTB.PortNumber = 0;
            this.P6AnalogInLowTB.UserEngMaxValue = "0";
            this.P6AnalogInLowTB.UserEngMinValue = "0";
            this.P6AnalogInLowTB.UserInternalMaxValue = 0;
            this.P6AnalogInLowTB.UserInternalMinValue = 0;
            this.P6AnalogInLowTB.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P6AnalogInHiDescUnits
            // 
            this.P6AnalogInHiDescUnits.Controls.Add(this.P6AnalogInHiTB);
            resources.ApplyResources(this.P6AnalogInHiDescUnits, "P6AnalogInHiDescUnits");
            this.P6AnalogInHiDescUnits.Name = "P6AnalogInHiDescUnits";
            this.P6AnalogInHiDescUnits.Tag = "";
            // 
            // P6AnalogInHiTB
            // 
            this.P6AnalogInHiTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6AnalogInHiTB, "P6AnalogInHiTB");
            this.P6AnalogInHiTB.Name = "P6AnalogInHiTB";
            this.P6AnalogInHiTB.OverrideParameterBounds = false;
            this.P6AnalogInHiTB.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.P6AnalogInHiTB.PortNumber = 0;
            this.P6AnalogInHiTB.UserEngMaxValue = "0";
            this.P6AnalogInHiTB.UserEngMinValue = "0";
            this.P6AnalogInHiTB.UserInternalMaxValue = 0;
            this.P6AnalogInHiTB.UserInternalMinValue = 0;
            this.P6AnalogInHiTB.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P6SpeedRefALowDescUnits
            // 
            this.P6SpeedRefALowDescUnits.Controls.Add(this.P6SpeedRefALowTB);
            resources.ApplyResources(this.P6SpeedRefALowDescUnits, "P6SpeedRefALowDescUnits");
            this.P6SpeedRefALowDescUnits.Name = "P6SpeedRefALowDescUnits";
            this.P6SpeedRefALowDescUnits.Tag = "";
            // 
            // P6SpeedRefALowTB
            // 
            this.P6SpeedRefALowTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6SpeedRefALowTB, "P6SpeedRefALowTB");
            this.P6SpeedRefALowTB.Name = "P6SpeedRefALowTB";
            this.P6SpeedRefALowTB.OverrideParameterBounds = false;
            this.P6SpeedRefALowTB.ParameterID = new ZenmeTro.ParameterID(0, 548, ZenmeTro.ParameterType.RealParameter);
            this.P6SpeedRefALowTB.ParameterNumber = 548;
            this.P6SpeedRefALowTB.PortNumber = 0;
            this.P6SpeedRefALowTB.UserEngMaxValue = "0";
            this.P6SpeedRefALowTB.UserEngMinValue = "0";
            this.P6SpeedRefALowTB.UserInternalMaxValue = 0;
            this.P6SpeedRefALowTB.UserInternalMinValue = 0;
            this.P6SpeedRefALowTB.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P6AnalogTypeValLabel
            // 
            resources.ApplyResources(this.P6AnalogTypeValLabel, "P6AnalogTypeValLabel");
            this.P6AnalogTypeValLabel.Name = "P6AnalogTypeValLabel";
            // 
            // P6AnalogTypeLabel
            // 
            this.P6AnalogTypeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.P6AnalogTypeLabel, "P6AnalogTypeLabel");
            this.P6AnalogTypeLabel.Name = "P6AnalogTypeLabel";
            // 
            // P6AnalogIOLabel
            // 
            resources.ApplyResources(this.P6AnalogIOLabel, "P6AnalogIOLabel");
            this.P6AnalogIOLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.P6AnalogIOLabel.Name = "P6AnalogIOLabel";
            // 
            // P6SpeedRefAHiDescUnits
            // 
            this.P6SpeedRefAHiDescUnits.Controls.Add(this.P6SpeedRefAHiTB);
            resources.ApplyResources(this.P6SpeedRefAHiDescUnits, "P6SpeedRefAHiDescUnits");
            this.P6SpeedRefAHiDescUnits.Name = "P6SpeedRefAHiDescUnits";
            this.P6SpeedRefAHiDescUnits.Tag = "";
            // 
            // P6SpeedRefAHiTB
            // 
            this.P6SpeedRefAHiTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6SpeedRefAHiTB, "P6SpeedRefAHiTB");
            this.P6SpeedRefAHiTB.Name = "P6SpeedRefAHiTB";
            this.P6SpeedRefAHiTB.OverrideParameterBounds = false;
            this.P6SpeedRefAHiTB.ParameterID = new ZenmeTro.ParameterID(0, 547, ZenmeTro.ParameterType.RealParameter);
            this.P6SpeedRefAHiTB.ParameterNumber = 547;
            this.P6SpeedRefAHiTB.PortNumber = 0;
            this.P6SpeedRefAHiTB.UserEngMaxValue = "0";
            this.P6SpeedRefAHiTB.UserEngMinValue = "0";
            this.P6SpeedRefAHiTB.UserInternalMaxValue = 0;
            this.P6SpeedRefAHiTB.UserInternalMinValue = 0;
            this.P6SpeedRefAHiTB.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.Controls.Add(this.P6_AnalogIOPanel);
		    this.Controls.Add(this.P5_AuxVelFdbkPanel);
		    this.Controls.Add(this.P2_PortPanel);
		    this.Controls.Add(this.P1_PresetSpeedPanel);
		    this.Controls.Add(this.P3_MOPPanel);
		    this.Controls.Add(this.P4_SpdRefAStptPanel);
		    this.Controls.Add(this.P_1_Speed);
		    this.Controls.Add(this.groupBox4);
		    this.Controls.Add(this.titleLabel);
		    this.Name = "PF755_Reference";
            this.P_1_Speed.ResumeLayout(false);
            this.P_1SpeedReferenceDU.ResumeLayout(false);
            this.P_1SpeedUnitsDU.ResumeLayout(false);
            this.P1_PresetSpeedPanel.ResumeLayout(false);
            this.P1DIPresetSpeed7DescUnits.ResumeLayout(false);
            this.P1DIPresetSpeed7DescUnits.PerformLayout();
            this.P1DIPresetSpeed6DescUnits.ResumeLayout(false);
            this.P1DIPresetSpeed6DescUnits.PerformLayout();
            this.P1DIPresetSpeed5DescUnits.ResumeLayout(false);
            this.P1DIPresetSpeed5DescUnits.PerformLayout();
            this.P1DIPresetSpeed4DescUnits.ResumeLayout(false);
            this.P1DIPresetSpeed4DescUnits.PerformLayout();
            this.P1DIPresetSpeed3DescUnits.ResumeLayout(false);
            this.P1DIPresetSpeed3DescUnits.PerformLayout();
            this.P1DIPresetSpeed2DescUnits.ResumeLayout(false);
            this.P1DIPresetSpeed2DescUnits.PerformLayout();
            this.P1DIPresetSpeed1DescUnits.ResumeLayout(false);
            this.P1DIPresetSpeed1DescUnits.PerformLayout();
            this.P3_MOPPanel.ResumeLayout(false);
            this.P3_MOPPanel.PerformLayout();
            this.P3DIMOPDecDescUnits.ResumeLayout(false);
            this.P3DIMOPIncDescUnits.ResumeLayout(false);
            this.P3MOPRateDescUnits.ResumeLayout(false);
            this.P3MOPRateDescUnits.PerformLayout();
            this.P3MOPRefDescUnits.ResumeLayout(false);
            this.P3MOPRefDescUnits.PerformLayout();
            this.P2_PortPanel.ResumeLayout(false);
            this.P2_PortPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.P2PortImage)).EndInit();
            this.P4_SpdRefAStptPanel.ResumeLayout(false);
            this.P4SpeedRefAstptDescUnits.ResumeLayout(false);
            this.P4SpeedRefAstptDescUnits.PerformLayout();
            this.P5_AuxVelFdbkPanel.ResumeLayout(false);
            this.P5AuxVelFdbkDescUnits.ResumeLayout(false);
            this.P5AuxVelFdbkDescUnits.PerformLayout();
            this.P6_AnalogIOPanel.ResumeLayout(false);
            this.P6_AnalogIOPanel.PerformLayout();
            this.P6AnalogInSqrtDescUnits.ResumeLayout(false);
            this.P6AnalogInSqrtDescUnits.PerformLayout();
            this.P6ActualValueLabelDescUnits.ResumeLayout(false);
            this.P6ActualValueLabelDescUnits.PerformLayout();
            this.P6AnalogInLossActionDescUnits.ResumeLayout(false);
            this.P6AnalogInLowDescUnits.ResumeLayout(false);
            this.P6AnalogInLowDescUnits.PerformLayout();
            this.P6AnalogInHiDescUnits.ResumeLayout(false);
            this.P6AnalogInHiDescUnits.PerformLayout();
            this.P6SpeedRefALowDescUnits.ResumeLayout(false);
            this.P6SpeedRefALowDescUnits.PerformLayout();
            this.P6SpeedRefAHiDescUnits.ResumeLayout(false);
            this.P6SpeedRefAHiDescUnits.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
