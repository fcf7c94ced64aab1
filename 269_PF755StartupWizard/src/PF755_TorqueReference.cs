/*
 * Drives the wizard page that picks the torque reference source and shows a matching settings
 * panel beneath the selector. OnLoad and any link change run cp_ParameterValue_IDChangeEvent,
 * which reads the parameter the indirect selector points to and shows one of three panels through
 * EnableBottomPanel: the setpoint, the port number, or the analog input setup. For an analog input
 * it re-targets the P6 controls at that input's parameter block and starts an acquisition update
 * that keeps the actual-value box current. SetupNewGraph then plots input against reference,
 * either as a straight line or through the LineEquation delegate, using line fields it shares with
 * that delegate. The actual-value updates start when the page is shown and are stopped and
 * disposed when it is hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using ZenmeTro;
using RADrvWizardControls;

namespace PF755_StartupWizard
{
    /// <summary>
    /// Wizard page for selecting and setting up the torque reference source
    /// </summary>
    public partial class PF755_TorqueReference : WizardPage
    {
        private TreeWizardForm myparent;
        /// <summary>
        /// Parameter whose live value is polled into P6ActualValueTB; it stays null until an analog
        /// input has been selected, and OnPageShow, StopActualValUpdate and the update handler all
        /// check it before use.
        /// </summary>
        protected ParameterID PID_ActualVal;
        /// <summary>
        /// Acquisition object that polls PID_ActualVal; StartActualValUpdate creates it lazily and
        /// StopActualValUpdate disposes it and sets it back to null, so a later start builds a
        /// fresh one.
        /// </summary>
        protected ZenmeTro.IRAAcquisitionUpdate m_AcqUpdate;

        //update periods in ms
        private const int m_UpdateMS = 1002;
        /// <summary>
        /// Passed to StartUpdates both here and in the update handler; the shown code assigns it no
        /// value other than UpdateAllAtRate.
        /// </summary>
        private UpdatePriority m_UpdatePriority = UpdatePriority.UpdateAllAtRate;

        /// <summary>
        /// Counters kept only for the trace lines written by LostCommEvent; the update handler
        /// resets the since-last-good count on each matched update.
        /// </summary>
        protected int m_commLossTotal = 0;
        protected int m_commLossSinceLastGood = 0;
        protected int m_totalUpdates = 0;

        /// <summary>
        /// Set once StartActualValUpdate has registered PID_ActualVal, so OnPageShow does not start
        /// a second time; StopActualValUpdate clears it.
        /// </summary>
        private bool m_bActualValUpdateStarted = false;
        /// <summary>
        /// Filled at the end of OnLoad from DeviceAccessObj.
        /// </summary>
        private bool m_bIsOnline = false;

        /// <summary>
        /// Index of the selected analog input among the parameters GetParametersForIndirects
        /// returns for its port; -1 while no match is found, and it is also used as the bit number
        /// in parameter 45 and in the square root check box.
        /// </summary>
        int m_nP6AnalogNum = -1;
        /// <summary>
        /// True when the selected input's bit in parameter 45 is set; SetupNewGraph then uses 0 to
        /// 20 instead of -10 to 10 as the input axis range.
        /// </summary>
        private bool m_bP6IsCurrent = false;

        // Used for graph line
        private bool m_LineSqrt = false;
        /// <summary>
        /// Guards LineEquation: cleared at the start of every SetupNewGraph and set only after the
        /// slope, intercept and range fields below have been filled, so the graph gets NaN rather
        /// than stale values while they are being rebuilt.
        /// </summary>
        private bool m_LineParamsValid = false;
        private double m_LineInputMin;
        private double m_LineInputMax;
        private double m_LineInputRange;
        private double m_LineLinearOutputAtInputMin;
        private double m_LineLinearOutputAtInputMax;
        private double m_LineLinearOutputRange;
        private double m_LineRangeMin;
        private double m_LineRangeMax;
        /// <summary>
        /// Slope and intercept of the linear map from analog input to reference, both NaN until
        /// SetupNewGraph first computes them.
        /// </summary>
        private double m_line_m = double.NaN;
        private double m_line_b = double.NaN;

        /// <summary>
        /// Reentrancy protection
        /// </summary>
        bool Executing_cp_ParameterValue_IDChangeEvent = false;

        /// <summary>
        /// Parent Constructor
        /// </summary>
        public PF755_TorqueReference()
            : base()
        {
            // The designer leaves the description control at parameter 0; copying the indirect's
            // ID (675 in the designer) after InitializeComponent makes both controls refer to the
            // same parameter.
            InitializeComponent();

            P_2TorqueRefDescUnits.ParameterID = P_2TorqueRefParamIndir.ParameterID;
        }

        /// <summary>
        /// Custom Constructor
        /// </summary>
        /// <param name="mywizard"></param>
        public PF755_TorqueReference(TreeWizardForm mywizard)
            : base()
        {
            // The parent wizard is stored only at run time, never when the page is hosted by the
            // designer.
            if (DesignMode == false)
            {
                myparent = mywizard;
            }

            InitializeComponent();

            P_2TorqueRefDescUnits.ParameterID = P_2TorqueRefParamIndir.ParameterID;
        }

        /// <summary>
        /// Page will be shown
        /// </summary>
        public override void OnPageShow()
        {
            base.OnPageShow();

            // Restarts the actual-value polling that OnPageUnshow stopped, but only after an
            // analog input has set PID_ActualVal and only if polling is not already running.
            if ((PID_ActualVal != null) && !m_bActualValUpdateStarted)
            {
                StartActualValUpdate();
            }
        }

        /// <summary>
        /// Page will be unshown
        /// </summary>
        public override void OnPageUnshow()
        {
            base.OnPageUnshow();
            // Stopping disposes the acquisition object, so leaving the page ends all polling;
            // OnPageShow rebuilds it.
            StopActualValUpdate();
        }

        /// <summary>
        /// Start the control's functionality
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            ((RADrvAPIForm)Wizard).GetCachedParameter(P_2TorqueRefParamIndir.ParameterID).ParameterValue_IDChangeEvent +=
                new ParameterValue_IDChangeEventHandler(cp_ParameterValue_IDChangeEvent);
            // Subscribes to ID changes of the cached selector parameter and then runs the handler
            // once with a placeholder argument so the correct bottom panel shows on first load;
            // the handler reads neither its sender nor its arguments.
            cp_ParameterValue_IDChangeEvent(this, new ParameterValue_IDChangeEventArgs(new ParameterValue_ID(null, null, 0, null)));

            // get the onlineness
            DeviceAccessObj.IsDeviceOnline(out m_bIsOnline);
        }

        /// <summary>
        /// Handle a change event when the parameter control is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void P_2TorqueRefParamIndir_ParameterLinkChangeEvent(object sender, ParameterLinkEventArgs e)
        {
            // A link change in the selector goes through the same handler; passing nulls is fine
            // because the handler reads P_2TorqueRefParamIndir directly.
            cp_ParameterValue_IDChangeEvent(null, null);
        }

        /// <summary>
        /// Handle a change event when the parameter indirect changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cp_ParameterValue_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            // Setting parameter IDs on the P6 controls below may raise their change events; while
            // this flag is set, the handler and SetupNewGraph return at once instead of recursing.
            if (Executing_cp_ParameterValue_IDChangeEvent)
            {
                //avoid loops
                return;
            }

            Executing_cp_ParameterValue_IDChangeEvent = true;

            bool m_bExists = false;
            bool m_bDoUpdateGraph = false;

            // The parameter that the selector currently points to, that is, the chosen reference
            // source, not the selector parameter itself.
            ParameterID pid = P_2TorqueRefParamIndir.ParameterLinkID;

            // INFO : Save energey and skip...
            ((RADrvAPIForm)Wizard).DeviceAccessObj.GetDoesParameterExists(pid, out m_bExists);
            // A link that does not exist on the device hides all three panels; the flag must be
            // cleared before this return or every later change would be ignored.
            if (!m_bExists)
            {
                EnableBottomPanel(null);

                Executing_cp_ParameterValue_IDChangeEvent = false;
                return;
            }

            // Port 0 links are chosen by parameter number: 0 hides the panels, 676 shows the
            // setpoint panel, 871 to 878 show the port panel, and any other number hides all
            // three.
            if (pid.Port == 0)
            {
                int prmnum = pid.Number;
                switch (prmnum)
                {
                    case 0: // 0:Zero
                        {
                            EnableBottomPanel(null);
                            break;
                        }
                    case 676: //Reference Setpoint
                        {
                            EnableBottomPanel(P1_TorqueRefASetpointPanel);
                            break;
                        }
                    // Port 1 - 4
                    case 871:
                    case 872:
                    case 873:
                    case 874:
                    case 875:
                    case 876:
                    case 877:
                    case 878:
                        {
                            int port, device_id, device_code, device_num;
                            bool da;
                            string devNam, devDesc;

                            EnableBottomPanel(P2_PortPanel);

                            // Maps the parameter number to a port number; for example 871 gives 1,
                            // 876 gives 6, 877 gives 13 and 878 gives 14.
                            port = (prmnum < 877) ? (prmnum - 870) : (prmnum - 864);

                            try
                            {
                                // upcheck port device to make sure it exists
                                base.DeviceAccessObj.GetPortDeviceInfo(port, out device_id, out device_code, out device_num, out da, out devNam, out devDesc);
                                // Adds the trimmed device name after a dash when the device
                                // reports one, so port 5 with a device named X shows as "5 - X"; a
                                // null name, or any exception thrown by the query, shows the
                                // number alone.
                                if (devNam != null) { devNam = " - " + devNam.Trim(); } else { devNam = ""; }
                            }
                            catch
                            {
                                devNam = "";
                            }

                            P2RefPortValLabel.Text = port.ToString() + devNam;
                            break;
                        }
                    default:
                        {
                            EnableBottomPanel(null);
                            break;
                        }
                }
            }
            else if (pid.Port > 0)
            {
                int port;
                int prmnum;
                int device_id, device_code, device_num;
                bool da;
                string devNam, devDesc;

                port = pid.Port;
                prmnum = pid.Number;

                // Links on a port above 0 show the analog panel only when that port's device
                // reports code 160 and one of the listed device numbers; for any other device no
                // panel state is changed here.
                base.DeviceAccessObj.GetPortDeviceInfo(port, out device_id, out device_code, out device_num, out da, out devNam, out devDesc);

                if (device_code == 160 && (device_num == 1 ||
                        device_num == 2 ||
                        device_num == 3 ||
                        device_num == 5 ||
                        device_num == 6 ||
                        device_num == 7 ||
                        device_num == 37 ||
                        device_num == 38 ||
                        device_num == 39 ||
                        device_num == 41 ||
                        device_num == 42 ||
                        device_num == 43))
                {
                    EnableBottomPanel(P6_AnalogIOPanel);

                    // Rebinding happens only when the link points to a new parameter, so repeated
                    // events for the same input do not re-register the update or reset the device
                    // context of each control.
                    if (P6ActualValueTB.ParameterID != new ParameterID(port, prmnum, ParameterType.RealParameter))
                    {
                        // The selected input parameter and the next three numbers form that
                        // input's block: value, high, low and loss action, at offsets 0 to 3 from
                        // the linked number.
                        P6ActualValueLabelDescUnits.ParameterID =
                            P6ActualValueTB.ParameterID
                            = new ParameterID(port, prmnum, ParameterType.RealParameter); // Input[0]

                        P6AnalogInHiDescUnits.ParameterID =
                            P6AnalogInHiTB.ParameterID
                            = new ParameterID(port, prmnum + 1, ParameterType.RealParameter); // Hi[1]

                        P6AnalogInLowDescUnits.ParameterID =
                            P6AnalogInLowTB.ParameterID
                            = new ParameterID(port, prmnum + 2, ParameterType.RealParameter); // Low[2]

                        P6AnalogInLossActionDescUnits.ParameterID =
                            P6AnalogInLossActionCB.ParameterID
                            = new ParameterID(port, prmnum + 3, ParameterType.RealParameter); // Loss Action[3]

                        // The square root setting is one fixed parameter per port shared by all
                        // inputs; the bit for this input is picked below through BitNumber.
                        P6AnalogInSqrtDescUnits.ParameterID =
                            P6AnalogInSqrtCheck.ParameterID
                            = new ParameterID(port, 46, ParameterType.RealParameter); // Square Root[46]


                        // Polling must follow the newly bound input, so PID_ActualVal is updated
                        // before StartActualValUpdate registers it.
                        PID_ActualVal = P6ActualValueTB.ParameterID;

                        StartActualValUpdate();

                        P6ActualValueLabelDescUnits.DeviceContextSet();
                        P6ActualValueTB.DeviceContextSet();
                        P6AnalogInHiDescUnits.DeviceContextSet();
                        P6AnalogInHiTB.DeviceContextSet();
                        P6AnalogInLowDescUnits.DeviceContextSet();
                        P6AnalogInLowTB.DeviceContextSet();
                        P6AnalogInLossActionCB.DeviceContextSet();
                        P6AnalogInLossActionCB.DeviceContextSet();
                    }

                    // Reset before the search so that an input missing from the list leaves the
                    // label, units and graph untouched.
                    m_nP6AnalogNum = -1;

                    ParameterName_ID[] prms;
                    ((RADrvAPIForm)Wizard).
                                DeviceAccessObj.
                                GetParametersForIndirects(
                                    port,
                                    P_2TorqueRefParamIndir.ParameterID,
                                    out prms);

                    // Finds the position of the linked parameter in the port's list of candidate
                    // parameters; the first exact number match wins.
                    for (int i = 0; i < prms.Length; i++)
                    {
                        if (prms[i].ParameterID.Number == prmnum)
                        {
                            m_nP6AnalogNum = i;
                            break;
                        }
                    }

                    if (m_nP6AnalogNum > -1)
                    {
                        P6AnalogIOLabel.Text = String.Format(PF755_ReferencesResources.PF755_References_Page2.PortXAnalogInXSetup,
                            port.ToString(), m_nP6AnalogNum.ToString());

                        P6AnalogInSqrtCheck.BitNumber = m_nP6AnalogNum;
                        P6AnalogInSqrtDescUnits.DeviceContextSet();
                        P6AnalogInSqrtCheck.DeviceContextSet();

                        // Parameter 45 holds one bit per input; with m_nP6AnalogNum 2, b is 4, and
                        // a value of 5 (binary 101) has that bit set, so the input is shown as
                        // current in mA.
                        int a = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(port, 45, ParameterType.RealParameter)).InternalValue;
                        int b = 1 << m_nP6AnalogNum;

                        string strDispUnits;
                        if ((a & b) == b)
                        {
                            P6AnalogTypeValLabel.Text = PF755_ReferencesResources.PF755_References_Page2.Current;
                            strDispUnits = PF755_ReferencesResources.PF755_References_Page2.mA;
                            m_bP6IsCurrent = true;
                        }
                        else
                        {
                            P6AnalogTypeValLabel.Text = PF755_ReferencesResources.PF755_References_Page2.Voltage;
                            strDispUnits = PF755_ReferencesResources.PF755_References_Page2.Volt;
                            m_bP6IsCurrent = false;
                        }

                        // The same unit text goes to the high, low and actual value controls, and
                        // SetupNewGraph later uses the high control's units as the X axis label.
                        P6AnalogInHiDescUnits.Units = strDispUnits;
                        P6AnalogInLowDescUnits.Units = strDispUnits;
                        P6ActualValueLabelDescUnits.Units = strDispUnits;

                        m_bDoUpdateGraph = true;
                    }

                }

            }
            else
            {
                EnableBottomPanel(null);
            }

            // The flag is cleared before drawing because SetupNewGraph returns at once while it is
            // still set.
            Executing_cp_ParameterValue_IDChangeEvent = false;

            if (m_bDoUpdateGraph) SetupNewGraph();
        }

        /// <summary>
        /// Set up a new graph
        /// </summary>
        protected void SetupNewGraph()
        {
            // Returns while the ID change handler is rebinding controls; that handler calls this
            // method itself once it has finished.
            if (Executing_cp_ParameterValue_IDChangeEvent)
            {
                // Not required to execute code, it will happen again for us
                return;
            }

            // Make sure that we have them all first...
            m_LineParamsValid = false;

            CachedParameter imax;
            CachedParameter imin;
            CachedParameter smax;
            CachedParameter smin;
            CachedParameter sqrtbit;
            CachedParameter analogType;

            // Fetches every cached parameter the plot depends on; if any lookup throws, the graph
            // is cleared, hidden and disabled rather than drawn from partial data.
            try
            {
                imax = ((RADrvAPIForm)Wizard).GetCachedParameter(P6AnalogInHiTB.ParameterID);
                imin = ((RADrvAPIForm)Wizard).GetCachedParameter(P6AnalogInLowTB.ParameterID);

                smax = ((RADrvAPIForm)Wizard).GetCachedParameter(P6SpeedRefAHiTB.ParameterID);
                smin = ((RADrvAPIForm)Wizard).GetCachedParameter(P6SpeedRefALowTB.ParameterID);

                sqrtbit = ((RADrvAPIForm)Wizard).GetCachedParameter(P6AnalogInSqrtCheck.ParameterID);
                // Current or Voltage
                analogType = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(P6AnalogInSqrtCheck.ParameterID.Port, 45, ParameterType.RealParameter));
            }
            catch (Exception)
            {
                // On this path m_LineParamsValid stays false, so LineEquation returns NaN if it is
                // called.
                P6RefInputGraph.ClearGraph();
                P6RefInputGraph.ShowGraph = false;
                P6RefInputGraph.Enabled = false;
                return;
            }


            P6RefInputGraph.ClearGraph();
            P6RefInputGraph.ShowGraph = true;
            P6RefInputGraph.Enabled = true;

            double smx, smn, imx, imn, sMin, sMax;
            // Use current limits if current type
            if (m_bP6IsCurrent)
            {
                sMin = 0;
                sMax = 20;

            }
            else
            {
                sMin = -10;
                sMax = 10;
            }

            try
            {
                // The Y axis spans the engineering limits of the reference high and low
                // parameters, while the X axis spans the fixed signal range chosen above.
                P6RefInputGraph.YAxisRangeZeroTo = Convert.ToDouble(smax.piEng.strEngMaxValue);
                P6RefInputGraph.YAxisRangeToZero = Convert.ToDouble(smin.piEng.strEngMinValue);

                P6RefInputGraph.XAxisRangeZeroTo = Convert.ToDouble(sMax);
                P6RefInputGraph.XAxisRangeToZero = Convert.ToDouble(sMin);

                // Values are parsed from the text boxes rather than the cached parameters, so the
                // plot follows what the user typed; a box that does not parse ends the method with
                // the graph cleared but still shown.
                imx = Convert.ToDouble(P6AnalogInHiTB.Text);
                imn = Convert.ToDouble(P6AnalogInLowTB.Text);

                smx = Convert.ToDouble(P6SpeedRefAHiTB.Text);
                smn = Convert.ToDouble(P6SpeedRefALowTB.Text);
            }
            catch
            {
                return;
            }

            P6RefInputGraph.XAxisLabel = P6AnalogInHiDescUnits.Units;
            P6RefInputGraph.YAxisLabel = P6SpeedRefALowDescUnits.Units;

            // Sorts each pair so that reversed entries such as a high of 0 and a low of 60 still
            // give a valid range from 0 to 60.
            double curSMn = smx < smn ? smx : smn;
            double curSMx = smx < smn ? smn : smx;

            double curIMn = imx < imn ? imx : imn;
            double curIMx = imx < imn ? imn : imx;

            // INFO : The compare below uses 0.0001 rather than equal and zero as
            //    floating point does not translate well, both the 0.0001 and
            //    the Epsilon req are the same, this method has more clarity

            // INFO : Sends the curSMn and curSMx values so the vertical line
            //    is drawn over the range on reset of the range parameters


            //====================================================================
            if ((((imx - imn) < 0.0001) && ((imx - imn) > -0.0001)))
            {
                // Equal input limits would make the slope a division by zero, so a vertical line
                // at that input is drawn across the whole reference range instead.
                P6RefInputGraph.AddVerticalLine("AlgInSpeedRef", imx, curSMn, curSMx, "", Pens.Black);
            }
            else
            {
                // Line through the points (imn, smn) and (imx, smx); for inputs 0 and 10 mapped to
                // 0 and 60, the slope is 6 and the intercept 0, so 5 maps to 30.
                m_line_m = ((smn - smx) / (imn - imx));
                m_line_b = smx - imx * m_line_m;

                // BitNumber was set to this input's index, so only this input's square root bit is
                // tested in the shared parameter.
                int bit = 1 << (P6AnalogInSqrtCheck.BitNumber);

                if ((sqrtbit.pi.nValue & bit) == (bit)) // Sqrt
                {
                    //=========================
                    // do it sqrt style

                    m_LineSqrt = true;

                    // The square root curve is spread over the full signal range (sMin to sMax),
                    // not the user's limits; the user's limits enter only through the slope and
                    // intercept, and the curve is clipped to the reference range.
                    m_LineInputMin = sMin;
                    m_LineInputMax = sMax;
                    m_LineInputRange = sMax - sMin;
                    m_LineLinearOutputAtInputMin = m_line_m * m_LineInputMin + m_line_b;
                    m_LineLinearOutputAtInputMax = m_line_m * m_LineInputMax + m_line_b;
                    m_LineLinearOutputRange = m_line_m * (m_LineInputMax - m_LineInputMin);
                    m_LineRangeMin = curSMn;
                    m_LineRangeMax = curSMx;

                    m_LineParamsValid = true;

                    try
                    {
                        // Add the Line Equation Delegate
                        P6RefInputGraph.AddEquationLine("AlgInSpeedRef", curIMn, curIMx, new CustomGraph.EquationLineFunction(LineEquation), Pens.Black);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    //=========================
                    // do it not sqrt style

                    m_LineSqrt = false;

                    m_LineInputMin = sMin;
                    m_LineInputMax = sMax;
                    m_LineInputRange = sMax - sMin;
                    m_LineLinearOutputAtInputMin = m_line_m * m_LineInputMin + m_line_b;
                    m_LineLinearOutputAtInputMax = m_line_m * m_LineInputMax + m_line_b;
                    m_LineLinearOutputRange = m_line_m * (m_LineInputMax - m_LineInputMin);
                    m_LineParamsValid = true;

                    try
                    {
                        // Add the Line Equation Delegate
                        P6RefInputGraph.AddEquationLine("AlgInSpeedRef", curIMn, curIMx, new CustomGraph.EquationLineFunction(LineEquation), Pens.Black);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

        }

        /// <summary>
        /// Delegate Handler for Creating New Line for the Line Graph
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public double LineEquation(double x)
        {
            // Called by the graph for each x between curIMn and curIMx; returns NaN until
            // SetupNewGraph has filled the line fields.
            if (!m_LineParamsValid)
            {
                return double.NaN;
            }

            if (m_LineSqrt)
            {
                // Returns NaN where the formula would divide by zero or take the root of a
                // negative ratio, for example for any negative x on the 0 to 20 current range.
                if ((m_LineInputRange == 0) || (m_LineInputMax == 0) || ((x < 0) && m_LineInputMin == 0))
                {
                    return double.NaN;
                }


                double temp;
                // The output range divided by the input range equals the slope, so each branch
                // reduces to slope times the root-scaled input plus the intercept. With a -10 to
                // 10 range, slope 6 and intercept 0, x of 2.5 gives the root of 0.25 times 10,
                // which is 5; (5 + 10) times 6 minus 60 gives 30. An x of -2.5 gives -30.
                if (x < 0)
                {
                    // Some ugly math here
                    //	I divide m_LineLinearOutputRange by m_LineInputRange here and above and should only
                    //	need to be calculated on pg-1st load (since it can only change on validate id)
                    temp = (((Math.Sqrt((x / m_LineInputMin)) * m_LineInputMin) - m_LineInputMin) * m_LineLinearOutputRange / m_LineInputRange) + m_LineLinearOutputAtInputMin;
                }
                else
                {
                    // Some ugly math here
                    //	I divide m_LineLinearOutputRange by m_LineInputRange here and above and should only
                    //	need to be calculated on pg-1st load (since it can only change on validate id)
                    temp = (((Math.Sqrt((x / m_LineInputMax)) * m_LineInputMax) - m_LineInputMin) * m_LineLinearOutputRange / m_LineInputRange) + m_LineLinearOutputAtInputMin;
                }

                // now clip
                if (temp < m_LineRangeMin)
                {
                    // Results outside the sorted reference range are pinned to its ends, so the
                    // -30 above becomes 0 when the range is 0 to 60.
                    temp = m_LineRangeMin;

                }
                else if (temp > m_LineRangeMax)
                {
                    temp = m_LineRangeMax;

                }

                // Return the value
                return temp;
            }
            else
            {
                // Doesn't have the sqrt (non-linear) math
                return m_line_m * x + m_line_b;
            }

        }


        /// <summary>
        /// Sets the enabled and visable state of the controls
        /// </summary>
        /// <param name="enablePanel">The landing target for the panel</param>
        /// <param name="enabled">The state of the panel</param>
        protected void SetEnablePanel(Panel enablePanel, bool enabled)
        {
            // Only the panel's children are shown or hidden, never the panel itself; each property
            // is written only when it differs from the wanted state.
            foreach (Control myCtrl in enablePanel.Controls)
            {
                if (myCtrl.Enabled != enabled) myCtrl.Enabled = enabled;
                if (myCtrl.Visible != enabled) myCtrl.Visible = enabled;
            }
        }

        /// <summary>
        /// Set the bottom panel to show and hide dependent on the Parameter indirect
        /// </summary>
        /// <param name="enablePanel"></param>
        protected void EnableBottomPanel(Panel enablePanel)
        {
            // Passing null hides the contents of every panel; any other panel is brought in front
            // of the others and is the only one whose controls stay visible.
            if (enablePanel != null) enablePanel.BringToFront();

            SetEnablePanel(P1_TorqueRefASetpointPanel, enablePanel == P1_TorqueRefASetpointPanel);
            SetEnablePanel(P2_PortPanel, enablePanel == P2_PortPanel);
            SetEnablePanel(P6_AnalogIOPanel, enablePanel == P6_AnalogIOPanel);
        }

        /// <summary>
        /// Handled Analog I/O ParameterTextBox TextChange Event
        /// </summary>
        private void P6ParamChange_TextChanged(object sender, EventArgs e)
        {
            // The graph is rebuilt only when all four parameter IDs it reads are valid, which
            // skips change events raised before an input has been bound.
            if (!P6AnalogInHiTB.ParameterID.IsValid) return;
            if (!P6AnalogInLowTB.ParameterID.IsValid) return;
            if (!P6SpeedRefAHiTB.ParameterID.IsValid) return;
            if (!P6SpeedRefALowTB.ParameterID.IsValid) return;
            SetupNewGraph();
        }

        #region Actual values Update Block on P6_AnalogIOPanel

        /// <summary>
        /// Start Actual Value Update
        /// </summary>
        /// <returns></returns>
        public Boolean StartActualValUpdate()
        {
            bool m_bExists;
            // Nothing is registered when the parameter is missing on the device; the method then
            // returns the flag unchanged from any earlier start.
            DeviceAccessObj.GetDoesParameterExists(PID_ActualVal, out m_bExists);
            if (m_bExists)
            {
                List<ParameterID> paramUpdateList = new List<ParameterID>();
                paramUpdateList.Add(PID_ActualVal);

                // The acquisition is created once and reused, so later calls only add
                // PID_ActualVal to the same update list.
                if (m_AcqUpdate == null)
                {
                    m_AcqUpdate = base.DeviceAccessObj.GetNewAcquisitionUpdate(new ZenmeTro.CommLostEventHandler(LostCommEvent));
                    m_AcqUpdate.ParametersUpdate += new ZenmeTro.Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
                }

                m_AcqUpdate.Parameters.AddUpdate(paramUpdateList);

                if (m_bIsOnline)
                {
                    m_UpdatePriority = UpdatePriority.UpdateAllAtRate;
                }
                else
                {
                    m_UpdatePriority = UpdatePriority.UpdateAllAtRate;
                }

                // Update for power on solid state if no polling update has occured
                string strTemp = "";
                // Writes the device's current engineering value into the cached parameter at once,
                // so the text box shows a value before the first polled update arrives.
                DeviceAccessObj.GetParameterEngineerValueString(PID_ActualVal, out strTemp);
                ((RADrvAPIForm)Wizard).GetCachedParameter(P6ActualValueTB.ParameterID).SetValue(strTemp);

                // Start it up
                m_AcqUpdate.Parameters.StartUpdates(501, m_UpdatePriority);	// wait MS to start

                m_bActualValUpdateStarted = true;
            }

            // True once polling has been started, whether by this call or by an earlier one.
            return m_bActualValUpdateStarted;
        }

        /// <summary>
        /// Stop Actual Value Update
        /// </summary>
        public void StopActualValUpdate()
        {
            // Without an acquisition object there is nothing to stop, and the method only clears
            // the started flag.
            if (m_AcqUpdate != null)
            {
                List<ParameterID> paramUpdateList = new List<ParameterID>();
                m_AcqUpdate.Parameters.GetUpdate(out paramUpdateList);
                // StopUpdates runs only while the update list is non-empty.
                if (paramUpdateList.Count >= 1) m_AcqUpdate.Parameters.StopUpdates();

                //Added check for PID_ActualVal != null
                if (PID_ActualVal != null)
                {
                    List<ParameterID> paramRemoveList = new List<ParameterID>();
                    paramRemoveList.Add(PID_ActualVal);
                    // The handler is detached before Dispose so that no update raised after
                    // stopping reaches this page.
                    m_AcqUpdate.Parameters.RemoveUpdate(paramRemoveList);
                }

                // Stop the update
                m_AcqUpdate.ParametersUpdate -= new ZenmeTro.Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);

                // Nulling the field is what makes the next StartActualValUpdate build a new
                // acquisition instead of reusing a disposed one.
                m_AcqUpdate.Dispose();
                m_AcqUpdate = null;
            }

            // Cleared even without an acquisition, so OnPageShow may start polling again.
            m_bActualValUpdateStarted = false;
        }

        /// <summary>
        /// Acquisition Update from ParamNum[n] Setpoint
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_AcqUpdate_ParametersUpdate(object sender, ZenmeTro.Parameters_ValIDEventArgs e)
        {
            // Without a bound parameter the event only updates the counters and skips the loop and
            // the rate change below.
            if (PID_ActualVal == null)
            {
                // Cause the definition is overridden
                //   this will cause an exception handler (index out of bounds for foreach (ParameterValue_ID... below)
                m_totalUpdates++;
                m_commLossSinceLastGood = 0;
                return;
            }

            foreach (ParameterValue_ID one_pv in e.ParameterInfo)
            {
                // Parameters are matched by hash code, and only the first matching entry is
                // applied.
                if (PID_ActualVal.GetHashCode() == one_pv.ParameterID.GetHashCode())
                {
                    CachedParameter t = ((RADrvAPIForm)Wizard).GetCachedParameter(P6ActualValueTB.ParameterID);

                    // P6's ActualValueTB is a RP ParameterTextBox, not a Indirect, just set the value
                    t.SetValue(one_pv.EngineeringValue);

                    // Storing the engineering value in the cached parameter and then refreshing it
                    // is how the read-only actual value box gets redrawn.
                    t.RefreshValue();

                    m_totalUpdates++;
                    m_commLossSinceLastGood = 0;
                    break;
                }
            }

            // drop to a 1 second poll from a 100ms poll

            // always start on 100 ms poll to provide quick updates
            // on first display when parameter is not marked as reserved
            if (m_UpdatePriority == UpdatePriority.UpdateAllAtRate)
            {
                // The priority is only ever set to UpdateAllAtRate, so this branch runs on every
                // update and restarts polling at the m_UpdateMS period.
                m_AcqUpdate.Parameters.StopUpdates();
                m_UpdatePriority = UpdatePriority.UpdateAllAtRate;
                m_AcqUpdate.Parameters.StartUpdates(m_UpdateMS, m_UpdatePriority);
            }

        }

        /// <summary>
        /// Comm Lost Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LostCommEvent(Object sender, CommLostEventArgs e)
        {
            //note: this fires once for every update overlap that has lost comm, so can be called multiple times on one loss
            //      no option to get overlap index so no way to differentiate yet (unless we have multiple updates running)
            string sparminfo = "port = " + e.PortNumber.ToString();
            // Trace messages name the watched parameter when one is bound, otherwise only the port
            // from the event.
            if (PID_ActualVal != null)
            {
                sparminfo = "ParamID = " + PID_ActualVal.ToString();
            }

            // Only a CommLost event counts as a loss; any other loss type is logged as comm
            // regained.
            if (e.CommLossType == CommLostTypes.CommLost)
            {
                m_totalUpdates++;
                m_commLossSinceLastGood++;
                m_commLossTotal++;

                Trace.WriteLine("Comm Loss in ParameterIndirectsLinkedTextBox, " +
                    sparminfo + ", " +
                    "CommLosEventArgs = " + e.CommLossType + ", " +
                    m_totalUpdates + ", " +
                    m_commLossTotal + ", " +
                    m_commLossSinceLastGood);
            }
            else
            {
                m_totalUpdates++;
                Trace.WriteLine("Comm Regained in ParameterIndirectsLinkedTextBox, " +
                   sparminfo + ", " +
                   "CommLosEventArgs = " + e.CommLossType + ", " +
                   m_totalUpdates + ", " +
                   m_commLossTotal + ", " +
                   m_commLossSinceLastGood);
                // The since-last-good count is logged before it is reset, so the trace line shows
                // how many losses came before the recovery.
                m_commLossSinceLastGood = 0;
            }
        }
        #endregion
    }
}
