/*
 * Builds a wizard page that checks drive parameters on the wizard's port and decides two things:
 * whether any autotune parameter still holds its default value, and whether any of five settings
 * parameters differs from its required value. An autotune parameter at its default reveals a
 * button that opens a separate startup wizard. Each mismatched setting is listed in engineering
 * units and its cached value is set to the required one. The wizard stays locked on this page
 * until the checkbox is ticked. UpdatePage computes the shared flags. OnLoad, visibility changes,
 * parameter refreshes and the checkbox handler all call it, and the write-page overrides then read
 * the cached values it set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PF755_StartupWizard;
using RADrvWizardControls;
using System.Collections;

namespace PF755ProfileWizard
{
	public class PF755_Welcome_Page : WizardPage
	{
        #region Private variables
        /// <summary>
        /// Recomputed on every UpdatePage call and used only to show or hide the startup-wizard
        /// controls.
        /// </summary>
        private bool m_bNeedAutoTune = false;
        /// <summary>
        /// Set by UpdatePage; the page lock and the checkbox warning both read it, so UpdatePage
        /// must run before either.
        /// </summary>
        private bool m_bNeedSettings = false;
        /// <summary>
        /// Must hold the same numbers, in the same order, as the settings list inside UpdatePage,
        /// because the write-page overrides read the cached values that UpdatePage set for these
        /// parameters.
        /// </summary>
        private int[] m_SettingsParameters = new int[] { 309, 181, 182, 308, 409 };
        #endregion
        
		#region Protected Properties
		#endregion
		#region Private Properties
        PF755_ProfileWizard m_ProfileWizard;
		#endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.Label WelcomeLabel;
        private System.Windows.Forms.Label OnlyVelLabel;
        protected System.Windows.Forms.Label OnlyVelPic;
        protected System.Windows.Forms.Label LaunchStartupPic;
        protected System.Windows.Forms.Label RequiredSettingsPic;
        private System.Windows.Forms.Button LaunchStartupButton;
        private System.Windows.Forms.Label LaunchStartupLabel;
        private System.Windows.Forms.Label RequiredSettingsLabel;
        private System.Windows.Forms.ListBox RequiredSettingsListBox;
        private System.Windows.Forms.CheckBox RequiredSettingsCheckBox;
        internal System.Windows.Forms.Label WizardLabel;
        internal System.Windows.Forms.Label revLabel;
        internal System.Windows.Forms.PictureBox PF755picBox;
        internal System.Windows.Forms.RichTextBox welcomeTipRichTextBox;
        #endregion

		#region  Constructors (Public)
		public PF755_Welcome_Page()
        {
			InitializeComponent();
			
		}
		#endregion
		#region  Constructors (Protected)
		#endregion
		#region  Constructors (Private)
		#endregion
		#region  Events
		/// <summary>
		/// UpdatePage(true) reads fresh values from the drive before the design-mode check, and the
		/// rest of the setup is skipped in the designer.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

            // Refresh all necessary contents
            UpdatePage(true);

			if (DesignMode)
            {
				return;
			}

            m_ProfileWizard = Wizard as PF755_ProfileWizard;

            // Set tooltips
            welcomeTipRichTextBox.Rtf = My.Resources.PF755_Welcome_Page2.ToolTipMessage;

            System.Version myVersion = new System.Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetAssembly(Wizard.GetType()).Location).ProductVersion);
            revLabel.Text = myVersion.Major.ToString() + "." + myVersion.Minor.ToString() + "." + myVersion.Build.ToString();

            // Show warning if checkbox is not checked
            RequiredSettingsCheckbox_Warning();
        }

        #region ProfileWizard and WizardControls overriden functions

        #region WritePage
        /// <summary>
        /// Adds to the base list the pending changes for each of the five settings, using each
        /// parameter's cached Value as the new value.
        /// </summary>
        public override ArrayList GetPendingChanges()
        {
            ArrayList pendingChanges = base.GetPendingChanges();
            for (int i = 0; i < m_SettingsParameters.Length; i++)
            {
                pendingChanges.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(m_SettingsParameters[i], ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, m_SettingsParameters[i]).Value, portNumber));
            }

            return pendingChanges;
        }

        /// <summary>
        /// Adds the applied changes for each of the five settings to the base result.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
            ArrayList changesApplied = base.GetAppliedChanges();
            for (int i = 0; i < m_SettingsParameters.Length; i++)
            {
                changesApplied.AddRange(((RADrvAPIForm)Wizard).GetAppliedChangesForParameter(m_SettingsParameters[i], portNumber));
            }

            return changesApplied;
        }

        /// <summary>
        /// Writes the cached internal value of every one of the five parameters and folds each
        /// write's result into the base result with +=.
        /// </summary>
        public override WriteResult ApplyChanges()
        {
            WriteResult ApplyChangesResult = base.ApplyChanges();
            for (int i = 0; i < m_SettingsParameters.Length; i++)
            {
                ApplyChangesResult += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, m_SettingsParameters[i]).InternalValue, m_SettingsParameters[i], portNumber);
            }

            return ApplyChangesResult;
        }
        #endregion


        /// <summary>
        /// Uses cached values only, so showing the page again does not read from the drive.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                //We don't need to get information from the drive when the tab is becoming not visible
                UpdatePage(false);
            }
        }
        /// <summary>
        /// PositioningAllowed hides the velocity-only notice; otherwise the notice is shown.
        /// </summary>
        public override void OnPageShow()
        {
            base.OnPageShow();
            if (((PF755_ProfileWizard)Wizard).StepsInformation.PositioningAllowed)
            {
                OnlyVelLabel.Visible = false;
                OnlyVelPic.Visible = false;
            }
            else
            {
                OnlyVelLabel.Visible = true;
                OnlyVelPic.Visible = true;
            }
        }
        /// <summary>
        /// Unlike the visibility path, this re-reads the drive values.
        /// </summary>
        public override void RefreshPageParameters()
        {
            base.RefreshPageParameters();
            UpdatePage(true);
        }
        #endregion

        /* This function adjusts the page */
        private void UpdatePage(bool bRefresh)
        {
            if (((PF755_ProfileWizard)Wizard).StepsInformation.PositioningAllowed)
            {
                OnlyVelLabel.Visible = false;
                OnlyVelPic.Visible = false;
            }
            else
            {
                OnlyVelLabel.Visible = true;
                OnlyVelPic.Visible = true;
            }
        
            CachedParameter cachedParameter;

            // first check if we need to compute any parameter autotuning
            m_bNeedAutoTune = false;
            // Without positioning the list is {98, 99, 95}. With positioning allowed the first two
            // are replaced, giving {96, 97, 95}.
            int[] autotune_Parameters = new int[] { 98, 99, 95 };

            if (((PF755_ProfileWizard)Wizard).StepsInformation.PositioningAllowed)
            {
                autotune_Parameters[0] = 96;
                autotune_Parameters[1] = 97;
            }

            foreach (int parameter in autotune_Parameters)
            {
                if (bRefresh)
                    cachedParameter = ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, parameter);
                else
                    cachedParameter = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, parameter);
                // One parameter equal to its default is enough, so the loop stops at the first
                // match.
                if (cachedParameter.InternalValue == cachedParameter.pi.nDefaultValue)
                {
                    m_bNeedAutoTune = true;
                    break;
                }
            }
            LaunchStartupButton.Visible = LaunchStartupLabel.Visible = LaunchStartupPic.Visible = m_bNeedAutoTune;

            // First we proceed to show and compute the list of parameters that need to be changed
            m_bNeedSettings = false;
            RequiredSettingsListBox.Items.Clear();
            int[] settings_Parameters = new int[] { 309, 181, 182, 308, 409 };
            // Each required value pairs by index with the parameter above it, so parameter 309
            // must equal 6 and parameter 308 must equal 1.
            int[] settings_nValue     = new int[] {   6,   0,   0,   1,   0 };
            for (int i=0; i<settings_Parameters.Length; i++)
            {
                if (bRefresh)
                    cachedParameter = ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, settings_Parameters[i]);
                else
                    cachedParameter = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, settings_Parameters[i]);

                // The test uses DriveInternalValue, not the InternalValue staged by
                // SetInternalValue below.
                if (cachedParameter.DriveInternalValue != settings_nValue[i])
                {
                    m_bNeedSettings = true;
                    string sValue;
                    // Converts the required value, not the current one, to engineering text for
                    // the list entry.
                    DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, cachedParameter.parameterNumber, settings_nValue[i], out sValue);
                    RequiredSettingsListBox.Items.Add(My.Resources.PF755_Welcome_Page2.Parameter + " " + cachedParameter.parameterNumber + " [" + cachedParameter.pi.strName + "] = " + sValue);
                    // Stages the required value in the cache, where GetPendingChanges and
                    // ApplyChanges pick it up.
                    cachedParameter.SetInternalValue(settings_nValue[i]);
                }
            }
            // Locks the page only when settings are needed and the box is unticked. For example,
            // two mismatches and an unticked box keep the user on this page, and ticking the box
            // releases the lock.
            Wizard.LockWizardInCurrentPage = (!RequiredSettingsCheckBox.Checked) && m_bNeedSettings;
            RequiredSettingsCheckBox.Visible = m_bNeedSettings;
            RequiredSettingsLabel.Visible = m_bNeedSettings;
            RequiredSettingsListBox.Visible = m_bNeedSettings;
            RequiredSettingsPic.Visible = m_bNeedSettings;
        }
        /// <summary>
        /// Puts a warning icon on the checkbox under the same condition as the page lock; in every
        /// other case it replaces the warning with a blank message.
        /// </summary>
        private void RequiredSettingsCheckbox_Warning()
        {
            // Show warning if checkbox is not checked
            if ((!RequiredSettingsCheckBox.Checked) && (m_bNeedSettings))
                ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(RequiredSettingsCheckBox, My.Resources.PF755_HomeCommon_Page2.RequiredSettings_Warning);
            else
                ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(RequiredSettingsCheckBox, "");
        }
        /// <summary>
        /// Marks the page dirty so its changes are offered for writing, then re-runs UpdatePage
        /// from the cache to update the lock, and then refreshes the warning.
        /// </summary>
        private void RequiredSettingsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Dirty = true;
            UpdatePage(false);

            // Show warning if checkbox is not checked
            RequiredSettingsCheckbox_Warning();
        }
        /// <summary>
        /// Hides this wizard while the startup wizard runs as a modal dialog. DoEvents lets the
        /// hide and show take effect at once, and RefreshPages then lets every page re-evaluate its
        /// parameters, including the autotune check.
        /// </summary>
        private void LaunchStartupButton_Click(object sender, EventArgs e)
        {
            PF755_StartupWizard.PF755_StartupWizard Configuration = new PF755_StartupWizard.PF755_StartupWizard(DeviceAccessObj);
            this.Wizard.Visible = false;
            Application.DoEvents();
            Configuration.ShowDialog(this);
            this.Wizard.Visible = true;
            Application.DoEvents();

            // Update all necessary contents
            Wizard.RefreshPages();
        }
		#endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Also wires the button click and checkbox change handlers. The rich text box's initial
        /// text is later replaced by the RTF that OnLoad assigns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_Welcome_Page));
            this.WelcomeLabel = new System.Windows.Forms.Label();
            this.OnlyVelLabel = new System.Windows.Forms.Label();
            this.OnlyVelPic = new System.Windows.Forms.Label();
            this.LaunchStartupPic = new System.Windows.Forms.Label();
            this.RequiredSettingsPic = new System.Windows.Forms.Label();
            this.LaunchStartupButton = new System.Windows.Forms.Button();
            this.LaunchStartupLabel = new System.Windows.Forms.Label();
            this.RequiredSettingsLabel = new System.Windows.Forms.Label();
            this.RequiredSettingsListBox = new System.Windows.Forms.ListBox();
            this.RequiredSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.WizardLabel = new System.Windows.Forms.Label();
            this.revLabel = new System.Windows.Forms.Label();
            this.PF755picBox = new System.Windows.Forms.PictureBox();
            this.welcomeTipRichTextBox = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.PF755picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // WelcomeLabel
            // 
            this.WelcomeLabel.AccessibleDescription = null;
            this.WelcomeLabel.AccessibleName = null;
            resources.ApplyResources(this.WelcomeLabel, "WelcomeLabel");
            this.WelcomeLabel.Name = "WelcomeLabel";
            // 
            // OnlyVelLabel
            // 
            this.OnlyVelLabel.AccessibleDescription = null;
            this.OnlyVelLabel.AccessibleName = null;
            resources.ApplyResources(this.OnlyVelLabel, "OnlyVelLabel");
            this.OnlyVelLabel.Font = null;
            this.OnlyVelLabel.Name = "OnlyVelLabel";
            // 
            // OnlyVelPic
            // 
            this.OnlyVelPic.AccessibleDescription = null;
            this.OnlyVelPic.AccessibleName = null;
            resources.ApplyResources(this.OnlyVelPic, "OnlyVelPic");
            this.OnlyVelPic.Font = null;
            this.OnlyVelPic.Name = "OnlyVelPic";
            // 
            // LaunchStartupPic
            // 
            this.LaunchStartupPic.AccessibleDescription = null;
            this.LaunchStartupPic.AccessibleName = null;
            resources.ApplyResources(this.LaunchStartupPic, "LaunchStartupPic");
            this.LaunchStartupPic.Font = null;
            this.LaunchStartupPic.Name = "LaunchStartupPic";
            // 
            // RequiredSettingsPic
            // 
            this.RequiredSettingsPic.AccessibleDescription = null;
            this.RequiredSettingsPic.AccessibleName = null;
            resources.ApplyResources(this.RequiredSettingsPic, "RequiredSettingsPic");
            this.RequiredSettingsPic.Font = null;
            this.RequiredSettingsPic.Name = "RequiredSettingsPic";
            // 
            // LaunchStartupButton
            // 
            this.LaunchStartupButton.AccessibleDescription = null;
            this.LaunchStartupButton.AccessibleName = null;
            resources.ApplyResources(this.LaunchStartupButton, "LaunchStartupButton");
            this.LaunchStartupButton.BackgroundImage = null;
            this.LaunchStartupButton.Font = null;
            this.LaunchStartupButton.Name = "LaunchStartupButton";
            this.LaunchStartupButton.UseVisualStyleBackColor = true;
            this.LaunchStartupButton.Click += new System.EventHandler(this.LaunchStartupButton_Click);
            // 
            // LaunchStartupLabel
            // 
            this.LaunchStartupLabel.AccessibleDescription = null;
            this.LaunchStartupLabel.AccessibleName = null;
            resources.ApplyResources(this.LaunchStartupLabel, "LaunchStartupLabel");
            this.LaunchStartupLabel.Font = null;
            this.LaunchStartupLabel.Name = "LaunchStartupLabel";
            // 
            // RequiredSettingsLabel
            // 
            this.RequiredSettingsLabel.AccessibleDescription = null;
            this.RequiredSettingsLabel.AccessibleName = null;
            resources.ApplyResources(this.RequiredSettingsLabel, "RequiredSettingsLabel");
            this.RequiredSettingsLabel.Font = null;
            this.RequiredSettingsLabel.Name = "RequiredSettingsLabel";
            // 
            // RequiredSettingsListBox
            // 
            this.RequiredSettingsListBox.AccessibleDescription = null;
            this.RequiredSettingsListBox.AccessibleName = null;
            resources.ApplyResources(this.RequiredSettingsListBox, "RequiredSettingsListBox");
            this.RequiredSettingsListBox.BackColor = System.Drawing.SystemColors.Control;
            this.RequiredSettingsListBox.BackgroundImage = null;
            this.RequiredSettingsListBox.Font = null;
            this.RequiredSettingsListBox.FormattingEnabled = true;
            this.RequiredSettingsListBox.Name = "RequiredSettingsListBox";
            // 
            // RequiredSettingsCheckBox
            // 
            this.RequiredSettingsCheckBox.AccessibleDescription = null;
            this.RequiredSettingsCheckBox.AccessibleName = null;
            resources.ApplyResources(this.RequiredSettingsCheckBox, "RequiredSettingsCheckBox");
            this.RequiredSettingsCheckBox.BackgroundImage = null;
            this.RequiredSettingsCheckBox.Font = null;
            this.RequiredSettingsCheckBox.Name = "RequiredSettingsCheckBox";
            this.RequiredSettingsCheckBox.UseVisualStyleBackColor = true;
            this.RequiredSettingsCheckBox.CheckedChanged += new System.EventHandler(this.RequiredSettingsCheckBox_CheckedChanged);
            // 
            // WizardLabel
            // 
            this.WizardLabel.AccessibleDescription = null;
            this.WizardLabel.AccessibleName = null;
            resources.ApplyResources(this.WizardLabel, "WizardLabel");
            this.WizardLabel.Font = null;
            this.WizardLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.WizardLabel.Name = "WizardLabel";
            // 
            // revLabel
            // 
            this.revLabel.AccessibleDescription = null;
            this.revLabel.AccessibleName = null;
            resources.ApplyResources(this.revLabel, "revLabel");
            this.revLabel.Font = null;
            this.revLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.revLabel.Name = "revLabel";
            // 
            // PF755picBox
            // 
            this.PF755picBox.AccessibleDescription = null;
            this.PF755picBox.AccessibleName = null;
            resources.ApplyResources(this.PF755picBox, "PF755picBox");
            this.PF755picBox.BackgroundImage = null;
            this.PF755picBox.Font = null;
            this.PF755picBox.ImageLocation = null;
            this.PF755picBox.Name = "PF755picBox";
            this.PF755picBox.TabStop = false;
            // 
            // welcomeTipRichTextBox
            // 
            this.welcomeTipRichTextBox.AccessibleDescription = null;
            this.welcomeTipRichTextBox.AccessibleName = null;
            resources.ApplyResources(this.welcomeTipRichTextBox, "welcomeTipRichTextBox");
            this.welcomeTipRichTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.welcomeTipRichTextBox.BackgroundImage = null;
            this.welcomeTipRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.welcomeTipRichTextBox.Font = null;
            this.welcomeTipRichTextBox.Name = "welcomeTipRichTextBox";
            this.welcomeTipRichTextBox.ReadOnly = true;
            this.welcomeTipRichTextBox.TabStop = false;
            this.welcomeTipRichTextBox.Text = My.Resources.PF755_HomingWelcome_Page2.P_None;
            // 
            // PF755_Welcome_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.welcomeTipRichTextBox);
            this.Controls.Add(this.PF755picBox);
            this.Controls.Add(this.revLabel);
            this.Controls.Add(this.WizardLabel);
            this.Controls.Add(this.RequiredSettingsCheckBox);
            this.Controls.Add(this.RequiredSettingsListBox);
            this.Controls.Add(this.RequiredSettingsLabel);
            this.Controls.Add(this.LaunchStartupLabel);
            this.Controls.Add(this.LaunchStartupButton);
            this.Controls.Add(this.RequiredSettingsPic);
            this.Controls.Add(this.LaunchStartupPic);
            this.Controls.Add(this.OnlyVelPic);
            this.Controls.Add(this.OnlyVelLabel);
            this.Controls.Add(this.WelcomeLabel);
            this.Font = null;
            this.Name = "PF755_Welcome_Page";
            ((System.ComponentModel.ISupportInitialize)(this.PF755picBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
	}
}
