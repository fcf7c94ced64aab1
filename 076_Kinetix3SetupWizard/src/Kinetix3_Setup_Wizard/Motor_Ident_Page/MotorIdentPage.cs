using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using Kinetix3_Setup_Wizard.My.Resources;

namespace Kinetix3_Setup_Wizard.Motor_Ident_Page
{
    /// <summary>
    /// Motor page: the motor is picked from the motor catalogue and its data written to the
    /// drive, or, with a motor whose encoder identifies it, automatic motor identification (digit
    /// 0 of parameter 7) is turned on and the drive reads the motor itself.
    /// </summary>
    public class MotorIdentPage : WizardPage
    {
        private readonly Label Title, IdentText1, IdentText2;
        private readonly CheckBox AutoIdentCheckBox;
        private readonly ComboBox MotorComboBox;
        private readonly Button WriteMotorBtn;
        private List<MotorObject> m_motorList = new List<MotorObject>();
        private bool m_updateFlag;

        public MotorIdentPage()
        {
            Title = new Label { Name = "Title", Location = new Point(8, 8), Size = new Size(500, 20), Font = new Font(Font, FontStyle.Bold) };
            IdentText1 = new Label { Location = new Point(8, 36), Size = new Size(500, 40) };
            AutoIdentCheckBox = new CheckBox { Name = "AutoIdentCheckBox", Location = new Point(24, 80), Size = new Size(450, 24) };
            IdentText2 = new Label { Location = new Point(8, 116), Size = new Size(500, 40) };
            MotorComboBox = new ComboBox { Name = "MotorComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(24, 160), Size = new Size(300, 22) };
            WriteMotorBtn = new Button { Name = "WriteMotorBtn", Location = new Point(332, 159), Size = new Size(160, 24) };
            Controls.AddRange(new Control[] { Title, IdentText1, AutoIdentCheckBox, IdentText2, MotorComboBox, WriteMotorBtn });
            AutoIdentCheckBox.CheckedChanged += AutoIdentCheckBox_CheckedChanged;
            WriteMotorBtn.Click += WriteMotorBtn_Click;
            Load += MotorIdentPage_Load;
        }

        private K3StartupWizard Wizard3
        {
            get { return (K3StartupWizard)ParentForm; }
        }

        private void MotorIdentPage_Load(object sender, EventArgs e)
        {
            Title.Text = Resources.MotorIdentTitle;
            IdentText1.Text = Resources.IdentMotorText1;
            IdentText2.Text = Resources.IdentMotorText2;
            AutoIdentCheckBox.Text = Resources.AutoMotorIdenText;
            WriteMotorBtn.Text = Resources.SelectMotorTitile;

            Wizard3.MotorDataBase.GetMotorList(ref m_motorList);
            MotorComboBox.Items.Clear();
            foreach (MotorObject motor in m_motorList)
                MotorComboBox.Items.Add(motor.MotorModel);

            m_updateFlag = true;
            AutoIdentCheckBox.Checked = 1 == Wizard3.ReadEnumParam(7, 0, 1);
            m_updateFlag = false;
            UpdateEnables();
        }

        private void UpdateEnables()
        {
            MotorComboBox.Enabled = !AutoIdentCheckBox.Checked;
            WriteMotorBtn.Enabled = !AutoIdentCheckBox.Checked;
        }

        private void AutoIdentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnables();
            if (m_updateFlag) return;
            Wizard3.WriteEnumParam(AutoIdentCheckBox.Checked ? 1 : 0, 7, 0, 1);
        }

        /// <summary>Writes the chosen motor's data to the drive.</summary>
        private void WriteMotorBtn_Click(object sender, EventArgs e)
        {
            if (MotorComboBox.SelectedIndex < 0)
            {
                MessageBox.Show(Resources.SelectMotorText, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MotorObject motor = m_motorList[MotorComboBox.SelectedIndex];
            if (motor.MotorAutoIdent)
            {
                MessageBox.Show(Resources.AutoMotorIdenDisable, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            motor.SetMotorParameters(Wizard3);
            m_updateFlag = true;
            AutoIdentCheckBox.Checked = motor.MotorAutoIdent;
            m_updateFlag = false;
            UpdateEnables();
        }
    }
}
