using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF755_StartupWizard
{
    /// <summary>
    /// A page whose own parameters are not known here: it shows its title and what it is about,
    /// and writes nothing.
    /// </summary>
    public class PF755_InfoPage : WizardPage
    {
        protected TreeWizardForm myparent;
        private readonly Label titleLabel = new Label { Name = "titleLabel", Location = new Point(8, 10), Size = new Size(440, 24), Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label infoLabel = new Label { Name = "infoLabel", Location = new Point(8, 44), Size = new Size(440, 80) };

        public PF755_InfoPage()
        {
            Controls.AddRange(new Control[] { titleLabel, infoLabel });
            Size = new Size(520, 360);
        }

        protected PF755_InfoPage(TreeWizardForm mywizard, string title, string info)
            : this()
        {
            myparent = mywizard;
            TreeItemText = titleLabel.Text = title;
            infoLabel.Text = info;
        }
    }

    /// <summary>The point-to-point position reference page.</summary>
    public class PF755_PtPtPositionReference : PF755_InfoPage
    {
        public PF755_PtPtPositionReference(TreeWizardForm mywizard)
            : base(mywizard, "Position Reference", "The point-to-point position reference is set on the drive's position parameters.")
        {
        }
    }

    /// <summary>The embedded EtherNet/IP port's data links from the network.</summary>
    public class PF755_ENetDataLinksIn : PF755_InfoPage
    {
        public PF755_ENetDataLinksIn(TreeWizardForm mywizard)
            : base(mywizard, "EtherNet/IP Data Links In", "Data links carry drive parameters from the network controller to the drive.")
        {
        }
    }

    /// <summary>The embedded EtherNet/IP port's data links to the network.</summary>
    public class PF755_ENetDataLinksOut : PF755_InfoPage
    {
        public PF755_ENetDataLinksOut(TreeWizardForm mywizard)
            : base(mywizard, "EtherNet/IP Data Links Out", "Data links carry drive parameters from the drive to the network controller.")
        {
        }
    }
}
