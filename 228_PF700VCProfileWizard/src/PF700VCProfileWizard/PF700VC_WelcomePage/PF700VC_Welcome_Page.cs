/*
 * Checks drive parameters on the current port to decide whether to offer the startup wizard and
 * whether the user must accept a list of required settings before leaving the page. UpdatePage
 * reads values from the cache when the page becomes visible and re-reads them from the drive on
 * refresh. It stores each required value in the cached parameter, and GetPendingChanges,
 * GetAppliedChanges and ApplyChanges then report or write those same five parameters alongside the
 * base page's changes. The agree checkbox controls whether the wizard stays locked on this page,
 * and an error marker stays on it while it is visible and unchecked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

using RADrvWizardControls;
using PF700VCStartupWizard;

namespace PF700VCProfileWizard.PF700VC_WelcomePage
{
    public partial class PF700VC_Welcome_Page : WizardPage
    {
        #region Constructor
        /// <summary>
        /// Set when any of 445, 446 or 449 still holds its default value; it shows or hides the
        /// launch-startup button, label and picture.
        /// </summary>
        private bool m_bNeedAutoTune;
        /// <summary>
        /// Set when any checked setting differs from its required value; it controls the
        /// required-settings controls and whether the wizard is locked here.
        /// </summary>
        private bool m_bNeedSettings;
        /// <summary>
        /// Must list the four parameters checked in UpdatePage plus 238, or staged values will not
        /// be reported or written.
        /// </summary>
        private int[] m_SettingsParameters = new int[] { 178, 168, 88, 190, 238 };

        public PF700VC_Welcome_Page()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Events & Delegates & Required Methods
 
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skips the run-time setup, which reads from Wizard and resources, while the page is
            // hosted in the designer.
            if (DesignMode)
            {
                return;
            }

            welcomeTipRichTextBox.Rtf = My.Resources.PF700VC_Welcome_Page2.ToolTipMessage;

            /* Get the profile version. */
            Version appVersion = new Version(FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(Wizard.GetType()).Location).ProductVersion);
            revLabel.Text = appVersion.Major.ToString() + "." + appVersion.Minor.ToString() + "." + appVersion.Build.ToString();
        } /* PF700VC_Welcome_Page.OnLoad() */

        #endregion

        #region Public Methods
        /// <summary>
        /// Extends the base method to also include the changes from this page's objects.
        /// </summary>
        public override System.Collections.ArrayList GetPendingChanges()
        {
            ArrayList changes = base.GetPendingChanges();
            // Each parameter's current cached Value is what the wizard compares against, so values
            // staged by UpdatePage appear here.
            for (int i = 0; i < m_SettingsParameters.Length; i++)
                changes.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(m_SettingsParameters[i], ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, m_SettingsParameters[i]).Value, portNumber));

            return changes;
        }
        /// <summary>
        /// Extends the base method to also include the changes from this page's objects.
        /// </summary>
        public override System.Collections.ArrayList GetAppliedChanges()
        {
            ArrayList changes = base.GetAppliedChanges();
            for (int i = 0; i < m_SettingsParameters.Length; i++)
                changes.AddRange(((RADrvAPIForm)Wizard).GetAppliedChangesForParameter(m_SettingsParameters[i], portNumber));

            return changes;
        }
        public override WriteResult ApplyChanges()
        {
            WriteResult result = base.ApplyChanges();
            // Writes each cached internal value to the drive on this port, including any value
            // UpdatePage set to its required setting.
            for (int i = 0; i < m_SettingsParameters.Length; i++)
                result += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter((long)((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, m_SettingsParameters[i]).InternalValue, m_SettingsParameters[i], portNumber);
            return result;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Showing the page uses cached values only, with no drive read.
            if (Visible == true)
            {
                UpdatePage(false);
            }
        }

        public override void RefreshPageParameters()
        {
            base.RefreshPageParameters();
            // The refresh path re-reads each checked parameter from the drive.
            UpdatePage(true);
        }

        private void UpdatePage(bool bRefresh)
        {
            if ((Wizard as PF700VC_ProfileWizard).StepsInformation.PositioningAllowed)
            {
                OnlyVelLabel.Visible = false;
                OnlyVelPic.Visible = false;
            }
            else
            {
                OnlyVelLabel.Visible = true;
                OnlyVelPic.Visible = true;
            }

            /* Relevant parameters for required startup. */
            int[] relevantParameters = new int[] { 445, 446, 449 };
            /* Check if at least one of the parameters is set on it's default value */
            m_bNeedAutoTune = false;
            // Stops at the first parameter found at its default. If 445 is at default, 446 and 449
            // are neither read nor refreshed.
            foreach (int nParameter in relevantParameters)
            {
                CachedParameter param;
                if (bRefresh)
                {
                    param = ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, nParameter);
                }
                else
                {
                    param = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, nParameter);
                }

                if (param.InternalValue == param.pi.nDefaultValue)
                {
                    m_bNeedAutoTune = true;
                    break;
                }
            }

            LaunchStartupButton.Visible = m_bNeedAutoTune;
            LaunchStartupLabel.Visible = m_bNeedAutoTune;
            LaunchStartupPic.Visible = m_bNeedAutoTune;

            /* Relevant parameters for profile settings. */
            int[] other2443Parameters = new int[] { 178, 168, 88, 190 };
            int[] desiredValues2443 = new int[] { 0, 0, 7, 1 };
            m_bNeedSettings = false;
            RequiredSettingsListBox.Items.Clear();

            // A differing parameter is listed with its required value converted to engineering
            // text, and its cached value is set to that required value. Example: if the drive
            // holds 5 for 88, the entry shows the text for 7 and the cache is set to 7.
            for (int i = 0; i < other2443Parameters.Length; i++)
            {
                CachedParameter param;
                if (bRefresh)
                {
                    param = ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, other2443Parameters[i]);
                }
                else
                {
                    param = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, other2443Parameters[i]);
                }
                /* Test every parameter. */
                if (param.DriveInternalValue != desiredValues2443[i])
                {
                    m_bNeedSettings = true;
                    string strValue;
                    DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, param.parameterNumber, desiredValues2443[i], out strValue);
                    RequiredSettingsListBox.Items.Add(My.Resources.PF700VC_Welcome_Page2.Parameter + " " + param.parameterNumber.ToString() + " [" + param.pi.strName + "] = " + strValue);
                    param.SetInternalValue(desiredValues2443[i]);
                }
            }

            int parameter238 = 238;
            CachedParameter param238;
            if (bRefresh)
            {
                param238 = ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, parameter238);
            }
            else
            {
                param238 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, parameter238);
            }

            /* bit 6 must be off */
            int mask = 0x0040;

            // Bit 6 is tested on the drive value but cleared on the cached value, so other cached
            // bits are kept. Example: 0x0041 is listed and becomes 0x0001.
            if ((param238.DriveInternalValue & mask) != 0)
            {
                m_bNeedSettings = true;
                string strVal;
                DeviceAccessObj.GetEnumText(portNumber, parameter238, 6, out strVal);
                RequiredSettingsListBox.Items.Add(My.Resources.PF700VC_Welcome_Page2.Parameter + " " + parameter238.ToString() + " [" + param238.pi.strName + "]: " + strVal + " = 0");
                param238.SetInternalValue(param238.InternalValue & ~mask);
            }

            // Reads the checkbox state before its visibility is updated. When settings are needed,
            // checking the box unlocks the wizard.
            Wizard.LockWizardInCurrentPage = (!RequiredSettingsCheckBox.Checked && m_bNeedSettings);
            RequiredSettingsCheckBox.Visible = m_bNeedSettings;
            RequiredSettingsLabel.Visible = m_bNeedSettings;
            RequiredSettingsListBox.Visible = m_bNeedSettings;
            RequiredSettingsPic.Visible = m_bNeedSettings;

            (Wizard as PF700VC_ProfileWizard).StepsInformation.InvalidateValues();

            // Must run after the visibility updates above, because the error depends on
            // RequiredSettingsCheckBox.Visible.
            UpdateAgreeCheckBoxError();
        }

        private void LaunchStartupButton_Click(object sender, EventArgs e)
        {
            // The startup wizard shares this page's DeviceAccessObj. The main wizard is hidden
            // while the modal dialog runs, and DoEvents lets each hide and show repaint.
            PF700VCStartupWizard.PF700VCStartupWizard w = new PF700VCStartupWizard.PF700VCStartupWizard(DeviceAccessObj);

            Wizard.Visible = false;
            Application.DoEvents();
            /* Show modal wizard window. */
            w.ShowDialog(this);
            Wizard.Visible = true;
            Application.DoEvents();

            // Pages reload so they reflect any values the startup wizard changed.
            Wizard.RefreshPages();
        }

        private void AgreeToSettingsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            /* Mark as dirty. */
            Dirty = true;
            // Recomputes the lock from the new checked state.
            UpdatePage(false);
            UpdateAgreeCheckBoxError();
        }

        private void UpdateAgreeCheckBoxError()
        {
            /* Show an error message on the wizard window if necessary. */
            if (RequiredSettingsCheckBox.Visible == true && RequiredSettingsCheckBox.Checked == false)
            {
                WizardErrorProvider.SetError(RequiredSettingsCheckBox, My.Resources.PF700VC_Welcome_Page2.RequiredSettings_Warning);
            } 
            else
            {
                /* Cancel any error message. */
                WizardErrorProvider.SetError(RequiredSettingsCheckBox, String.Empty);
            }
        }
        #endregion
    } /* End of class. */
} /* End of namespace */
