using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF700VCProfileWizard.PF700VC_HomeCommonPage
{
    /// <summary>
    /// Where the profile starts and how the drive may turn: the start step (bits 0-4 of the
    /// profile control word, P705) and the direction mode (P190).
    /// </summary>
    public class PF700VC_HomeCommon_Page : WizardPage
    {
        /// <summary>The profile control word; its bits 0-4 hold the start step.</summary>
        public const int ControlWordParameter = 705;
        public const int DirectionModeParameter = 190;

        private Label TitleLabel, StartStepLabel, DirectionModeLabel;
        private NumericUpDown StartStepUpDown;
        private ParameterComboBox DirectionModeComboBox;
        private bool m_bLoading;

        public PF700VC_HomeCommon_Page()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            m_bLoading = true;
            StartStepUpDown.Value = Math.Max(1, Math.Min(16, Wizard.GetCachedParameter(portNumber, ControlWordParameter).InternalValue & 0x1F));
            m_bLoading = false;
            Wizard.WizardToolTip.SetToolTip(StartStepUpDown, My.Resources.PF700VC_HomeCommon_Page2.StartStepToolTip);
            DirectionModeLabel.Text = (Wizard.GetCachedParameter(portNumber, DirectionModeParameter).pi.strName ?? "").Trim();
        }

        /// <summary>The start step goes into bits 0-4 of the control word; its other bits stay.</summary>
        private void StartStepUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (m_bLoading || Wizard == null)
                return;
            CachedParameter cp = Wizard.GetCachedParameter(portNumber, ControlWordParameter);
            cp.SetInternalValue((cp.InternalValue & ~0x1F) | ((int)StartStepUpDown.Value & 0x1F));
        }

        public override System.Collections.ArrayList GetPendingChanges()
        {
            System.Collections.ArrayList changes = base.GetPendingChanges();
            if (WizardPageLoaded)
                changes.AddRange(Wizard.GetPendingChangesForParameter(ControlWordParameter, Wizard.GetCachedParameter(portNumber, ControlWordParameter).Value, portNumber));
            return changes;
        }

        public override WriteResult ApplyChanges()
        {
            WriteResult result = base.ApplyChanges();
            if (WizardPageLoaded)
                result += Wizard.WriteCached(Wizard.GetCachedParameter(portNumber, ControlWordParameter), false);
            return result;
        }

        private void InitializeComponent()
        {
            TitleLabel = new Label { Name = "TitleLabel", Location = new Point(8, 8), Size = new Size(500, 22), Font = new Font(Font, FontStyle.Bold), Text = "Homing and Start" };
            StartStepLabel = new Label { Name = "StartStepLabel", Location = new Point(8, 43), Size = new Size(160, 20), Text = "Start Step" };
            StartStepUpDown = new NumericUpDown { Name = "StartStepUpDown", Location = new Point(170, 40), Size = new Size(60, 20), Minimum = 1, Maximum = 16, Value = 1 };
            StartStepUpDown.ValueChanged += StartStepUpDown_ValueChanged;
            DirectionModeLabel = new Label { Name = "DirectionModeLabel", Location = new Point(8, 73), Size = new Size(160, 20), Text = "Direction Mode" };
            DirectionModeComboBox = new ParameterComboBox { Name = "DirectionModeComboBox", Location = new Point(170, 70), Size = new Size(160, 21), DropDownStyle = ComboBoxStyle.DropDownList, ParameterNumber = DirectionModeParameter };
            Controls.Add(TitleLabel);
            Controls.Add(StartStepLabel);
            Controls.Add(StartStepUpDown);
            Controls.Add(DirectionModeLabel);
            Controls.Add(DirectionModeComboBox);
            Name = "PF700VC_HomeCommon_Page";
            Size = new Size(546, 480);
        }
    }
}
