using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using Kinetix3_Setup_Wizard.My.Resources;

namespace Kinetix3_Setup_Wizard.Operation_Mode_Page
{
    /// <summary>The command sources the setup wizard offers; the parameter page follows the choice.</summary>
    public enum OperationMode
    {
        AnalogVelocityInput,
        AnalogCurrentInput,
        PresetVelocityOperation,
        StepDirectionPos,
        StepDirectionNeg,
        StepUpDownPos,
        StepUpDownNeg,
        AuxiliaryEncoderInput
    }

    /// <summary>
    /// Operation mode page: the drive's operation mode (parameter 34: 1 follower, 2 analog
    /// velocity, 3 analog current, 7 preset velocity) and, for the follower modes, the follower's
    /// command type (digit 0 of parameter 300: 0 step up/down positive, 1 negative, 2 step/direction
    /// positive, 3 negative, 4 auxiliary encoder). The choice is written when it changes.
    /// </summary>
    public class OperationModePage : WizardPage
    {
        private const int OperationModeAdr = 34;
        private const int FollowerCommandAdr = 300;

        private readonly K3StartupWizard m_wizard;
        private readonly Label Title;
        private readonly RadioButton[] m_modeButtons;
        private OperationMode m_operationMode = OperationMode.AnalogVelocityInput;
        private bool m_updateFlag;

        public OperationModePage(K3StartupWizard wizard)
        {
            m_wizard = wizard;
            Title = new Label { Name = "Title", Location = new Point(8, 8), Size = new Size(500, 20), Font = new Font(Font, FontStyle.Bold) };
            Controls.Add(Title);
            string[] texts = { Resources.AnalogVelocityInput, Resources.AnalogCurrentInput, Resources.PresetVelocityOperation,
                               Resources.StepDirectionPos, Resources.StepDirectionNeg, Resources.StepUpDownPos,
                               Resources.StepUpDownNeg, Resources.AuxiliaryEncoderInput };
            m_modeButtons = new RadioButton[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                RadioButton button = new RadioButton { Name = "ModeRadioButton" + i, Text = texts[i], Tag = (OperationMode)i, Location = new Point(24, 40 + i * 28), Size = new Size(450, 24) };
                button.CheckedChanged += ModeButton_CheckedChanged;
                m_modeButtons[i] = button;
                Controls.Add(button);
            }
            Load += OperationModePage_Load;
        }

        /// <summary>The mode chosen on the page.</summary>
        public OperationMode OperationMode
        {
            get { return m_operationMode; }
        }

        /// <summary>The mode the drive's parameters give.</summary>
        private OperationMode ReadOperationMode()
        {
            switch (m_wizard.ReadEnumParam(OperationModeAdr, 0, 0))
            {
                case 3:
                    return OperationMode.AnalogCurrentInput;
                case 7:
                    return OperationMode.PresetVelocityOperation;
                case 1:
                    switch (m_wizard.ReadEnumParam(FollowerCommandAdr, 0, 1))
                    {
                        case 0: return OperationMode.StepUpDownPos;
                        case 1: return OperationMode.StepUpDownNeg;
                        case 2: return OperationMode.StepDirectionPos;
                        case 3: return OperationMode.StepDirectionNeg;
                        default: return OperationMode.AuxiliaryEncoderInput;
                    }
                default:
                    return OperationMode.AnalogVelocityInput;
            }
        }

        private void OperationModePage_Load(object sender, EventArgs e)
        {
            Title.Text = Resources.OpModeTitle;
            m_updateFlag = true;
            m_operationMode = ReadOperationMode();
            m_modeButtons[(int)m_operationMode].Checked = true;
            m_updateFlag = false;
        }

        private void ModeButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            if (!button.Checked) return;
            m_operationMode = (OperationMode)button.Tag;
            if (m_updateFlag) return;
            WriteOperationMode();
        }

        /// <summary>Writes the chosen mode to the drive.</summary>
        private void WriteOperationMode()
        {
            switch (m_operationMode)
            {
                case OperationMode.AnalogVelocityInput:
                    m_wizard.WriteEnumParam(2, OperationModeAdr, 0, 0);
                    break;
                case OperationMode.AnalogCurrentInput:
                    m_wizard.WriteEnumParam(3, OperationModeAdr, 0, 0);
                    break;
                case OperationMode.PresetVelocityOperation:
                    m_wizard.WriteEnumParam(7, OperationModeAdr, 0, 0);
                    break;
                default:
                    m_wizard.WriteEnumParam(1, OperationModeAdr, 0, 0);
                    int command = m_operationMode == OperationMode.StepUpDownPos ? 0 : m_operationMode == OperationMode.StepUpDownNeg ? 1
                        : m_operationMode == OperationMode.StepDirectionPos ? 2 : m_operationMode == OperationMode.StepDirectionNeg ? 3 : 4;
                    m_wizard.WriteEnumParam(command, FollowerCommandAdr, 0, 1);
                    break;
            }
        }
    }
}
