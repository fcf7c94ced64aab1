using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF755ProfileWizard
{
    /// <summary>
    /// First page of the homing wizard: says what the wizard sets up (the homing of the drive's
    /// position control) and shows the wizard's revision. It reads and writes no parameter.
    /// </summary>
    public class PF755_HomingWelcome_Page : WizardPage
    {
        internal Label WelcomeLabel;
        internal Label WelcomeTextLabel;
        internal Label revLabel;

        public PF755_HomingWelcome_Page()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            Version version = Wizard.GetType().Assembly.GetName().Version;
            revLabel.Text = version.Major + "." + version.Minor + "." + version.Build;
        }

        private void InitializeComponent()
        {
            WelcomeLabel = new Label { Name = "WelcomeLabel", Location = new Point(8, 10), Size = new Size(700, 22), Font = new Font(Font, FontStyle.Bold), Text = My.Resources.PF755_HomingWelcome_Page2.WelcomeTitle };
            WelcomeTextLabel = new Label { Name = "WelcomeTextLabel", Location = new Point(8, 40), Size = new Size(700, 120), Text = My.Resources.PF755_HomingWelcome_Page2.WelcomeText };
            revLabel = new Label { Name = "revLabel", Location = new Point(8, 170), Size = new Size(200, 20) };
            Controls.Add(WelcomeLabel);
            Controls.Add(WelcomeTextLabel);
            Controls.Add(revLabel);
            Name = "PF755_HomingWelcome_Page";
            TreeItemText = "Welcome";
            Size = new Size(750, 502);
        }
    }
}
