/*
 * Edits a drive's speed limits, ramp times, ramp shape and reverse-direction settings through
 * parameter-bound controls. The constructor collects the writable controls into RampRateControls,
 * and ApplyChanges and the change lists work through them in that order. OnLoad sets tooltips from
 * cached parameter names, then subscribes to cached parameter 45 so it can bound the max and
 * reverse speed boxes. The ramp shape combo and the S-curve check box mirror each other; they
 * switch the picture tab and recompute the read-only actual time boxes. The direction mode combo,
 * the reverse check box and the direction method combo are kept in step the same way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PFDCStartupWizard.PFDC_RampRates_Page
{
    public class PFDC_RampRates_Page : PFDC_WizardPage
    {
        /// <summary>
        /// Only controls in this array are written or reported as changes, and ApplyChanges writes
        /// them in this order. The check boxes and the direction method combo are not included;
        /// they take effect only by setting the parameter combos that are.
        /// </summary>
        protected IParameterControl[] RampRateControls;
        #region "Windows Form Designer generated code "
        public PFDC_RampRates_Page() : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // Built after InitializeComponent, because the control fields are null until it runs.
            RampRateControls = new IParameterControl[] {RampShapeComboBox, maxspeedTextBox, minspeedTextBox,
                acceltime1TextBox, accelScurveTextBox, deceltime1TextBox, decelScurveTextBox, ParamDirectionModeComboBox, revspeedTextBox };

            // Gives the combo a starting selection. Its handler writes to
            // ParamDirectionModeComboBox only while WizardPageLoaded is true.
            directionmethodComboBox.SelectedIndex = 0;
        }
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            //Exit this function if the control is in Design Mode
            if (DesignMode)
            {
                // Returning here also skips the parameter 45 subscription and the first bounds
                // update at the end of this method.
                return;
            }

            //set up tooltips
            int iParamNum = RampShapeComboBox.ParameterNumber;
            // Tooltips take the form "[P<number> - <name>]", with the name read from the cached
            // parameter on port 0. For example, ParameterNumber 18 gives "[P18 - <name>]". The
            // check box shows the combo's parameter because it only mirrors that combo.
            Wizard.WizardToolTip.SetToolTip(EnableSCurveCheckBox, "[P" + iParamNum.ToString() + " - " + Wizard.GetCachedParameter(0, iParamNum).pi.strName + "]");

            iParamNum = maxspeedTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(maxspeedLabel, "[P" + iParamNum.ToString() + " - " + Wizard.GetCachedParameter(0, iParamNum).pi.strName + "]");

            iParamNum = minspeedTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(minspeedLabel, "[P" + iParamNum.ToString() + " - " + Wizard.GetCachedParameter(0, iParamNum).pi.strName + "]");

            iParamNum = acceltime1TextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(acceltime1Label, "[P" + iParamNum.ToString() + " - " + Wizard.GetCachedParameter(0, iParamNum).pi.strName + "]");

            iParamNum = deceltime1TextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(deceltime1Label, "[P" + iParamNum.ToString() + " - " + Wizard.GetCachedParameter(0, iParamNum).pi.strName + "]");

            iParamNum = accelScurveTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(accelScurveLabel, "[P" + iParamNum.ToString() + " - " + Wizard.GetCachedParameter(0, iParamNum).pi.strName + "]");

            iParamNum = decelScurveTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(decelScurveLabel, "[P" + iParamNum.ToString() + " - " + Wizard.GetCachedParameter(0, iParamNum).pi.strName + "]");

            // The actual time boxes are not parameters, so they get fixed resource text instead of
            // a parameter name.
            string ActualAccelString = My.Resources.PFDC_RampRates_Page2.ActualAccelTime;
            Wizard.WizardToolTip.SetToolTip(acceltime2Label, ActualAccelString);
            Wizard.WizardToolTip.SetToolTip(acceltime2TextBox, ActualAccelString);

            string ActualDecelString = My.Resources.PFDC_RampRates_Page2.ActualDecelTime;
            Wizard.WizardToolTip.SetToolTip(deceltime2Label, ActualDecelString);
            Wizard.WizardToolTip.SetToolTip(deceltime2TextBox, ActualDecelString);

            iParamNum = ParamDirectionModeComboBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(revoperationCheckBox, "[P" + iParamNum.ToString() + " - " + Wizard.GetCachedParameter(0, iParamNum).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(directionmethodLabel, "[P" + iParamNum.ToString() + " - " + Wizard.GetCachedParameter(0, iParamNum).pi.strName + "]");
            // The method combo's tooltip is a resource format filled with the parameter number,
            // followed by a second line of resource text.
            Wizard.WizardToolTip.SetToolTip(directionmethodComboBox, string.Format(My.Resources.PFDC_RampRates_Page2.CheckBoxTip,iParamNum) + Environment.NewLine + My.Resources.PFDC_RampRates_Page2.ClickForChoices);

            iParamNum = revspeedTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(revspeedLabel, "[P" + iParamNum.ToString() + " - " + Wizard.GetCachedParameter(0, iParamNum).pi.strName + "]");

            // From here on, a change to parameter 45 re-bounds both speed boxes. The direct call
            // applies the bounds once now; the handler ignores its arguments, so passing null is
            // allowed.
            Wizard.GetCachedParameter(0, 45).ParameterValue_IDChangeEvent += MaxRefSpeed_ValueChanged;
            MaxRefSpeed_ValueChanged(null, null);
        }

        /// <summary>
        /// Each speed box keeps its own parameter's engineering minimum, but its maximum becomes
        /// the current value of parameter 45. OverrideParameterBounds makes the box use these user
        /// bounds, and IsLegal then revalidates the text already in the box against them.
        /// </summary>
        private void MaxRefSpeed_ValueChanged(Object sender, ParameterValue_IDChangeEventArgs e)
        {
            maxspeedTextBox.UserEngMinValue = Wizard.GetCachedParameter(maxspeedTextBox.ParameterID).piEng.strEngMinValue;
            maxspeedTextBox.UserEngMaxValue = Wizard.GetCachedParameter(0, 45).Value;
            maxspeedTextBox.OverrideParameterBounds = true;
            maxspeedTextBox.IsLegal();
            revspeedTextBox.UserEngMinValue = Wizard.GetCachedParameter(revspeedTextBox.ParameterID).piEng.strEngMinValue;
            revspeedTextBox.UserEngMaxValue = Wizard.GetCachedParameter(0, 45).Value;
            revspeedTextBox.OverrideParameterBounds = true;
            revspeedTextBox.IsLegal();
        }
        #region Overrides

        public override void OnPageShow()
        {
            // Because InitializeComponent sets SizeMode to Fixed, a 1-pixel item size collapses
            // the tab headers. The user then cannot pick a tab, and only UpdateMainImage switches
            // pages.
            if (!DesignMode) { RampShapeTab.ItemSize = new System.Drawing.Size(0, 1); }
            base.OnPageShow();
        }

        private void RampShapeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Control[] cSCurveControls = new Control[] { accelScurveLabel, accelScurveTextBox, accelScurveUnitsLabel,
                decelScurveLabel, decelScurveTextBox, decelScurveUnitsLabel };
            bool EnabledState = false;

            // The S-curve time controls are enabled only for enum 1. Any other value, including
            // the designer's initial -1, disables them.
            if (RampShapeComboBox.SelectedEnum == 1)
            {
                EnabledState = true;
            }

            foreach (Control cControl in cSCurveControls)
            {
                cControl.Enabled = EnabledState;
            }

            UpdateMainImage();

            // Changing the shape changes whether the S-curve time is added, so both actual times
            // are recomputed.
            UpdateAct_DefTime(acceltime2TextBox, acceltime1TextBox, accelScurveTextBox);
            UpdateAct_DefTime(deceltime2TextBox, deceltime1TextBox, decelScurveTextBox);

            // The value is set only when it differs. The check box handler then finds the two
            // already equal and does nothing, so the pair never loops.
            if (EnableSCurveCheckBox.Checked != (RampShapeComboBox.SelectedEnum == 1))
            {
                EnableSCurveCheckBox.Checked = (RampShapeComboBox.SelectedEnum == 1);
            }
        }

        private void EnableSCurveCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (EnableSCurveCheckBox.Checked != (RampShapeComboBox.SelectedEnum == 1))
            {
                // Setting SelectedEnum raises the combo's handler, which does the enabling, the
                // image switch and the recalculation.
                RampShapeComboBox.SelectedEnum = (EnableSCurveCheckBox.Checked ? 1 : 0);
            }
        }

        protected void UpdateMainImage()
        {
            //Exit if combobox wasn't in S-Curve
            if (RampShapeComboBox.SelectedEnum != 1)
            {
                // Page 0 is shown for every shape other than enum 1; page 1 is shown for enum 1.
                RampShapeTab.SelectedIndex = 0;
                return;
            }

            RampShapeTab.SelectedIndex = 1;
        }

        /// <summary>
        /// Shared by the defined, S-curve and read-only actual accel boxes. Writing the actual box
        /// re-enters here, but the result depends only on the other two boxes, so the re-entry
        /// produces the same text.
        /// </summary>
        private void AccelTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateAct_DefTime(acceltime2TextBox, acceltime1TextBox, accelScurveTextBox);
        }

        private void DecelTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateAct_DefTime(deceltime2TextBox, deceltime1TextBox, decelScurveTextBox);
        }

        /// <summary>
        /// Text that does not parse counts as 1. The actual time is the defined time, plus the
        /// S-curve time when the shape enum is 1. It is shown with the S-curve parameter's decimal
        /// digits. Example: defined 10, S-curve empty, shape 1 gives 10 + 1 = 11, which is shown as
        /// "11.00" with two digits.
        /// </summary>
        protected void UpdateAct_DefTime(TextBox Actual, ParameterTextBox Defined, ParameterTextBox SCurve)
        {
            double dDefinedRate;
            if (!double.TryParse(Defined.Text, out dDefinedRate))
            {
                dDefinedRate = 1;
            }

            double dScurveRate;
            if (!double.TryParse(SCurve.Text, out dScurveRate))
            {
                dScurveRate = 1;
            }

            double dActualRate;

            if (RampShapeComboBox.SelectedEnum == 1)
            {
                dActualRate = dDefinedRate + dScurveRate;
            }
            else
            {
                dActualRate = dDefinedRate;
            }

            structParameterDescriptorAttributes tempPDA;
            // Reads the S-curve parameter on the inherited portNumber, although the tooltips use
            // port 0.
            Wizard.GetCachedParameter(portNumber, SCurve.ParameterNumber).GetDescriptorAttributes(out tempPDA);
            Actual.Text = dActualRate.ToString("F" + tempPDA.nParameterDecimalDigits.ToString());
        }

        public override WriteResult ApplyChanges()
        {
            WriteResult MyWriteResult = new WriteResult();

            foreach (IParameterControl cControl in RampRateControls)
            {
                // Results accumulate through WriteResult's + operator. On the first major error
                // the method returns at once, so later controls in the array are not written.
                MyWriteResult = MyWriteResult + cControl.WriteToParameter();
                if (MyWriteResult.HasMajorErrors) { return MyWriteResult; }
            }

            if (!MyWriteResult.HasAnyErrors)
            {
                // Dirty is cleared only when no control reported any error, minor ones included.
                Dirty = false;
            }

            return MyWriteResult;
        }

        public override ArrayList GetPendingChanges()
        {
            // Concatenates each control's list in array order. The result is empty when no control
            // has a pending change.
            ArrayList MyArrayList = new ArrayList();

            foreach (IParameterControl cControl in RampRateControls)
            {
                MyArrayList.AddRange(cControl.GetPendingChanges());
            }

            return MyArrayList;
        }

        public override ArrayList GetAppliedChanges()
        {
            ArrayList MyArrayList = new ArrayList();

            foreach (IParameterControl cControl in RampRateControls)
            {
                MyArrayList.AddRange(cControl.GetAppliedChanges());
            }

            return MyArrayList;
        }

        private void revoperationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored until WizardPageLoaded, so initial or designer state changes do not rewrite
            // the mode.
            if (WizardPageLoaded)
            {
                if (revoperationCheckBox.Checked)
                {
                    // When checked, the mode becomes the method combo's index (0 or 1). When
                    // unchecked, it becomes 2. The mode combo's handler then brings the other
                    // controls into line.
                    ParamDirectionModeComboBox.SelectedEnum = directionmethodComboBox.SelectedIndex;
                }
                else
                {
                    if (ParamDirectionModeComboBox.SelectedEnum != 2)
                    {
                        ParamDirectionModeComboBox.SelectedEnum = 2;
                    }
                }
            }
        }

        private void directionmethodComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guarded on inequality so the echo from ParamDirModeComboBox_SelectedIndexChanged
            // setting this combo writes nothing again.
            if (WizardPageLoaded && ParamDirectionModeComboBox.SelectedEnum != directionmethodComboBox.SelectedIndex)
            {
                ParamDirectionModeComboBox.SelectedEnum = directionmethodComboBox.SelectedIndex;
            }
        }

        private void ParamDirModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mode 2 disables and unchecks the reverse controls; modes 0 and 1 enable and check
            // them and align the method combo with the mode. Any other value, such as -1, changes
            // nothing.
            switch (ParamDirectionModeComboBox.SelectedEnum)
            {
                case 2:
                    EnableReverse(false);
                    if (revoperationCheckBox.Checked)
                    {
                        revoperationCheckBox.Checked = false;
                        // The check box handler raised by the line above has already run by this
                        // point; it sees mode 2 and leaves it alone.
                        return;
                    }

                    break;

                case 0:
                    EnableReverse(true);
                    if (!revoperationCheckBox.Checked)
                    {
                        revoperationCheckBox.Checked = true;
                    }

                    if (directionmethodComboBox.SelectedIndex != 0)
                    {
                        directionmethodComboBox.SelectedIndex = 0;
                        return;
                    }

                    break;

                case 1:
                    EnableReverse(true);
                    if (!revoperationCheckBox.Checked)
                    {
                        revoperationCheckBox.Checked = true;
                    }

                    if (directionmethodComboBox.SelectedIndex != 1)
                    {
                        directionmethodComboBox.SelectedIndex = 1;
                    }

                    break;
            }
        }

        /// <summary>
        /// Keeps the method and reverse speed controls enabled or disabled as one group.
        /// </summary>
        private void EnableReverse(bool bEnable)
        {
            directionmethodLabel.Enabled = bEnable;
            directionmethodComboBox.Enabled = bEnable;
            revspeedLabel.Enabled = bEnable;
            revspeedTextBox.Enabled = bEnable;
            revspeedLabel2.Enabled = bEnable;
        }
        #endregion //Overrides

        //UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the designer component container; base cleanup runs
            // in both cases.
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated. It binds each parameter control to its parameter number on port 0
        /// and wires the text and selection handlers above, including on the read-only actual time
        /// boxes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_RampRates_Page));
            this.decelScurveTextBox = new RADrvWizardControls.ParameterTextBox();
            this.accelScurveTextBox = new RADrvWizardControls.ParameterTextBox();
            this.maxspeedLabel2 = new System.Windows.Forms.Label();
            this.deceltime2Label = new System.Windows.Forms.Label();
            this.deceltime1Label = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.deceltime2TextBox = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.acceltime2TextBox = new System.Windows.Forms.TextBox();
            this.acceltime2Label = new System.Windows.Forms.Label();
            this.acceltime1Label = new System.Windows.Forms.Label();
            this.minspeedLabel2 = new System.Windows.Forms.Label();
            this.minspeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.maxspeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.minspeedLabel = new System.Windows.Forms.Label();
            this.maxspeedLabel = new System.Windows.Forms.Label();
            this.acceltime1Label2 = new System.Windows.Forms.Label();
            this.deceltime1Label2 = new System.Windows.Forms.Label();
            this.deceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
            this.acceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rampPicture = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.RampShapeTab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.decelScurveUnitsLabel = new System.Windows.Forms.Label();
            this.decelScurveLabel = new System.Windows.Forms.Label();
            this.accelScurveLabel = new System.Windows.Forms.Label();
            this.accelScurveUnitsLabel = new System.Windows.Forms.Label();
            this.RampShapeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.EnableSCurveCheckBox = new System.Windows.Forms.CheckBox();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.revoperationCheckBox = new System.Windows.Forms.CheckBox();
            this.directionmethodComboBox = new System.Windows.Forms.ComboBox();
            this.revspeedLabel2 = new System.Windows.Forms.Label();
            this.revspeedLabel = new System.Windows.Forms.Label();
            this.revspeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.directionmethodLabel = new System.Windows.Forms.Label();
            this.ParamDirectionModeComboBox = new RADrvWizardControls.ParameterComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.rampPicture)).BeginInit();
            this.RampShapeTab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // decelScurveTextBox
            // 
            this.decelScurveTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.decelScurveTextBox, "decelScurveTextBox");
            this.decelScurveTextBox.Name = "decelScurveTextBox";
            this.decelScurveTextBox.OverrideParameterBounds = false;
            this.decelScurveTextBox.ParameterNumber = 666;
            this.decelScurveTextBox.PortNumber = 0;
            this.decelScurveTextBox.UserEngMaxValue = "0";
            this.decelScurveTextBox.UserEngMinValue = "0";
            this.decelScurveTextBox.UserInternalMaxValue = 0;
            this.decelScurveTextBox.UserInternalMinValue = 0;
            this.decelScurveTextBox.TextChanged += new System.EventHandler(this.DecelTextBox_TextChanged);
            // 
            // accelScurveTextBox
            // 
            this.accelScurveTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.accelScurveTextBox, "accelScurveTextBox");
            this.accelScurveTextBox.Name = "accelScurveTextBox";
            this.accelScurveTextBox.OverrideParameterBounds = false;
            this.accelScurveTextBox.ParameterNumber = 665;
            this.accelScurveTextBox.PortNumber = 0;
            this.accelScurveTextBox.UserEngMaxValue = "0";
            this.accelScurveTextBox.UserEngMinValue = "0";
            this.accelScurveTextBox.UserInternalMaxValue = 0;
            this.accelScurveTextBox.UserInternalMinValue = 0;
            this.accelScurveTextBox.TextChanged += new System.EventHandler(this.AccelTextBox_TextChanged);
            // 
            // maxspeedLabel2
            // 
            resources.ApplyResources(this.maxspeedLabel2, "maxspeedLabel2");
            this.maxspeedLabel2.Name = "maxspeedLabel2";
            // 
            // deceltime2Label
            // 
            this.deceltime2Label.BackColor = System.Drawing.Color.Transparent;
            this.deceltime2Label.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.deceltime2Label, "deceltime2Label");
            this.deceltime2Label.Name = "deceltime2Label";
            // 
            // deceltime1Label
            // 
            this.deceltime1Label.BackColor = System.Drawing.Color.Transparent;
            this.deceltime1Label.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.deceltime1Label, "deceltime1Label");
            this.deceltime1Label.Name = "deceltime1Label";
            // 
            // Label4
            // 
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Name = "Label4";
            // 
            // deceltime2TextBox
            // 
            resources.ApplyResources(this.deceltime2TextBox, "deceltime2TextBox");
            this.deceltime2TextBox.Name = "deceltime2TextBox";
            this.deceltime2TextBox.ReadOnly = true;
            this.deceltime2TextBox.TextChanged += new System.EventHandler(this.DecelTextBox_TextChanged);
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // acceltime2TextBox
            // 
            resources.ApplyResources(this.acceltime2TextBox, "acceltime2TextBox");
            this.acceltime2TextBox.Name = "acceltime2TextBox";
            this.acceltime2TextBox.ReadOnly = true;
            this.acceltime2TextBox.TextChanged += new System.EventHandler(this.AccelTextBox_TextChanged);
            // 
            // acceltime2Label
            // 
            this.acceltime2Label.BackColor = System.Drawing.Color.Transparent;
            this.acceltime2Label.ForeColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.acceltime2Label, "acceltime2Label");
            this.acceltime2Label.Name = "acceltime2Label";
            // 
            // acceltime1Label
            // 
            this.acceltime1Label.BackColor = System.Drawing.Color.Transparent;
            this.acceltime1Label.ForeColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.acceltime1Label, "acceltime1Label");
            this.acceltime1Label.Name = "acceltime1Label";
            // 
            // minspeedLabel2
            // 
            resources.ApplyResources(this.minspeedLabel2, "minspeedLabel2");
            this.minspeedLabel2.Name = "minspeedLabel2";
            // 
            // minspeedTextBox
            // 
            this.minspeedTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.minspeedTextBox, "minspeedTextBox");
            this.minspeedTextBox.Name = "minspeedTextBox";
            this.minspeedTextBox.OverrideParameterBounds = false;
            this.minspeedTextBox.ParameterNumber = 1;
            this.minspeedTextBox.PortNumber = 0;
            this.minspeedTextBox.UserEngMaxValue = "0";
            this.minspeedTextBox.UserEngMinValue = "0";
            this.minspeedTextBox.UserInternalMaxValue = 0;
            this.minspeedTextBox.UserInternalMinValue = 0;
            // 
            // maxspeedTextBox
            // 
            this.maxspeedTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.maxspeedTextBox, "maxspeedTextBox");
            this.maxspeedTextBox.Name = "maxspeedTextBox";
            this.maxspeedTextBox.OverrideParameterBounds = false;
            this.maxspeedTextBox.ParameterNumber = 2;
            this.maxspeedTextBox.PortNumber = 0;
            this.maxspeedTextBox.UserEngMaxValue = "0";
            this.maxspeedTextBox.UserEngMinValue = "0";
            this.maxspeedTextBox.UserInternalMaxValue = 0;
            this.maxspeedTextBox.UserInternalMinValue = 0;
            // 
            // minspeedLabel
            // 
            resources.ApplyResources(this.minspeedLabel, "minspeedLabel");
            this.minspeedLabel.Name = "minspeedLabel";
            // 
            // maxspeedLabel
            // 
            this.maxspeedLabel.ForeColor = System.Drawing.Color.MediumBlue;
            resources.ApplyResources(this.maxspeedLabel, "maxspeedLabel");
            this.maxspeedLabel.Name = "maxspeedLabel";
            // 
            // acceltime1Label2
            // 
            resources.ApplyResources(this.acceltime1Label2, "acceltime1Label2");
            this.acceltime1Label2.Name = "acceltime1Label2";
            // 
            // deceltime1Label2
            // 
            resources.ApplyResources(this.deceltime1Label2, "deceltime1Label2");
            this.deceltime1Label2.Name = "deceltime1Label2";
            // 
            // deceltime1TextBox
            // 
            this.deceltime1TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.deceltime1TextBox, "deceltime1TextBox");
            this.deceltime1TextBox.Name = "deceltime1TextBox";
            this.deceltime1TextBox.OverrideParameterBounds = false;
            this.deceltime1TextBox.ParameterNumber = 662;
            this.deceltime1TextBox.PortNumber = 0;
            this.deceltime1TextBox.UserEngMaxValue = "0";
            this.deceltime1TextBox.UserEngMinValue = "0";
            this.deceltime1TextBox.UserInternalMaxValue = 0;
            this.deceltime1TextBox.UserInternalMinValue = 0;
            this.deceltime1TextBox.TextChanged += new System.EventHandler(this.DecelTextBox_TextChanged);
            // 
            // acceltime1TextBox
            // 
            this.acceltime1TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.acceltime1TextBox, "acceltime1TextBox");
            this.acceltime1TextBox.Name = "acceltime1TextBox";
            this.acceltime1TextBox.OverrideParameterBounds = false;
            this.acceltime1TextBox.ParameterNumber = 660;
            this.acceltime1TextBox.PortNumber = 0;
            this.acceltime1TextBox.UserEngMaxValue = "0";
            this.acceltime1TextBox.UserEngMinValue = "0";
            this.acceltime1TextBox.UserInternalMaxValue = 0;
            this.acceltime1TextBox.UserInternalMinValue = 0;
            this.acceltime1TextBox.TextChanged += new System.EventHandler(this.AccelTextBox_TextChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // rampPicture
            // 
            resources.ApplyResources(this.rampPicture, "rampPicture");
            this.rampPicture.Name = "rampPicture";
            this.rampPicture.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // RampShapeTab
            // 
            resources.ApplyResources(this.RampShapeTab, "RampShapeTab");
            this.RampShapeTab.Controls.Add(this.tabPage1);
            this.RampShapeTab.Controls.Add(this.tabPage4);
            this.RampShapeTab.Name = "RampShapeTab";
            this.RampShapeTab.SelectedIndex = 0;
            this.RampShapeTab.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.RampShapeTab.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.rampPicture);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // decelScurveUnitsLabel
            // 
            resources.ApplyResources(this.decelScurveUnitsLabel, "decelScurveUnitsLabel");
            this.decelScurveUnitsLabel.Name = "decelScurveUnitsLabel";
            // 
            // decelScurveLabel
            // 
            this.decelScurveLabel.BackColor = System.Drawing.Color.Transparent;
            this.decelScurveLabel.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.decelScurveLabel, "decelScurveLabel");
            this.decelScurveLabel.Name = "decelScurveLabel";
            // 
            // accelScurveLabel
            // 
            this.accelScurveLabel.BackColor = System.Drawing.Color.Transparent;
            this.accelScurveLabel.ForeColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.accelScurveLabel, "accelScurveLabel");
            this.accelScurveLabel.Name = "accelScurveLabel";
            // 
            // accelScurveUnitsLabel
            // 
            resources.ApplyResources(this.accelScurveUnitsLabel, "accelScurveUnitsLabel");
            this.accelScurveUnitsLabel.Name = "accelScurveUnitsLabel";
            // 
            // RampShapeComboBox
            // 
            this.RampShapeComboBox.AllowReserved = false;
            this.RampShapeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RampShapeComboBox.FormattingEnabled = true;
            this.RampShapeComboBox.HideReserved = true;
            this.RampShapeComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.RampShapeComboBox, "RampShapeComboBox");
            this.RampShapeComboBox.Name = "RampShapeComboBox";
            this.RampShapeComboBox.ParameterNumber = 18;
            this.RampShapeComboBox.PortNumber = 0;
            this.RampShapeComboBox.SelectedEnum = -1;
            this.RampShapeComboBox.SelectedIndexChanged += new System.EventHandler(this.RampShapeComboBox_SelectedIndexChanged);
            // 
            // EnableSCurveCheckBox
            // 
            resources.ApplyResources(this.EnableSCurveCheckBox, "EnableSCurveCheckBox");
            this.EnableSCurveCheckBox.Name = "EnableSCurveCheckBox";
            this.EnableSCurveCheckBox.UseVisualStyleBackColor = true;
            this.EnableSCurveCheckBox.CheckedChanged += new System.EventHandler(this.EnableSCurveCheckBox_CheckedChanged);
            // 
            // GroupBox2
            // 
            resources.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            // 
            // revoperationCheckBox
            // 
            resources.ApplyResources(this.revoperationCheckBox, "revoperationCheckBox");
            this.revoperationCheckBox.Name = "revoperationCheckBox";
            this.revoperationCheckBox.CheckedChanged += new System.EventHandler(this.revoperationCheckBox_CheckedChanged);
            // 
            // directionmethodComboBox
            // 
            this.directionmethodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.directionmethodComboBox.Items.AddRange(new object[] {
            resources.GetString("directionmethodComboBox.Items"),
            resources.GetString("directionmethodComboBox.Items1")});
            resources.ApplyResources(this.directionmethodComboBox, "directionmethodComboBox");
            this.directionmethodComboBox.Name = "directionmethodComboBox";
            this.directionmethodComboBox.SelectedIndexChanged += new System.EventHandler(this.directionmethodComboBox_SelectedIndexChanged);
            // 
            // revspeedLabel2
            // 
            resources.ApplyResources(this.revspeedLabel2, "revspeedLabel2");
            this.revspeedLabel2.Name = "revspeedLabel2";
            // 
            // revspeedLabel
            // 
            resources.ApplyResources(this.revspeedLabel, "revspeedLabel");
            this.revspeedLabel.Name = "revspeedLabel";
            // 
            // revspeedTextBox
            // 
            this.revspeedTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.revspeedTextBox, "revspeedTextBox");
            this.revspeedTextBox.Name = "revspeedTextBox";
            this.revspeedTextBox.OverrideParameterBounds = false;
            this.revspeedTextBox.ParameterNumber = 4;
            this.revspeedTextBox.PortNumber = 0;
            this.revspeedTextBox.UserEngMaxValue = "0";
            this.revspeedTextBox.UserEngMinValue = "0";
            this.revspeedTextBox.UserInternalMaxValue = 0;
            this.revspeedTextBox.UserInternalMinValue = 0;
            // 
            // directionmethodLabel
            // 
            resources.ApplyResources(this.directionmethodLabel, "directionmethodLabel");
            this.directionmethodLabel.Name = "directionmethodLabel";
            // 
            // ParamDirectionModeComboBox
            // 
            this.ParamDirectionModeComboBox.AllowReserved = false;
            this.ParamDirectionModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ParamDirectionModeComboBox.FormattingEnabled = true;
            this.ParamDirectionModeComboBox.HideReserved = true;
            this.ParamDirectionModeComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.ParamDirectionModeComboBox, "ParamDirectionModeComboBox");
            this.ParamDirectionModeComboBox.Name = "ParamDirectionModeComboBox";
            this.ParamDirectionModeComboBox.ParameterNumber = 1322;
            this.ParamDirectionModeComboBox.PortNumber = 0;
            this.ParamDirectionModeComboBox.SelectedEnum = -1;
            this.ParamDirectionModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ParamDirModeComboBox_SelectedIndexChanged);
            // 
            // PFDC_RampRates_Page
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GroupBox2);
            this.Controls.Add(this.revoperationCheckBox);
            this.Controls.Add(this.directionmethodComboBox);
            this.Controls.Add(this.revspeedLabel2);
            this.Controls.Add(this.revspeedLabel);
            this.Controls.Add(this.revspeedTextBox);
            this.Controls.Add(this.directionmethodLabel);
            this.Controls.Add(this.EnableSCurveCheckBox);
            this.Controls.Add(this.ParamDirectionModeComboBox);
            this.Controls.Add(this.RampShapeComboBox);
            this.Controls.Add(this.RampShapeTab);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.maxspeedLabel2);
            this.Controls.Add(this.decelScurveLabel);
            this.Controls.Add(this.deceltime2Label);
            this.Controls.Add(this.decelScurveUnitsLabel);
            this.Controls.Add(this.deceltime1Label);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.deceltime2TextBox);
            this.Controls.Add(this.accelScurveUnitsLabel);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.acceltime2TextBox);
            this.Controls.Add(this.accelScurveLabel);
            this.Controls.Add(this.acceltime2Label);
            this.Controls.Add(this.acceltime1Label);
            this.Controls.Add(this.minspeedLabel2);
            this.Controls.Add(this.minspeedTextBox);
            this.Controls.Add(this.maxspeedTextBox);
            this.Controls.Add(this.minspeedLabel);
            this.Controls.Add(this.maxspeedLabel);
            this.Controls.Add(this.acceltime1Label2);
            this.Controls.Add(this.deceltime1Label2);
            this.Controls.Add(this.deceltime1TextBox);
            this.Controls.Add(this.acceltime1TextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.decelScurveTextBox);
            this.Controls.Add(this.accelScurveTextBox);
            this.Name = "PFDC_RampRates_Page";
            ((System.ComponentModel.ISupportInitialize)(this.rampPicture)).EndInit();
            this.RampShapeTab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private RADrvWizardControls.ParameterTextBox decelScurveTextBox;
        private RADrvWizardControls.ParameterTextBox accelScurveTextBox;
        protected System.Windows.Forms.Label maxspeedLabel2;
        protected System.Windows.Forms.Label deceltime2Label;
        protected System.Windows.Forms.Label deceltime1Label;
        protected System.Windows.Forms.Label Label4;
        protected System.Windows.Forms.TextBox deceltime2TextBox;
        protected System.Windows.Forms.Label Label3;
        protected System.Windows.Forms.TextBox acceltime2TextBox;
        protected System.Windows.Forms.Label acceltime2Label;
        protected System.Windows.Forms.Label acceltime1Label;
        protected System.Windows.Forms.Label minspeedLabel2;
        protected RADrvWizardControls.ParameterTextBox minspeedTextBox;
        protected RADrvWizardControls.ParameterTextBox maxspeedTextBox;
        protected System.Windows.Forms.Label minspeedLabel;
        protected System.Windows.Forms.Label maxspeedLabel;
        protected System.Windows.Forms.Label acceltime1Label2;
        protected System.Windows.Forms.Label deceltime1Label2;
        protected RADrvWizardControls.ParameterTextBox deceltime1TextBox;
        protected RADrvWizardControls.ParameterTextBox acceltime1TextBox;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.PictureBox rampPicture;
        internal System.Windows.Forms.Label label5;
        /// <summary>
        /// Page 1 holds pictureBox1 and page 0 holds rampPicture; UpdateMainImage selects between
        /// them.
        /// </summary>
        private System.Windows.Forms.TabControl RampShapeTab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage4;
        protected System.Windows.Forms.PictureBox pictureBox1;
        protected System.Windows.Forms.Label decelScurveUnitsLabel;
        protected System.Windows.Forms.Label decelScurveLabel;
        protected System.Windows.Forms.Label accelScurveLabel;
        protected System.Windows.Forms.Label accelScurveUnitsLabel;
        private RADrvWizardControls.ParameterComboBox RampShapeComboBox;
        private System.Windows.Forms.CheckBox EnableSCurveCheckBox;
        protected System.Windows.Forms.GroupBox GroupBox2;
        protected System.Windows.Forms.CheckBox revoperationCheckBox;
        protected System.Windows.Forms.ComboBox directionmethodComboBox;
        protected System.Windows.Forms.Label revspeedLabel2;
        protected System.Windows.Forms.Label revspeedLabel;
        protected RADrvWizardControls.ParameterTextBox revspeedTextBox;
        protected System.Windows.Forms.Label directionmethodLabel;
        private RADrvWizardControls.ParameterComboBox ParamDirectionModeComboBox;
        private System.ComponentModel.IContainer components;
    }
}
