using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace PF525StartupWizard
{
    public partial class PF525_SpeedControl_Page : RADrvWizardControls.WizardPage
    {

        private System.Windows.Forms.Panel _Panel4;

        protected virtual System.Windows.Forms.Panel Panel4
        {
            get
            {
                return _Panel4;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _Panel4 = value;
            }
        }

        private System.Windows.Forms.Label _Label33;

        protected virtual System.Windows.Forms.Label Label33
        {
            get
            {
                return _Label33;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _Label33 = value;
            }
        }

        private System.Windows.Forms.PictureBox _PictureBox1;

        protected virtual System.Windows.Forms.PictureBox PictureBox1
        {
            get
            {
                return _PictureBox1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _PictureBox1 = value;
            }
        }

        private System.Windows.Forms.PictureBox _PictureBox4;

        protected virtual System.Windows.Forms.PictureBox PictureBox4
        {
            get
            {
                return _PictureBox4;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _PictureBox4 = value;
            }
        }

        private System.Windows.Forms.PictureBox _PictureBox5;

        protected virtual System.Windows.Forms.PictureBox PictureBox5
        {
            get
            {
                return _PictureBox5;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _PictureBox5 = value;
            }
        }

        private System.Windows.Forms.PictureBox _PictureBox6;

        protected virtual System.Windows.Forms.PictureBox PictureBox6
        {
            get
            {
                return _PictureBox6;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _PictureBox6 = value;
            }
        }

        private System.Windows.Forms.Label _Label34;

        protected virtual System.Windows.Forms.Label Label34
        {
            get
            {
                return _Label34;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _Label34 = value;
            }
        }

        private System.Windows.Forms.Label _Label35;

        protected virtual System.Windows.Forms.Label Label35
        {
            get
            {
                return _Label35;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _Label35 = value;
            }
        }

        private System.Windows.Forms.Label _Label36;

        protected virtual System.Windows.Forms.Label Label36
        {
            get
            {
                return _Label36;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _Label36 = value;
            }
        }

        private System.Windows.Forms.Label _Label37;

        protected virtual System.Windows.Forms.Label Label37
        {
            get
            {
                return _Label37;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _Label37 = value;
            }
        }

        private System.Windows.Forms.Label _Label38;

        protected virtual System.Windows.Forms.Label Label38
        {
            get
            {
                return _Label38;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _Label38 = value;
            }
        }

        private RADrvWizardControls.ParameterComboBox _cmbPIDInvertErr;

        internal virtual RADrvWizardControls.ParameterComboBox cmbPIDInvertErr
        {
            get
            {
                return _cmbPIDInvertErr;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _cmbPIDInvertErr = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _txtPIDSetpoint;

        internal virtual RADrvWizardControls.ParameterTextBox txtPIDSetpoint
        {
            get
            {
                return _txtPIDSetpoint;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _txtPIDSetpoint = value;
            }
        }

        private RADrvWizardControls.ParameterComboBox _cmbPID2InvertErr;

        internal virtual RADrvWizardControls.ParameterComboBox cmbPID2InvertErr
        {
            get
            {
                return _cmbPID2InvertErr;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _cmbPID2InvertErr = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _txtPID2Setpoint;

        internal virtual RADrvWizardControls.ParameterTextBox txtPID2Setpoint
        {
            get
            {
                return _txtPID2Setpoint;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {

                _txtPID2Setpoint = value;
            }
        }
        protected override void OnLoad(System.EventArgs e)
        {
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            // Start of wizard page generated code
            //
            // 5. Initialze progress indicator bars
            //
            number1bar.Height = 2;
            number2bar.Height = 2;
            number3bar.Height = 2;
            number2text.ForeColor = ACTIVECOLOR;
            number2bar.BackColor = ACTIVECOLOR;

            // 7. Update all the controls tooltip with the parameter names
            //
            Wizard.WizardToolTip.SetToolTip(lblPIDRefSelect, "[P459 - " + Wizard.GetCachedParameter(portNumber, 459).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDFdbackSel, "[P460 - " + Wizard.GetCachedParameter(portNumber, 460).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDTrimSel, "[P458 - " + Wizard.GetCachedParameter(portNumber, 458).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDTrimHi, "[P456 - " + Wizard.GetCachedParameter(portNumber, 456).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDTrimLo, "[P457 - " + Wizard.GetCachedParameter(portNumber, 457).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDPropGain, "[P461 - " + Wizard.GetCachedParameter(portNumber, 461).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDIntegTime, "[P462 - " + Wizard.GetCachedParameter(portNumber, 462).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDDiffRate, "[P463 - " + Wizard.GetCachedParameter(portNumber, 463).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDSetpoint, "[P464 - " + Wizard.GetCachedParameter(portNumber, 464).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDDeadband, "[P465 - " + Wizard.GetCachedParameter(portNumber, 465).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDPreload, "[P466 - " + Wizard.GetCachedParameter(portNumber, 466).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPIDInvertErr, "[P467 - " + Wizard.GetCachedParameter(portNumber, 467).pi.strName + "]");

            Wizard.WizardToolTip.SetToolTip(lblPID2RefSel, "[P471 - " + Wizard.GetCachedParameter(portNumber, 471).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2FdbckSel, "[P472 - " + Wizard.GetCachedParameter(portNumber, 472).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2TrimSel, "[P470 - " + Wizard.GetCachedParameter(portNumber, 470).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2TrimHi, "[P468 - " + Wizard.GetCachedParameter(portNumber, 468).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2TrimLo, "[P469 - " + Wizard.GetCachedParameter(portNumber, 469).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2PropGain, "[P473 - " + Wizard.GetCachedParameter(portNumber, 473).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2IntegTime, "[P474 - " + Wizard.GetCachedParameter(portNumber, 474).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2DiffRate, "[P475 - " + Wizard.GetCachedParameter(portNumber, 475).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2Setpoint, "[P476 - " + Wizard.GetCachedParameter(portNumber, 476).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2Deadband, "[P477 - " + Wizard.GetCachedParameter(portNumber, 477).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2Preload, "[P478 - " + Wizard.GetCachedParameter(portNumber, 478).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPID2InvertErr, "[P479 - " + Wizard.GetCachedParameter(portNumber, 479).pi.strName + "]");

            Wizard.WizardToolTip.SetToolTip(lblAnalogLoss, "[P94 - " + Wizard.GetCachedParameter(portNumber, 94).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblLineHigh, "[P92 - " + Wizard.GetCachedParameter(portNumber, 92).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblLineLow, "[P91 - " + Wizard.GetCachedParameter(portNumber, 91).pi.strName + "]");
            UpdateToolTipAndVisible(lblBiPolar, null, cmbBiPolar, portNumber, 93);

            Wizard.WizardToolTip.SetToolTip(lblAnalogALoss, "[P97 - " + Wizard.GetCachedParameter(portNumber, 97).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblLineHighA, "[P96 - " + Wizard.GetCachedParameter(portNumber, 96).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblLineLowA, "[P95 - " + Wizard.GetCachedParameter(portNumber, 95).pi.strName + "]");

            UpdateToolTipAndVisible(preset0Label, preset0Label2, preset0TextBox, portNumber, 410);
            UpdateToolTipAndVisible(preset1Label, preset1Label2, preset1TextBox, portNumber, 411);
            UpdateToolTipAndVisible(preset2Label, preset2Label2, preset2TextBox, portNumber, 412);
            UpdateToolTipAndVisible(preset3Label, preset3Label2, preset3TextBox, portNumber, 413);
            UpdateToolTipAndVisible(preset4Label, preset4Label2, preset4TextBox, portNumber, 414);
            UpdateToolTipAndVisible(preset5Label, preset5Label2, preset5TextBox, portNumber, 415);
            UpdateToolTipAndVisible(preset6Label, preset6Label2, preset6TextBox, portNumber, 416);
            UpdateToolTipAndVisible(preset7Label, preset7Label2, preset7TextBox, portNumber, 417);
            UpdateToolTipAndVisible(preset8Label, preset8Label2, preset8TextBox, portNumber, 418);
            UpdateToolTipAndVisible(preset9Label, preset9Label2, preset9TextBox, portNumber, 419);
            UpdateToolTipAndVisible(preset10Label, preset10Label2, preset10TextBox, portNumber, 420);
            UpdateToolTipAndVisible(preset11Label, preset11Label2, preset11TextBox, portNumber, 421);
            UpdateToolTipAndVisible(preset12Label, preset12Label2, preset12TextBox, portNumber, 422);
            UpdateToolTipAndVisible(preset13Label, preset13Label2, preset13TextBox, portNumber, 423);
            UpdateToolTipAndVisible(preset14Label, preset14Label2, preset14TextBox, portNumber, 424);
            UpdateToolTipAndVisible(preset15Label, preset15Label2, preset15TextBox, portNumber, 425);
            UpdateToolTipAndVisible(lblSpeedReference, null, cmbSpeedReference, portNumber, cmbSpeedReference.ParameterNumber);
            UpdateToolTipAndVisible(lblSpeedReference2, null, cmbSpeedReference2, portNumber, cmbSpeedReference2.ParameterNumber);
            UpdateToolTipAndVisible(lblSpeedReference3, null, cmbSpeedReference3, portNumber, cmbSpeedReference3.ParameterNumber);

            Wizard.WizardToolTip.SetToolTip(lblMOPResetSel, "[P428 - " + Wizard.GetCachedParameter(portNumber, 428).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblMOPPreload, "[P429 - " + Wizard.GetCachedParameter(portNumber, 429).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblMOPTime, "[P430 - " + Wizard.GetCachedParameter(portNumber, 430).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblPulse, "[P537 - " + Wizard.GetCachedParameter(portNumber, 537).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(lblEncoderPPR, "[P527 - " + Wizard.GetCachedParameter(portNumber, 527).pi.strName + "]");

            //
            // 8. Reset Dirty Flag
            //
            Dirty = false;
            base.OnLoad(e);

            //
            // 9. Modify Max and Min values
            //
            ModifyMinMax();
            TabControl1_SelectedIndexChanged(null, null);

            //
            //  10. Check for the optional up/down/trim pot
            //
            cmbPIDTrimSel_SelectedValueChanged(null, null);
            cmbPID2TrimSel_SelectedValueChanged(null, null);

            // End of wizard page generated code
        }

        private void UpdateToolTipAndVisible(System.Windows.Forms.Label label, System.Windows.Forms.Label label2, System.Windows.Forms.Control ctrl, int portNumber, int parNum)
        {
            var cachedparameter = Wizard.GetCachedParameter(portNumber, parNum);
            if (cachedparameter.DescriptorAttributes.bParameterHiddenType)
            {
                label.Visible = false;
                if (label2 != null)
                    label2.Visible = false;
                ctrl.Visible = false;
                ctrl.Enabled = false;
            }
            else
            {
                Wizard.WizardToolTip.SetToolTip(label, string.Format("[P{0} - {1}]", parNum, cachedparameter.pi.strName));
            }
        }

        public override bool IsPageLegal()
        {
            if (!WizardPageLoaded)
                return false;
            ModifyMinMax();
            return base.IsPageLegal();
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
            TabControl1_SelectedIndexChanged(null, null);
        }

        protected void AnalogValueUpdate()
        {
            string TempText = "";

            while (UpdateAnalogValue == true)
            {
                if (GetSpeedControlComboBox_SelIndex() >= 0)
                {
                    object selectedItem = GetSpeedControlComboBox_SelItem();
                    if (selectedItem is not null)
                    {
                        if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(selectedItem, null, "EnumValue", new object[] {}, null, null, null), VOLTSINPUT, false))
                        {
                            if (DeviceAccessObj.GetParameterEngineerValueString(portNumber, 360, out TempText) == 0)
                            {
                                System.Windows.Forms.Label sender = AnalogValue;
                                SetLabelText(ref sender, ref TempText);
                                AnalogValue = sender;
                                System.Threading.Thread.Sleep(500);
                            }
                            else
                            {
                                UpdateAnalogValue = false;
                                if (DeviceAccessObj.LastError.Length > 0)
                                    Interaction.MsgBox(DeviceAccessObj.LastError);
                            }
                        }
                        else if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(selectedItem, null, "EnumValue", new object[] {}, null, null, null), AMPSINPUT, false))
                        {
                            if (DeviceAccessObj.GetParameterEngineerValueString(portNumber, 361, out TempText) == 0)
                            {
                                System.Windows.Forms.Label sender = AnalogValueA;
                                SetLabelText(ref sender, ref TempText);
                                AnalogValueA = sender;
                                System.Threading.Thread.Sleep(500);
                            }
                            else
                            {
                                UpdateAnalogValue = false;
                                if (DeviceAccessObj.LastError.Length > 0)
                                    Interaction.MsgBox(DeviceAccessObj.LastError);
                            }
                        }
                        else if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(selectedItem, null, "EnumValue", new object[] {}, null, null, null), ANALOGMULT, false))
                        {
                            if (DeviceAccessObj.GetParameterEngineerValueString(portNumber, 360, out TempText) == 0)
                            {
                                System.Windows.Forms.Label sender = VoltsMultLabel;
                                SetLabelText(ref sender, ref TempText);
                                VoltsMultLabel = sender;
                            }
                            else
                            {
                                UpdateAnalogValue = false;
                                if (DeviceAccessObj.LastError.Length > 0)
                                    Interaction.MsgBox(DeviceAccessObj.LastError);
                            }
                            if (DeviceAccessObj.GetParameterEngineerValueString(portNumber, 361, out TempText) == 0)
                            {
                                System.Windows.Forms.Label sender = AmpsMultLabel;
                                SetLabelText(ref sender, ref TempText);
                                AmpsMultLabel = sender;
                            }
                            else
                            {
                                UpdateAnalogValue = false;
                                if (DeviceAccessObj.LastError.Length > 0)
                                    Interaction.MsgBox(DeviceAccessObj.LastError);
                            }
                            try
                            {
                                speedcommandLabel.Text = Convert.ToString(Convert.ToDouble(VoltsMultLabel.Text) * Convert.ToDouble(AmpsMultLabel.Text));
                            }
                            catch (Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                Exception e = ex;
                                speedcommandLabel.Text = "Error";
                                ProjectData.ClearProjectError();
                            }
                            System.Threading.Thread.Sleep(500);
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                }
            }
        }

        protected object getActiveSpeedReferenceComboBox()
        {
            RADrvWizardControls.ParameterComboBox myComboBox = null;
            if (pnlSpeedRef1.Visible)
                myComboBox = cmbSpeedReference;
            else if (pnlSpeedRef2.Visible)
                myComboBox = cmbSpeedReference2;
            else if (pnlSpeedRef3.Visible)
                myComboBox = cmbSpeedReference3;
            return myComboBox;
        }

        protected int GetSpeedControlComboBox_SelIndex()
        {
            int GetSpeedControlComboBox_SelIndexRet = default;
            global::RADrvWizardControls.ParameterComboBox myComboBox = (global::RADrvWizardControls.ParameterComboBox)getActiveSpeedReferenceComboBox();
            if (myComboBox is not null)
            {
                if (myComboBox.InvokeRequired == true)
                {
                    // not on UI thread; Async access
                    if (this.IsHandleCreated == true)
                        GetSpeedControlComboBox_SelIndexRet = Conversions.ToInteger(this.Invoke(new GetSpeedControlComboBox_SelIndex_Del(GetSpeedControlComboBox_SelIndex)));
                }
                else
                {
                    // On UI thread; Sync access
                    GetSpeedControlComboBox_SelIndexRet = myComboBox.SelectedIndex;
                }
            }
            return GetSpeedControlComboBox_SelIndexRet;
        }

        protected object GetSpeedControlComboBox_SelItem()
        {
            global::RADrvWizardControls.ParameterComboBox myComboBox = (global::RADrvWizardControls.ParameterComboBox)getActiveSpeedReferenceComboBox();
            object GetSpeedControlComboBox_SelItemRet = default;
            if (myComboBox is not null)
            {
                if (myComboBox.InvokeRequired == true)
                {
                    // not on UI thread; Async access
                    if (this.IsHandleCreated == true)
                        GetSpeedControlComboBox_SelItemRet = this.Invoke(new GetSpeedControlComboBox_SelItem_Del(GetSpeedControlComboBox_SelItem));
                }
                else
                {
                    // On UI thread; Sync access
                    GetSpeedControlComboBox_SelItemRet = myComboBox.SelectedItem;
                }
            }
            return GetSpeedControlComboBox_SelItemRet;
        }

        protected void SetLabelText(ref System.Windows.Forms.Label label, ref string Text)
        {
            if (label.InvokeRequired == true)
            {
                // not on UI thread; Async access
                if (this.IsHandleCreated == true)
                    this.Invoke(new SetLabelText_Del(SetLabelText), label, Text);
            }

            else
            {
                // On UI thread; Sync access
                label.Text = Text;
            }
        }

        public override void OnPageShow()
        {
            UpdateAnalogValue = true;
            if (AnalogValueUpdater is null)
            {
                AnalogValueUpdater = new System.Threading.Thread(AnalogValueUpdate);
                AnalogValueUpdater.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                AnalogValueUpdater.Start();
            }
        }

        public override void OnPageUnshow()
        {
            CloseThread();
        }

        public void CloseThread()
        {
            UpdateAnalogValue = false;
            if (AnalogValueUpdater is not null)
            {
                if (AnalogValueUpdater.IsAlive)
                {
                    if (!AnalogValueUpdater.Join(1000))
                    {
                        try
                        {
                            AnalogValueUpdater.Abort();
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            Exception e = ex;
                            ProjectData.ClearProjectError();
                        }
                    }
                }
                AnalogValueUpdater = null;
            }
        }

        protected void ModifyMinMax()
        {
            {
                var withBlock = txtMinFreq;
                SetMinMax(ref withBlock, Wizard.GetCachedParameter(portNumber, 43).piEng.strEngValue, "-" + Wizard.GetCachedParameter(portNumber, 43).piEng.strEngValue);
                txtMinFreq = withBlock;
            }
        }
        protected void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, string newMax, string newMin)
        {
            if (myTextBox.ParameterNumber > 0)
            {
                if (Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
                {
                    Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(global::PF525StartupWizard.My.Resources.PF525_SpeedControl_Page2.NewMaxChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    ((System.Windows.Forms.TextBox)myTextBox).Text = newMax;
                    Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(global::PF525StartupWizard.My.Resources.PF525_SpeedControl_Page2.NewMinChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    ((System.Windows.Forms.TextBox)myTextBox).Text = newMin;
                    Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
                }
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }
    }
}
