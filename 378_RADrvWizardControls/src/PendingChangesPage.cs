using System.Collections;
using System.Windows.Forms;

namespace RADrvWizardControls
{
    /// <summary>
    /// Last page of a wizard: lists the changes that Finish will write to the drive, gathered
    /// from the pages shown before it.
    /// </summary>
    public class PendingChangesPage : WizardPage
    {
        private readonly ListBox changesList = new ListBox { Dock = DockStyle.Fill, Name = "changesList", HorizontalScrollbar = true };
        private readonly Label titleLabel = new Label { Dock = DockStyle.Top, Height = 24, Name = "titleLabel", Text = "Pending Changes" };

        public PendingChangesPage()
        {
            Controls.Add(changesList);
            Controls.Add(titleLabel);
        }

        public override void OnPageShow()
        {
            changesList.Items.Clear();
            ArrayList changes = new ArrayList();
            foreach (WizardPage page in Wizard.Pages)
                if (page != this) changes.AddRange(page.GetPendingChanges());
            foreach (object line in changes) changesList.Items.Add(line);
            if (changes.Count == 0) changesList.Items.Add("No changes");
        }
    }
}
