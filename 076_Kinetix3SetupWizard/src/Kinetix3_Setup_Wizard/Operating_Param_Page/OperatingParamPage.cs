// Startup_Wizard_Code/Kinetix3StartupWizard20110321/Operating_Param_Page/OperatingParamPage.cs
#pragma warning disable 1591

using System;
using System.Windows.Forms;
using RADrvWizardControls;
using Kinetix3_Setup_Wizard.Operation_Mode_Page;


namespace Kinetix3_Setup_Wizard.Operating_Param_Page
{
    /// <summary>
    /// Operation Parameter Page
    /// </summary>
    public partial class OperatingParamPage : WizardPage
    {
        /// <summary>
        /// One decimal place. It formats the analog scale values, which the device stores in
        /// tenths, and it is also the preset format when VelocityDiv is 10. For example, a raw 1235
        /// is divided by 10.0 to give 123.5, which shows as "123.5".
        /// </summary>
        private const string curScaleFormat = "0.0";
        /// <summary>
        /// Multiplier that turns a typed current scale into the device's tenths, as in
        /// WriteCurrentScale. WriteVelocityScale also prints it as the lower limit in its message.
        /// </summary>
        private const int curScaleDiv = 10;
        /// <summary>
        /// Set from the operation mode page on every Enter. The Process* dispatchers switch on it,
        /// so edits are handled for the mode that was current when the page was last entered.
        /// </summary>
        OperationMode m_currentOpMode;
        /// <summary>
        /// Rewritten by GetFormatStr each time ProcessVelValue runs. ProcessPresetVel later reuses
        /// it to format accepted input, so preset text follows the VelocityDiv seen at the last
        /// device read. It stays "0" until then.
        /// </summary>
        string m_presetFormat = "0";
        /// <summary>
        /// Last text known to match parameter 200 on the device. It lets WriteVelocityScale skip
        /// unchanged input and restore the box after rejected input.
        /// </summary>
        string m_velScaleStr;
        /// <summary>
        /// Last text known to match parameter 400. It plays the same skip-and-restore role for
        /// WriteCurrentScale.
        /// </summary>
        string m_curScaleStr;
        /// <summary>
        /// Each preset row keeps a pair of fields: the displayed text and the raw device integer
        /// for registers 207 to 213. The raw value is compared in WritePresetValue so that input
        /// rounding to the same integer is not written again.
        /// </summary>
        string m_presetVelStr1;
        int m_presetVel1;
        string m_presetVelStr2;
        int m_presetVel2;
        string m_presetVelStr3;
        int m_presetVel3;
        string m_presetVelStr4;
        int m_presetVel4;
        string m_presetVelStr5;
        int m_presetVel5;
        string m_presetVelStr6;
        int m_presetVel6;
        string m_presetVelStr7;
        int m_presetVel7;
        /// <summary>
        /// Last accepted text for MasterTb (parameter 302) and FollowerTb (parameter 301). Each box
        /// reverts to it when its input is rejected or the write fails.
        /// </summary>
        string m_firstGearRatioStr;
        string m_followerStr;
        /// <summary>
        /// Only builds the controls. Every device read happens in the Enter handler through
        /// ParentForm.
        /// </summary>
        public OperatingParamPage()
        {
            InitializeComponent();
        }

        #region update UI when op mode changed
        /// <summary>
        /// Shows or hides the single-value editor used by both analog modes. The shared caption
        /// label is left visible, since every mode rewrites its text.
        /// </summary>
        private void ShowOtherParamUI(bool isVisible)
        {           
            Unitlabel.Visible = isVisible;
            ParamTextBox.Visible = isVisible;  
        }

        /// <summary>
        /// Shows or hides the master/follower gear-ratio editor and its captions.
        /// </summary>
        private void ShowRatioParamUI(bool isVisible)
        {
            MasterTb.Visible = isVisible;
            FollowerTb.Visible = isVisible;
            label1.Visible = isVisible;
            Followerlabel.Visible = isVisible;
            Masterlabel.Visible = isVisible;
            RatioLabel.Visible = isVisible;
        }

        /// <summary>
        /// Shows or hides all seven preset rows, each made of a caption, a value box and a unit
        /// label.
        /// </summary>
        private  void ShowPresetParamUI(bool isVisible)
        {
            PreVelLabel1.Visible = isVisible;
            PresetValue1.Visible = isVisible;
            PresetUnit1.Visible = isVisible;

            PreVelLabel2.Visible = isVisible;
            PresetValue2.Visible = isVisible;
            PresetUnit2.Visible = isVisible;

            PreVelLabel3.Visible = isVisible;
            PresetValue3.Visible = isVisible;
            PresetUnit3.Visible = isVisible;

            PreVelLabel4.Visible = isVisible;
            PresetValue4.Visible = isVisible;
            PresetUnit4.Visible = isVisible;

            PreVelLabel5.Visible = isVisible;
            PresetValue5.Visible = isVisible;
            PresetUnit5.Visible = isVisible;

            PreVelLabel6.Visible = isVisible;
            PresetValue6.Visible = isVisible;
            PresetUnit6.Visible = isVisible;

            PreVelLabel7.Visible = isVisible;
            PresetValue7.Visible = isVisible;
            PresetUnit7.Visible = isVisible;            
        }

        /// <summary>
        /// Picks a format with one decimal place per power of ten in the divisor: 1 gives "0", 100
        /// gives "0.00", 10000 gives "0.0000". Any other divisor leaves the previous format in
        /// place.
        /// </summary>
        private void GetFormatStr(int div)
        {
            switch(div)
            {
                case 1:
                    m_presetFormat = "0";
                    break;
                case 10:
                    m_presetFormat = curScaleFormat;
                    break;
                case 100:
                    m_presetFormat = "0.00";
                    break;
                case 1000:
                    m_presetFormat = "0.000";
                    break;
                case 10000:
                    m_presetFormat = "0.0000";
                    break;
            }
        }

        /// <summary>
        /// Turns a raw preset register into display text as raw / VelocityDiv * VelScale, with
        /// decimals set by the divisor. For example, raw 1500 with VelocityDiv 10 and VelScale 1
        /// gives 150.0, shown as "150.0". It also updates m_presetFormat as a side effect.
        /// </summary>
        private string ProcessVelValue(int value)
        {
            double doubleValue;
            K3StartupWizard wiz = (K3StartupWizard)ParentForm;
            doubleValue = (double)value / wiz.ScaleUnitManager.VelocityDiv;
            doubleValue *= wiz.ScaleUnitManager.VelScale;
            GetFormatStr(wiz.ScaleUnitManager.VelocityDiv);
            return doubleValue.ToString(m_presetFormat);
        }
        /// <summary>
        /// Switches to the single-value editor and loads parameter 200 as the analog velocity
        /// scale.
        /// </summary>
        private void UpdateAnalVelUI()
        {
            K3StartupWizard wiz = (K3StartupWizard)ParentForm;
            ShowPresetParamUI(false);
            ShowOtherParamUI(true);
            ShowRatioParamUI(false);
            label.Text = Kinetix3_Setup_Wizard.My.Resources.Resources.OperatParaAnVelText;
            Unitlabel.Text = Kinetix3_Setup_Wizard.My.Resources.Resources.RPMText
                + Kinetix3_Setup_Wizard.My.Resources.Resources.UnitAnVelText;
            int intParam;         
            // The device holds tenths, so a raw 1235 is shown as "123.5". The same string becomes
            // the baseline that later edits are compared with.
            wiz.DeviceAccess.GetParameterValue(0, 200, out intParam);
            double doubleNum = intParam / 10.0;
            m_velScaleStr = doubleNum.ToString(curScaleFormat);
            ParamTextBox.Text = m_velScaleStr;
        }
        /// <summary>
        /// Works like UpdateAnalVelUI, but for the analog current scale held in parameter 400.
        /// </summary>
        private void UpdateAnalCurUI()
        {
            K3StartupWizard wiz = (K3StartupWizard)ParentForm;
            ShowPresetParamUI(false);
            ShowOtherParamUI(true);
            ShowRatioParamUI(false);
            label.Text = Kinetix3_Setup_Wizard.My.Resources.Resources.OperatParaAnCurText;
            Unitlabel.Text = Kinetix3_Setup_Wizard.My.Resources.Resources.UnitAnCurText;
            int intParam;
            wiz.DeviceAccess.GetParameterValue(0, 400, out intParam);
            double doubleNum =  intParam / 10.0;
            m_curScaleStr = doubleNum.ToString(curScaleFormat);
            ParamTextBox.Text = m_curScaleStr;
        }

        /// <summary>
        /// Shows the preset rows and fills them from seven consecutive registers, 207 to 213. Each
        /// row keeps both the raw integer and the formatted text.
        /// </summary>
        private void UpdatePresetVelUI()
        {
            K3StartupWizard wiz = (K3StartupWizard)ParentForm;            
            ShowPresetParamUI(true);
            ShowOtherParamUI(false);
            ShowRatioParamUI(false);
            label.Text = Kinetix3_Setup_Wizard.My.Resources.Resources.OperatParaPresetVelText;            
            int velPrepare;            
            wiz.DeviceAccess.GetParameterValue(0, 207, out velPrepare);
            // ProcessVelValue is called before the raw value is stored, and it also sets
            // m_presetFormat for later writes from these rows.
            m_presetVelStr1 = ProcessVelValue(velPrepare);
            m_presetVel1 = velPrepare;
            PresetValue1.Text = m_presetVelStr1;
            
            wiz.DeviceAccess.GetParameterValue(0, 208, out velPrepare);
            m_presetVelStr2 = ProcessVelValue(velPrepare);
            m_presetVel2 = velPrepare;
            PresetValue2.Text = m_presetVelStr2;
            
            wiz.DeviceAccess.GetParameterValue(0, 209, out velPrepare);
            m_presetVelStr3 = ProcessVelValue(velPrepare);
            m_presetVel3 = velPrepare;
            PresetValue3.Text = m_presetVelStr3;
            
            wiz.DeviceAccess.GetParameterValue(0, 210, out velPrepare);
            m_presetVel4 = velPrepare;
            m_presetVelStr4 = ProcessVelValue(velPrepare);
            PresetValue4.Text = m_presetVelStr4;
            
            wiz.DeviceAccess.GetParameterValue(0, 211, out velPrepare);
            m_presetVelStr5 = ProcessVelValue(velPrepare);
            m_presetVel5 = velPrepare;
            PresetValue5.Text = m_presetVelStr5;

            wiz.DeviceAccess.GetParameterValue(0, 212, out velPrepare);
            m_presetVelStr6 = ProcessVelValue(velPrepare);
            m_presetVel6 = velPrepare;
            PresetValue6.Text = m_presetVelStr6;

            wiz.DeviceAccess.GetParameterValue(0, 213, out velPrepare);
            m_presetVelStr7 = ProcessVelValue(velPrepare);
            m_presetVel7 = velPrepare;
            PresetValue7.Text = m_presetVelStr7;

            // All rows share one unit text, taken from the scale manager after the values are
            // read.
            UpdateUnitsUI(wiz.ScaleUnitManager.VelUnit);
        }
        /// <summary>
        /// Switches to the gear-ratio editor and loads the follower from parameter 301 and the
        /// master from parameter 302.
        /// </summary>
        private void UpdateRatioParamUI()
        {
            K3StartupWizard wiz = (K3StartupWizard)ParentForm;
            ShowPresetParamUI(false);
            ShowOtherParamUI(false);
            ShowRatioParamUI(true);
            ParamTextBox.Visible = false;
            Unitlabel.Text = Kinetix3_Setup_Wizard.My.Resources.Resources.UnitStepDirctText;
            label.Text = Kinetix3_Setup_Wizard.My.Resources.Resources.OperatParaRatioText;
            int follower;
            int masterDerivedFromD;
            wiz.DeviceAccess.GetParameterValue(0, 301, out follower);
            wiz.DeviceAccess.GetParameterValue(0, 302, out masterDerivedFromD);
            // Each baseline is copied from the box after assignment, so the baseline equals
            // exactly what the box shows.
            MasterTb.Text = masterDerivedFromD.ToString();
            m_firstGearRatioStr = MasterTb.Text;
            FollowerTb.Text = follower.ToString();
            m_followerStr = FollowerTb.Text;
        }

        /// <summary>
        /// Puts the same unit text on all seven preset rows.
        /// </summary>
        private void UpdateUnitsUI(string unitName)
        {
            PresetUnit1.Text = unitName;
            PresetUnit2.Text = unitName;
            PresetUnit3.Text = unitName;
            PresetUnit4.Text = unitName;
            PresetUnit5.Text = unitName;
            PresetUnit6.Text = unitName;
            PresetUnit7.Text = unitName;
        }
        #endregion


        private void OperatingParamPage_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on every entry to the page, so shown values are read fresh from the device each
        /// time. Preset velocity mode inserts the extra preset page after this one, and the other
        /// listed modes remove it. A mode not listed in the switch leaves the controls as they
        /// were.
        /// </summary>
        private void OperatingParamPage_Enter(object sender, EventArgs e)
        {
            Title.Text = Kinetix3_Setup_Wizard.My.Resources.Resources.OpParamTitle;
            K3StartupWizard wiz = (K3StartupWizard)ParentForm;
            m_currentOpMode = wiz.OperatModePage.OperationMode;
            switch (m_currentOpMode)
            {
                case OperationMode.AnalogVelocityInput:
                    wiz.RemovePage(wiz.OpPresetParamePage);
                    UpdateAnalVelUI();
                    break;
                case OperationMode.AnalogCurrentInput:
                    wiz.RemovePage(wiz.OpPresetParamePage);
                    UpdateAnalCurUI();
                    break;
                case OperationMode.PresetVelocityOperation:
                    wiz.InsertPage(wiz.OpPresetParamePage, this, false);
                    UpdatePresetVelUI();
                    break;
                // Both step/direction modes, both step up/down modes and auxiliary encoder input
                // share the gear-ratio editor.
                case OperationMode.StepDirectionPos:
                case OperationMode.StepDirectionNeg:
                case OperationMode.StepUpDownPos:
                case OperationMode.StepUpDownNeg:
                case OperationMode.AuxiliaryEncoderInput:
                    wiz.RemovePage(wiz.OpPresetParamePage);
                    UpdateRatioParamUI();
                    break;                
            }
        }

        /// <summary>
        /// A nonzero return from SetParameterValue counts as failure, and the box is then put back
        /// to valueStr. valueStr is passed by ref but only read here.
        /// </summary>
        private bool WriteParamValue(int value, int address, ref string valueStr,
            TextBox paraTextBox)
        {
            if (((RADrvAPIForm)(K3StartupWizard)ParentForm).
                DeviceAccessObj.SetParameterValue(0, address, value) != 0)
            {
                paraTextBox.Text = valueStr;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same write without touching any control. Callers restore their own boxes on failure.
        /// </summary>
        private bool WriteParamValue(int value, int address)
        {
            if (((RADrvAPIForm)(K3StartupWizard)ParentForm).
                DeviceAccessObj.SetParameterValue(0, address, value) != 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Any parse exception, such as on empty, non-numeric or out-of-range text, becomes false.
        /// Because the exception comes before assignment, value keeps what the caller passed in.
        /// </summary>
        private bool ValidateInputIntValue(string valueStr, ref int value)
        {
            try
            {
                value = int.Parse(valueStr);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Float parse using the current culture. Any exception gives false and leaves value
        /// unchanged.
        /// </summary>
        private bool ValidateInputFloatValue(string valueStr, ref float value)
        {
            try
            {
                value = float.Parse(valueStr);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decimal parse, so multiplying by curScaleDiv afterwards is exact and has no binary
        /// rounding.
        /// </summary>
        private bool ValidateInputDecValue(string valueStr, ref decimal decValue)
        {
            try
            {
                decValue = decimal.Parse(valueStr);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Commits the analog velocity scale. Unchanged text is skipped. The input is converted to
        /// tenths, rounded and kept within 100 to 20000 raw, which is 10.0 to 2000.0 as typed.
        /// </summary>
        private void WriteVelocityScale()
        {
            float value = 0;
            int intValue = 0;
            if (ParamTextBox.Text == m_velScaleStr)
            {
                return;
            }
            if (!ValidateInputFloatValue(ParamTextBox.Text, ref value))
            {
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.IntFormatError, 
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ParamTextBox.Text = m_velScaleStr;
                return;
            }
            // Converts to device tenths, so typing "150" gives 1500.
            value = 10 * value;
            try
            {
                // Convert.ToInt32 rounds to the nearest integer. An overflow is clamped to the
                // matching int bound, so the range checks below still reject it with a message.
                intValue = Convert.ToInt32(value);
            }
            catch (OverflowException)
            {
                intValue = value < 0 ? int.MinValue : int.MaxValue;
            }
            if (intValue > 20000) 
            {
                // The limit in the message is in typed units: 20000 tenths is 2000.
                string str = 2000.ToString();
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.OutOfRangeHigher + str,
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                ParamTextBox.Text = m_velScaleStr;
                return;
            }
            if (intValue < 100)
            {
                // The message shows curScaleDiv, which is 10 in typed units and matches the
                // 100-tenths floor.
                string str = curScaleDiv.ToString();
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.OutOfRangeLower + str,
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                ParamTextBox.Text = m_velScaleStr;
                return;
            }
            // On failure, WriteParamValue has already restored the box. On success, the baseline
            // is rebuilt from the rounded value with default formatting, so "150" comes back as
            // "150".
            if (WriteParamValue(intValue, 200, ref m_velScaleStr, ParamTextBox))
            {
                m_velScaleStr = (intValue / 10f).ToString(); ;
                ParamTextBox.Text = m_velScaleStr;
            }
        }
        /// <summary>
        /// Commits the analog current scale to parameter 400, accepting 0 to 1000 tenths, which is
        /// 0.0 to 100.0 as typed.
        /// </summary>
        private void WriteCurrentScale()
        {
            decimal decValue = 0;
            if (ParamTextBox.Text == m_curScaleStr)
            {
                return;
            }
            if (!ValidateInputDecValue(ParamTextBox.Text, ref decValue))
            {
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.DecFormatError, 
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ParamTextBox.Text = m_curScaleStr;
                return;
            }
            int intScalue;
            try
            {
                // Rounds to the nearest tenth count. For example, "12.34" gives 123.4, and 123 is
                // written. Values beyond the int range are clamped and then rejected by the checks
                // below.
                intScalue = Convert.ToInt32(decValue * curScaleDiv);
            }
            catch (OverflowException)
            {
                intScalue = decValue < 0 ? int.MinValue : int.MaxValue;
            }
            if (intScalue > 1000)
            {
                string str = 100.ToString();
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.OutOfRangeHigher + str,
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                ParamTextBox.Text = m_curScaleStr;
                return;
            }
            if(intScalue < 0)
            {
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.OutOfRangeLower + " 0",
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                ParamTextBox.Text = m_curScaleStr;
                return;
            }
            if (WriteParamValue(intScalue, 400, ref m_curScaleStr, ParamTextBox))
            {
                // The baseline is formatted from the typed decimal with one decimal place, so
                // "12.34" is shown as "12.3".
                m_curScaleStr = decValue.ToString(curScaleFormat); ;
                ParamTextBox.Text = m_curScaleStr;
            }
        }

        /// <summary>
        /// Parses, range-checks and writes the master value to parameter 302. It has no
        /// unchanged-text check, so every call in a ratio mode writes a valid value even if it was
        /// not edited.
        /// </summary>
        private void WriteMasterParameter()
        {
            int masterParamValue = 0;
            if (!ValidateInputIntValue(MasterTb.Text, ref masterParamValue))
            {
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.RatioFormatError, 
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                MasterTb.Text = m_firstGearRatioStr;
                return;
            }
            // Both ratio terms must lie within 1 to 65535. Zero and negative values are rejected.
            if (masterParamValue > 65535 || masterParamValue < 1)
            {
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.RatioRangeText, 
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                MasterTb.Text = m_firstGearRatioStr;
                return;
            }
            if (!WriteParamValue(masterParamValue, 302))
            {
                MasterTb.Text = m_firstGearRatioStr;
                return;
            }
            // The baseline moves only after a successful write.
            m_firstGearRatioStr = MasterTb.Text;
        }
        /// <summary>
        /// Works like WriteMasterParameter, but for the follower in parameter 301.
        /// </summary>
        private void WriteFollowerParameter()
        {
            int followerParamValue = 0;
            if (!ValidateInputIntValue(FollowerTb.Text, ref followerParamValue))
            {
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.RatioFormatError,
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                FollowerTb.Text = m_followerStr;
                return;
            }
            if (followerParamValue > 65535 || followerParamValue < 1)
            {
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.RatioRangeText, 
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                FollowerTb.Text = m_followerStr;
                return;
            }
            if (!WriteParamValue(followerParamValue, 301))
            {
                FollowerTb.Text = m_followerStr;
                return;
            }
            m_followerStr = FollowerTb.Text;
        }
        /// <summary>
        /// Only the two analog modes commit ParamTextBox. In every other mode its events do
        /// nothing.
        /// </summary>
        private void ProcessOpParam()
        {
            switch (m_currentOpMode)
            {
                case OperationMode.AnalogVelocityInput:
                    WriteVelocityScale();
                    break;
                case OperationMode.AnalogCurrentInput:
                    WriteCurrentScale();
                    break;                
                default:
                    break;
            }
        }

        /// <summary>
        /// Master commits happen only in the ratio modes that UpdateRatioParamUI serves.
        /// </summary>
        private void ProcessMasterParam()
        {
            switch (m_currentOpMode)
            {                
                case OperationMode.StepDirectionPos:
                case OperationMode.StepDirectionNeg:
                case OperationMode.StepUpDownPos:
                case OperationMode.StepUpDownNeg:
                case OperationMode.AuxiliaryEncoderInput:
                    WriteMasterParameter();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Follower commits are limited to the same ratio modes.
        /// </summary>
        private void ProcessFollowerParam()
        {
            switch (m_currentOpMode)
            {
                case OperationMode.StepDirectionPos:
                case OperationMode.StepDirectionNeg:
                case OperationMode.StepUpDownPos:
                case OperationMode.StepUpDownNeg:
                case OperationMode.AuxiliaryEncoderInput:
                    WriteFollowerParameter();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Enter and Leave can both fire for one edit. After a write or a restore the text equals
        /// the baseline, so the second call returns early at the comparison.
        /// </summary>
        private void ParamTextBox_Leave(object sender, EventArgs e)
        {
            ProcessOpParam();
        }

        private void ParamTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Enter key commits. Other keys pass through untouched.
            if (e.KeyCode == Keys.Enter)
            {
                ProcessOpParam();
            }
        }
        #region Velocity Preset Page

        /// <summary>
        /// Converts typed display units to a raw register value with ratio = VelocityDiv / VelScale
        /// and limits it to -6000 to 6000 raw. It returns false, and so makes the caller restore
        /// the old text, on conversion overflow, on an unchanged raw value, on a range error or on
        /// a failed write.
        /// </summary>
        private bool WritePresetValue(int address, float value, ref int presetVelValue)
        {
            K3StartupWizard wiz = (K3StartupWizard)ParentForm;
            double ratio = wiz.ScaleUnitManager.VelocityDiv / wiz.ScaleUnitManager.VelScale;
            double writeValue = value * ratio;
            int presetVel = 0;
            try
            {
                // Rounds to the nearest integer. For example, with ratio 10, "150.06" gives
                // 1500.6, which becomes 1501. A value beyond the int range is caught and rejected
                // without a message.
                presetVel = Convert.ToInt32(writeValue); 
            }
            catch
            {
                return false;
            }
            // Input rounding to the stored raw value skips the write. For example, "150.04" gives
            // 1500, which equals the stored 1500, so the box reverts to "150.0".
            if (presetVelValue == presetVel)
            {
                return false;
            }
            if (presetVel > 6000)
            {
                // The limit is shown in display units. With ratio 10 the message shows 600.
                string str = (6000.0 / ratio).ToString();
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.OutOfRangeHigher + str, 
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (presetVel < -6000)
            {
                string str = (-6000.0 / ratio).ToString();
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.OutOfRangeLower + str,
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (!WriteParamValue(presetVel, address))
            {
                return false;
            }
            // The stored raw value changes only after the device accepts the write.
            presetVelValue = presetVel;
            return true;
        }
        /// <summary>
        /// Shared commit path for every preset row. The row's text and raw fields are passed by
        /// ref, so the page's own fields for that row are updated.
        /// </summary>
        private void ProcessPresetVel(TextBox presetValTextBox, ref string presetVelStr,
            int address, ref int presetVelValue)
        {
            if (presetValTextBox.Text == presetVelStr)
            {
                return;
            }
            float value = 0;
            try
            {
                // A failed parse shows the format warning and puts back the last good text.
                value = float.Parse(presetValTextBox.Text);
            }
            catch
            {
                MessageBox.Show(Kinetix3_Setup_Wizard.My.Resources.Resources.DecFormatError, 
                    Kinetix3_Setup_Wizard.My.Resources.Resources.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                presetValTextBox.Text = presetVelStr;
                return;
            }
            if (!WritePresetValue(address, value, ref presetVelValue))
            {
                presetValTextBox.Text = presetVelStr;
                return;
            }
            // The new text is formatted from the typed value, not the rounded raw value, using the
            // format set at the last read. For example, "150.06" shows as "150.1" with format
            // "0.0".
            presetVelStr = value.ToString(m_presetFormat);
            presetValTextBox.Text = presetVelStr;
        }

        /// <summary>
        /// Each row's Leave and Enter-key handlers pass that row's box, its fields and its
        /// register. Rows 1 to 7 map to 207 to 213, in the same order UpdatePresetVelUI reads them.
        /// </summary>
        private void PresetValue1_Leave(object sender, EventArgs e)
        {
            ProcessPresetVel(PresetValue1, ref m_presetVelStr1,
                207, ref m_presetVel1);
        }

        private void PresetValue1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ProcessPresetVel(PresetValue1, ref m_presetVelStr1,
                    207, ref m_presetVel1);
            }
        }

        private void PresetValue2_Leave(object sender, EventArgs e)
        {
            ProcessPresetVel(PresetValue2, ref m_presetVelStr2,
                208, ref m_presetVel2);
        }

        private void PresetValue2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ProcessPresetVel(PresetValue2, ref m_presetVelStr2,
                    208, ref m_presetVel2);
            }
        }

        private void PresetValue3_Leave(object sender, EventArgs e)
        {
            ProcessPresetVel(PresetValue3, ref m_presetVelStr3,
                209, ref m_presetVel3);
        }

        private void PresetValue3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ProcessPresetVel(PresetValue3, ref m_presetVelStr3,
                    209, ref m_presetVel3);
            }
        }

        private void PresetValue4_Leave(object sender, EventArgs e)
        {
            ProcessPresetVel(PresetValue4, ref m_presetVelStr4,
                210, ref m_presetVel4);
        }

        private void PresetValue4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ProcessPresetVel(PresetValue4, ref m_presetVelStr4,
                    210, ref m_presetVel4);
            }
        }

        private void PresetValue5_Leave(object sender, EventArgs e)
        {
            ProcessPresetVel(PresetValue5, ref m_presetVelStr5,
                211, ref m_presetVel5);
        }

        private void PresetValue5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ProcessPresetVel(PresetValue5, ref m_presetVelStr5,
                    211, ref m_presetVel5);
            }
        }

        private void PresetValue6_Leave(object sender, EventArgs e)
        {
            ProcessPresetVel(PresetValue6, ref m_presetVelStr6,
                212, ref m_presetVel6);
        }

        private void PresetValue6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ProcessPresetVel(PresetValue6, ref m_presetVelStr6,
                    212, ref m_presetVel6);
            }
        }

        private void PresetValue7_Leave(object sender, EventArgs e)
        {
            ProcessPresetVel(PresetValue7, ref m_presetVelStr7,
                213, ref m_presetVel7);
        }

        private void PresetValue7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ProcessPresetVel(PresetValue7, ref m_presetVelStr7,
                    213, ref m_presetVel7);
            }
        }

        #endregion

        /// <summary>
        /// The ratio boxes have no handlers of their own, so edits to them are committed only when
        /// focus leaves the whole page. Master is written first, then follower, and each is
        /// validated on its own, so a rejected master does not stop the follower write.
        /// </summary>
        private void OperatingParamPage_Leave(object sender, EventArgs e)
        {
            ProcessMasterParam();
            ProcessFollowerParam();
        }        
    }
}
#pragma warning restore 1591
