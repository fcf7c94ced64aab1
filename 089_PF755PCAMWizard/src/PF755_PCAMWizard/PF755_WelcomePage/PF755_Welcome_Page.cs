/*
 * Welcome page that checks the drive before the user continues. UpdatePage reads three gain
 * parameters and five settings parameters, either from the drive or from the wizard's cache. It
 * shows a launch-startup prompt when any gain is still at its default, and lists every setting
 * that differs from its required value. Listed settings are forced to the required value in the
 * cache, then reported by GetPendingChanges and written by ApplyChanges. The wizard stays locked
 * on this page until the user ticks the acknowledgment checkbox.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;
using System.Reflection;
using PF755_StartupWizard;
using PF755ProfileWizard;
using System.Diagnostics;

namespace PF755_PCAMWizard.PF755_WelcomePage
{
    public partial class PF755_Welcome_Page : WizardPage
    {
        /// <summary>
        /// Holds the same five parameters, in the same order, as arrSettings in UpdatePage; the
        /// change and write methods use this list, so both must be edited together.
        /// </summary>
        int[] m_SettingsParameters = { 309, 181, 182, 308, 409 };
        private bool m_bNeedAutoTune = false;
        private bool m_bNeedSettings = false;

        public PF755_Welcome_Page()
        {
            InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdatePage(true);

            if (DesignMode) return;

            welcomeTipRichTextBox.Rtf = My.Resources.PF755_Welcome_Page2.ToolTipMessage;

            Version vers = new Version(FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(Wizard.GetType()).Location).ProductVersion);
            revLabel.Text = vers.Major.ToString() + "." + vers.Minor.ToString() + "." + vers.Build.ToString();

            // Runs after UpdatePage so the warning sees the current m_bNeedSettings.
            RequiredSettingsCheckbox_Warning();
        }

        /// <summary>
        /// Adds the wizard's pending changes for each required setting, using its current cached
        /// value, which UpdatePage may have set to the required value.
        /// </summary>
        public override System.Collections.ArrayList GetPendingChanges()
        {
            ArrayList arPendingChanges = base.GetPendingChanges();
            for (int i = 0; i < m_SettingsParameters.Length; i++)
            {
                arPendingChanges.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(m_SettingsParameters[i],
                    ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, m_SettingsParameters[i]).Value, portNumber));
            }
            return arPendingChanges;
        }

        public override System.Collections.ArrayList GetAppliedChanges()
        {
            ArrayList arAppliedChanges = base.GetAppliedChanges();

            for (int i = 0; i < m_SettingsParameters.Length; i++)
            {
                arAppliedChanges.AddRange(((RADrvAPIForm)Wizard).GetAppliedChangesForParameter(m_SettingsParameters[i], portNumber));
            }
            return arAppliedChanges;
        }

        /// <summary>
        /// Writes the cached internal value of every setting in the list, adding each WriteResult
        /// to the base result; settings that already match are written too.
        /// </summary>
        public override WriteResult ApplyChanges()
        {
            WriteResult wrMyWriteResult = base.ApplyChanges();

            for (int i = 0; i < m_SettingsParameters.Length; i++)
            {
                wrMyWriteResult += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter((long)((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, m_SettingsParameters[i]).InternalValue, m_SettingsParameters[i], portNumber);
            }
            return wrMyWriteResult;
        }

        /// <summary>
        /// Re-evaluates from the cache only, without drive reads, each time the page becomes
        /// visible.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                UpdatePage(false);
            }
        }

        public override void RefreshPageParameters()
        {
            base.RefreshPageParameters();
            UpdatePage(true);
        }

        /// <summary>
        /// With bRefresh true, each parameter is read through the drive; with false, the cached
        /// copy is used.
        /// </summary>
        private void UpdatePage(bool bRefresh)
        {
            CachedParameter cpParameter;
            #region AutoTune
            m_bNeedAutoTune = false;
            //The obtained values are just to compare with each other and to be able to
            //determine if the startup wizard must be launched or not.
            int[] arrGain = new int[] { 96, 97, 95 };
            foreach (int iParam in arrGain)
            {
                if (bRefresh)
                {
                    cpParameter = ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, iParam);
                }
                else
                {
                    cpParameter = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, iParam);
                }

                // Stops at the first gain equal to its default, so later gains are not read; e.g.
                // if 97 is at default, 95 is skipped and the prompt shows.
                if (cpParameter.InternalValue == cpParameter.pi.nDefaultValue)
                {
                    m_bNeedAutoTune = true;
                    break;
                }
            }
            LaunchStartupButton.Visible = m_bNeedAutoTune;
            LaunchStartupLabel.Visible = m_bNeedAutoTune;
            LaunchStartupPic.Visible = m_bNeedAutoTune;
            #endregion AutoTune

            #region RequiredSettings
            m_bNeedSettings = false;
            RequiredSettingsListBox.Items.Clear();
            int[] arrSettings = new int[] { 309, 181, 182, 308, 409 };
            int[] arrDefaultValues = new int[] { 8, 0, 0, 1, 0 };
            for (int i = 0; i < arrSettings.Length; i++)
            {
                if (bRefresh)
                {
                    cpParameter = ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, arrSettings[i]);
                }
                else
                {
                    cpParameter = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, arrSettings[i]);
                }
                // A mismatch, e.g. 309 reading 5 instead of 8, adds a line showing the required
                // value in engineering units and forces the cached value to 8.
                if (cpParameter.DriveInternalValue != arrDefaultValues[i])
                {
                    m_bNeedSettings = true;
                    string strEngineeringValue;

                    // The conversion uses the required value, not the drive's, so the list shows
                    // what will be written.
                    base.DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, cpParameter.parameterNumber, arrDefaultValues[i], out strEngineeringValue);

                    RequiredSettingsListBox.Items.Add(My.Resources.PF755_Welcome_Page2.Parameter + " " +
                        cpParameter.parameterNumber.ToString() + " [" + cpParameter.pi.strName + "] = " + strEngineeringValue);

                    //Set the parameter to its default value:
                    cpParameter.SetInternalValue(arrDefaultValues[i]);
                }
            }

            //Prevent the user for exiting this page unless the user checks the checkbox:
            Wizard.LockWizardInCurrentPage = (!RequiredSettingsCheckBox.Checked && m_bNeedSettings);

            RequiredSettingsCheckBox.Visible = m_bNeedSettings;
            RequiredSettingsLabel.Visible = m_bNeedSettings;
            RequiredSettingsListBox.Visible = m_bNeedSettings;
            RequiredSettingsPic.Visible = m_bNeedSettings;
            #endregion RequiredSettings
        }


        /// <summary>
        /// Shows the warning on the checkbox while settings differ and it is unticked; otherwise
        /// sets an empty message on it.
        /// </summary>
        private void RequiredSettingsCheckbox_Warning()
        {
            if (!RequiredSettingsCheckBox.Checked && m_bNeedSettings)
            {
                ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(RequiredSettingsCheckBox, My.Resources.PF755_Welcome_Page2.RequiredSettings_Warning);
            }
            else
            {
                ((RADrvAPIForm)Wizard).WizardErrorProvider.SetError(RequiredSettingsCheckBox, "");
            }
        }

        /// <summary>
        /// Marks the page changed and recomputes the wizard lock with the new tick state, then
        /// updates the warning, which depends on the flag UpdatePage sets.
        /// </summary>
        private void RequiredSettingsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Dirty = true;
            UpdatePage(false);
            RequiredSettingsCheckbox_Warning();
        }

        /// <summary>
        /// Runs the startup wizard modally on the same device access object while this wizard is
        /// hidden; DoEvents lets the hide and show take effect around the blocking dialog, and
        /// RefreshPages afterwards lets pages pick up changed values.
        /// </summary>
        private void LaunchStartupButton_Click(object sender, EventArgs e)
        {
            PF755_StartupWizard.PF755_StartupWizard dlg;
            dlg = new PF755_StartupWizard.PF755_StartupWizard(base.DeviceAccessObj);

            Wizard.Visible = false;
            Application.DoEvents();
            dlg.ShowDialog(this);
            Wizard.Visible = true;
            Application.DoEvents();
            Wizard.RefreshPages();

        }
    }
}
