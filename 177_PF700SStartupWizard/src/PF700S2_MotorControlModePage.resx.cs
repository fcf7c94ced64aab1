/*
 * Wizard page that picks the motor control mode stored in parameter 485 on port 0 and rebuilds the
 * wizard's later pages to fit it. The radio buttons only set the combo box index (0, 2 or 3); the
 * combo box's change handler does the real work. That handler applies the change and rebuilds the
 * pages. If the drive is online and bit 18 of parameter 156 is set, it then asks the user or runs
 * the flash dialog, depending on the client application type. If the user declines, it falls back
 * to the index saved in p485ComboBoxOldSelection. UpdateCheckBoxes keeps the radio buttons in step
 * with the combo box and with bit 11 of parameter 147.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF700S_StartupWizard
{
    /// <summary>
    /// Summary description for PF700S2_MotorControlModePage.
    /// </summary>
    public class PF700S2_MotorControlModePage : WizardPage
    {
        protected System.Windows.Forms.Label PageDescriptionLabel;

        protected System.Windows.Forms.RadioButton foc1RadioButton;
        protected System.Windows.Forms.RadioButton pmRadioButton;
        protected System.Windows.Forms.RadioButton voltsPerHzRadioButton;
        /// <summary>
        /// Bound to parameter 485 on port 0; its SelectedIndex is the single value that decides
        /// both the checked radio button and the page set.
        /// </summary>
        protected RADrvWizardControls.ParameterComboBox p485ComboBox;
        /// <summary>
        /// Bound to bit 11 of parameter 147; on this page it only decides whether the PM radio
        /// button is enabled and can be checked.
        /// </summary>
        protected RADrvWizardControls.ParameterCheckBox p147Bit11CheckBox;
        /// <summary>
        /// Bound to bit 18 of parameter 156, the same bit that the flash dialog waits to see
        /// cleared.
        /// </summary>
        protected RADrvWizardControls.ParameterCheckBox requiresFlashCheckBox;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PF700S2_MotorControlModePage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_MotorControlModePage));
            this.p485ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.PageDescriptionLabel = new System.Windows.Forms.Label();
            this.foc1RadioButton = new System.Windows.Forms.RadioButton();
            this.pmRadioButton = new System.Windows.Forms.RadioButton();
            this.voltsPerHzRadioButton = new System.Windows.Forms.RadioButton();
            this.p147Bit11CheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.requiresFlashCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.SuspendLayout();
            // 
            // p485ComboBox
            // 
            this.p485ComboBox.AccessibleDescription = null;
            this.p485ComboBox.AccessibleName = null;
            this.p485ComboBox.AllowReserved = false;
            resources.ApplyResources(this.p485ComboBox, "p485ComboBox");
            this.p485ComboBox.BackgroundImage = null;
            this.p485ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.p485ComboBox.Font = null;
            this.p485ComboBox.HideReserved = true;
            this.p485ComboBox.KeepFocusWhenInvalid = false;
            this.p485ComboBox.Name = "p485ComboBox";
            this.p485ComboBox.ParameterID = new ZenmeTro.ParameterID(0, 485, ZenmeTro.ParameterType.RealParameter);
            this.p485ComboBox.ParameterNumber = ((short)(485));
            this.p485ComboBox.PortNumber = ((byte)(0));
            this.p485ComboBox.SelectedEnum = -1;
            this.p485ComboBox.SelectedIndexChanged += new System.EventHandler(this.p485ComboBox_SelectedIndexChanged);
            // 
            // PageDescriptionLabel
            // 
            this.PageDescriptionLabel.AccessibleDescription = null;
            this.PageDescriptionLabel.AccessibleName = null;
            resources.ApplyResources(this.PageDescriptionLabel, "PageDescriptionLabel");
            this.PageDescriptionLabel.Name = "PageDescriptionLabel";
            // 
            // foc1RadioButton
            // 
            this.foc1RadioButton.AccessibleDescription = null;
            this.foc1RadioButton.AccessibleName = null;
            resources.ApplyResources(this.foc1RadioButton, "foc1RadioButton");
            this.foc1RadioButton.BackgroundImage = null;
            this.foc1RadioButton.Font = null;
            this.foc1RadioButton.Name = "foc1RadioButton";
            this.foc1RadioButton.Click += new System.EventHandler(this.foc1RadioButton_Click);
            // 
            // pmRadioButton
            // 
            this.pmRadioButton.AccessibleDescription = null;
            this.pmRadioButton.AccessibleName = null;
            resources.ApplyResources(this.pmRadioButton, "pmRadioButton");
            this.pmRadioButton.BackgroundImage = null;
            this.pmRadioButton.Font = null;
            this.pmRadioButton.Name = "pmRadioButton";
            this.pmRadioButton.Click += new System.EventHandler(this.pmRadioButton_Click);
            // 
            // voltsPerHzRadioButton
            // 
            this.voltsPerHzRadioButton.AccessibleDescription = null;
            this.voltsPerHzRadioButton.AccessibleName = null;
            resources.ApplyResources(this.voltsPerHzRadioButton, "voltsPerHzRadioButton");
            this.voltsPerHzRadioButton.BackgroundImage = null;
            this.voltsPerHzRadioButton.Font = null;
            this.voltsPerHzRadioButton.Name = "voltsPerHzRadioButton";
            this.voltsPerHzRadioButton.Click += new System.EventHandler(this.voltsPerHzRadioButton_Click);
            // 
            // p147Bit11CheckBox
            // 
            this.p147Bit11CheckBox.AccessibleDescription = null;
            this.p147Bit11CheckBox.AccessibleName = null;
            resources.ApplyResources(this.p147Bit11CheckBox, "p147Bit11CheckBox");
            this.p147Bit11CheckBox.BackgroundImage = null;
            this.p147Bit11CheckBox.BitNumber = ((byte)(11));
            this.p147Bit11CheckBox.Font = null;
            this.p147Bit11CheckBox.KeepFocusWhenInvalid = false;
            this.p147Bit11CheckBox.Name = "p147Bit11CheckBox";
            this.p147Bit11CheckBox.ParameterID = new ZenmeTro.ParameterID(0, 147, ZenmeTro.ParameterType.RealParameter);
            this.p147Bit11CheckBox.ParameterNumber = ((short)(147));
            // 
            // requiresFlashCheckBox
            // 
            this.requiresFlashCheckBox.AccessibleDescription = null;
            this.requiresFlashCheckBox.AccessibleName = null;
            resources.ApplyResources(this.requiresFlashCheckBox, "requiresFlashCheckBox");
            this.requiresFlashCheckBox.BackgroundImage = null;
            this.requiresFlashCheckBox.BitNumber = ((byte)(18));
            this.requiresFlashCheckBox.Font = null;
            this.requiresFlashCheckBox.KeepFocusWhenInvalid = false;
            this.requiresFlashCheckBox.Name = "requiresFlashCheckBox";
            this.requiresFlashCheckBox.ParameterID = new ZenmeTro.ParameterID(0, 156, ZenmeTro.ParameterType.RealParameter);
            this.requiresFlashCheckBox.ParameterNumber = ((short)(156));
            // 
            // PF700S2_MotorControlModePage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.requiresFlashCheckBox);
            this.Controls.Add(this.p147Bit11CheckBox);
            this.Controls.Add(this.voltsPerHzRadioButton);
            this.Controls.Add(this.pmRadioButton);
            this.Controls.Add(this.foc1RadioButton);
            this.Controls.Add(this.p485ComboBox);
            this.Controls.Add(this.PageDescriptionLabel);
            this.Font = null;
            this.Name = "PF700S2_MotorControlModePage";
            this.ResumeLayout(false);

        }
        #endregion

        // Methods

        protected override void OnLoad(EventArgs e)
        {
            //
            // If we're in the designer then just call the base and return
            //
            if (DesignMode)
            {
                // In the designer no drive is available, so loading stops after the base call.
                base.OnLoad(e);
                return;
            }

            base.OnLoad(e);

            //
            // Populate the combobox, update the checkboxes and radiobuttons and tell the page to update
            //
            p485ComboBox.LoadParameterComboBox();

            // The combo box must be loaded before this call, because UpdateCheckBoxes and
            // AddRemovePages both switch on its SelectedIndex.
            UpdateCheckBoxes();

            p485ComboBoxOldSelection = p485ComboBox.SelectedIndex;

            AddRemovePages();
        }

        public override void OnPageShow()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // The revert baseline is taken again each time the page is shown.
            p485ComboBoxOldSelection = p485ComboBox.SelectedIndex;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        public override void OnPageUnshow()
        {
            Dirty = false;
        }

        private void foc1RadioButton_Click(object sender, EventArgs e)
        {
            // Index 1 has no radio button. Setting an index that is already selected raises no
            // SelectedIndexChanged, so clicking the current mode does nothing more.
            p485ComboBox.SelectedIndex = 0;
        }

        private void pmRadioButton_Click(object sender, EventArgs e)
        {
            p485ComboBox.SelectedIndex = 2;
        }

        private void voltsPerHzRadioButton_Click(object sender, EventArgs e)
        {
            p485ComboBox.SelectedIndex = 3;
        }

        private void p485ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            // need to change default values for certain parameters if this is a PM motor type
            if (p485ComboBox.SelectedIndex == 2)
            {
                // these values for PM motors should default based on the motor rating
                string value = "";
                ((RADrvAPIForm)Wizard).GetDefaultValue(501, ref value, 0);
                ((RADrvAPIForm)Wizard).GetCachedParameter(0, 501).SetValue(value);
            }

            // The page set is rebuilt for the new mode before the flash check below, so if the
            // user declines, the same three calls must run again for the old index.
            UpdateCheckBoxes();
            ApplyChanges();
            AddRemovePages();

            bool IsDeviceOnline;
            DeviceAccessObj.IsDeviceOnline(out IsDeviceOnline);

            // While offline, the flash handling is skipped entirely and only the baseline is
            // updated.
            if (IsDeviceOnline)
            {
                ((RADrvAPIForm)Wizard).GetCachedParameter(this.requiresFlashCheckBox.PortNumber, this.requiresFlashCheckBox.ParameterNumber).Refresh();                
                // Parameter 156 is refreshed in the cache just above; reset or flash handling
                // happens only when the checkbox then shows bit 18 set.
                if (requiresFlashCheckBox.Checked)
                {                    
                    // For these two client types, the reset is left to the caller: choosing OK
                    // sets the wizard form's DialogResult to OK instead of running the flash
                    // dialog here.
                    if (DeviceAccessObj.ClientAppType == ZenmeTro.eClientApp.PFXDriveTools)
                    {
                        if (MessageBox.Show(PF700S_StartupWizard.My.Resources.PF700S2_MotorControlModePage2.DTMotorFlashMessage,
                            PF700S_StartupWizard.My.Resources.PF700S2_MotorControlModePage2.ResetRequired,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Information) == DialogResult.OK)
                        {
                            // signal to the caller to reset mode of operation                            
                            ((Form)Wizard).DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            // Assigning SelectedIndex raises SelectedIndexChanged again, so this
                            // handler runs nested for the old index before the three calls below
                            // repeat the same steps.
                            p485ComboBox.SelectedIndex = p485ComboBoxOldSelection;
                            UpdateCheckBoxes();
                            ApplyChanges();
                            AddRemovePages();
                        }
                    }
                    else if (DeviceAccessObj.ClientAppType == ZenmeTro.eClientApp.IDPDriveTools)
                    {
                        if (MessageBox.Show(PF700S_StartupWizard.My.Resources.PF700S2_MotorControlModePage2.IDPMotorFlashMessage,
                            PF700S_StartupWizard.My.Resources.PF700S2_MotorControlModePage2.ResetRequired,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Information) == DialogResult.OK)
                        {
                            // signal to the caller to reset mode of operation                            
                            ((Form)Wizard).DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            p485ComboBox.SelectedIndex = p485ComboBoxOldSelection;
                            UpdateCheckBoxes();
                            ApplyChanges();
                            AddRemovePages();
                        }
                    }
                    else
                    {
                        // Any other client type runs the flash dialog here, modally, sharing this
                        // page's device-access object.
                        PF700S2_MotorControlFlashUpdateForm flashForm = new PF700S2_MotorControlFlashUpdateForm();
                        flashForm.DeviceAccessObj = this.DeviceAccessObj;
                        // The dialog returns Cancel only if it is closed before execute is
                        // clicked; once the flash has started it returns OK, whether the flash
                        // completes or fails.
                        if (flashForm.ShowDialog() == DialogResult.Cancel)
                        {
                            p485ComboBox.SelectedIndex = p485ComboBoxOldSelection;
                            UpdateCheckBoxes();
                            ApplyChanges();
                            AddRemovePages();

                        }
                    }
                    
                    ((RADrvAPIForm)Wizard).GetCachedParameter(requiresFlashCheckBox.PortNumber, requiresFlashCheckBox.ParameterNumber).Refresh();
                }


            }

            // The baseline is updated to whatever index now stands, whether it is the new choice
            // or the reverted one.
            p485ComboBoxOldSelection = p485ComboBox.SelectedIndex;
        }

        private void UpdateCheckBoxes()
        {
            // The PM radio button is usable only while bit 11 of parameter 147 is checked.
            if (this.p147Bit11CheckBox.Checked)
            {
                this.pmRadioButton.Enabled = true;
            }
            else
            {
                this.pmRadioButton.Enabled = false;
            }

            switch (p485ComboBox.SelectedIndex)
            {
                case 0:
                    this.foc1RadioButton.Checked = true;
                    break;
                case 2:
                    // With index 2 but bit 11 clear, the foc1 radio button is shown checked
                    // instead, although the combo box keeps index 2.
                    if (this.p147Bit11CheckBox.Checked)
                    {
                        pmRadioButton.Checked = true;
                    }
                    else
                    {
                        foc1RadioButton.Checked = true;
                    }
                    break;
                case 3:
                    this.voltsPerHzRadioButton.Checked = true;
                    break;

                // Any index other than 0, 2 or 3, including -1 for no selection, shows a formatted
                // message containing the combo box's SelectedText.
                default:
                    MessageBox.Show(String.Format(PF700S_StartupWizard.My.Resources.PF700S2_MotorControlModePage2.Param485, p485ComboBox.SelectedText));
                    break;
            }
        }

        private void AddRemovePages()
        {

            // Remove any extra pages
            if (autotunePage != null)
            {
                // Each tracked page is removed and its field set to null, so this method can run
                // again and again without leaving duplicate pages.
                Wizard.RemovePage(autotunePage);
                autotunePage = null;
            }
            if (directionTestPage != null)
            {
                Wizard.RemovePage(directionTestPage);
                directionTestPage = null;
            }
            if (inertiaTestPage != null)
            {
                Wizard.RemovePage(inertiaTestPage);
                inertiaTestPage = null;
            }
            if (pmMotorOffsetTestPage != null)
            {
                Wizard.RemovePage(pmMotorOffsetTestPage);
                pmMotorOffsetTestPage = null;
            }
            if (powerCircuitDiagnosticsPage != null)
            {
                Wizard.RemovePage(powerCircuitDiagnosticsPage);
                powerCircuitDiagnosticsPage = null;
            }
            if (slipFrequencyTestPage != null)
            {
                Wizard.RemovePage(slipFrequencyTestPage);
                slipFrequencyTestPage = null;
            }
            if (voltsHertzConfigPage != null)
            {
                Wizard.RemovePage(voltsHertzConfigPage);
                voltsHertzConfigPage = null;
            }

            //always remove feedback page and let the FOC decide which one to insert
            RemoveMotorFeedbackConfigPage();

            // Index 0 and index 2 both add the feedback page, while index 3 adds the
            // volts-per-hertz page in its place; any other index leaves only the pages that were
            // not removed above.
            switch (p485ComboBox.SelectedIndex)
            {
                //FOC1
                case 0:
                    AddMotorFeedbackConfigPage();
                    AddPowerCircuitDiagnosticPage();
                    AddDirectionTestPage();
                    AddAutotunePage();
                    int majorRev;
                    int minorRev;
                    string buildRev;
                    // The return code of GetProductRev is not checked; for example, a drive
                    // reporting major revision 2 gets every index-0 page except the slip-frequency
                    // page.
                    DeviceAccessObj.GetProductRev(0, out majorRev, out minorRev, out buildRev);
                    if (majorRev >= 3)
                        AddSlipFreqTunePage();
                    AddInertiaTestPage();
                    break;

                    //PMFOC
                case 2:
                    // Index 2 adds the same pages as index 0 except the slip-frequency page, plus
                    // the PM motor offset test page placed before autotune in the calling order.
                    AddMotorFeedbackConfigPage();
                    AddPowerCircuitDiagnosticPage();
                    AddDirectionTestPage();
                    AddPmMotorOffsetTestPage();
                    AddAutotunePage();
                    AddInertiaTestPage();
                    break;

                //VpHz
                case 3:
                    AddVoltsHertzConfigPage();
                    AddPowerCircuitDiagnosticPage();
                    AddDirectionTestPage();
                    AddAutotunePage();

                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Each Add method stores the new page in its field so AddRemovePages can remove it later.
        /// It places the page relative to PF700S2_DynamicBrakingPage with the same flag, then calls
        /// InitPage on it.
        /// </summary>
        protected void AddAutotunePage()
        {
            autotunePage = new PF700S2_AutotunePage();
            Wizard.InsertPage(autotunePage, Wizard.GetPage("PF700S2_DynamicBrakingPage"), true);
            autotunePage.InitPage();
        }

        protected void AddDirectionTestPage()
        {
            directionTestPage = new PF700S2_DirectionTestPage();
            Wizard.InsertPage(directionTestPage, Wizard.GetPage("PF700S2_DynamicBrakingPage"), true);
            directionTestPage.InitPage();
        }

        protected void AddInertiaTestPage()
        {
            inertiaTestPage = new PF700S2_InertiaTestPage();
            Wizard.InsertPage(inertiaTestPage, Wizard.GetPage("PF700S2_DynamicBrakingPage"), true);
            inertiaTestPage.InitPage();
        }

        protected void AddPmMotorOffsetTestPage()
        {
            pmMotorOffsetTestPage = new PF700S2_PmMotorOffsetTestPage();
            Wizard.InsertPage(pmMotorOffsetTestPage, Wizard.GetPage("PF700S2_DynamicBrakingPage"), true);
            pmMotorOffsetTestPage.InitPage();
        }

        protected void AddPowerCircuitDiagnosticPage()
        {
            powerCircuitDiagnosticsPage = new PF700S2_PowerCircuitDiagnosticPage();
            Wizard.InsertPage(powerCircuitDiagnosticsPage, Wizard.GetPage("PF700S2_DynamicBrakingPage"), true);
            powerCircuitDiagnosticsPage.InitPage();
        }

        protected void AddSlipFreqTunePage()
        {
            slipFrequencyTestPage = new PF700S2_SlipFreqTunePage();
            Wizard.InsertPage(slipFrequencyTestPage, Wizard.GetPage("PF700S2_DynamicBrakingPage"), true);
            slipFrequencyTestPage.InitPage();
        }

        protected void AddVoltsHertzConfigPage()
        {
            voltsHertzConfigPage = new PF700S2_VoltsHertzConfigPage();
            Wizard.InsertPage(voltsHertzConfigPage, Wizard.GetPage("PF700S2_DynamicBrakingPage"), true);
            voltsHertzConfigPage.InitPage();
        }

        protected void AddMotorFeedbackConfigPage()
        {
            // The feedback page is not kept in a field; it is placed relative to
            // PF700S2_MotorDataPage with the flag false and found again by name when it must be
            // removed.
            Wizard.InsertPage(new PF700S2_MotorFeedbackConfigPage(), Wizard.GetPage("PF700S2_MotorDataPage"), false);
        }

        protected void RemoveMotorFeedbackConfigPage()
        {
            // The lookup by name and the cast assume that a page with this name is a
            // PF700S2_MotorFeedbackConfigPage; when it is found, its own RemovePages runs before
            // the page itself is removed.
            PF700S2_MotorFeedbackConfigPage page = (PF700S2_MotorFeedbackConfigPage)Wizard.GetPage("PF700S2_MotorFeedbackConfigPage");
            if (page != null)
            {
                page.RemovePages();
                Wizard.RemovePage(page);
            }
        }

        // Keep track of the p485ComboBox selection
        protected int p485ComboBoxOldSelection;

        /// <summary>
        /// Pages this page has inserted into the wizard; null means that page is not present at the
        /// moment.
        /// </summary>
        protected PF700S2_AutotunePage autotunePage;
        protected PF700S2_DirectionTestPage directionTestPage;
        protected PF700S2_InertiaTestPage inertiaTestPage;
        protected PF700S2_PmMotorOffsetTestPage pmMotorOffsetTestPage;
        protected PF700S2_PowerCircuitDiagnosticPage powerCircuitDiagnosticsPage;
        protected PF700S2_SlipFreqTunePage slipFrequencyTestPage;
        protected PF700S2_VoltsHertzConfigPage voltsHertzConfigPage;
    }
}
