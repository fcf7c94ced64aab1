/*
 * Shows live drive status on a wizard page while it is visible. OnLoad creates an acquisition
 * update for parameters 700, 701, 25, 210, 211 and 212, hooks this page's handler and two
 * cached-parameter delegates to it, and sets tooltips naming each parameter and bit.
 * m_AcqUpdate_ParametersUpdate decodes each update: the low five bits of 700 become the active
 * step, and single bits of 700, 210, 211 and 212 color indicator boxes on the UI thread.
 * OnPageShow sets the speed units, may offer to apply pending changes or step back, and then
 * starts polling. OnPageUnshow stops polling, and OnPageShow relies on OnLoad having created
 * m_AcqUpdate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;


using RADrvWizardControls;
using ZenmeTro;
using PF700VCStartupWizard;

namespace PF700VCProfileWizard
{
    namespace PF700VC_MonitorPage
    {
        /// <summary>
        /// Wizard page that only reads from the drive; its text boxes are read-only and no handler
        /// here writes a parameter.
        /// </summary>
        public class PF700VC_Monitor_Page : WizardPage
        {
            /// <summary>
            /// Subscription created in OnLoad, started in OnPageShow and stopped in OnPageUnshow;
            /// it stays null until OnLoad runs.
            /// </summary>
            IRAAcquisitionUpdate m_AcqUpdate;

            private System.ComponentModel.IContainer components;

            /// <summary>
            /// Only builds the controls; the device subscription and tooltips are set up in OnLoad.
            /// </summary>
            public PF700VC_Monitor_Page()
            {
                InitializeComponent();
            }

            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);

                // LostCommEvent is passed as the comm-lost callback for this subscription.
                m_AcqUpdate = this.DeviceAccessObj.GetNewAcquisitionUpdate(new CommLostEventHandler(LostCommEvent));

                // All six IDs use this page's portNumber, so updates come from that port only.
                List<ParameterID> ids = new List<ParameterID>();
                ids.Add(new ParameterID(this.portNumber, 700, ParameterType.RealParameter));  // Status Word
                ids.Add(new ParameterID(this.portNumber, 701, ParameterType.RealParameter));  // Position Feedback
                ids.Add(new ParameterID(this.portNumber, 25, ParameterType.RealParameter)); //Speed Feedback
                ids.Add(new ParameterID(this.portNumber, 210, ParameterType.RealParameter));   // System OK Status
                ids.Add(new ParameterID(this.portNumber, 211, ParameterType.RealParameter)); //Diagnostic Status
                ids.Add(new ParameterID(this.portNumber, 212, ParameterType.RealParameter)); // Fault Status


                // The IDs are registered before the handlers are attached, and nothing is polled
                // until StartUpdates in OnPageShow.
                m_AcqUpdate.Parameters.AddUpdate(ids);
                m_AcqUpdate.ParametersUpdate += new Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);

                // The same update stream also feeds the cached parameters 701 and 25; the designer
                // binds UnitsTraveledTextBox and SpeedFeedbackTextBox to those numbers, and this
                // page never writes their text itself.
                m_AcqUpdate.ParametersUpdate += ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 701).ParameterUpdateDelegate;
                m_AcqUpdate.ParametersUpdate += ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 25).ParameterUpdateDelegate;

                // The two arrays are matched by index, so each label gets the tooltip of the
                // control at the same position.
                IParameterControl[] paramCtrls = new IParameterControl[] { UnitsTraveledTextBox, SpeedFeedbackTextBox };
                Label[] labels = new Label[] { UnitsTraveledLabel, SpeedFeedbackLabel };
                for (int i = 0; i < paramCtrls.Length; i++)
                {
                    // Only the first ID a control reports is used; for 701 the tooltip reads
                    // "[P701 - " plus the cached name and "]".
                    ParameterID[] paramIDs = paramCtrls[i].GetUsedParameterIDs().ToArray();
                    int paramID = paramIDs[0].Number;
                    ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(labels[i], "[P" + paramID + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, paramID).pi.strName + "]");
                }

                // The active-step label and text box share one tooltip, because the step is
                // derived from parameter 700.
                int Param = 700;
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(ActiveStepLabel, "[P" + Param + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, Param).pi.strName + "]");
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(ActiveStepTextBox, "[P" + Param + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, Param).pi.strName + "]");

                // Each bit tooltip formats the bitParam resource with the parameter number, bit, a
                // newline, the parameter name and the bit's enum text; bit 7 here matches mask 128
                // in the update handler.
                Param = 210;
                int bit = 7;
                string paramName = ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, Param).pi.strName;
                string bitEnumValue;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(DBActiveLabel, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                // paramName still holds the name of 210; bit 10 matches mask 1024.
                bit = 10;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(CurrentLimitLabel, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                // Bit 5 of 211 matches mask 32 in the update handler.
                Param = 211;
                bit = 5;
                paramName = ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, Param).pi.strName;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(InternalDBOHLabel, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                Param = 212;
                bit = 17;
                paramName = ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, Param).pi.strName;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(ProfileStepConflictLabel, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                // Bits 8 to 15 of 700 go to Sts08Label through Sts15Label, matching masks 256
                // through 32768 in the update handler.
                Param = 700;
                bit = 8;
                paramName = ((RADrvAPIForm)this.Wizard).GetCachedParameter(0, Param).pi.strName;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(Sts08Label, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                bit = 9;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(Sts09Label, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                bit = 10;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(Sts10Label, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                bit = 11;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(Sts11Label, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                bit = 12;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(Sts12Label, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                bit = 13;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(Sts13Label, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                bit = 14;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(Sts14Label, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));

                bit = 15;
                this.DeviceAccessObj.GetEnumText(portNumber, Param, bit, out bitEnumValue);
                ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(Sts15Label, string.Format(My.Resources.PF700VC_Monitor_Page2.bitParam, Param, bit, Environment.NewLine, paramName, bitEnumValue));
            }


            /// <summary>
            /// Signature SetBackColorPicBox uses to invoke itself again on the UI thread.
            /// </summary>
            delegate void SetBackColorPicBox_Del(PictureBox pictureBox, bool bEnabled);

            /// <summary>
            /// May run off the UI thread. Each entry in e.ParameterInfo is handled by number; 701
            /// and 25 reach the default case because the cached-parameter delegates handle them.
            /// </summary>
            void m_AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
            {
                for (int i = 0; i < e.ParameterInfo.Count; i++)
                {
                    int paramNumber = (int)e.ParameterInfo[i].ParameterID.Number;
                    switch (paramNumber)
                    {
                        case 700:
                            // Masking with 31 keeps bits 0 to 4, so the step is 0 to 31. Example:
                            // an internal value of 291 (256 + 32 + 3) gives step 3 and lights
                            // Sts08 only, since 291 & 512 through 291 & 32768 are all zero.
                            int activeStep = e.ParameterInfo[i].InternalValue & 31;
                            if (ActiveStepTextBox.InvokeRequired)
                            {
                                // Without a window handle Invoke cannot run, so the step update is
                                // dropped until a later poll.
                                if (this.IsHandleCreated == true)
                                {
                                    // Invoke blocks until the UI thread has set the text.
                                    this.Invoke(new MethodInvoker(delegate { ActiveStepTextBox.Text = activeStep.ToString(); }));
                                }
                            }
                            else
                            {
                                ActiveStepTextBox.Text = activeStep.ToString();
                            }
                            // Each mask is a single bit, 256 = bit 8 up to 32768 = bit 15, in the
                            // same order as the Sts indicators.
                            SetBackColorPicBox(Sts08Indicator, ((e.ParameterInfo[i].InternalValue & 256) != 0));
                            SetBackColorPicBox(Sts09Indicator, ((e.ParameterInfo[i].InternalValue & 512) != 0));
                            SetBackColorPicBox(Sts10Indicator, ((e.ParameterInfo[i].InternalValue & 1024) != 0));
                            SetBackColorPicBox(Sts11Indicator, ((e.ParameterInfo[i].InternalValue & 2048) != 0));
                            SetBackColorPicBox(Sts12Indicator, ((e.ParameterInfo[i].InternalValue & 4096) != 0));
                            SetBackColorPicBox(Sts13Indicator, ((e.ParameterInfo[i].InternalValue & 8192) != 0));
                            SetBackColorPicBox(Sts14Indicator, ((e.ParameterInfo[i].InternalValue & 16384) != 0));
                            SetBackColorPicBox(Sts15Indicator, ((e.ParameterInfo[i].InternalValue & 32768) != 0));
                            break;

                        case 210:
                            // 128 is bit 7 and 1024 is bit 10, the bits named in the DBActive and
                            // CurrentLimit tooltips.
                            SetBackColorPicBox(DBActiveIndicator, ((e.ParameterInfo[i].InternalValue & 128) != 0));
                            SetBackColorPicBox(CurrentLimitIndicator, ((e.ParameterInfo[i].InternalValue & 1024) != 0));
                            break;
                        case 211:
                            // 32 is bit 5 of 211, the bit named in the InternalDBOH tooltip.
                            SetBackColorPicBox(InternalDBOH_Indicator, ((e.ParameterInfo[i].InternalValue & 32) != 0));
                            break;
                        case 212:
                            // 131072 is bit 17 of P212, the same bit named in the
                            // ProfileStepConflict tooltip.
                            SetBackColorPicBox(ProfileStepConflictIndicator, ((e.ParameterInfo[i].InternalValue & 131072) != 0));
                            break;
                        default:
                            break;
                    }
                }
            }

            /// <summary>
            /// Sets one indicator to LimeGreen when its bit is set and to Silver when clear. Silver
            /// is also the designer's starting color, so an indicator looks unchanged until its bit
            /// is first set.
            /// </summary>
            void SetBackColorPicBox(PictureBox pictureBox, bool bEnabled)
            {
                if (pictureBox.InvokeRequired)
                {
                    if (this.IsHandleCreated == true)
                    {
                        // Invokes this method again on the UI thread, where InvokeRequired is
                        // false and the color is applied; without a handle the update is dropped.
                        this.Invoke(new SetBackColorPicBox_Del(this.SetBackColorPicBox), new object[] { pictureBox, bEnabled });
                    }
                }
                else
                {
                    if (bEnabled == true)
                    {
                        pictureBox.BackColor = Color.LimeGreen;
                    }
                    else
                    {
                        pictureBox.BackColor = Color.Silver;
                    }
                }
            }


            /// <summary>
            /// Comm-lost callback given to GetNewAcquisitionUpdate; its body is empty, so the
            /// indicators keep their last colors.
            /// </summary>
            void LostCommEvent(object sender, CommLostEventArgs e)

            {
                //comm. was lost!
            }


            /// <summary>
            /// Runs each time the page is shown and is the point where live polling begins.
            /// </summary>
            public override void OnPageShow()
            {
                // With no wizard the page returns before setting units or starting updates.
                if (Wizard == null)
                {
                    return;
                }

                // Speed units come from the profile wizard's step settings: Hz selects the P721_Hz
                // text and any other value selects P721_RPM.
                string speedUnitsStr = ((Wizard as PF700VC_ProfileWizard).StepsInformation.SpeedUnits == SpeedUnitsTypes.Hz) ? My.Resources.PF700VC_Step_Page2.P721_Hz : My.Resources.PF700VC_Step_Page2.P721_RPM;

                SpeedFeedbackUnitsLabel.Text = speedUnitsStr;

                // Changes are checked only when the device is writable and changes are pending up
                // to the previous page (index minus one).
                if ((this.DeviceAccessObj.ReadOnlyMode == false) &&
                    (this.Wizard.GetPendingChangesPriorToPage(this.Wizard.GetPage(this.Wizard.Pages.IndexOf(this) - 1), false).Count > 0))
                {
                    // With validation errors the user is only told; nothing is applied and the
                    // page goes on to monitor.
                    if (this.WizardErrorProvider.TotalErrors > 0)
                    {
                        MessageBox.Show(wizardForm, My.Resources.PF700VC_Monitor_Page2.ErrorsExist, string.Empty, MessageBoxButtons.OK);

                    }
                    else
                    {
                        // The default button is the third one, Cancel, so pressing Enter does not
                        // apply anything.
                        DialogResult result = MessageBox.Show(base.Wizard, My.Resources.PF700VC_Monitor_Page2.AskToSaveChanges, "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
                        // A Yes whose apply reports major errors is treated like Cancel; No leaves
                        // the changes pending and continues.
                        if ((result == DialogResult.Yes) && (this.Wizard.ApplyChanges().HasMajorErrors))
                        {
                            result = DialogResult.Cancel;
                        }
                        if (result == DialogResult.Cancel)
                        {
                            // Cancel moves back one page and returns before polling starts, so
                            // m_AcqUpdate stays stopped.
                            this.Wizard.SetCurrentPage(this.Wizard.Pages.IndexOf(this) - 1);
                            return;
                        }
                    }
                }

                // One direct read of 700 fills the step before the first poll arrives; a nonzero
                // return code leaves the box unchanged.
                int statusValue = 0;
                 if (DeviceAccessObj.GetParameterValue(this.portNumber, 700, out statusValue) == 0)
                {
                    int activeStep = statusValue & 31;
                    ActiveStepTextBox.Text = activeStep.ToString();
                }

                // Starts polling all registered parameters with rate argument 500 under
                // UpdateAllAtRate; the handlers attached in OnLoad then receive each update.
                m_AcqUpdate.Parameters.StartUpdates(500, UpdatePriority.UpdateAllAtRate);

                base.OnPageShow();
            }

            public override void OnPageUnshow()
            {
                // The null check covers a page that is unshown before OnLoad ever ran.
                if (m_AcqUpdate != null)
                {
                    m_AcqUpdate.Parameters.StopUpdates();
                }
                base.OnPageUnshow();
            }

            /// <summary> 
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // components is disposed only on an explicit dispose and only when the designer
                // created it.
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
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700VC_Monitor_Page));
                this.label2 = new System.Windows.Forms.Label();
                this.ActiveStepLabel = new System.Windows.Forms.Label();
                this.UnitsTraveledLabel = new System.Windows.Forms.Label();
                this.UnitsTraveledTextBox = new RADrvWizardControls.ParameterTextBox();
                this.ActiveStepTextBox = new System.Windows.Forms.TextBox();
                this.groupBox1 = new System.Windows.Forms.GroupBox();
                this.UnitsTraveledUnitsLabel = new System.Windows.Forms.Label();
                this.label1 = new System.Windows.Forms.Label();
                this.SpeedFeedbackLabel = new System.Windows.Forms.Label();
                this.SpeedFeedbackTextBox = new RADrvWizardControls.ParameterTextBox();
                this.SpeedFeedbackUnitsLabel = new System.Windows.Forms.Label();
                this.DBActiveLabel = new System.Windows.Forms.Label();
                this.CurrentLimitLabel = new System.Windows.Forms.Label();
                this.InternalDBOHLabel = new System.Windows.Forms.Label();
                this.ProfileStepConflictLabel = new System.Windows.Forms.Label();
                this.DBActiveIndicator = new System.Windows.Forms.PictureBox();
                this.CurrentLimitIndicator = new System.Windows.Forms.PictureBox();
                this.InternalDBOH_Indicator = new System.Windows.Forms.PictureBox();
                this.ProfileStepConflictIndicator = new System.Windows.Forms.PictureBox();
                this.Sts08Label = new System.Windows.Forms.Label();
                this.Sts08Indicator = new System.Windows.Forms.PictureBox();
                this.Sts09Label = new System.Windows.Forms.Label();
                this.Sts09Indicator = new System.Windows.Forms.PictureBox();
                this.Sts10Label = new System.Windows.Forms.Label();
                this.Sts10Indicator = new System.Windows.Forms.PictureBox();
                this.Sts11Label = new System.Windows.Forms.Label();
                this.Sts11Indicator = new System.Windows.Forms.PictureBox();
                this.Sts12Label = new System.Windows.Forms.Label();
                this.Sts13Label = new System.Windows.Forms.Label();
                this.Sts14Label = new System.Windows.Forms.Label();
                this.Sts15Label = new System.Windows.Forms.Label();
                this.Sts12Indicator = new System.Windows.Forms.PictureBox();
                this.Sts13Indicator = new System.Windows.Forms.PictureBox();
                this.Sts14Indicator = new System.Windows.Forms.PictureBox();
                this.Sts15Indicator = new System.Windows.Forms.PictureBox();
                ((System.ComponentModel.ISupportInitialize)(this.DBActiveIndicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.CurrentLimitIndicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.InternalDBOH_Indicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.ProfileStepConflictIndicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts08Indicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts09Indicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts10Indicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts11Indicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts12Indicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts13Indicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts14Indicator)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts15Indicator)).BeginInit();
                this.SuspendLayout();
                // 
                // label2
                // 
                resources.ApplyResources(this.label2, "label2");
                this.label2.Name = "label2";
                // 
                // ActiveStepLabel
                // 
                resources.ApplyResources(this.ActiveStepLabel, "ActiveStepLabel");
                this.ActiveStepLabel.Name = "ActiveStepLabel";
                // 
                // UnitsTraveledLabel
                // 
                resources.ApplyResources(this.UnitsTraveledLabel, "UnitsTraveledLabel");
                this.UnitsTraveledLabel.Name = "UnitsTraveledLabel";
                // 
                // UnitsTraveledTextBox
                // 
                this.UnitsTraveledTextBox.KeepFocusWhenInvalid = false;
                resources.ApplyResources(this.UnitsTraveledTextBox, "UnitsTraveledTextBox");
                this.UnitsTraveledTextBox.Name = "UnitsTraveledTextBox";
                this.UnitsTraveledTextBox.OverrideParameterBounds = false;
                this.UnitsTraveledTextBox.ParameterID = new ZenmeTro.ParameterID(0, 701, ZenmeTro.ParameterType.RealParameter);
                this.UnitsTraveledTextBox.ParameterNumber = 701;
                this.UnitsTraveledTextBox.PortNumber = 0;
                this.UnitsTraveledTextBox.ReadOnly = true;
                this.UnitsTraveledTextBox.UserEngMaxValue = "0";
                this.UnitsTraveledTextBox.UserEngMinValue = "0";
                this.UnitsTraveledTextBox.UserInternalMaxValue = 0;
                this.UnitsTraveledTextBox.UserInternalMinValue = 0;
                // 
                // ActiveStepTextBox
                // 
                resources.ApplyResources(this.ActiveStepTextBox, "ActiveStepTextBox");
                this.ActiveStepTextBox.Name = "ActiveStepTextBox";
                this.ActiveStepTextBox.ReadOnly = true;
                // 
                // groupBox1
                // 
                resources.ApplyResources(this.groupBox1, "groupBox1");
                this.groupBox1.Name = "groupBox1";
                this.groupBox1.TabStop = false;
                // 
                // UnitsTraveledUnitsLabel
                // 
                resources.ApplyResources(this.UnitsTraveledUnitsLabel, "UnitsTraveledUnitsLabel");
                this.UnitsTraveledUnitsLabel.Name = "UnitsTraveledUnitsLabel";
                // 
                // label1
                // 
                resources.ApplyResources(this.label1, "label1");
                this.label1.Name = "label1";
                // 
                // SpeedFeedbackLabel
                // 
                resources.ApplyResources(this.SpeedFeedbackLabel, "SpeedFeedbackLabel");
                this.SpeedFeedbackLabel.Name = "SpeedFeedbackLabel";
                // 
                // SpeedFeedbackTextBox
                // 
                this.SpeedFeedbackTextBox.KeepFocusWhenInvalid = false;
                resources.ApplyResources(this.SpeedFeedbackTextBox, "SpeedFeedbackTextBox");
                this.SpeedFeedbackTextBox.Name = "SpeedFeedbackTextBox";
                this.SpeedFeedbackTextBox.OverrideParameterBounds = false;
                this.SpeedFeedbackTextBox.ParameterID = new ZenmeTro.ParameterID(0, 25, ZenmeTro.ParameterType.RealParameter);
                this.SpeedFeedbackTextBox.ParameterNumber = 25;
                this.SpeedFeedbackTextBox.PortNumber = 0;
                this.SpeedFeedbackTextBox.ReadOnly = true;
                this.SpeedFeedbackTextBox.UserEngMaxValue = "0";
                this.SpeedFeedbackTextBox.UserEngMinValue = "0";
                this.SpeedFeedbackTextBox.UserInternalMaxValue = 0;
                this.SpeedFeedbackTextBox.UserInternalMinValue = 0;
                // 
                // SpeedFeedbackUnitsLabel
                // 
                resources.ApplyResources(this.SpeedFeedbackUnitsLabel, "SpeedFeedbackUnitsLabel");
                this.SpeedFeedbackUnitsLabel.Name = "SpeedFeedbackUnitsLabel";
                // 
                // DBActiveLabel
                // 
                resources.ApplyResources(this.DBActiveLabel, "DBActiveLabel");
                this.DBActiveLabel.Name = "DBActiveLabel";
                // 
                // CurrentLimitLabel
                // 
                resources.ApplyResources(this.CurrentLimitLabel, "CurrentLimitLabel");
                this.CurrentLimitLabel.Name = "CurrentLimitLabel";
                // 
                // InternalDBOHLabel
                // 
                resources.ApplyResources(this.InternalDBOHLabel, "InternalDBOHLabel");
                this.InternalDBOHLabel.Name = "InternalDBOHLabel";
                // 
                // ProfileStepConflictLabel
                // 
                resources.ApplyResources(this.ProfileStepConflictLabel, "ProfileStepConflictLabel");
                this.ProfileStepConflictLabel.Name = "ProfileStepConflictLabel";
                // 
                // DBActiveIndicator
                // 
                this.DBActiveIndicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.DBActiveIndicator, "DBActiveIndicator");
                this.DBActiveIndicator.Name = "DBActiveIndicator";
                this.DBActiveIndicator.TabStop = false;
                // 
                // CurrentLimitIndicator
                // 
                this.CurrentLimitIndicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.CurrentLimitIndicator, "CurrentLimitIndicator");
                this.CurrentLimitIndicator.Name = "CurrentLimitIndicator";
                this.CurrentLimitIndicator.TabStop = false;
                // 
                // InternalDBOH_Indicator
                // 
                this.InternalDBOH_Indicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.InternalDBOH_Indicator, "InternalDBOH_Indicator");
                this.InternalDBOH_Indicator.Name = "InternalDBOH_Indicator";
                this.InternalDBOH_Indicator.TabStop = false;
                // 
                // ProfileStepConflictIndicator
                // 
                this.ProfileStepConflictIndicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.ProfileStepConflictIndicator, "ProfileStepConflictIndicator");
                this.ProfileStepConflictIndicator.Name = "ProfileStepConflictIndicator";
                this.ProfileStepConflictIndicator.TabStop = false;
                // 
                // Sts08Label
                // 
                resources.ApplyResources(this.Sts08Label, "Sts08Label");
                this.Sts08Label.Name = "Sts08Label";
                // 
                // Sts08Indicator
                // 
                this.Sts08Indicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.Sts08Indicator, "Sts08Indicator");
                this.Sts08Indicator.Name = "Sts08Indicator";
                this.Sts08Indicator.TabStop = false;
                // 
                // Sts09Label
                // 
                resources.ApplyResources(this.Sts09Label, "Sts09Label");
                this.Sts09Label.Name = "Sts09Label";
                // 
                // Sts09Indicator
                // 
                this.Sts09Indicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.Sts09Indicator, "Sts09Indicator");
                this.Sts09Indicator.Name = "Sts09Indicator";
                this.Sts09Indicator.TabStop = false;
                // 
                // Sts10Label
                // 
                resources.ApplyResources(this.Sts10Label, "Sts10Label");
                this.Sts10Label.Name = "Sts10Label";
                // 
                // Sts10Indicator
                // 
                this.Sts10Indicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.Sts10Indicator, "Sts10Indicator");
                this.Sts10Indicator.Name = "Sts10Indicator";
                this.Sts10Indicator.TabStop = false;
                // 
                // Sts11Label
                // 
                resources.ApplyResources(this.Sts11Label, "Sts11Label");
                this.Sts11Label.Name = "Sts11Label";
                // 
                // Sts11Indicator
                // 
                this.Sts11Indicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.Sts11Indicator, "Sts11Indicator");
                this.Sts11Indicator.Name = "Sts11Indicator";
                this.Sts11Indicator.TabStop = false;
                // 
                // Sts12Label
                // 
                resources.ApplyResources(this.Sts12Label, "Sts12Label");
                this.Sts12Label.Name = "Sts12Label";
                // 
                // Sts13Label
                // 
                resources.ApplyResources(this.Sts13Label, "Sts13Label");
                this.Sts13Label.Name = "Sts13Label";
                // 
                // Sts14Label
                // 
                resources.ApplyResources(this.Sts14Label, "Sts14Label");
                this.Sts14Label.Name = "Sts14Label";
                // 
                // Sts15Label
                // 
                resources.ApplyResources(this.Sts15Label, "Sts15Label");
                this.Sts15Label.Name = "Sts15Label";
                // 
                // Sts12Indicator
                // 
                this.Sts12Indicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.Sts12Indicator, "Sts12Indicator");
                this.Sts12Indicator.Name = "Sts12Indicator";
                this.Sts12Indicator.TabStop = false;
                // 
                // Sts13Indicator
                // 
                this.Sts13Indicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.Sts13Indicator, "Sts13Indicator");
                this.Sts13Indicator.Name = "Sts13Indicator";
                this.Sts13Indicator.TabStop = false;
                // 
                // Sts14Indicator
                // 
                this.Sts14Indicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.Sts14Indicator, "Sts14Indicator");
                this.Sts14Indicator.Name = "Sts14Indicator";
                this.Sts14Indicator.TabStop = false;
                // 
                // Sts15Indicator
                // 
                this.Sts15Indicator.BackColor = System.Drawing.Color.Silver;
                resources.ApplyResources(this.Sts15Indicator, "Sts15Indicator");
                this.Sts15Indicator.Name = "Sts15Indicator";
                this.Sts15Indicator.TabStop = false;
                // 
                // PF700VC_Monitor_Page
                // 
                resources.ApplyResources(this, "$this");
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.CurrentLimitIndicator);
                this.Controls.Add(this.ProfileStepConflictIndicator);
                this.Controls.Add(this.InternalDBOH_Indicator);
                this.Controls.Add(this.Sts15Indicator);
                this.Controls.Add(this.Sts11Indicator);
                this.Controls.Add(this.Sts14Indicator);
                this.Controls.Add(this.Sts10Indicator);
                this.Controls.Add(this.Sts13Indicator);
                this.Controls.Add(this.Sts09Indicator);
                this.Controls.Add(this.Sts12Indicator);
                this.Controls.Add(this.Sts08Indicator);
                this.Controls.Add(this.DBActiveIndicator);
                this.Controls.Add(this.label1);
                this.Controls.Add(this.ProfileStepConflictLabel);
                this.Controls.Add(this.CurrentLimitLabel);
                this.Controls.Add(this.InternalDBOHLabel);
                this.Controls.Add(this.Sts15Label);
                this.Controls.Add(this.Sts11Label);
                this.Controls.Add(this.Sts14Label);
                this.Controls.Add(this.Sts10Label);
                this.Controls.Add(this.Sts13Label);
                this.Controls.Add(this.Sts09Label);
                this.Controls.Add(this.Sts12Label);
                this.Controls.Add(this.Sts08Label);
                this.Controls.Add(this.DBActiveLabel);
                this.Controls.Add(this.SpeedFeedbackUnitsLabel);
                this.Controls.Add(this.UnitsTraveledUnitsLabel);
                this.Controls.Add(this.groupBox1);
                this.Controls.Add(this.ActiveStepTextBox);
                this.Controls.Add(this.SpeedFeedbackTextBox);
                this.Controls.Add(this.SpeedFeedbackLabel);
                this.Controls.Add(this.UnitsTraveledTextBox);
                this.Controls.Add(this.UnitsTraveledLabel);
                this.Controls.Add(this.ActiveStepLabel);
                this.Controls.Add(this.label2);
                this.Name = "PF700VC_Monitor_Page";
                ((System.ComponentModel.ISupportInitialize)(this.DBActiveIndicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.CurrentLimitIndicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.InternalDBOH_Indicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.ProfileStepConflictIndicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts08Indicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts09Indicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts10Indicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts11Indicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts12Indicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts13Indicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts14Indicator)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.Sts15Indicator)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();

            }

            #endregion

            internal System.Windows.Forms.Label label2;
            protected System.Windows.Forms.Label ActiveStepLabel;
            protected System.Windows.Forms.Label UnitsTraveledLabel;
            /// <summary>
            /// Bound in the designer to port 0, parameter 701, read-only; it is filled by the
            /// cached-parameter delegate attached in OnLoad.
            /// </summary>
            private ParameterTextBox UnitsTraveledTextBox;
            private System.Windows.Forms.TextBox ActiveStepTextBox;
            private System.Windows.Forms.GroupBox groupBox1;
            protected System.Windows.Forms.Label UnitsTraveledUnitsLabel;
            protected System.Windows.Forms.Label label1;
            protected System.Windows.Forms.Label SpeedFeedbackLabel;
            private ParameterTextBox SpeedFeedbackTextBox;
            protected System.Windows.Forms.Label SpeedFeedbackUnitsLabel;
            protected System.Windows.Forms.Label DBActiveLabel;
            protected System.Windows.Forms.Label CurrentLimitLabel;
            protected System.Windows.Forms.Label InternalDBOHLabel;
            protected System.Windows.Forms.Label ProfileStepConflictLabel;
            /// <summary>
            /// Indicator boxes start Silver in the designer and change color only through
            /// SetBackColorPicBox.
            /// </summary>
            internal System.Windows.Forms.PictureBox DBActiveIndicator;
            internal System.Windows.Forms.PictureBox CurrentLimitIndicator;
            internal System.Windows.Forms.PictureBox InternalDBOH_Indicator;
            internal System.Windows.Forms.PictureBox ProfileStepConflictIndicator;
            /// <summary>
            /// Each StsNN label pairs with the StsNN indicator below it, for bit NN of parameter
            /// 700.
            /// </summary>
            protected System.Windows.Forms.Label Sts08Label;
            internal System.Windows.Forms.PictureBox Sts08Indicator;
            protected System.Windows.Forms.Label Sts09Label;
            internal System.Windows.Forms.PictureBox Sts09Indicator;
            protected System.Windows.Forms.Label Sts10Label;
            internal System.Windows.Forms.PictureBox Sts10Indicator;
            protected System.Windows.Forms.Label Sts11Label;
            internal System.Windows.Forms.PictureBox Sts11Indicator;
            protected System.Windows.Forms.Label Sts12Label;
            protected System.Windows.Forms.Label Sts13Label;
            protected System.Windows.Forms.Label Sts14Label;
            protected System.Windows.Forms.Label Sts15Label;
            internal System.Windows.Forms.PictureBox Sts12Indicator;
            internal System.Windows.Forms.PictureBox Sts13Indicator;
            internal System.Windows.Forms.PictureBox Sts14Indicator;
            internal System.Windows.Forms.PictureBox Sts15Indicator;


        }
    }
}
