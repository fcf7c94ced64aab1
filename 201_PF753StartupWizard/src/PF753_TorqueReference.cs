/*
 * Shows a wizard page where the user picks, through an indirect parameter control, what the
 * drive's torque reference is linked to. Depending on that link it shows one of three bottom
 * panels: a setpoint box, a port number with its device name, or an analog input setup with a live
 * actual value and a scaling graph. cp_ParameterValue_IDChangeEvent chooses the panel, rebinds the
 * analog controls to parameters computed from the link, starts polling the actual value and then
 * calls SetupNewGraph, which derives the slope and intercept that LineEquation uses for each
 * plotted point. The Executing_cp_ParameterValue_IDChangeEvent flag is shared by these methods so
 * that graph rebuilds fired while controls are being rebound return at once. Polling runs through
 * one acquisition update object that StartActualValUpdate creates and StopActualValUpdate
 * disposes. Defining TRACE makes the Trace.WriteLine calls in LostCommEvent compile in.
 */
#define TRACE

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using ZenmeTro;
using RADrvWizardControls;


namespace PF753_StartupWizard
{
        /// <summary>
		///  Summary description for PF753_TorqueReference.
		/// </summary>
		public class PF753_TorqueReference : RADrvWizardControls.WizardPage
		{

            public PF753_TorqueReference()
            {
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();
            
                // This must follow InitializeComponent, which creates both controls. The
                // description control then shows the text and units of the parameter the indirect
                // control edits, which the designer code sets.
                P_2TorqueRefDescUnits.ParameterID = P_2TorqueRefParamIndir.ParameterID;

            }

            /// <summary>
            /// Constructor used by the wizard. The parent form is stored in myparent before the
            /// controls are built, except in design mode.
            /// </summary>
            public PF753_TorqueReference(RADrvWizardControls.TreeWizardForm mywizard)
            {
                // This call is required by the Windows.Forms Designer.

                // Store the parent control.
                if (!DesignMode)
                {
                    myparent = mywizard;
                }
                InitializeComponent();

                P_2TorqueRefDescUnits.ParameterID = P_2TorqueRefParamIndir.ParameterID;

            }

            /// <summary>
            /// Restarts polling when the page is shown again after OnPageUnshow stopped it.
            /// PID_ActualVal stays null until an analog link has been handled, and the started flag
            /// keeps an update already begun during OnLoad from being started a second time.
            /// </summary>
            public override void OnPageShow()
            {
                 base.OnPageShow();

                 if ((PID_ActualVal != null) && !m_bActualValUpdateStarted)
                 {
                     StartActualValUpdate();
                 }
            }

            /// <summary>
            /// Stops polling and disposes the acquisition object while another page is active. The
            /// next StartActualValUpdate creates a fresh object.
            /// </summary>
            public override void OnPageUnshow()
            {
                base.OnPageUnshow();

                StopActualValUpdate();
            }

            /// <summary>
            /// Subscribes to the cached copy of the indirect parameter, so that any change to its
            /// value re-runs the panel logic.
            /// </summary>
            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                // Parameter 1 Text Boxes
                ((RADrvAPIForm)Wizard).GetCachedParameter(P_2TorqueRefParamIndir.ParameterID).ParameterValue_IDChangeEvent += new RADrvWizardControls.ParameterValue_IDChangeEventHandler(cp_ParameterValue_IDChangeEvent);
                // Runs the handler once at load so the matching panel is shown immediately. The
                // handler never reads its sender or arguments, so the placeholder values passed
                // here do not matter.
                cp_ParameterValue_IDChangeEvent(this, new ParameterValue_IDChangeEventArgs(new ParameterValue_ID(null, null, 0, null)));
                // Stores the online state that StartActualValUpdate consults.
                DeviceAccessObj.IsDeviceOnline(out m_bIsOnline);
            }

            /// <summary>
            /// Fires when the user picks a different link in the indirect control. It reuses the
            /// value-change handler, which reads the current link itself.
            /// </summary>
            private void P_2TorqueRefParamIndir_ParameterLinkChangeEvent(object sender, ParameterLinkEventArgs e)
            {
                cp_ParameterValue_IDChangeEvent(null, null);
            }

            /// <summary>
            /// Reentrancy guard, set while the handler runs. A nested call returns at once.
            /// SetupNewGraph, which is triggered by TextChanged events from controls being rebound,
            /// does nothing until the flag is cleared.
            /// </summary>
            bool Executing_cp_ParameterValue_IDChangeEvent = false;
            /// <summary>
            /// Chooses and fills the bottom panel from the parameter the indirect control currently
            /// links to. A link the device does not report as existing hides every panel. On port 0
            /// the link number selects the setpoint, port or analog panel. On a positive port, the
            /// port's device info decides whether the analog panel applies. The early return for a
            /// missing link clears the guard flag first.
            /// </summary>
            private void cp_ParameterValue_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
            {
                if (Executing_cp_ParameterValue_IDChangeEvent)
                    return;

                Executing_cp_ParameterValue_IDChangeEvent = true;

                bool bExists = false;

                // Set only once the analog panel's label and units have been filled in.
                bool setupNewGraphNeeded = false;

                // If not existant then show main panel, hide the others.
                ((RADrvAPIForm)Wizard).DeviceAccessObj.GetDoesParameterExists(P_2TorqueRefParamIndir.ParameterLinkID, out bExists);
                if (bExists == false)
                {
                    EnableBottomPanel(null);
                    Executing_cp_ParameterValue_IDChangeEvent = false;
                    return;
                }

                // If the pointer exists, show and update the appropriate panel.
                ParameterID idLink;

                idLink = P_2TorqueRefParamIndir.ParameterLinkID;
                // Port 0 links are matched by parameter number. Positive ports go through the
                // device-type test below, and negative ports fall to the final else branch, which
                // hides all panels.
                if (idLink.Port == 0)
    			{	
                    switch (idLink.Number)
                    {
                        // A link number of 0 hides all panels.
                        case 0:
                            {
                                EnableBottomPanel(null);
                                break;
                            }

                        // 676 is the parameter the setpoint text box is bound to, so only that
                        // panel is shown.
                        case 676:
                            {
                                EnableBottomPanel(P1_TorqueRefASetpointPanel);

                                break;
                            }

                        // Each of these eight numbers names a port. The port panel shows the port
                        // number followed by the device name.
                        case 871:
                        case 872:
                        case 873:
                        case 874:
                        case 875:
                        case 876:
                        case 877:
                        case 878:
                            {
                                EnableBottomPanel(P2_PortPanel);

                                // Worked examples: 871 gives port 1, 876 gives port 6, 877 gives
                                // 13 and 878 gives 14.
                                int nPort = (idLink.Number < 877) ? idLink.Number - 870 : idLink.Number - 864;		// map 877 and 878 to 13 and 14

                                int nPortType;
                                int nExternalPortType;
                                int nPortCapabilities;
                                bool bLocal;
                                string strName;
                                string strDescription;
                                // If reading the port info fails, the label shows the bare port
                                // number, for example "13" instead of "13 - name".
                                try
                                {
                                    DeviceAccessObj.GetPortDeviceInfo(nPort, out nPortType, out nExternalPortType, out nPortCapabilities, out bLocal, out strName, out strDescription);
                                    if (null != strName)
                                        strName = " - " + strName.Trim();
                                    else
                                        strName = "";
                                }
                                catch
                                {
                                    strName = "";
                                }
                                P2RefPortValLabel.Text = nPort.ToString() + strName;
                                break;
                            }

                        // Link 260 on port 0 is handled as analog input 0. The actual value sits
                        // at the link number and the next three numbers hold the high, low and
                        // loss-action settings. The square-root bit is read from parameter 256 and
                        // the type bit from parameter 255.
                        case 260:
                            {
                                int nPort = idLink.Port;
                                int nNumber = idLink.Number;
                                EnableBottomPanel(P6_AnalogIOPanel);
                                // Controls are rebound only when the link has changed. Reselecting
                                // the same link therefore keeps the running update and device
                                // contexts, while the label, units and graph below are still
                                // refreshed.
                                if (P6ActualValueTB.ParameterID != new ParameterID(nPort, nNumber, ParameterType.RealParameter))
                                {
                                    // Worked example: link 260 binds the actual value to 260, high
                                    // to 261, low to 262 and loss action to 263, all on port 0.
                                    P6ActualValueLabelDescUnits.ParameterID = P6ActualValueTB.ParameterID = new ParameterID(nPort, nNumber, ParameterType.RealParameter);
                                    P6AnalogInHiDescUnits.ParameterID = P6AnalogInHiTB.ParameterID = new ParameterID(nPort, nNumber + 1, ParameterType.RealParameter);
                                    P6AnalogInLowDescUnits.ParameterID = P6AnalogInLowTB.ParameterID = new ParameterID(nPort, nNumber + 2, ParameterType.RealParameter);
                                    P6AnalogInLossActionDescUnits.ParameterID = P6AnalogInLossActionCB.ParameterID = new ParameterID(nPort, nNumber + 3, ParameterType.RealParameter);
                                    P6AnalogInSqrtDescUnits.ParameterID = P6AnalogInSqrtCheck.ParameterID = new ParameterID(nPort, 256, ParameterType.RealParameter);
                                    // This becomes the parameter polled by StartActualValUpdate
                                    // and matched in m_AcqUpdate_ParametersUpdate.
                                    PID_ActualVal = P6ActualValueTB.ParameterID;

                                    StartActualValUpdate();

                                    // DeviceContextSet is called only after all the new IDs are
                                    // assigned, so each call acts on the new bindings.
                                    P6ActualValueLabelDescUnits.DeviceContextSet();
                                    P6ActualValueTB.DeviceContextSet();
                                    P6AnalogInHiDescUnits.DeviceContextSet();
                                    P6AnalogInHiTB.DeviceContextSet();
                                    P6AnalogInLowDescUnits.DeviceContextSet();
                                    P6AnalogInLowTB.DeviceContextSet();
                                    P6AnalogInLossActionCB.DeviceContextSet();
                                    P6AnalogInLossActionCB.DeviceContextSet();
                                }

                                // With one analog path the input index is fixed at 0. The same
                                // index selects bit 0 for the square-root checkbox and for the
                                // current/voltage test.
                                m_nP6AnalogNum = 0; // eb analog only one analog path.
                                P6AnalogIOLabel.Text = string.Format(PF753_ReferencesResources.PF753_References_Page2.PortXAnalogInXSetup, nPort.ToString(), m_nP6AnalogNum.ToString());

                                P6AnalogInSqrtCheck.BitNumber = m_nP6AnalogNum;
                                P6AnalogInSqrtDescUnits.DeviceContextSet();
                                P6AnalogInSqrtCheck.DeviceContextSet();
                                string strUnits;
                                CachedParameter cp = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(nPort, 255, ParameterType.RealParameter));
                                // If bit m_nP6AnalogNum of parameter 255 is set, the input is
                                // current: units become mA and SetupNewGraph later spans the X
                                // axis from 0 to 20. If the bit is clear, the input is voltage and
                                // the axis spans -10 to 10.
                                if ((cp.InternalValue & (1 << m_nP6AnalogNum)) == (1 << m_nP6AnalogNum))
                                {
                                    P6AnalogTypeValLabel.Text = PF753_ReferencesResources.PF753_References_Page2.Current;
                                    strUnits = PF753_ReferencesResources.PF753_References_Page2.mA;
                                    m_bP6IsCurrent = true;
                                }
                                else
                                {
                                    P6AnalogTypeValLabel.Text = PF753_ReferencesResources.PF753_References_Page2.Voltage;
                                    strUnits = PF753_ReferencesResources.PF753_References_Page2.Volt;
                                    m_bP6IsCurrent = false;
                                }
                                P6AnalogInHiDescUnits.Units = strUnits;
                                P6AnalogInLowDescUnits.Units = strUnits;
                                P6ActualValueLabelDescUnits.Units = strUnits;

                                setupNewGraphNeeded = true;
                                break;
                            }
                        // Any other port 0 number hides all panels.
                        default:
                            {
                                EnableBottomPanel(null);
                                break;
                            }
                    }
                }
    			else if (idLink.Port > 0)
                {
                    // For an option port, the linked number is the analog input's actual-value
                    // parameter, and the same high, low and loss-action offsets as on port 0
                    // apply. The square-root bits come from parameter 46 of that port and the type
                    // bits from parameter 45.
                    int nPort = idLink.Port;
                    int nNumber = idLink.Number;

                int nPortType;
                int nExternalPortType;
                int nPortCapabilities;
                bool bLocal;
                string strName;
                string strDescription;
                DeviceAccessObj.GetPortDeviceInfo(nPort, out nPortType, out nExternalPortType, out nPortCapabilities, out bLocal, out strName, out strDescription);

                    // The analog panel is shown only when the port's external type is 160 and its
                    // capability code is one of the listed values. Otherwise no EnableBottomPanel
                    // call is made, so panel visibility stays as it was.
                    if ((nExternalPortType == 160) && 
                        ((((nExternalPortType == 160) && (nPortCapabilities == 1)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 2)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 3)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 5)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 6)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 7)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 37)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 38)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 39)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 41)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 42)) ||
                        ((nExternalPortType == 160) && (nPortCapabilities == 43)))))
                    {
                        EnableBottomPanel(P6_AnalogIOPanel);
                        if (P6ActualValueTB.ParameterID != new ParameterID(nPort, nNumber, ParameterType.RealParameter))
                        {
                            P6ActualValueLabelDescUnits.ParameterID = P6ActualValueTB.ParameterID = new ParameterID(nPort, nNumber, ParameterType.RealParameter);
                            P6AnalogInHiDescUnits.ParameterID = P6AnalogInHiTB.ParameterID = new ParameterID(nPort, nNumber + 1, ParameterType.RealParameter);
                            P6AnalogInLowDescUnits.ParameterID = P6AnalogInLowTB.ParameterID = new ParameterID(nPort, nNumber + 2, ParameterType.RealParameter);
                            P6AnalogInLossActionDescUnits.ParameterID = P6AnalogInLossActionCB.ParameterID = new ParameterID(nPort, nNumber + 3, ParameterType.RealParameter);
                            P6AnalogInSqrtDescUnits.ParameterID = P6AnalogInSqrtCheck.ParameterID = new ParameterID(nPort, 46, ParameterType.RealParameter);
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
                        // -1 marks that the link was not found among the port's indirect choices.
                        // In that case the label, units and graph are left untouched.
                        m_nP6AnalogNum = -1;

                        ParameterName_ID[] arrayPIDs;
                        ((RADrvAPIForm)Wizard).DeviceAccessObj.GetParametersForIndirects(nPort, P_2TorqueRefParamIndir.ParameterID, out arrayPIDs);
                        // The input index is the position of the linked parameter in the list the
                        // device returns for this indirect on that port. For example, if the third
                        // entry matches, the index is 2 and bit 2 (value 4) is tested below.
                        for (int i = 0; i < arrayPIDs.Length; i++)
                        {
                            if (arrayPIDs[i].ParameterID.Number == nNumber)
                            {
                                m_nP6AnalogNum = i;
                                break;
                            }
                        }

                        if (m_nP6AnalogNum > -1)
                        {
                            P6AnalogIOLabel.Text = string.Format(PF753_ReferencesResources.PF753_References_Page2.PortXAnalogInXSetup, nPort.ToString(), m_nP6AnalogNum.ToString());

                            P6AnalogInSqrtCheck.BitNumber = m_nP6AnalogNum;
                            P6AnalogInSqrtDescUnits.DeviceContextSet();
                            P6AnalogInSqrtCheck.DeviceContextSet();
                            string strUnits;
                            // Same current/voltage test as on port 0, but reading parameter 45 of
                            // the option port.
                            CachedParameter cp = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(nPort, 45, ParameterType.RealParameter));
                            if ((cp.InternalValue & (1 << m_nP6AnalogNum)) == (1 << m_nP6AnalogNum))
                            {
                                P6AnalogTypeValLabel.Text = PF753_ReferencesResources.PF753_References_Page2.Current;
                                strUnits = PF753_ReferencesResources.PF753_References_Page2.mA;
                                m_bP6IsCurrent = true;
                            }
                            else
                            {
                                P6AnalogTypeValLabel.Text = PF753_ReferencesResources.PF753_References_Page2.Voltage;
                                strUnits = PF753_ReferencesResources.PF753_References_Page2.Volt;
                                m_bP6IsCurrent = false;
                            }
                            P6AnalogInHiDescUnits.Units = strUnits;
                            P6AnalogInLowDescUnits.Units = strUnits;
                            P6ActualValueLabelDescUnits.Units = strUnits;

                            setupNewGraphNeeded = true;
                        }
                    }
                }
                // Check for reserved.
                else
                {
                    EnableBottomPanel(null);
                }

                // The flag is cleared before SetupNewGraph runs, because SetupNewGraph returns
                // immediately while the flag is set.
                Executing_cp_ParameterValue_IDChangeEvent = false;

                if (setupNewGraphNeeded)
                {
                    SetupNewGraph();
                }
            }
            /// <summary>
            /// Rebuilds the scaling graph for the analog panel. The X axis spans the input's
            /// electrical range and the Y axis spans the reference limits. The line passes through
            /// (input low, reference low) and (input high, reference high) and is bent into a
            /// square-root curve when that bit is set. m_LineParamsValid is reset before the cached
            /// parameters are fetched, so LineEquation yields NaN whenever a later exception exit
            /// or the vertical-line case ends the rebuild.
            /// </summary>
            protected void SetupNewGraph()
            {
                // Check to see if something is already behind us.
                if (Executing_cp_ParameterValue_IDChangeEvent == true)
                    return;

                // Set to false, to be set to true when parameters are valid.
                m_LineParamsValid = false;

                CachedParameter cpP6AnalogInHi;
                CachedParameter cpP6AnalogInLow;
                CachedParameter cpP6InSpeedRefAHi;
                CachedParameter cpP6InSpeedRefALow;
                CachedParameter cpP6InSpeedRefALossAction;
                CachedParameter cpP6InSpeedRefASqrt;

                // Any failure fetching the cached parameters clears, hides and disables the graph.
                try
                {
                    cpP6AnalogInHi = ((RADrvAPIForm)Wizard).GetCachedParameter(P6AnalogInHiTB.ParameterID);
                    cpP6AnalogInLow = ((RADrvAPIForm)Wizard).GetCachedParameter(P6AnalogInLowTB.ParameterID);
                    cpP6InSpeedRefAHi = ((RADrvAPIForm)Wizard).GetCachedParameter(P6SpeedRefAHiTB.ParameterID);
                    cpP6InSpeedRefALow = ((RADrvAPIForm)Wizard).GetCachedParameter(P6SpeedRefALowTB.ParameterID);
                    cpP6InSpeedRefASqrt = ((RADrvAPIForm)Wizard).GetCachedParameter(P6AnalogInSqrtCheck.ParameterID);

                    bool bExists = false;
                    ((RADrvAPIForm)Wizard).DeviceAccessObj.GetDoesParameterExists(P_2TorqueRefParamIndir.ParameterLinkID, out bExists);
                    if (bExists)
                    {
                        if (P_2TorqueRefParamIndir.ParameterLinkID.Port == 0)
                        {
                            cpP6InSpeedRefALossAction = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(P6AnalogInSqrtCheck.ParameterID.Port, 255, ParameterType.RealParameter));
                        }
                        else
                        {
                            cpP6InSpeedRefALossAction = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(P6AnalogInSqrtCheck.ParameterID.Port, 45, ParameterType.RealParameter));
                        }
                    }
                }
                catch (System.Exception)
                {
                    P6RefInputGraph.ClearGraph();
                    P6RefInputGraph.ShowGraph = false;
                    P6RefInputGraph.Enabled = false;

                    return;
                }

                P6RefInputGraph.ClearGraph();
                P6RefInputGraph.ShowGraph = true;
                P6RefInputGraph.Enabled = true;

                double InHiMin;
                double InHiMax;
                // Current inputs span 0 to 20 on the X axis and voltage inputs span -10 to 10.
                // These bounds later replace the user input limits in the line fields.
                if (m_bP6IsCurrent == true)
                {
                    InHiMin = 0.0;
                    InHiMax = 20.0;
                }
                else
                {
                    InHiMin = -10.0;
                    InHiMax = 10.0;
                }

                try
                {
                    // Setup the graph scale, from 10V to -10V, find min/max reference based on reference units.
                    P6RefInputGraph.YAxisRangeZeroTo = Convert.ToDouble(cpP6InSpeedRefAHi.piEng.strEngMaxValue);
                    // The Y axis runs from the engineering minimum of the low reference parameter
                    // up to the engineering maximum of the high one.
                    P6RefInputGraph.YAxisRangeToZero = Convert.ToDouble(cpP6InSpeedRefALow.piEng.strEngMinValue);
                    P6RefInputGraph.XAxisRangeZeroTo = Convert.ToDouble(InHiMax); 
                    P6RefInputGraph.XAxisRangeToZero = Convert.ToDouble(InHiMin);

                    // Get the user values, do NOT push unchanged parameters to device.
                    m_LineInputMax = Convert.ToDouble(P6AnalogInHiTB.Text);
                    // Text that does not parse as a number ends the rebuild here. The graph is
                    // left cleared but visible, and m_LineParamsValid stays false.
                    m_LineInputMin = Convert.ToDouble(P6AnalogInLowTB.Text);
                    m_LineRangeMax = Convert.ToDouble(P6SpeedRefAHiTB.Text);
                    m_LineRangeMin = Convert.ToDouble(P6SpeedRefALowTB.Text);
                }
                catch
                {
                    return;
                }

                // Set the axis labels
                P6RefInputGraph.XAxisLabel = P6AnalogInHiDescUnits.Units;
                P6RefInputGraph.YAxisLabel = P6SpeedRefALowDescUnits.Units;

                double nRefMin;
                double nRefMax;
                // The reference limits are put in order, because the low limit may be set above
                // the high one. The ordered pair bounds the vertical line and clamps the
                // square-root curve.
                if (m_LineRangeMin < m_LineRangeMax)
                {
                    nRefMin = m_LineRangeMin;
                    nRefMax = m_LineRangeMax;
                }
                else
                {
                    nRefMin = m_LineRangeMax;
                    nRefMax = m_LineRangeMin;
                }

                // - - - Process Variable - - - -
                // Determine Direction
                double nInMinOrg;
                double nInMaxOrg;
                // The ordered input limits set the X span the curve is drawn over. The original,
                // possibly reversed, values still determine the sign of the slope.
                if (m_LineInputMin < m_LineInputMax)
                {
                    nInMinOrg = m_LineInputMin;
                    nInMaxOrg = m_LineInputMax;
                }
                else
                {
                    nInMinOrg = m_LineInputMax;
                    nInMaxOrg = m_LineInputMin;
                }

                // When input high and low differ by less than 0.0001, the slope would divide by
                // nearly zero. A vertical line at the input value across the reference range is
                // drawn instead, and m_LineParamsValid stays false.
                if ((System.Math.Abs(m_LineInputMin - m_LineInputMax)) < 0.0001 &&
                    (System.Math.Abs(m_LineInputMin - m_LineInputMax)) > -0.0001)
                {
                    // Plot the input variable. Just a line down the middle, using the max ouput
                    P6RefInputGraph.AddVerticalLine("AlgInSpeedRef", m_LineInputMax, nRefMin, nRefMax, "", Pens.Black);
                }
                else
                {
                    // Slope and intercept through (input low, reference low) and (input high,
                    // reference high). Worked example: input 4 to 20 with reference 0 to 100 gives
                    // m = -100 / -16 = 6.25 and b = 100 - 20 * 6.25 = -25, so an input of 12 maps
                    // to 50.
                    m_line_m = (m_LineRangeMin - m_LineRangeMax) / (m_LineInputMin - m_LineInputMax);
                    m_line_b = m_LineRangeMax - m_LineInputMax * m_line_m;
                        
                    int nKeyNum;

                    // The bit is tested on the parameter's raw value, not on the checkbox's
                    // Checked state.
                    nKeyNum = 0x0001 << P6AnalogInSqrtCheck.BitNumber;
                    if ((cpP6InSpeedRefASqrt.pi.nValue & nKeyNum) == nKeyNum)
                    {
                        m_LineSqrt = true;

                        // Plot the input variable.
                        m_LineInputMin = InHiMin;
                        // From here on the line fields describe the full electrical span rather
                        // than the user limits, and LineEquation normalises x against them. With a
                        // current input and the slope above: input range 20, output at input 0 is
                        // -25, and output range is 6.25 * 20 = 125.
                        m_LineInputMax = InHiMax;

                        m_LineInputRange = InHiMax - InHiMin;

                        m_LineLinearOutputAtInputMin = m_line_m * m_LineInputMin + m_line_b;
                        m_LineLinearOutputAtInputMax = m_line_m * m_LineInputMax + m_line_b;
                        m_LineLinearOutputRange = m_line_m * (m_LineInputMax - m_LineInputMin);

                        // Ordered reference limits that LineEquation uses to clamp the curve.
                        m_LineRangeMin = nRefMin;
                        m_LineRangeMax = nRefMax;

                        // Set only after every field LineEquation reads has been filled in.
                        m_LineParamsValid = true;

                        try
                        {
                            // The curve is drawn only between the ordered user input limits, not
                            // across the full electrical span.
                            P6RefInputGraph.AddEquationLine("AlgInSpeedRef", nInMinOrg, nInMaxOrg,
                                new CustomGraph.EquationLineFunction(LineEquation), Pens.Black);
                        }
                        catch (Exception)
                        {
                            // Do not plot.
                        }

                    }
                    else
                    {
                        // Without square root, LineEquation reads only m_line_m and m_line_b.
                        m_LineSqrt = false;

                        m_LineInputMin = InHiMin;
                        m_LineInputMax = InHiMax;

                        m_LineInputRange = InHiMax - InHiMin;

                        m_LineLinearOutputAtInputMin = m_line_m * m_LineInputMin + m_line_b;
                        m_LineLinearOutputAtInputMax = m_line_m * m_LineInputMax + m_line_b;
                        m_LineLinearOutputRange = m_line_m * (m_LineInputMax - m_LineInputMin);

                        m_LineParamsValid = true;

                        try
                        {
                            P6RefInputGraph.AddEquationLine("AlgInSpeedRef", nInMinOrg, nInMaxOrg,
                                new CustomGraph.EquationLineFunction(LineEquation), Pens.Black);
                        }
                        catch (Exception)
                        {
                            // Do not plot.
                        }

                        return;
                    }
                }
            }

            // The delegate function controls how the line is plotted.
            // It takes the double X and returns Y.
            public double LineEquation(double x)
            {
                // Returns the graph's Y for a given X. It returns NaN until SetupNewGraph sets
                // m_LineParamsValid, the straight line m*x+b when square root is off, and
                // otherwise a clamped square-root curve. Worked example with input 0 to 20, output
                // at 0 of -25, output range 125 and limits 0 to 100: x = 5 gives sqrt(5/20)*20 =
                // 10, which scales to 10*125/20 = 62.5 and shifts to 37.5, where the straight line
                // would give 6.25.
                double dReturnVal = Double.NaN;

                if (m_LineParamsValid)
                {
                    // Sqrt option that bumps it up in the middle.
                    if (m_LineSqrt == true)
                    {
                        // Check the input verse standard)
                        if ((m_LineInputRange == 0) ||
                            (m_LineInputMax == 0) ||
                            ((x < 0) && (m_LineInputMin == 0)))
                            return Double.NaN;

                        // Normalize the input.
                        double dNormalizedInput;
                        // Negative x is scaled against the low span end. Worked example with -10
                        // to 10: x = -2.5 gives sqrt(0.25)*(-10) + 10 = 5. The zero checks above
                        // keep both divisions from dividing by zero.
                        if( x < 0)
                        {
                            dNormalizedInput = (Math.Sqrt(x / m_LineInputMin) * (m_LineInputMin) - (m_LineInputMin));
                        }
                        else
                        {
                            dNormalizedInput = (Math.Sqrt(x / m_LineInputMax) * (m_LineInputMax) - (m_LineInputMin));
                        }

                        // Convert the normalized forumla to byte slope.
                        double dSqrtOutPut = dNormalizedInput * m_LineLinearOutputRange / m_LineInputRange;

                        // Shift to the correct offset.
                        dReturnVal = dSqrtOutPut + m_LineLinearOutputAtInputMin;

                        // Clamping keeps the curve within the ordered reference limits set by
                        // SetupNewGraph.
                        if (dReturnVal < m_LineRangeMin)
                        {
                            dReturnVal = m_LineRangeMin;
                        }

                        if (dReturnVal > m_LineRangeMax)
                        {
                            dReturnVal = m_LineRangeMax;
                        }

                        return(dReturnVal);
                    }
                    else
                    {
                        // The straight line is returned without clamping.
                        return m_line_m * x + m_line_b;
                    }
                }

                return dReturnVal;
            }

            /// <summary>
            /// Returns true for finite numbers, and false for NaN or either infinity.
            /// </summary>
            private bool IsDoubleValid(double i)
            {
                return (!(double.IsNaN(i) || double.IsInfinity(i)));
            }

            /// <summary>
            /// Sets Enabled and Visible on the panel's direct child controls only, not on the panel
            /// itself or on controls nested deeper. Each property is assigned only when its value
            /// differs.
            /// </summary>
            protected void SetEnablePanel(Panel enablePanel, bool enabled)
            {
                // look at each of the controls in enabledPanel and set to visible and enabled = true
                foreach (Control ctrl in enablePanel.Controls)
                {
                    if (ctrl.Enabled != enabled)
                        ctrl.Enabled = enabled;
                    if (ctrl.Visible != enabled)
                        ctrl.Visible = enabled;
                }
            }

            /// <summary>
            /// Shows the given panel and hides the other two; passing null hides all three.
            /// BringToFront raises the chosen panel above its siblings in z-order.
            /// </summary>
            protected void EnableBottomPanel(Panel enablePanel)
            {
                if (enablePanel != null)
                {
                    enablePanel.BringToFront();
                }

                SetEnablePanel(P1_TorqueRefASetpointPanel, enablePanel == P1_TorqueRefASetpointPanel);
                SetEnablePanel(P2_PortPanel, enablePanel == P2_PortPanel);
                SetEnablePanel(P6_AnalogIOPanel, enablePanel == P6_AnalogIOPanel);

            }

            // Function fields.
            RADrvWizardControls.TreeWizardForm myparent;
            /// <summary>
            /// The actual-value parameter being polled. It stays null until an analog link has been
            /// handled.
            /// </summary>
            protected ZenmeTro.ParameterID PID_ActualVal;
            /// <summary>
            /// Created on demand by StartActualValUpdate, and disposed and set to null by
            /// StopActualValUpdate.
            /// </summary>
            protected ZenmeTro.IRAAcquisitionUpdate m_AcqUpdate;

            /// <summary>
            /// Every assignment in this class sets UpdateAllAtRate, so the restart in
            /// m_AcqUpdate_ParametersUpdate runs on every update.
            /// </summary>
            ZenmeTro.UpdatePriority m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;

            /// <summary>
            /// Rate passed to StartUpdates after the first update arrives; the first start uses
            /// 501.
            /// </summary>
            const int m_UpdateMS = 1002;
            /// <summary>
            /// Counters kept by the update and comm-loss handlers and written to the trace output.
            /// </summary>
            protected int m_commLossTotal;
            protected int m_commLossSinceLastGood;
            protected int m_totalUpdates;
            /// <summary>
            /// True between a successful StartActualValUpdate and the next StopActualValUpdate.
            /// OnPageShow checks it to avoid a second start.
            /// </summary>
            bool m_bActualValUpdateStarted = false;
            bool m_bIsOnline = false;

            /// <summary>
            /// Shared handler for text changes in the four limit boxes and for the square-root
            /// checkbox. The graph is rebuilt only once all four boxes are bound to valid
            /// parameters.
            /// </summary>
            private void P6ParamChange_TextChanged(object sender, EventArgs e)
            {
                if (P6AnalogInHiTB.ParameterID.IsValid &&
                    P6AnalogInLowTB.ParameterID.IsValid &&
                    P6SpeedRefAHiTB.ParameterID.IsValid &&
                    P6SpeedRefALowTB.ParameterID.IsValid)
                {
                    SetupNewGraph();
                }
            }

            /// <summary>
            /// Index of the analog input within its port, and also the bit tested for the
            /// square-root and current/voltage settings. The value is -1 when the link was not
            /// found.
            /// </summary>
            private int m_nP6AnalogNum = -1;
            /// <summary>
            /// True for a current input, which gives a 0 to 20 X axis instead of -10 to 10.
            /// </summary>
            private bool m_bP6IsCurrent = false;
            bool m_LineSqrt;
            /// <summary>
            /// Guards LineEquation; false until SetupNewGraph has computed a usable line.
            /// </summary>
            private bool m_LineParamsValid;
            private double m_LineInputMin;
            private double m_LineInputMax;
            private double m_LineInputRange;
            private double m_LineLinearOutputAtInputMin;
            private double m_LineLinearOutputAtInputMax;
            private double m_LineLinearOutputRange;
            private double m_LineRangeMin;
            private double m_LineRangeMax;
            /// <summary>
            /// Slope and intercept, NaN until SetupNewGraph first computes them.
            /// </summary>
            private double m_line_m = Double.NaN;
            private double m_line_b = Double.NaN;

            /// <summary>
            /// Starts polling PID_ActualVal if the device reports that it exists. The acquisition
            /// object is created once with a comm-loss handler, and the parameter is added to its
            /// list. The current engineering value is copied into the actual-value box's cached
            /// parameter so it appears immediately, and then updates start. If the parameter does
            /// not exist, the method returns the started flag unchanged.
            /// </summary>
            public bool StartActualValUpdate()
            {
                bool bParamExist = false;

                DeviceAccessObj.GetDoesParameterExists(PID_ActualVal, out bParamExist);

                if (bParamExist == true)
                {
                    System.Collections.Generic.List<ParameterID> listParams = new System.Collections.Generic.List<ParameterID>();

                    // Add parameter
                    listParams.Add(PID_ActualVal);

                    // Create new update object.
                    if (null == m_AcqUpdate)
                    {
                        m_AcqUpdate = DeviceAccessObj.GetNewAcquisitionUpdate(new ZenmeTro.CommLostEventHandler(LostCommEvent));
                        m_AcqUpdate.ParametersUpdate += new Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
                    }

                    // Add to update list.
                    m_AcqUpdate.Parameters.AddUpdate(listParams);

                    // Start update for parameter.
                    if (m_bIsOnline == true)
                    {
                        m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
                    }
                    else
                    {
                        m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
                    }

                    string value = "";
                    DeviceAccessObj.GetParameterEngineerValueString(PID_ActualVal, out value);
                    ((RADrvAPIForm)Wizard).GetCachedParameter(P6ActualValueTB.ParameterID).SetValue(value);

                    m_AcqUpdate.Parameters.StartUpdates(501, m_UpdatePriority);
                    m_bActualValUpdateStarted = true;
                }

                return m_bActualValUpdateStarted;
            }

            /// <summary>
            /// Stops and tears down polling. Updates are stopped only when the update list is
            /// non-empty; then the actual-value parameter is removed, the handler is detached, and
            /// the object is disposed and set to null. With no object, the method only clears the
            /// flag.
            /// </summary>
            public void StopActualValUpdate()
            {
                if (null != m_AcqUpdate)
                {
                    System.Collections.Generic.List<ParameterID> listGetParams;

                    m_AcqUpdate.Parameters.GetUpdate(out listGetParams);
                    if (listGetParams.Count >= 1)
                    {
                        m_AcqUpdate.Parameters.StopUpdates();
                    }

                    if (PID_ActualVal != null)
                    {
                        // Create list of Parameters.
                        System.Collections.Generic.List<ParameterID> listSetParams = new System.Collections.Generic.List<ParameterID>();

                        // Add parameter
                        listSetParams.Add(PID_ActualVal);

                        // Remove from update list.
                        m_AcqUpdate.Parameters.RemoveUpdate(listSetParams);
                    }

                    m_AcqUpdate.ParametersUpdate -= new Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
                    m_AcqUpdate.Dispose();
                    m_AcqUpdate = null;
                }

                m_bActualValUpdateStarted = false;
            }

            /// <summary>
            /// Handles each polling result. The entry matching PID_ActualVal is written into the
            /// actual-value box's cached parameter and refreshed, and the comm-loss streak is
            /// reset. Updates are then stopped and restarted at m_UpdateMS. With no actual-value
            /// parameter, the method only counts the update and skips the restart.
            /// </summary>
            private void m_AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
            {
                if (PID_ActualVal == null)
                {
                    m_totalUpdates++;
                    m_commLossSinceLastGood = 0;

                    return;
                }

                foreach (ParameterValue_ID parmVal in e.ParameterInfo)
                {
                    // Entries are matched by hash code, and only the first match is applied.
                    if (PID_ActualVal.GetHashCode() == parmVal.ParameterID.GetHashCode())
                    {
                        CachedParameter cpTempParam = ((RADrvAPIForm)Wizard).GetCachedParameter(P6ActualValueTB.ParameterID);
                        cpTempParam.SetValue(parmVal.EngineeringValue);
                        cpTempParam.RefreshValue();
                        m_totalUpdates++;
                        m_commLossSinceLastGood = 0;

                        break;
                    }
                }

                if (m_UpdatePriority == ZenmeTro.UpdatePriority.UpdateAllAtRate)
                {
                    m_AcqUpdate.Parameters.StopUpdates();
                    m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
                    m_AcqUpdate.Parameters.StartUpdates(m_UpdateMS, m_UpdatePriority);
                }
            }

            /// <summary>
            /// Counts comm losses and regains and writes them to the trace. A loss raises both the
            /// total and the current streak. A regain logs before resetting the streak, so the
            /// trace line shows the length of the streak that just ended.
            /// </summary>
            private void LostCommEvent(object sender, ZenmeTro.CommLostEventArgs e)
            {
                string updateType = "port = " + e.PortNumber.ToString();
                if (PID_ActualVal != null)
                {
                    updateType = "ParamID = " + PID_ActualVal.ToString();
                }

                if (e.CommLossType == ZenmeTro.CommLostTypes.CommLost)
                {
                    m_totalUpdates++;
                    m_commLossSinceLastGood++;
                    m_commLossTotal++;
                    Trace.WriteLine("Comm Loss in ParameterIndirectsLinkedTextBox, " + updateType + ", CommLosEventArgs = " + e.CommLossType + ", " + m_totalUpdates.ToString()
                        + ", " + m_commLossTotal.ToString() + ", " + m_commLossSinceLastGood.ToString());
                }
                else
                {
                    m_totalUpdates++;
                    Trace.WriteLine("Comm Regained in ParameterIndirectsLinkedTextBox, " + updateType + ", CommLosEventArgs = " + e.CommLossType + ", " + m_totalUpdates.ToString()
                        + ", " + m_commLossTotal.ToString() + ", " + m_commLossSinceLastGood.ToString());
                    m_commLossSinceLastGood = 0;
                }
            }

            private void P6ActualValueLabelDescUnits_Paint(object sender, PaintEventArgs e)
            {

            }

            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // Standard designer disposal of components; the acquisition object is released by
                // StopActualValUpdate.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            #region Component Designer generated code
            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF753_TorqueReference));
                this.P_2_Torque = new System.Windows.Forms.Panel();
                this.P_2TorqueRefDescUnits = new RADrvWizardControls.ParameterDescUnits();
                this.P_2TorqueRefParamHolder = new RADrvWizardControls.PopupParameterHolder();
                this.P_2TorqueRefParamIndir = new RADrvWizardControls.ParameterIndirectControl();
                this.titleLabel = new System.Windows.Forms.Label();
                this.P6_AnalogIOPanel = new System.Windows.Forms.Panel();
                this.P6AnalogInSqrtDescUnits = new RADrvWizardControls.ParameterDescUnits();
                this.P6AnalogInSqrtCheck = new RADrvWizardControls.ParameterCheckBox();
                this.P6AnalogIOLabel = new System.Windows.Forms.Label();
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
                this.P6SpeedRefAHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
                this.P6SpeedRefAHiTB = new RADrvWizardControls.ParameterTextBox();
                this.P1_TorqueRefASetpointPanel = new System.Windows.Forms.Panel();
                this.P1TorqueRefASetpointDU = new RADrvWizardControls.ParameterDescUnits();
                this.P1TorqueRefASetpointTB = new RADrvWizardControls.ParameterTextBox();
                this.groupBox4 = new System.Windows.Forms.GroupBox();
                this.P2_PortPanel = new System.Windows.Forms.Panel();
                this.P2RefPortValLabel = new System.Windows.Forms.Label();
                this.P2RefPortLabel = new System.Windows.Forms.Label();
                this.P2PortImage = new System.Windows.Forms.PictureBox();
                this.P_2_Torque.SuspendLayout();
                this.P_2TorqueRefDescUnits.SuspendLayout();
                this.P6_AnalogIOPanel.SuspendLayout();
                this.P6AnalogInSqrtDescUnits.SuspendLayout();
                this.P6ActualValueLabelDescUnits.SuspendLayout();
                this.P6AnalogInLossActionDescUnits.SuspendLayout();
                this.P6AnalogInLowDescUnits.SuspendLayout();
                this.P6AnalogInHiDescUnits.SuspendLayout();
                this.P6SpeedRefALowDescUnits.SuspendLayout();
                this.P6SpeedRefAHiDescUnits.SuspendLayout();
                this.P1_TorqueRefASetpointPanel.SuspendLayout();
                this.P1TorqueRefASetpointDU.SuspendLayout();
                this.P2_PortPanel.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.P2PortImage)).BeginInit();
                this.SuspendLayout();
                // 
                // P_2_Torque
                // 
                resources.ApplyResources(this.P_2_Torque, "P_2_Torque");
                this.P_2_Torque.Controls.Add(this.P_2TorqueRefDescUnits);
                this.P_2_Torque.Name = "P_2_Torque";
                // 
                // P_2TorqueRefDescUnits
                // 
                resources.ApplyResources(this.P_2TorqueRefDescUnits, "P_2TorqueRefDescUnits");
                this.P_2TorqueRefDescUnits.Controls.Add(this.P_2TorqueRefParamHolder);
                this.P_2TorqueRefDescUnits.Name = "P_2TorqueRefDescUnits";
                // 
                // P_2TorqueRefParamHolder
                // 
                resources.ApplyResources(this.P_2TorqueRefParamHolder, "P_2TorqueRefParamHolder");
                this.P_2TorqueRefParamHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
                this.P_2TorqueRefParamHolder.CollapsibleControl = this.P_2TorqueRefParamIndir;
                this.P_2TorqueRefParamHolder.Name = "P_2TorqueRefParamHolder";
                // 
                // P_2TorqueRefParamIndir
                // 
                resources.ApplyResources(this.P_2TorqueRefParamIndir, "P_2TorqueRefParamIndir");
                this.P_2TorqueRefParamIndir.HideReserved = true;
                this.P_2TorqueRefParamIndir.KeepFocusWhenInvalid = false;
                this.P_2TorqueRefParamIndir.Name = "P_2TorqueRefParamIndir";
                this.P_2TorqueRefParamIndir.ParameterID = new ParameterID(0, 675, ParameterType.RealParameter);
                this.P_2TorqueRefParamIndir.ParameterLinkChangeEvent += new RADrvWizardControls.ParameterLinkEventHandler(this.P_2TorqueRefParamIndir_ParameterLinkChangeEvent);
                // 
                // titleLabel
                // 
                resources.ApplyResources(this.titleLabel, "titleLabel");
                this.titleLabel.Name = "titleLabel";
                // 
                // P6_AnalogIOPanel
                // 
                resources.ApplyResources(this.P6_AnalogIOPanel, "P6_AnalogIOPanel");
                this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInSqrtDescUnits);
                this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogIOLabel);
                this.P6_AnalogIOPanel.Controls.Add(this.P6ActualValueLabelDescUnits);
                this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInLossActionDescUnits);
                this.P6_AnalogIOPanel.Controls.Add(this.P6RefInputGraph);
                this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInLowDescUnits);
                this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogInHiDescUnits);
                this.P6_AnalogIOPanel.Controls.Add(this.P6SpeedRefALowDescUnits);
                this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogTypeValLabel);
                this.P6_AnalogIOPanel.Controls.Add(this.P6AnalogTypeLabel);
                this.P6_AnalogIOPanel.Controls.Add(this.P6SpeedRefAHiDescUnits);
                this.P6_AnalogIOPanel.Name = "P6_AnalogIOPanel";
                // 
                // P6AnalogInSqrtDescUnits
                // 
                resources.ApplyResources(this.P6AnalogInSqrtDescUnits, "P6AnalogInSqrtDescUnits");
                this.P6AnalogInSqrtDescUnits.Controls.Add(this.P6AnalogInSqrtCheck);
                this.P6AnalogInSqrtDescUnits.Name = "P6AnalogInSqrtDescUnits";
                this.P6AnalogInSqrtDescUnits.Tag = "";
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
                resources.ApplyResources(this.P6ActualValueLabelDescUnits, "P6ActualValueLabelDescUnits");
                this.P6ActualValueLabelDescUnits.Controls.Add(this.P6ActualValueTB);
                this.P6ActualValueLabelDescUnits.Name = "P6ActualValueLabelDescUnits";
                this.P6ActualValueLabelDescUnits.Tag = "";
                this.P6ActualValueLabelDescUnits.Paint += new System.Windows.Forms.PaintEventHandler(this.P6ActualValueLabelDescUnits_Paint);
                // 
                // P6ActualValueTB
                // 
                resources.ApplyResources(this.P6ActualValueTB, "P6ActualValueTB");
                this.P6ActualValueTB.KeepFocusWhenInvalid = false;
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
                resources.ApplyResources(this.P6AnalogInLossActionDescUnits, "P6AnalogInLossActionDescUnits");
                this.P6AnalogInLossActionDescUnits.Controls.Add(this.P6AnalogInLossActionCB);
                this.P6AnalogInLossActionDescUnits.Name = "P6AnalogInLossActionDescUnits";
                this.P6AnalogInLossActionDescUnits.Tag = "";
                // 
                // P6AnalogInLossActionCB
                // 
                resources.ApplyResources(this.P6AnalogInLossActionCB, "P6AnalogInLossActionCB");
                this.P6AnalogInLossActionCB.AllowReserved = false;
                this.P6AnalogInLossActionCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.P6AnalogInLossActionCB.FormattingEnabled = true;
                this.P6AnalogInLossActionCB.HideReserved = true;
                this.P6AnalogInLossActionCB.KeepFocusWhenInvalid = false;
                this.P6AnalogInLossActionCB.Name = "P6AnalogInLossActionCB";
                this.P6AnalogInLossActionCB.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
                this.P6AnalogInLossActionCB.PortNumber = 0;
                this.P6AnalogInLossActionCB.SelectedEnum = -1;
                // 
                // P6RefInputGraph
                // 
                resources.ApplyResources(this.P6RefInputGraph, "P6RefInputGraph");
                this.P6RefInputGraph.BackColor = System.Drawing.SystemColors.Control;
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
                // P6AnalogInLowDescUnits
                // 
                resources.ApplyResources(this.P6AnalogInLowDescUnits, "P6AnalogInLowDescUnits");
                this.P6AnalogInLowDescUnits.Controls.Add(this.P6AnalogInLowTB);
                this.P6AnalogInLowDescUnits.Name = "P6AnalogInLowDescUnits";
                this.P6AnalogInLowDescUnits.Tag = "";
                // 
                // P6AnalogInLowTB
                // 
                resources.ApplyResources(this.P6AnalogInLowTB, "P6AnalogInLowTB");
                this.P6AnalogInLowTB.KeepFocusWhenInvalid = false;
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
                resources.ApplyResources(this.P6AnalogInHiDescUnits, "P6AnalogInHiDescUnits");
                this.P6AnalogInHiDescUnits.Controls.Add(this.P6AnalogInHiTB);
                this.P6AnalogInHiDescUnits.Name = "P6AnalogInHiDescUnits";
                this.P6AnalogInHiDescUnits.Tag = "";
                // 
                // P6AnalogInHiTB
                // 
                resources.ApplyResources(this.P6AnalogInHiTB, "P6AnalogInHiTB");
                this.P6AnalogInHiTB.KeepFocusWhenInvalid = false;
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
                resources.ApplyResources(this.P6SpeedRefALowDescUnits, "P6SpeedRefALowDescUnits");
                this.P6SpeedRefALowDescUnits.Controls.Add(this.P6SpeedRefALowTB);
                this.P6SpeedRefALowDescUnits.Name = "P6SpeedRefALowDescUnits";
                this.P6SpeedRefALowDescUnits.Tag = "";
                // 
                // P6SpeedRefALowTB
                // 
                resources.ApplyResources(this.P6SpeedRefALowTB, "P6SpeedRefALowTB");
                this.P6SpeedRefALowTB.KeepFocusWhenInvalid = false;
                this.P6SpeedRefALowTB.Name = "P6SpeedRefALowTB";
                this.P6SpeedRefALowTB.OverrideParameterBounds = false;
                this.P6SpeedRefALowTB.ParameterID = new ParameterID(0, 678, ParameterType.RealParameter);
                this.P6SpeedRefALowTB.ParameterNumber = 678;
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
                resources.ApplyResources(this.P6AnalogTypeLabel, "P6AnalogTypeLabel");
                this.P6AnalogTypeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
                this.P6AnalogTypeLabel.Name = "P6AnalogTypeLabel";
                // 
                // P6SpeedRefAHiDescUnits
                // 
                resources.ApplyResources(this.P6SpeedRefAHiDescUnits, "P6SpeedRefAHiDescUnits");
                this.P6SpeedRefAHiDescUnits.Controls.Add(this.P6SpeedRefAHiTB);
                this.P6SpeedRefAHiDescUnits.Name = "P6SpeedRefAHiDescUnits";
                this.P6SpeedRefAHiDescUnits.Tag = "";
                // 
                // P6SpeedRefAHiTB
                // 
                resources.ApplyResources(this.P6SpeedRefAHiTB, "P6SpeedRefAHiTB");
                this.P6SpeedRefAHiTB.KeepFocusWhenInvalid = false;
                this.P6SpeedRefAHiTB.Name = "P6SpeedRefAHiTB";
                this.P6SpeedRefAHiTB.OverrideParameterBounds = false;
                this.P6SpeedRefAHiTB.ParameterID = new ParameterID(0, 677, ParameterType.RealParameter);
                this.P6SpeedRefAHiTB.ParameterNumber = 677;
                this.P6SpeedRefAHiTB.PortNumber = 0;
                this.P6SpeedRefAHiTB.UserEngMaxValue = "0";
                this.P6SpeedRefAHiTB.UserEngMinValue = "0";
                this.P6SpeedRefAHiTB.UserInternalMaxValue = 0;
                this.P6SpeedRefAHiTB.UserInternalMinValue = 0;
                this.P6SpeedRefAHiTB.TextChanged += new System.EventHandler(this.P6ParamChange_TextChanged);
                // 
                // P1_TorqueRefASetpointPanel
                // 
                resources.ApplyResources(this.P1_TorqueRefASetpointPanel, "P1_TorqueRefASetpointPanel");
                this.P1_TorqueRefASetpointPanel.Controls.Add(this.P1TorqueRefASetpointDU);
                this.P1_TorqueRefASetpointPanel.Name = "P1_TorqueRefASetpointPanel";
                // 
                // P1TorqueRefASetpointDU
                // 
                resources.ApplyResources(this.P1TorqueRefASetpointDU, "P1TorqueRefASetpointDU");
                this.P1TorqueRefASetpointDU.Controls.Add(this.P1TorqueRefASetpointTB);
                this.P1TorqueRefASetpointDU.Name = "P1TorqueRefASetpointDU";
                this.P1TorqueRefASetpointDU.Tag = "";
                // 
                // P1TorqueRefASetpointTB
                // 
                resources.ApplyResources(this.P1TorqueRefASetpointTB, "P1TorqueRefASetpointTB");
                this.P1TorqueRefASetpointTB.KeepFocusWhenInvalid = false;
                this.P1TorqueRefASetpointTB.Name = "P1TorqueRefASetpointTB";
                this.P1TorqueRefASetpointTB.OverrideParameterBounds = false;
                this.P1TorqueRefASetpointTB.ParameterID = new ParameterID(0, 676, ParameterType.RealParameter);
                this.P1TorqueRefASetpointTB.ParameterNumber = 676;
                this.P1TorqueRefASetpointTB.PortNumber = 0;
                this.P1TorqueRefASetpointTB.UserEngMaxValue = "0";
                this.P1TorqueRefASetpointTB.UserEngMinValue = "0";
                this.P1TorqueRefASetpointTB.UserInternalMaxValue = 0;
                this.P1TorqueRefASetpointTB.UserInternalMinValue = 0;
                // 
                // groupBox4
                // 
                resources.ApplyResources(this.groupBox4, "groupBox4");
                this.groupBox4.Name = "groupBox4";
                this.groupBox4.TabStop = false;
                // 
                // P2_PortPanel
                // 
                resources.ApplyResources(this.P2_PortPanel, "P2_PortPanel");
                this.P2_PortPanel.Controls.Add(this.P2RefPortValLabel);
                this.P2_PortPanel.Controls.Add(this.P2RefPortLabel);
                this.P2_PortPanel.Controls.Add(this.P2PortImage);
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
                // PF753_TorqueReference
                // 
                resources.ApplyResources(this, "$this");
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.P6_AnalogIOPanel);
                this.Controls.Add(this.P1_TorqueRefASetpointPanel);
                this.Controls.Add(this.P2_PortPanel);
                this.Controls.Add(this.groupBox4);
                this.Controls.Add(this.titleLabel);
                this.Controls.Add(this.P_2_Torque);
                this.Name = "PF753_TorqueReference";
                this.P_2_Torque.ResumeLayout(false);
                this.P_2TorqueRefDescUnits.ResumeLayout(false);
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
                this.P1_TorqueRefASetpointPanel.ResumeLayout(false);
                this.P1TorqueRefASetpointDU.ResumeLayout(false);
                this.P1TorqueRefASetpointDU.PerformLayout();
                this.P2_PortPanel.ResumeLayout(false);
                this.P2_PortPanel.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.P2PortImage)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();

            }
            #endregion

            private System.ComponentModel.IContainer components = null;
            private System.Windows.Forms.Panel P_2_Torque;
            private RADrvWizardControls.PopupParameterHolder P_2TorqueRefParamHolder;
            protected System.Windows.Forms.Label titleLabel;
            /// <summary>
            /// Bound to parameter 675 in the designer. Its ParameterLinkID, the parameter it points
            /// to, decides which panel the handler shows.
            /// </summary>
            private RADrvWizardControls.ParameterIndirectControl P_2TorqueRefParamIndir;
            private System.Windows.Forms.Panel P6_AnalogIOPanel;
            private RADrvWizardControls.ParameterDescUnits P6ActualValueLabelDescUnits;
            private RADrvWizardControls.ParameterTextBox P6ActualValueTB;
            private RADrvWizardControls.ParameterDescUnits P6AnalogInLossActionDescUnits;
            private RADrvWizardControls.ParameterComboBox P6AnalogInLossActionCB;
            /// <summary>
            /// The designer axis ranges of ±20 and ±60 are replaced by SetupNewGraph.
            /// </summary>
            private RADrvWizardControls.CustomGraph P6RefInputGraph;
            private RADrvWizardControls.ParameterDescUnits P6AnalogInLowDescUnits;
            private RADrvWizardControls.ParameterTextBox P6AnalogInLowTB;
            private RADrvWizardControls.ParameterDescUnits P6AnalogInHiDescUnits;
            private RADrvWizardControls.ParameterTextBox P6AnalogInHiTB;
            private RADrvWizardControls.ParameterDescUnits P6SpeedRefALowDescUnits;
            /// <summary>
            /// Bound to parameter 678. Its text gives the reference value at input low, and its
            /// engineering minimum sets the bottom of the Y axis.
            /// </summary>
            private RADrvWizardControls.ParameterTextBox P6SpeedRefALowTB;
            private System.Windows.Forms.Label P6AnalogTypeValLabel;
            protected System.Windows.Forms.Label P6AnalogTypeLabel;
            private RADrvWizardControls.ParameterDescUnits P6SpeedRefAHiDescUnits;
            /// <summary>
            /// Bound to parameter 677. Its text gives the reference value at input high, and its
            /// engineering maximum sets the top of the Y axis.
            /// </summary>
            private RADrvWizardControls.ParameterTextBox P6SpeedRefAHiTB;
            private System.Windows.Forms.Panel P1_TorqueRefASetpointPanel;
            private RADrvWizardControls.ParameterDescUnits P1TorqueRefASetpointDU;
            /// <summary>
            /// Bound to parameter 676, the link number that selects this setpoint panel.
            /// </summary>
            private RADrvWizardControls.ParameterTextBox P1TorqueRefASetpointTB;
            protected System.Windows.Forms.Label P6AnalogIOLabel;
            protected System.Windows.Forms.GroupBox groupBox4;
            private RADrvWizardControls.ParameterDescUnits P_2TorqueRefDescUnits;
            private System.Windows.Forms.Panel P2_PortPanel;
            private System.Windows.Forms.Label P2RefPortValLabel;
            private System.Windows.Forms.Label P2RefPortLabel;
            private System.Windows.Forms.PictureBox P2PortImage;
            private RADrvWizardControls.ParameterDescUnits P6AnalogInSqrtDescUnits;
            /// <summary>
            /// The panel handler sets its BitNumber to the analog input index and its parameter to
            /// 256 on port 0 or 46 on an option port.
            /// </summary>
            private RADrvWizardControls.ParameterCheckBox P6AnalogInSqrtCheck;

        }
}
