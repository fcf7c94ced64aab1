/*
 * Shows live drive status while the page is visible. OnLoad builds the acquisition object,
 * registers parameters 1210, 1212, 3 and 935 for periodic reads, subscribes the handlers and sets
 * one tooltip per status bit. OnPageShow may offer to save changes made on the previous page,
 * reads 1210 once for the active step, and then starts periodic updates. Each update reaches
 * m_AcqUpdate_ParametersUpdate, possibly off the UI thread; it splits 935 and 1210 into bits and
 * paints the indicators through Invoke. OnPageUnshow stops the updates, so OnLoad must run before
 * the page is shown.
 */
namespace PF755ProfileWizard
{
    //********************************************************************
    //
    // PowerFlex 755 Profile Wizard Monitor Page
    //
    //********************************************************************


    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using RADrvWizardControls;
    using ZenmeTro;


    public partial class PF755_Monitor_Page : WizardPage
    {
        //***********************************************************************
        // Member Variables
        //***********************************************************************
        private IRAAcquisitionUpdate m_AcqUpdate;
        /// <summary>
        /// Set in OnLoad by casting Wizard; OnPageShow (after a Yes answer) and OnPageUnshow
        /// dereference it, so both rely on OnLoad having run with a PF755_ProfileWizard.
        /// </summary>
        private PF755_ProfileWizard m_ProfileWizard;
        /// <summary>
        /// Stays null unless something assigns a container, in which case Dispose releases it.
        /// </summary>
        private IContainer components = null;
        #region " Windows Form Designer generated code "

        /// <summary>
        /// Signature SetBackColorPicBox uses to call itself again on the UI thread through Invoke.
        /// </summary>
        private delegate void SetBackColorPicBox_Del(PictureBox pictureBox, bool bEnabled);
        #endregion
        //***********************************************************************
        // End of Member Variables
        //***********************************************************************
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer
            // pass.
            if (disposing)
                if (components != null) components.Dispose();
            base.Dispose(disposing);
        }

        //***********************************************************************
        // Methods
        //***********************************************************************

        //-----------------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------------
        public PF755_Monitor_Page()
        {
            // Builds the designer controls; every indicator starts Silver, which the update
            // handler treats as "bit clear".
            InitializeComponent();
        }

        //-----------------------------------------------------------------------
        // OnLoad - Called when this page is loaded
        //-----------------------------------------------------------------------
        protected override void OnLoad(EventArgs e)
        {
            // Runs the base load first so Wizard, DeviceAccessObj and portNumber are available
            // below.
            base.OnLoad(e);
            m_ProfileWizard = Wizard as PF755_ProfileWizard;
            // Creates the acquisition object used for every periodic read on this page; lost
            // communication is reported to LostCommEvent.
            m_AcqUpdate = DeviceAccessObj.GetNewAcquisitionUpdate(new CommLostEventHandler(LostCommEvent));
            List<ParameterID> ListParams = new List<ParameterID>();
            ListParams.Add(new ParameterID(portNumber, 1210, ParameterType.RealParameter));
            ListParams.Add(new ParameterID(portNumber, 1212, ParameterType.RealParameter));
            ListParams.Add(new ParameterID(portNumber, 3, ParameterType.RealParameter));
            ListParams.Add(new ParameterID(portNumber, 935, ParameterType.RealParameter));
            // Registers all four IDs in one call; they are read only after StartUpdates in
            // OnPageShow.
            m_AcqUpdate.Parameters.AddUpdate(ListParams);
            // The page handler decodes 935 and 1210 into indicators and the active step.
            m_AcqUpdate.ParametersUpdate += new ZenmeTro.Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
            // The cached parameters' own update delegates also listen, so each acquisition update
            // also reaches the wizard's cached entries for 1212 and 3.
            m_AcqUpdate.ParametersUpdate += Wizard.GetCachedParameter(portNumber, 1212).ParameterUpdateDelegate;
            m_AcqUpdate.ParametersUpdate += Wizard.GetCachedParameter(portNumber, 3).ParameterUpdateDelegate;
            // The active-step label and text box share a "[P1210 - name]" tooltip, with the name
            // read from the port 0 cache entry.
            Wizard.WizardToolTip.SetToolTip(ActiveStepLabel, "[P" + 1210 + " - " + Wizard.GetCachedParameter(0, 1210).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(ActiveStepTextBox, "[P" + 1210 + " - " + Wizard.GetCachedParameter(0, 1210).pi.strName + "]");
            // Each bit tooltip is formatted from the bitParam resource with arguments in this
            // order: parameter number, bit number, newline, parameter name and the enum text the
            // device returns for that bit.
            int nPrm; int nBit; string strParamName, strParamValue;
            nPrm = 1210; nBit = 8; strParamName = Wizard.GetCachedParameter(0, nPrm).pi.strName;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts08Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 9;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts09Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 10;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts10Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 11;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts11Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 12;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts12Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 13;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts13Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 14;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts14Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 15;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts15Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 16;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts16Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 17;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts17Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 18;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts18Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 19;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts19Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            // Switches to parameter 730 for the sts3 label; strParamName is not re-read here.
            nPrm = 730; nBit = 3;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts3Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            // Remaining tooltips come from parameter 935 bits 0, 1, 6, 7, 20, 26 and 27, matching
            // the masks tested for 935 in the update handler.
            nPrm = 935; nBit = 0;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts0Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 1;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts1Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 6;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts6Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 7;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts7Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 20;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts20Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 26;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts26Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
            nBit = 27;
            DeviceAccessObj.GetEnumText(portNumber, nPrm, nBit, out strParamValue);
            Wizard.WizardToolTip.SetToolTip(sts27Label, string.Format(My.Resources.PF755_Monitor_Page2.bitParam, nPrm, nBit, Environment.NewLine, strParamName, strParamValue));
        }

        //-----------------------------------------------------------------------
        // Acquisition update
        //-----------------------------------------------------------------------
        private void m_AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
        {
            // One event can carry several parameters, so every entry is examined.
            for (int i = 0; i < e.ParameterInfo.Count; i++)
            {
                // Only 935 and 1210 drive the page's own controls; 1212 and 3 entries fall through
                // untouched here.
                switch (e.ParameterInfo[i].ParameterID.Number)
                {
                    case 935:
                        // Each mask is a single bit, 1 << n, tested against the indicator with the
                        // same number; for example 64 is bit 6 and 67108864 is bit 26. A value of
                        // 3 lights sts0 and sts1 and clears the rest.
                        SetBackColorPicBox(sts0Indicator, (e.ParameterInfo[i].InternalValue & 1) != 0);
                        SetBackColorPicBox(sts1Indicator, (e.ParameterInfo[i].InternalValue & 2) != 0);
                        SetBackColorPicBox(sts6Indicator, (e.ParameterInfo[i].InternalValue & 64) != 0);
                        SetBackColorPicBox(sts7Indicator, (e.ParameterInfo[i].InternalValue & 128) != 0);
                        SetBackColorPicBox(sts20Indicator, (e.ParameterInfo[i].InternalValue & 1048576) != 0);
                        SetBackColorPicBox(sts26Indicator, (e.ParameterInfo[i].InternalValue & 67108864) != 0);
                        SetBackColorPicBox(sts27Indicator, (e.ParameterInfo[i].InternalValue & 134217728) != 0);
                        break;

                    case 1210:
                        // The low five bits hold the step, giving 0 to 31. For a value of 771 (512
                        // + 256 + 3) the step is 771 & 31 = 3, and bits 8 and 9 are set, so sts08
                        // and sts09 turn green.
                        int iActiveStep = e.ParameterInfo[i].InternalValue & 31;
                        // Updates may come from a worker thread, so the text is set via Invoke
                        // there. Without a window handle Invoke cannot run, so that update is
                        // dropped.
                        if (ActiveStepTextBox.InvokeRequired)
                        {
                            if (IsHandleCreated)
                                Invoke(new MethodInvoker(delegate { ActiveStepTextBox.Text = iActiveStep.ToString(); }));
                        }
                        else
                            ActiveStepTextBox.Text = iActiveStep.ToString();
                        // Bits 8 to 19 of 1210 map one to one onto sts08 to sts19; mask 256 is bit
                        // 8, and each following mask doubles up to 524288 for bit 19.
                        SetBackColorPicBox(sts08Indicator, ((e.ParameterInfo[i].InternalValue & 256) != 0));
                        SetBackColorPicBox(sts09Indicator, ((e.ParameterInfo[i].InternalValue & 512) != 0));
                        SetBackColorPicBox(sts10Indicator, ((e.ParameterInfo[i].InternalValue & 1024) != 0));
                        SetBackColorPicBox(sts11Indicator, ((e.ParameterInfo[i].InternalValue & 2048) != 0));
                        SetBackColorPicBox(sts12Indicator, ((e.ParameterInfo[i].InternalValue & 4096) != 0));
                        SetBackColorPicBox(sts13Indicator, ((e.ParameterInfo[i].InternalValue & 8192) != 0));
                        SetBackColorPicBox(sts14Indicator, ((e.ParameterInfo[i].InternalValue & 16384) != 0));
                        SetBackColorPicBox(sts15Indicator, ((e.ParameterInfo[i].InternalValue & 32768) != 0));
                        SetBackColorPicBox(sts16Indicator, ((e.ParameterInfo[i].InternalValue & 65536) != 0));
                        SetBackColorPicBox(sts17Indicator, ((e.ParameterInfo[i].InternalValue & 131072) != 0));
                        SetBackColorPicBox(sts18Indicator, ((e.ParameterInfo[i].InternalValue & 262144) != 0));
                        SetBackColorPicBox(sts19Indicator, ((e.ParameterInfo[i].InternalValue & 524288) != 0));
                        break;
                }
            }
        }
        //----------------------------------------------------------------
        // Thread Safe Set Back Color
        //----------------------------------------------------------------
        private void SetBackColorPicBox(PictureBox pictureBox, bool bEnabled)
        {
            // Off the UI thread the method re-enters itself synchronously through Invoke, where
            // InvokeRequired is false and the colour is set. The return keeps this thread from
            // touching the control; without a handle the call is skipped.
            if (pictureBox.InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    Invoke(new SetBackColorPicBox_Del(SetBackColorPicBox), new object[] { pictureBox, bEnabled });
                }
                return;
            }
            // LimeGreen marks a set bit; Silver is the cleared state and also the designer's
            // starting colour.
            if (bEnabled)
                pictureBox.BackColor = Color.LimeGreen;
            else
                pictureBox.BackColor = Color.Silver;
        }
        //-----------------------------------------------------------------------
        // Communication lost
        //-----------------------------------------------------------------------
        private void LostCommEvent(object sender, CommLostEventArgs e)
        {
            // don't care, gone anyway
        }

        /// <summary>
        /// Runs each time the page becomes current and decides whether monitoring starts or the
        /// wizard steps back.
        /// </summary>
        public override void OnPageShow()
        {
            // Someone forgot to set up base.Wizard
            if (Wizard == null)
                return;

            // Speed feedback units follow the wizard's chosen speed units: the Hz text when they
            // are SU_HERTZ, otherwise the RPM text.
            string strSpeedText = ((Wizard as PF755_ProfileWizard).StepsInformation.SpeedUnits == PF755_ProfileWizard.Step_Information.SU_HERTZ) ?
                My.Resources.PF755_Step_Page2.P300_Hz : My.Resources.PF755_Step_Page2.P300_RPM;
            SpeedFeedbackDescUnits.Units = strSpeedText;

            //Check if any parameters on previous page have been changed.
            if (!DeviceAccessObj.ReadOnlyMode)
            {
                // Collects changes pending before the previous page, found by this page's index
                // minus one; skipped entirely in read-only mode.
                ArrayList pendingChanges = Wizard.GetPendingChangesPriorToPage(Wizard.GetPage(Wizard.Pages.IndexOf(this) - 1), false);
                bool bErrors = (WizardErrorProvider.TotalErrors > 0);

                // The save prompt appears only when changes exist and no validation errors are
                // outstanding.
                if (pendingChanges.Count > 0 && !bErrors)
                {
                    // Default button 3 is Cancel, so pressing Enter returns to the previous page
                    // rather than writing to the drive.
                    DialogResult dialogResult = MessageBox.Show(Wizard,
                        My.Resources.PF755_Monitor_Page2.AskToSaveChanges, "",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button3);

                    // Yes writes the changes; major apply errors turn the answer into Cancel. The
                    // init list and flag are reset either way, so the wizard's values are
                    // reinitialised later.
                    if (dialogResult == DialogResult.Yes)
                    {
                        // Need to reset it all since they've changed
                        if (Wizard.ApplyChanges().HasMajorErrors)
                        {
                            //Go back to the page before this page if there were errors 
                            //during apply (ie. abort this page show)
                            dialogResult = DialogResult.Cancel;
                        }
                        m_ProfileWizard.InitValueList.Clear();
                        m_ProfileWizard.AreValuesInitialized = false;
                    }
                    // Cancel goes back one page and returns before updates start, so nothing is
                    // monitored. No falls through and monitors without saving.
                    if (dialogResult == DialogResult.Cancel)
                    {
                        //We can only get here if a change happened on the previous page
                        Wizard.SetCurrentPage(Wizard.Pages.IndexOf(this) - 1);
                        return;
                    }
                }
                else if (bErrors)
                {
                    // Errors only produce a notice; the page still goes on to monitor.
                    MessageBox.Show(Wizard, My.Resources.PF755_Monitor_Page2.ErrorsExist, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // One direct read shows the active step before the first periodic update arrives; a
            // return of 0 is taken as a good read, and any other return leaves the text unchanged.
            int iPosition = 0;
            int nValue = DeviceAccessObj.GetParameterValue(portNumber, 1210, out iPosition);
            if (nValue == 0)
            {
                int iActiveStep = iPosition & 31;
                ActiveStepTextBox.Text = iActiveStep.ToString();
            }
            // Starts periodic reads of the four registered parameters at rate 500, all updated
            // together.
            m_AcqUpdate.Parameters.StartUpdates(500, UpdatePriority.UpdateAllAtRate);
            base.OnPageShow();
        }
        /// <summary>
        /// Stops monitoring when the wizard leaves the page.
        /// </summary>
        public override void OnPageUnshow()
        {
            // Guards against OnLoad never having created the acquisition object.
            if (m_AcqUpdate != null)
            {
                m_AcqUpdate.Parameters.StopUpdates();
            }
            // Rebuilds the wizard's values on every exit, after any Yes on OnPageShow has cleared
            // them.
            m_ProfileWizard.InitializeValues();

            base.OnPageUnshow();
        }



    }
}
