/*
 * Shows two drive settings as two-choice combo boxes and lets the user restore the drive's factory
 * defaults. The settings are read and written through the parent K3StartupWizard form's
 * enum-parameter calls. The factory reset writes and polls raw parameters through DeviceAccessObj,
 * then resets the drive with ResetK3Drive. The m_updateFlag field lets the code refresh the combos
 * without prompting the user for another drive reset.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using RADrvWizardControls;
using Kinetix3_Setup_Wizard.My.Resources;

namespace Kinetix3_Setup_Wizard.Reset_Factory_Setting_Page
{
    public partial class ResetFactorySettingPage : WizardPage
    {
        private Int32 m_encoderBattary;
        private Int32 m_emergencyStopInput;
        /// <summary>
        /// True only while UpdateUIs runs from Load or after a factory reset, so the change
        /// handlers skip the reset prompt; they still write the value back.
        /// </summary>
        private bool m_updateFlag = false;

        public ResetFactorySettingPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A read value of 1 selects index 1, and any other value selects index 0. Setting
        /// SelectedIndex can raise the change handlers, so callers set m_updateFlag first.
        /// </summary>
        private void UpdateUIs()
        {
            m_encoderBattary = ((K3StartupWizard)ParentForm).ReadEnumParam(6, 0, 1);
            if(1 == m_encoderBattary)
                EncoderCombobox.SelectedIndex = 1;
            else
                EncoderCombobox.SelectedIndex = 0;

            m_emergencyStopInput = ((K3StartupWizard)ParentForm).ReadEnumParam(6, 3, 1);
            if (1 == m_emergencyStopInput)
                EmergencyStopCombo.SelectedIndex = 1; 
            else
                EmergencyStopCombo.SelectedIndex = 0; 
        }

        private void ResetFactorySettingPage_Load(object sender, EventArgs e)
        {
            m_updateFlag = true;

            UpdateUIs();

            m_updateFlag = false;
        }

        private void RsetFactoryBtn_Click(object sender, EventArgs e)
        {
            if (!((K3StartupWizard)ParentForm).IsOnline)
            {
                MessageBox.Show(Resources.DriveOffline, Resources.MessageBoxTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }

            if (DialogResult.No == MessageBox.Show(Resources.ResetQuestion, Resources.MessageBoxTitle, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question))
            {
                return;
            }

            // A nonzero status from this write ends the reset before any polling.
            int status = DeviceAccessObj.SetParameterValue(0, 1004, 12);
            if (status != 0)
            {
                MessageBox.Show(Resources.ResetFactoryFail,
                            Resources.MessageBoxTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                return;
            }


            // Polls until a read succeeds and returns 0, sleeping 500 ms between tries. cnt is
            // compared before it is incremented, so there are at most 101 reads, about 50 s in
            // all. A break leaves cnt at 100 or less, while running out leaves it at 101.
            int retVal, cnt = 0;
            do
            {
                retVal = 0;
                status = DeviceAccessObj.GetParameterValue(0, 1005, out retVal);
                if (status == 0 && retVal == 0)
                {
                    break;
                }
                Thread.Sleep(500);


            } while (100 != cnt++);

            // Only the exhausted loop leaves cnt at 101, so a success on the last try is not
            // reported as a timeout.
            if (100 < cnt)
            {
                MessageBox.Show(Resources.ResetFactoryFail,
                            Resources.MessageBoxTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                return;
            }


            ((K3StartupWizard)ParentForm).ResetK3Drive();

            m_updateFlag = true;

            UpdateUIs();

            m_updateFlag = false;
        }

        private void ResetFactorySettingPage_Enter(object sender, EventArgs e)
        {
        }

        private void EncoderCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes with the same trailing arguments that UpdateUIs reads with, so index 0 stores
            // 0 and index 1 stores 1.
            if (0 == EncoderCombobox.SelectedIndex)
                ((K3StartupWizard)ParentForm).WriteEnumParam(0, 6, 0, 1);
            else
                ((K3StartupWizard)ParentForm).WriteEnumParam(1, 6, 0, 1);

            // A user change made while online asks whether to reset the drive; offline, only the
            // write happens.
            if (!m_updateFlag)
            {
                if (((K3StartupWizard)ParentForm).IsOnline)
                {

                    if (DialogResult.Yes == MessageBox.Show(Resources.ResetDriveEffect,
                    Resources.MessageBoxTitle, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question))
                    {
                        // Reset drive
                        ((K3StartupWizard)ParentForm).ResetK3Drive();
                    }                        
                   
                }
            }

        }

        private void EmergencyStopCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (1 == EmergencyStopCombo.SelectedIndex)
                ((K3StartupWizard)ParentForm).WriteEnumParam(1, 6, 3, 1);
            else
                ((K3StartupWizard)ParentForm).WriteEnumParam(0, 6, 3, 1);
            if (!m_updateFlag)
            {
                if (((K3StartupWizard)ParentForm).IsOnline)
                {

                    if (DialogResult.Yes == MessageBox.Show(Resources.ResetDriveEffect,
                    Resources.MessageBoxTitle, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question))
                    {
                        // Reset drive
                        ((K3StartupWizard)ParentForm).ResetK3Drive();
                    }

                }
            }

            
        }
    }
}
