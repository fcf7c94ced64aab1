/*
 * Wizard page that lets the user pick where the torque reference comes from through an indirect
 * link control, then shows a matching sub-panel: none, a communication setpoint box, a port
 * description, or an analog-input setup with a graph. OnLoad binds the link controls and runs
 * CP_ParameterValue_IDChangeEvent once. That handler reads the linked port and parameter number,
 * rebinds the analog-input controls, chooses the panel and then calls SetupNewGraph. SetupNewGraph
 * stores line coefficients that the graph evaluates through LineEquation. When an analog input is
 * linked, its actual value is polled through an acquisition update object that is started by the
 * handler and on show, and stopped and disposed on unshow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;

using ZenmeTro;
using RADrvWizardControls;

namespace PF755HPC_StartupWizard
{
    #region PF755HPC_TorqueReferencePage

    /// <summary>
    /// Holds per-instance polling state and the coefficients of the reference line drawn on
    /// P6RefInputGraph.
    /// </summary>
    public class PF755HPC_TorqueReferencePage : WizardPageHPC
    {
        // Local copy of the Actual Value parameter id
        private ParameterID m_pidActualVal;
        // Used by the polling code for parameter value refreshes.
        private IRAAcquisitionUpdate m_acqUpdate;

        //
        // Polling variables
        //
        private ZenmeTro.UpdatePriority m_updatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
        /// <summary>
        /// Polling period in milliseconds. StartActualValueUpdate begins at half of it (501 ms),
        /// and AcqUpdate_ParametersUpdate restarts polling at the full 1002 ms.
        /// </summary>
        private const int m_MillisecondUpdate = 1002;
        /// <summary>
        /// Communication counters written only by the polling callbacks and reported through Trace
        /// output; m_commLossSinceLastGood goes back to zero on each good update or regained link.
        /// </summary>
        private int m_commLossTotal;
        private int m_commLossSinceLastGood;
        private int m_totalUpdates;
        /// <summary>
        /// True between a successful StartActualValueUpdate and the next StopActualValueUpdate;
        /// OnPageShow reads it so that it does not start polling twice.
        /// </summary>
        private bool m_actualValUpdateStarted;
        /// <summary>
        /// Online state, read once in OnLoad and not refreshed afterwards.
        /// </summary>
        private bool m_online;

        /// <summary>
        /// Set by the link handler from the input-type bit, and decides whether SetupNewGraph uses
        /// an X range of 0 to 20 or of -10 to 10.
        /// </summary>
        private bool m_parameter6IsCurrent;

        /// <summary>
        /// Fields read by LineEquation. SetupNewGraph clears m_lineParamsValid on entry and sets it
        /// only after filling the others, so LineEquation returns NaN while they are being rebuilt.
        /// </summary>
        private bool m_lineSqrt;
        private bool m_lineParamsValid;
        private double m_lineInputMin;
        private double m_lineInputMax;
        private double m_lineInputRange;
        private double m_lineLinearOutputAtInputMin;
        private double m_lineLinearOutputRange;
        private double m_lineRangeMin;
        private double m_lineRangeMax;

        #region Linear Input Calc variables
        //
        //Graph reference calculations:  
        //      y = mx + b
        //      m = (y2-y1)/(x2-x1)
        //      b = y1 - (m * x1)
        //  
        private double m_line_m = double.NaN;
        /// <summary>
        /// Both stay NaN until SetupNewGraph first computes a slope; the vertical-line case leaves
        /// the previous values in place.
        /// </summary>
        private double m_line_b = double.NaN;

        /// <summary>
        /// Re-entrancy guard for CP_ParameterValue_IDChangeEvent. SetupNewGraph also returns at
        /// once while it is set, so the graph is built a single time, after all rebinding is done.
        /// </summary>
        private bool m_executingCpParameterValueIDChangeEvent;
        #endregion Linear Input Calc variables

        public PF755HPC_TorqueReferencePage()
        {
            InitializeComponent();
        }

        public PF755HPC_TorqueReferencePage(TreeWizardFormHPC treeForm)
            : base(treeForm)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Torque reference cached parameter is also Parameter 65.
            CachedParameter paramPort0 = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 65, ParameterType.RealParameter));

            // Only when parameter 65 on port 0 reads 4 are the link and setpoint controls rebound
            // to port 10 parameters 2000 to 2003; otherwise they keep their designer IDs and are
            // disabled.
            if ((int)paramPort0.pi.nValue == 4) // 4 = Communication Port
            {
                TorqueRefIndirectControl.ParameterID = new ParameterID(10, 2000, ParameterType.RealParameter);
                P1TorqueRefASetpointTB.ParameterID = new ParameterID(10, 2001, ParameterType.RealParameter);
                P6SpeedRefAHiTB.ParameterID = new ParameterID(10, 2002, ParameterType.RealParameter);
                P6SpeedRefALowTB.ParameterID = new ParameterID(10, 2003, ParameterType.RealParameter);

                // Need to respond to value change events since we have to deal with Parameter13 being communications and it is optional
                ((RADrvAPIForm)Wizard).GetCachedParameter(TorqueRefIndirectControl.ParameterID).ParameterValue_IDChangeEvent += new RADrvWizardControls.ParameterValue_IDChangeEventHandler(CP_ParameterValue_IDChangeEvent);
            }
            else
            {
                TorqueRefIndirectControl.Enabled = false;
                P1TorqueRefASetpointTB.Enabled = false;
                P6SpeedRefAHiTB.Enabled = false;
                P6SpeedRefALowTB.Enabled = false;
            }

            // Set description port/parameter ID values
            P_2TorqueRefDescUnits.ParameterID = TorqueRefIndirectControl.ParameterID;

            // The online state is captured before base.OnLoad runs.
            DeviceAccessObj.IsDeviceOnline(out m_online);

            base.OnLoad(e);

            // Runs the link handler once after the base load so the right bottom panel is chosen
            // at startup; the handler reads neither sender nor arguments, so an empty
            // ParameterValue_ID is enough.
            CP_ParameterValue_IDChangeEvent(this, new ParameterValue_IDChangeEventArgs(new ParameterValue_ID(null, null, 0, null)));
        }

        /// <summary>
        /// m_pidActualVal is set only once an analog input has been linked, so for any other link,
        /// showing the page starts no polling.
        /// </summary>
        public override void OnPageShow()
        {
            // First call the base class's method
            base.OnPageShow();

            // Resume polling of the linked actual value after it was stopped on unshow
            if (m_pidActualVal != null && !m_actualValUpdateStarted)
                StartActualValueUpdate();
        }

        /// <summary>
        /// Polling is torn down fully on each unshow, including disposal of the acquisition object,
        /// and OnPageShow builds it again.
        /// </summary>
        public override void OnPageUnshow()
        {
            // First call the base class's method
            base.OnPageUnshow();

            // Stop our polling
            StopActualValueUpdate();
        }
        //
        // FormHelpTextProperty - property can be used to store help data
        //
        public override string HelpInfo()
        {
            // Returning string is associated
            // with HelpButton
            return PF755HPC_StartupWizard.Properties.Resources.TorqueFeedbackRTF;
        }

        /// <summary>
        /// Re-runs the link handler; passing null is fine because the handler uses neither
        /// argument.
        /// </summary>
        private void ParameterIndirectControl1_ParameterLinkChangeEvent(object sender, RADrvWizardControls.ParameterLinkEventArgs e)
        {
            CP_ParameterValue_IDChangeEvent(null, null);
        }

        /// <summary>
        /// Parameter 13 is an Indirect that can have be one of three types of things:
        ///  1- Nothing (not present, displays "")
        ///  2- Everything (any selectable port (1-9), displays a part number and a port number
        ///  3- Communications (Modbus only) - Port 10 or greater, display P10-P219 and communciations type
        /// So the Indirect Description and Units don't work.  We have to listen to value changed events and update
        ///  it ourselves.  Simple to do with 'Link' parameters.
        /// Redisplay the page after determing what port we are linked to through Indirect 13
        /// </summary>
        /// <param name="sender">Object that calls the event</param>
        /// <param name="e">Arguments passed in the event</param>
        private void CP_ParameterValue_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            // Prevents nested runs while this call rebinds controls.
            if (m_executingCpParameterValueIDChangeEvent) return;
            m_executingCpParameterValueIDChangeEvent = true;

            Boolean paramExists = false;
            Boolean executeGraphSetup = false;
            // The port and number that the indirect control currently links to decide which panel
            // is shown.
            ParameterID pidIndirectParam = TorqueRefIndirectControl.ParameterLinkID;
            ((RADrvAPIForm)Wizard).DeviceAccessObj.GetDoesParameterExists(pidIndirectParam, out paramExists);

            // A missing linked parameter hides all three bottom panels. The guard flag must be
            // cleared on this early return, or every later call would be ignored.
            if (!paramExists)
            {
                EnableBottomPanel(null);
                m_executingCpParameterValueIDChangeEvent = false;

                return;
            }

            int handle, nType, nOption;
            bool bExists;
            string strName, strModel;

            // Ports 10 and 11 are matched on parameter number; any other port is checked for an
            // analog-input device.
            switch (pidIndirectParam.Port)
            {
                case 10:
                case 11:
                    switch (pidIndirectParam.Number)
                    {
                        case 0:      // Communication Port
                            EnableBottomPanel(null);
                            break;

                        case 2001:   // Communication Part
                            EnableBottomPanel(P1_TorqueRefASetpointPanel);
                            break;

                        case 0x00D3: // Port
                        case 0x00D6:
                        case 0x00D7:
                        case 0x00D8:
                        case 0x00D9:
                        case 0x00DA:
                        case 0x00DB:
                            EnableBottomPanel(P2_PortPanel);
                            // Trace: 0xD3 is 211, which is not above 211, so it gives port 13;
                            // 0xD6 (214) gives 1 and 0xDB (219) gives 6.
                            int portForIndirect = ((pidIndirectParam.Number > 211) ? pidIndirectParam.Number - 213 : 13);
                            // A failed lookup or a null name leaves only the port number on the
                            // label, for example "13" instead of "13 - name".
                            try
                            {
                                DeviceAccessObj.GetPortDeviceInfo(portForIndirect, out handle, out nType, out nOption,
                                    out bExists, out strName, out strModel);

                                if (strName != null)
                                    strName = " - " + strName.Trim();
                                else
                                    strName = string.Empty;
                            }
                            catch
                            {
                                strName = string.Empty;
                            }
                            P2RefPortValLabel.Text = portForIndirect.ToString(CultureInfo.CurrentCulture) + strName;
                            break;

                        default:
                            EnableBottomPanel(null);
                            break;
                    }
                    break;
                default:
                    int port = pidIndirectParam.Port;
                    int paramId = pidIndirectParam.Number;
                    
                    // The device type and option read from the port decide whether the
                    // analog-input panel applies; any other type or option falls through and hides
                    // all panels.
                    DeviceAccessObj.GetPortDeviceInfo(port, out handle, out nType, out nOption,
                        out bExists, out strName, out strModel);
                    if (nType == 0xA0)
                    {
                        if (nOption == 1 || nOption == 2 || nOption == 3 || // 0-10V, 2-10V, 0-10V inv
                            nOption == 5 || nOption == 6 || nOption == 7 || // +-10V, +-5V, -10V..0
                            nOption == 37 || nOption == 38 || nOption == 39 || // 4-20, 0-20, 4-20 inv
                            nOption == 41 || nOption == 42 || nOption == 43)   // +-20, +5..+20, 20-0
                        {
                            EnableBottomPanel(P6_AnalogIOPanel);
                            // Rebinds only when the linked parameter has changed, so a repeated
                            // event does not restart polling. The high, low and loss-action
                            // parameters are taken as the three numbers that follow the linked
                            // one.
                            if (P6ActualValueTB.ParameterID != new ParameterID(port, paramId, ParameterType.RealParameter))
                            {
                                P6ActualValueLabelDescUnits.ParameterID =
                                    P6ActualValueTB.ParameterID = new ParameterID(port, paramId, ParameterType.RealParameter);
                                P6AnalogInHiDescUnits.ParameterID =
                                    P6AnalogInHiTB.ParameterID = new ParameterID(port, paramId + 1, ParameterType.RealParameter);
                                P6AnalogInLowDescUnits.ParameterID =
                                    P6AnalogInLowTB.ParameterID = new ParameterID(port, paramId + 2, ParameterType.RealParameter);
                                P6AnalogInLossActionDescUnits.ParameterID =
                                    P6AnalogInLossActionCB.ParameterID = new ParameterID(port, paramId + 3, ParameterType.RealParameter);
                                P6AnalogInSqrtDescUnits.ParameterID =
                                    P6AnalogInSqrtCheck.ParameterID = new ParameterID(port, 0x2E, ParameterType.RealParameter);

                                // Start polling
                                m_pidActualVal = P6ActualValueTB.ParameterID;
                                StartActualValueUpdate();
                                //
                                // Set device contexts
                                //
                                P6ActualValueLabelDescUnits.DeviceContextSet();
                                P6ActualValueTB.DeviceContextSet();
                                P6AnalogInHiDescUnits.DeviceContextSet();
                                P6AnalogInHiTB.DeviceContextSet();
                                P6AnalogInLowDescUnits.DeviceContextSet();
                                P6AnalogInLowTB.DeviceContextSet();
                                P6AnalogInLossActionCB.DeviceContextSet();
                                P6AnalogInLossActionCB.DeviceContextSet();
                            }

                            // Finds the linked parameter's position in the port's list of
                            // indirect-selectable parameters. That index is the bit number used
                            // for the input-type bits in parameter 45 and for the square-root
                            // check box.
                            int portParamIndex = -1;
                            ParameterName_ID[] pn_ids;
                            ((RADrvAPIForm)Wizard).DeviceAccessObj.GetParametersForIndirects(port, TorqueRefIndirectControl.ParameterID, out pn_ids);

                            for (int counter = 0; counter < pn_ids.Length; counter++)
                            {
                                if (pn_ids[counter].ParameterID.Number == paramId)
                                {
                                    portParamIndex = counter;
                                    break;
                                }
                            }
                            // If the parameter is not in the list, the label, units and graph are
                            // left as they were, but the analog panel stays shown because the
                            // break below skips the hide call.
                            if (portParamIndex > -1)
                            {
                                P6AnalogIOLabel.Text = String.Format(CultureInfo.CurrentCulture, PF755HPC_StartupWizard.Resources.PF755HPC_TorqueReferencePage.PortXAnalogInXSetup,
                                    new Object[] {port.ToString(CultureInfo.CurrentCulture),
                                        portParamIndex.ToString(CultureInfo.CurrentCulture)});
                                P6AnalogInSqrtCheck.BitNumber = portParamIndex;
                                P6AnalogInSqrtDescUnits.DeviceContextSet();
                                P6AnalogInSqrtCheck.DeviceContextSet();

                                string Units;
                                // Bit test example: index 1 gives mask 2, so a value of 3 reads as
                                // current and a value of 1 reads as voltage.
                                if ((((RADrvAPIForm)Wizard).GetCachedParameter(
                                  new ParameterID(port, 45, ParameterType.RealParameter)).InternalValue &
                                  (1 << portParamIndex))
                                    == (1 << portParamIndex))
                                {
                                    P6AnalogTypeValLabel.Text = PF755HPC_StartupWizard.Resources.PF755HPC_TorqueReferencePage.Current;
                                    Units = PF755HPC_StartupWizard.Resources.PF755HPC_TorqueReferencePage.mA;
                                    m_parameter6IsCurrent = true;
                                }
                                else
                                {
                                    P6AnalogTypeValLabel.Text = PF755HPC_StartupWizard.Resources.PF755HPC_TorqueReferencePage.Voltage;
                                    Units = PF755HPC_StartupWizard.Resources.PF755HPC_TorqueReferencePage.Volt;
                                    m_parameter6IsCurrent = false;
                                }

                                P6AnalogInHiDescUnits.Units = Units;
                                P6AnalogInLowDescUnits.Units = Units;
                                P6ActualValueLabelDescUnits.Units = Units;

                                // Graph setup waits until the guard flag is cleared below, because
                                // SetupNewGraph returns at once while the flag is set.
                                executeGraphSetup = true;
                            }
                            // Leaves the switch, so the EnableBottomPanel(null) below runs only
                            // when the type or option did not match.
                            break;
                        }
                    }

                    EnableBottomPanel(null);
                    break;
            }

            m_executingCpParameterValueIDChangeEvent = false;

            if (executeGraphSetup)
                SetupNewGraph();
        }

        /// <summary>
        /// Recalculate both the parameters and their graph
        /// </summary>
        protected void SetupNewGraph()
        {
            if (m_executingCpParameterValueIDChangeEvent) return;

            // Invalidates the line first, so LineEquation returns NaN if any step below bails out.
            m_lineParamsValid = false;

            CachedParameter paramSpeedRefHi, paramSpeedRefLow, paramAnalogInSqrt;

            // If any of the three cached parameters cannot be fetched, the graph is cleared,
            // hidden and disabled.
            try
            {
                // This updates the cached parameters first
                paramSpeedRefHi = ((RADrvAPIForm)Wizard).GetCachedParameter(P6SpeedRefAHiTB.ParameterID);
                paramSpeedRefLow = ((RADrvAPIForm)Wizard).GetCachedParameter(P6SpeedRefALowTB.ParameterID);
                paramAnalogInSqrt = ((RADrvAPIForm)Wizard).GetCachedParameter(P6AnalogInSqrtCheck.ParameterID);
            }
            catch (Exception)
            {
                P6RefInputGraph.ClearGraph();
                P6RefInputGraph.ShowGraph = false;
                P6RefInputGraph.Enabled = false;
                return;
            }

            P6RefInputGraph.ClearGraph();
            P6RefInputGraph.ShowGraph = true;
            P6RefInputGraph.Enabled = true;

            double xSpeedRefHi, xSpeedRefLow, xAlgInRangeMaxPositive, xAlgInRangeMaxNegative;
            // The X range follows the input type: 0 to 20 for current and -10 to 10 for voltage.
            if (m_parameter6IsCurrent)
            {
                xAlgInRangeMaxNegative = 0;
                xAlgInRangeMaxPositive = 20;
            }
            else
            {
                xAlgInRangeMaxNegative = -10;
                xAlgInRangeMaxPositive = 10;
            }

            // Get the Text Box value, we can't rely on the parameter to be updated
            double speedRefHi, speedRefLow, algInRangeHi, algInRangeLow;
            // Y limits come from the speed-reference parameters' engineering max and min. The four
            // line values are parsed in the current culture, and any parse failure leaves an empty
            // graph.
            try
            {
                P6RefInputGraph.YAxisRangeZeroTo = Convert.ToDouble(paramSpeedRefHi.piEng.strEngMaxValue, CultureInfo.CurrentCulture);
                P6RefInputGraph.YAxisRangeToZero = Convert.ToDouble(paramSpeedRefLow.piEng.strEngMinValue, CultureInfo.CurrentCulture);
                P6RefInputGraph.XAxisRangeZeroTo = Convert.ToDouble(xAlgInRangeMaxPositive, CultureInfo.CurrentCulture);
                P6RefInputGraph.XAxisRangeToZero = Convert.ToDouble(xAlgInRangeMaxNegative, CultureInfo.CurrentCulture);

                algInRangeHi = Convert.ToDouble(P6AnalogInHiTB.Text, CultureInfo.CurrentCulture);
                algInRangeLow = Convert.ToDouble(P6AnalogInLowTB.Text, CultureInfo.CurrentCulture);
                speedRefHi = Convert.ToDouble(P6SpeedRefAHiTB.Text, CultureInfo.CurrentCulture);
                speedRefLow = Convert.ToDouble(P6SpeedRefALowTB.Text, CultureInfo.CurrentCulture);
            }
            catch
            {
                return;
            }

            // Now set up the graph axis and graph line colors
            P6RefInputGraph.XAxisLabel = P6AnalogInHiDescUnits.Units;
            P6RefInputGraph.YAxisLabel = P6SpeedRefALowDescUnits.Units;

            // Puts the smaller speed value in xSpeedRefHi and the larger in xSpeedRefLow, so
            // together they act as the lower and upper limits for the vertical line and for the
            // square-root clamp.
            xSpeedRefHi = Math.Min(speedRefHi, speedRefLow);
            xSpeedRefLow = Math.Max(speedRefHi, speedRefLow);

            // rangeHi and rangeLow are likewise the smaller and larger input ends, and give the X
            // span over which the equation line is drawn.
            double rangeHi = Math.Min(algInRangeHi, algInRangeLow);
            double rangeLow = Math.Max(algInRangeHi, algInRangeLow);

            // See if we are at the point where we should show a line
            if (algInRangeHi - algInRangeLow < 0.0001 &&
                algInRangeHi - algInRangeLow > -0.0001)
            {
                // When the two input ends are within 0.0001 of each other the slope would divide
                // by nearly zero, so a vertical line at that input is drawn instead.
                P6RefInputGraph.AddVerticalLine("AlgInSpeedRef", algInRangeHi, xSpeedRefHi, xSpeedRefLow, string.Empty, Pens.Black);
            }
            else
            {
                // Example: a high input of 10 at speed 60 and a low input of 0 at speed 0 give m =
                // (0 - 60) / (0 - 10) = 6 and b = 60 - 10 * 6 = 0.
                m_line_m = (speedRefLow - speedRefHi) / (algInRangeLow - algInRangeHi);
                m_line_b = (speedRefHi - (algInRangeHi * m_line_m));
                //
                // Have a line to display, check for sqrt calc
                //
                int bitNumber = 1 << P6AnalogInSqrtCheck.BitNumber;
                if ((paramAnalogInSqrt.pi.nValue & bitNumber) == bitNumber)
                {
                    // Use sqrt settings
                    m_lineSqrt = true;
                    // The square-root fields span the whole X axis rather than the entered input
                    // ends. For current they are minimum 0, maximum 20, range 20, output at
                    // minimum b, and output range 20m.
                    m_lineInputMin = xAlgInRangeMaxNegative;
                    m_lineInputMax = xAlgInRangeMaxPositive;
                    m_lineInputRange = xAlgInRangeMaxPositive - xAlgInRangeMaxNegative;
                    m_lineLinearOutputAtInputMin = m_line_m * m_lineInputMin + m_line_b;
                    m_lineLinearOutputRange = m_line_m * (m_lineInputMax - m_lineInputMin);
                    m_lineRangeMin = xSpeedRefHi;
                    m_lineRangeMax = xSpeedRefLow;
                    m_lineParamsValid = true;

                    try
                    {
                        // Drawing failures are swallowed, which leaves the graph cleared while the
                        // stored line fields stay valid.
                        P6RefInputGraph.AddEquationLine("AlgInSpeedRef", rangeHi, rangeLow, LineEquation, Pens.Black);
                    }
                    catch (Exception)
                    {}
                }
                else
                {
                    // Use linear settings
                    m_lineSqrt = false;
                    // This branch does not refresh m_lineLinearOutputAtInputMin or the clamp
                    // limits, because the linear path of LineEquation reads only m and b.
                    m_lineInputMin = xAlgInRangeMaxNegative;
                    m_lineInputMax = xAlgInRangeMaxPositive;
                    m_lineInputRange = xAlgInRangeMaxPositive - xAlgInRangeMaxNegative;
                    m_lineLinearOutputRange = m_line_m * (m_lineInputMax - m_lineInputMin);
                    m_lineParamsValid = true;

                    try
                    {
                        P6RefInputGraph.AddEquationLine("AlgInSpeedRef", rangeHi, rangeLow, LineEquation, Pens.Black);
                    }
                    catch (Exception)
                    {}
                }
            }
        }
        /// <summary>
        /// Callback that the graph evaluates for each X value; it returns NaN whenever the stored
        /// line fields are not valid.
        /// </summary>
        public double LineEquation(double x)
        {
            if (m_lineParamsValid)
            {
                double y;  // Speed Reference

                if (m_lineSqrt)
                {
                    // Protect against divide by zero
                    if (m_lineInputRange == 0 || m_lineInputMax == 0 ||
                        (x < 0 && m_lineInputMin == 0))
                        return double.NaN;
                    // Example with m = 6, b = 0 and the current range 0 to 20: x = 5 gives sqrt(5
                    // / 20) * 20 - 0 = 10, then 10 * 120 / 20 + 0 = 60, which is already at the
                    // clamp limit of 60. The linear line gives 30 at the same x.
                    if (x < 0)
                    {
                        // y = sqrt(x/IMin) * IMin - IMin
                        y = (Math.Sqrt(x / m_lineInputMin) * m_lineInputMin - m_lineInputMin) *
                            m_lineLinearOutputRange / m_lineInputRange + m_lineLinearOutputAtInputMin;
                    }
                    else
                    {
                        // y = sqrt(x/IMax) * IMax - IMin
                        y = (Math.Sqrt(x / m_lineInputMax) * m_lineInputMax - m_lineInputMin) *
                            m_lineLinearOutputRange / m_lineInputRange + m_lineLinearOutputAtInputMin;
                    }
                    // The result is clamped between the smaller and the larger of the two speed
                    // values.
                    if (y < m_lineRangeMin)
                        y = m_lineRangeMin;
                    if (y > m_lineRangeMax)
                        y = m_lineRangeMax;
                    return y;
                }
                else
                {
                    // y = mx + b
                    return (m_line_m * x + m_line_b);
                }
            }
            return  double.NaN;
        }
        /// <summary>
        /// Setup or clear the enable and visible state of all controls that are
        /// directly on the provided panel.
        /// </summary>
        /// <param name="enablePanel">Panel of controls to change visible and enable state</param>
        /// <param name="enabled">True - enable the controls, false - disable them</param>
        protected void SetEnablePanel(Panel enablePanel, bool enabled)
        {
            // setup the enable and visible state of the new panel
            foreach (Control c in enablePanel.Controls)
            {
                // Only direct children are changed, not the panel itself, and each property is
                // written only when it differs; enabled and visible always move together.
                if (c.Enabled != enabled)
                    c.Enabled = enabled;
                if (c.Visible != enabled)
                    c.Visible = enabled;
            }
        }

        /// <summary>
        /// Put this panel on the top of all panels, set the visible state of all other panels on the bottom to false,
        /// and set the visible state of our panel to true.
        /// </summary>
        /// <param name="enablePanel">Panel to display</param>
        protected void EnableBottomPanel(Panel enablePanel)
        {
            // A null panel hides and disables the children of all three bottom panels; otherwise
            // the chosen panel is raised and only its children are shown.
            if (enablePanel != null)
                enablePanel.BringToFront();

            SetEnablePanel(P1_TorqueRefASetpointPanel, (enablePanel == P1_TorqueRefASetpointPanel));
            SetEnablePanel(P2_PortPanel, (enablePanel == P2_PortPanel));
            SetEnablePanel(P6_AnalogIOPanel, (enablePanel == P6_AnalogIOPanel));
        }

        /// <summary>
        /// Wired to the TextChanged events of four text boxes and the CheckedChanged event of the
        /// square-root check box; the graph is redrawn only when all four text boxes have a valid
        /// ParameterID.
        /// </summary>
        private void P6ParamChange_TextChanged(object sender, EventArgs e)
        {
            // Make sure we have all of the parameters fill before we try to draw the graph lines
            if (P6AnalogInHiTB.ParameterID.IsValid &&
                P6AnalogInLowTB.ParameterID.IsValid &&
                P6SpeedRefAHiTB.ParameterID.IsValid &&
                P6SpeedRefALowTB.ParameterID.IsValid)
            {
                SetupNewGraph();
            }
        }
        #region Parameter Value Polling
        public bool StartActualValueUpdate()
        {
            Boolean paramExists = false;
            // If the actual-value parameter is absent, nothing is done and the flag is returned as
            // it stood.
            DeviceAccessObj.GetDoesParameterExists(m_pidActualVal, out paramExists);
            if (paramExists)
            {
                List<ParameterID> targetOutParameters = new List<ParameterID>();
                targetOutParameters.Add(m_pidActualVal);

                // The acquisition object is created once, with LostCommEvent as its loss callback,
                // and reused until StopActualValueUpdate disposes it.
                if (m_acqUpdate == null)
                {
                    m_acqUpdate = DeviceAccessObj.GetNewAcquisitionUpdate(LostCommEvent);
                    m_acqUpdate.ParametersUpdate += new Parameters_ValIDEventHandler(AcqUpdate_ParametersUpdate);
                }
                m_acqUpdate.Parameters.AddUpdate(targetOutParameters);

                if (m_online)
                    m_updatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
                else
                    m_updatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;

                // Seeds the cached parameter with the current engineering value, so the text box
                // holds a value before the first poll arrives.
                string engValue = String.Empty;
                DeviceAccessObj.GetParameterEngineerValueString(m_pidActualVal, out engValue);
                ((RADrvAPIForm)Wizard).GetCachedParameter(P6ActualValueTB.ParameterID).SetValue(engValue);

                // Starts at half the period (501 ms); the first update callback restarts polling
                // at the full 1002 ms.
                m_acqUpdate.Parameters.StartUpdates(m_MillisecondUpdate / 2, m_updatePriority);
                m_actualValUpdateStarted = true;
            }

            return m_actualValUpdateStarted;
        }
        public void StopActualValueUpdate()
        {
            // Updates are stopped only if any parameters are registered. The actual value is then
            // removed, the handler unsubscribed and the object disposed, and nulling m_acqUpdate
            // makes the next start build a fresh object.
            if (m_acqUpdate != null)
            {
                List<ParameterID> targetOutParameters = new List<ParameterID>();

                m_acqUpdate.Parameters.GetUpdate(out targetOutParameters);
                if (targetOutParameters.Count > 0)
                {
                    m_acqUpdate.Parameters.StopUpdates();
                }

                if (m_pidActualVal != null)
                {
                    List<ParameterID> removeParams = new List<ParameterID>();
                    removeParams.Add(m_pidActualVal);

                    m_acqUpdate.Parameters.RemoveUpdate(removeParams);
                }
                m_acqUpdate.ParametersUpdate -= new Parameters_ValIDEventHandler(AcqUpdate_ParametersUpdate);
                ((IDisposable)m_acqUpdate).Dispose();
                m_acqUpdate = null;
            }
            // The flag is cleared even when nothing was running, so OnPageShow can start polling
            // again.
            m_actualValUpdateStarted = false;
        }
        private void AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
        {
            // With no bound parameter, a callback still counts as a good update.
            if (m_pidActualVal == null)
            {
                m_totalUpdates++;
                m_commLossSinceLastGood = 0;
                return;
            }

            foreach (ParameterValue_ID targetPID_id in e.ParameterInfo)
            {
                // The matching entry's engineering value is written into the cached parameter and
                // refreshed, so the bound text box shows it; other entries are ignored.
                if (m_pidActualVal.GetHashCode() == targetPID_id.ParameterID.GetHashCode())
                {
                    CachedParameter cachedParam =
                        ((RADrvAPIForm)Wizard).GetCachedParameter(P6ActualValueTB.ParameterID);
                    cachedParam.SetValue(targetPID_id.EngineeringValue);
                    cachedParam.RefreshValue();

                    m_totalUpdates++;
                    m_commLossSinceLastGood = 0;
                    break;
                }
            }

            // m_updatePriority is only ever assigned UpdateAllAtRate, so this branch runs for each
            // batch and restarts polling at the full 1002 ms period.
            if (m_updatePriority == ZenmeTro.UpdatePriority.UpdateAllAtRate)
            {
                m_acqUpdate.Parameters.StopUpdates();
                m_updatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
                m_acqUpdate.Parameters.StartUpdates(m_MillisecondUpdate, m_updatePriority);
            }
        }
        private void LostCommEvent(object sender, CommLostEventArgs e)
        {
            // The message names the port unless an actual-value parameter is bound; in that case
            // it names that parameter.
            string strLostComm = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Port = {0}", e.PortNumber);
            if (m_pidActualVal != null)
            {
                strLostComm = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Parameter ID = {0}", m_pidActualVal.ToString());
            }

            // A loss raises all three counters; any other loss type is treated as a regained link.
            if (e.CommLossType == CommLostTypes.CommLost)
            {
                m_totalUpdates++;
                m_commLossSinceLastGood++;
                m_commLossTotal++;

                System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Comm Loss, {0}, CommLostEventArgs = {1}, {2}, {3}, {4}",
                    strLostComm, e.CommLossType, m_totalUpdates, m_commLossTotal, m_commLossSinceLastGood));
            }
            else
            {
                m_totalUpdates++;

                System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Comm Regained, {0}, CommLostEventArgs = {1}, {2}, {3}, {4}",
                    strLostComm, e.CommLossType, m_totalUpdates, m_commLossTotal, m_commLossSinceLastGood));
                // Reset after logging, so the regained message still shows how many losses came
                // before it.
                m_commLossSinceLastGood = 0;
            }
        }

        #endregion Parameter Value Polling

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private Panel P6_AnalogIOPanel;
        private ParameterDescUnits P6AnalogInSqrtDescUnits;
        private ParameterCheckBox P6AnalogInSqrtCheck;
        private Label P6AnalogIOLabel;
        private ParameterDescUnits P6ActualValueLabelDescUnits;
        private ParameterTextBox P6ActualValueTB;
        private ParameterDescUnits P6AnalogInLossActionDescUnits;
        private ParameterComboBox P6AnalogInLossActionCB;
        private ParameterDescUnits P6AnalogInLowDescUnits;
        private ParameterTextBox P6AnalogInLowTB;
        private ParameterDescUnits P6AnalogInHiDescUnits;
        private ParameterTextBox P6AnalogInHiTB;
        private ParameterDescUnits P6SpeedRefALowDescUnits;
        private ParameterTextBox P6SpeedRefALowTB;
        private Label P6AnalogTypeValLabel;
        private Label P6AnalogTypeLabel;
        private ParameterDescUnits P6SpeedRefAHiDescUnits;
        private ParameterTextBox P6SpeedRefAHiTB;
        private Panel P2_PortPanel;
        private Label P2RefPortValLabel;
        private Label P2RefPortLabel;
        private PictureBox P2PortImage;
        private Panel P_2_Torque;
        private ParameterDescUnits P_2TorqueRefDescUnits;
        private Label LabelHeader;
        private PopupParameterHolder P_2TorqueRefParamHolder;
        private ParameterIndirectControl TorqueRefIndirectControl;
        private CustomGraph P6RefInputGraph;
        private Panel P1_TorqueRefASetpointPanel;
        private ParameterDescUnits P1TorqueRefASetpointDU;
        private ParameterTextBox P1TorqueRefASetpointTB;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The ParameterID values set here can be reassigned at run time by OnLoad
        /// and by the link handler. The four P6 text boxes and the square-root check box are wired
        /// to P6ParamChange_TextChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_TorqueReferencePage));
            this.P6_AnalogIOPanel = new System.Windows.Forms.Panel();
            this.P6AnalogInSqrtDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInSqrtCheck = new RADrvWizardControls.ParameterCheckBox();
            this.P6AnalogIOLabel = new System.Windows.Forms.Label();
            this.P6ActualValueLabelDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6ActualValueTB = new RADrvWizardControls.ParameterTextBox();
            this.P6AnalogInLossActionDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInLossActionCB = new RADrvWizardControls.ParameterComboBox();
            this.P6AnalogInLowDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInLowTB = new RADrvWizardControls.ParameterTextBox();
            this.P6AnalogInHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6AnalogInHiTB = new RADrvWizardControls.ParameterTextBox();
            this.P6SpeedRefALowDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6SpeedRefALowTB = new RADrvWizardControls.ParameterTextBox();
            this.P6AnalogTypeValLabel = new System.Windows.Forms.Label();
            this.P6AnalogTypeLabel = new System.Windows.Forms.Label();
            this.P6SpeedRefAHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P6SpeedRefAHiTB = new RADrvWizardControls.ParameterTextBox();
            this.P6RefInputGraph = new RADrvWizardControls.CustomGraph();
            this.P2_PortPanel = new System.Windows.Forms.Panel();
            this.P2RefPortValLabel = new System.Windows.Forms.Label();
            this.P2RefPortLabel = new System.Windows.Forms.Label();
            this.P2PortImage = new System.Windows.Forms.PictureBox();
            this.P_2_Torque = new System.Windows.Forms.Panel();
            this.P_2TorqueRefDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.P_2TorqueRefParamHolder = new RADrvWizardControls.PopupParameterHolder();
            this.TorqueRefIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
            this.LabelHeader = new System.Windows.Forms.Label();
            this.P1_TorqueRefASetpointPanel = new System.Windows.Forms.Panel();
            this.P1TorqueRefASetpointDU = new RADrvWizardControls.ParameterDescUnits();
            this.P1TorqueRefASetpointTB = new RADrvWizardControls.ParameterTextBox();
            this.P6_AnalogIOPanel.SuspendLayout();
            this.P6AnalogInSqrtDescUnits.SuspendLayout();
            this.P6ActualValueLabelDescUnits.SuspendLayout();
            this.P6AnalogInLossActionDescUnits.SuspendLayout();
            this.P6AnalogInLowDescUnits.SuspendLayout();
            this.P6AnalogInHiDescUnits.SuspendLayout();
            this.P6SpeedRefALowDescUnits.SuspendLayout();
            this.P6SpeedRefAHiDescUnits.SuspendLayout();
            this.P2_PortPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.P2PortImage)).BeginInit();
            this.P_2_Torque.SuspendLayout();
            this.P_2TorqueRefDescUnits.SuspendLayout();
            this.P1_TorqueRefASetpointPanel.SuspendLayout();
            this.P1TorqueRefASetpointDU.SuspendLayout();
            this.SuspendLayout();
            // 
            // P6_AnalogIOPanel
            // 
            resources.ApplyResources(this.P6_AnalogIOPanel, "P6_AnalogIOPanel");
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInSqrtDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogIOLabel);
            this.P6_AnalogIOPanel.Controls.Add(this.P6ActualValueLabelDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInLossActionDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInLowDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInHiDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6SpeedRefALowDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogTypeValLabel);
            this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogTypeLabel);
            this.P6_AnalogIOPanel.Controls.Add(this.P6SpeedRefAHiDescUnits);
            this.P6_AnalogIOPanel.Controls.Add(this.P6RefInputGraph);
            this.P6_AnalogIOPanel.Name = "P6_AnalogIOPanel";
            // 
            // P6AnalogInSqrtDescUnits
            // 
            this.P6AnalogInSqrtDescUnits.Controls.Add(this.P6AnalogInSqrtCheck);
            resources.ApplyResources(this.P6AnalogInSqrtDescUnits, "P6AnalogInSqrtDescUnits");
            this.P6AnalogInSqrtDescUnits.Name = "P6AnalogInSqrtDescUnits";
            this.P6AnalogInSqrtDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInSqrtDescUnits.Tag = "";
            this.P6AnalogInSqrtDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            // 
            // P6AnalogInSqrtCheck
            // 
            resources.ApplyResources(this.P6AnalogInSqrtCheck, "P6AnalogInSqrtCheck");
            this.P6AnalogInSqrtCheck.KeepFocusWhenInvalid = false;
            this.P6AnalogInSqrtCheck.Name = "P6AnalogInSqrtCheck";
            this.P6AnalogInSqrtCheck.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInSqrtCheck.UseVisualStyleBackColor = true;
            this.P6AnalogInSqrtCheck.CheckedChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P6AnalogIOLabel
            // 
            resources.ApplyResources(this.P6AnalogIOLabel, "P6AnalogIOLabel");
            this.P6AnalogIOLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.P6AnalogIOLabel.Name = "P6AnalogIOLabel";
            // 
            // P6ActualValueLabelDescUnits
            // 
            this.P6ActualValueLabelDescUnits.Controls.Add(this.P6ActualValueTB);
            resources.ApplyResources(this.P6ActualValueLabelDescUnits, "P6ActualValueLabelDescUnits");
            this.P6ActualValueLabelDescUnits.Name = "P6ActualValueLabelDescUnits";
            this.P6ActualValueLabelDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6ActualValueLabelDescUnits.Tag = "";
            this.P6ActualValueLabelDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            // 
            // P6ActualValueTB
            // 
            this.P6ActualValueTB.BackColor = System.Drawing.SystemColors.Window;
            this.P6ActualValueTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6ActualValueTB, "P6ActualValueTB");
            this.P6ActualValueTB.Name = "P6ActualValueTB";
            this.P6ActualValueTB.OverrideParameterBounds = false;
            this.P6ActualValueTB.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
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
            this.P6AnalogInLossActionDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInLossActionDescUnits.Tag = "";
            this.P6AnalogInLossActionDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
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
            this.P6AnalogInLossActionCB.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInLossActionCB.PortNumber = 0;
            this.P6AnalogInLossActionCB.SelectedEnum = -1;
            // 
            // P6AnalogInLowDescUnits
            // 
            this.P6AnalogInLowDescUnits.Controls.Add(this.P6AnalogInLowTB);
            resources.ApplyResources(this.P6AnalogInLowDescUnits, "P6AnalogInLowDescUnits");
            this.P6AnalogInLowDescUnits.Name = "P6AnalogInLowDescUnits";
            this.P6AnalogInLowDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInLowDescUnits.Tag = "";
            this.P6AnalogInLowDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            // 
            // P6AnalogInLowTB
            // 
            this.P6AnalogInLowTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6AnalogInLowTB, "P6AnalogInLowTB");
            this.P6AnalogInLowTB.Name = "P6AnalogInLowTB";
            this.P6AnalogInLowTB.OverrideParameterBounds = false;
            this.P6AnalogInLowTB.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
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
            this.P6AnalogInHiDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6AnalogInHiDescUnits.Tag = "";
            this.P6AnalogInHiDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            // 
            // P6AnalogInHiTB
            // 
            this.P6AnalogInHiTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6AnalogInHiTB, "P6AnalogInHiTB");
            this.P6AnalogInHiTB.Name = "P6AnalogInHiTB";
            this.P6AnalogInHiTB.OverrideParameterBounds = false;
            this.P6AnalogInHiTB.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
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
            this.P6SpeedRefALowDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6SpeedRefALowDescUnits.Tag = "";
            this.P6SpeedRefALowDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            // 
            // P6SpeedRefALowTB
            // 
            this.P6SpeedRefALowTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6SpeedRefALowTB, "P6SpeedRefALowTB");
            this.P6SpeedRefALowTB.Name = "P6SpeedRefALowTB";
            this.P6SpeedRefALowTB.OverrideParameterBounds = false;
            this.P6SpeedRefALowTB.ParameterID = new ParameterID(10, 0, ParameterType.RealParameter);
            this.P6SpeedRefALowTB.PortNumber = 10;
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
            // P6SpeedRefAHiDescUnits
            // 
            this.P6SpeedRefAHiDescUnits.Controls.Add(this.P6SpeedRefAHiTB);
            resources.ApplyResources(this.P6SpeedRefAHiDescUnits, "P6SpeedRefAHiDescUnits");
            this.P6SpeedRefAHiDescUnits.Name = "P6SpeedRefAHiDescUnits";
            this.P6SpeedRefAHiDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P6SpeedRefAHiDescUnits.Tag = "";
            this.P6SpeedRefAHiDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            // 
            // P6SpeedRefAHiTB
            // 
            this.P6SpeedRefAHiTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P6SpeedRefAHiTB, "P6SpeedRefAHiTB");
            this.P6SpeedRefAHiTB.Name = "P6SpeedRefAHiTB";
            this.P6SpeedRefAHiTB.OverrideParameterBounds = false;
            this.P6SpeedRefAHiTB.ParameterID = new ParameterID(10, 0, ParameterType.RealParameter);
            this.P6SpeedRefAHiTB.PortNumber = 10;
            this.P6SpeedRefAHiTB.UserEngMaxValue = "0";
            this.P6SpeedRefAHiTB.UserEngMinValue = "0";
            this.P6SpeedRefAHiTB.UserInternalMaxValue = 0;
            this.P6SpeedRefAHiTB.UserInternalMinValue = 0;
            this.P6SpeedRefAHiTB.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
            // 
            // P6RefInputGraph
            // 
            this.P6RefInputGraph.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.P6RefInputGraph, "P6RefInputGraph");
            this.P6RefInputGraph.Name = "P6RefInputGraph";
            this.P6RefInputGraph.ShowAxisNumbers = true;
            this.P6RefInputGraph.ShowGraph = true;
            this.P6RefInputGraph.XAxisColor = System.Drawing.Color.Black;
            this.P6RefInputGraph.XAxisRangeToZero = -20D;
            this.P6RefInputGraph.XAxisRangeZeroTo = 20D;
            this.P6RefInputGraph.YAxisColor = System.Drawing.Color.Black;
            this.P6RefInputGraph.YAxisRangeToZero = -60D;
            this.P6RefInputGraph.YAxisRangeZeroTo = 60D;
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
            // P_2_Torque
            // 
            this.P_2_Torque.Controls.Add(this.P_2TorqueRefDescUnits);
            resources.ApplyResources(this.P_2_Torque, "P_2_Torque");
            this.P_2_Torque.Name = "P_2_Torque";
            // 
            // P_2TorqueRefDescUnits
            // 
            this.P_2TorqueRefDescUnits.Controls.Add(this.P_2TorqueRefParamHolder);
            resources.ApplyResources(this.P_2TorqueRefDescUnits, "P_2TorqueRefDescUnits");
            this.P_2TorqueRefDescUnits.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F);
            this.P_2TorqueRefDescUnits.Name = "P_2TorqueRefDescUnits";
            this.P_2TorqueRefDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            // 
            // P_2TorqueRefParamHolder
            // 
            this.P_2TorqueRefParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.P_2TorqueRefParamHolder.CollapsibleControl = this.TorqueRefIndirectControl;
            resources.ApplyResources(this.P_2TorqueRefParamHolder, "P_2TorqueRefParamHolder");
            this.P_2TorqueRefParamHolder.Name = "P_2TorqueRefParamHolder";
            // 
            // TorqueRefIndirectControl
            // 
            this.TorqueRefIndirectControl.HideReserved = true;
            this.TorqueRefIndirectControl.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.TorqueRefIndirectControl, "TorqueRefIndirectControl");
            this.TorqueRefIndirectControl.Name = "TorqueRefIndirectControl";
            this.TorqueRefIndirectControl.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.LabelHeader.Name = "LabelHeader";
            // 
            // P1_TorqueRefASetpointPanel
            // 
            this.P1_TorqueRefASetpointPanel.Controls.Add(this.P1TorqueRefASetpointDU);
            resources.ApplyResources(this.P1_TorqueRefASetpointPanel, "P1_TorqueRefASetpointPanel");
            this.P1_TorqueRefASetpointPanel.Name = "P1_TorqueRefASetpointPanel";
            // 
            // P1TorqueRefASetpointDU
            // 
            this.P1TorqueRefASetpointDU.Controls.Add(this.P1TorqueRefASetpointTB);
            resources.ApplyResources(this.P1TorqueRefASetpointDU, "P1TorqueRefASetpointDU");
            this.P1TorqueRefASetpointDU.Name = "P1TorqueRefASetpointDU";
            this.P1TorqueRefASetpointDU.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P1TorqueRefASetpointDU.Tag = "";
            this.P1TorqueRefASetpointDU.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // P1TorqueRefASetpointTB
            // 
            this.P1TorqueRefASetpointTB.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.P1TorqueRefASetpointTB, "P1TorqueRefASetpointTB");
            this.P1TorqueRefASetpointTB.Name = "P1TorqueRefASetpointTB";
            this.P1TorqueRefASetpointTB.OverrideParameterBounds = false;
            this.P1TorqueRefASetpointTB.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.P1TorqueRefASetpointTB.PortNumber = 0;
            this.P1TorqueRefASetpointTB.UserEngMaxValue = "0";
            this.P1TorqueRefASetpointTB.UserEngMinValue = "0";
            this.P1TorqueRefASetpointTB.UserInternalMaxValue = 0;
            this.P1TorqueRefASetpointTB.UserInternalMinValue = 0;
            // 
            // PF755HPC_TorqueReferencePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.P1_TorqueRefASetpointPanel);
            this.Controls.Add(this.P6_AnalogIOPanel);
            this.Controls.Add(this.LabelHeader);
            this.Controls.Add(this.P_2_Torque);
            this.Controls.Add(this.P2_PortPanel);
            this.Name = "PF755HPC_TorqueReferencePage";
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
            this.P2_PortPanel.ResumeLayout(false);
            this.P2_PortPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.P2PortImage)).EndInit();
            this.P_2_Torque.ResumeLayout(false);
            this.P_2TorqueRefDescUnits.ResumeLayout(false);
            this.P1_TorqueRefASetpointPanel.ResumeLayout(false);
            this.P1TorqueRefASetpointDU.ResumeLayout(false);
            this.P1TorqueRefASetpointDU.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
    #endregion PF755HPC_TorqueReferencePage
}
