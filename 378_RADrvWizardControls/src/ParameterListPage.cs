using System;
using System.Drawing;
using System.Windows.Forms;

namespace RADrvWizardControls
{
    /// <summary>
    /// Page that shows one row per parameter: a label, and the parameter control framed with its
    /// units. The wizards build the pages that were not kept with them on it.
    /// </summary>
    public class ParameterListPage : WizardPage
    {
        private int rows;

        /// <summary>Top of the rows: below the title, and below the description where there is one.</summary>
        protected int nextTop = 40;

        protected ParameterListPage(string title, string description = null)
        {
            PageTitle = title;
            Controls.Add(new Label { Name = "titleLabel", Text = title, Location = new Point(8, 8), AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
            if (description == null) return;
            Controls.Add(new Label { Name = "PageDescriptionLabel", Text = description, Location = new Point(8, 32), Size = new Size(520, 40) });
            nextTop = 80;
        }

        /// <summary>Adds a row; returns the frame of the control.</summary>
        protected Control AddRow(string label, Control parameterControl, int parameterNumber)
        {
            int top = nextTop + rows++ * 30;
            Controls.Add(new Label { Text = label, Location = new Point(8, top + 3), Size = new Size(200, 20) });
            ((IParameterControl)parameterControl).ParameterNumber = parameterNumber;
            ParameterDescUnits units = new ParameterDescUnits { Location = new Point(210, top), Size = new Size(300, 26) };
            parameterControl.Location = new Point(0, 0);
            parameterControl.Width = 200;
            units.Controls.Add(parameterControl);
            Controls.Add(units);
            return units;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The parameter controls follow the port of the drive that the wizard configures.
            foreach (IParameterControl pc in GetParameterControlsInControl(this)) pc.PortNumber = portNumber;
            base.OnLoad(e);
        }
    }

    /// <summary>
    /// Resets the drive's parameters to their defaults through one parameter (such as P197 Reset
    /// To Defalts). The reset is written with the other changes; once the drive took it, every page
    /// reads the drive again.
    /// </summary>
    public class ResetParametersPage : ParameterListPage
    {
        private TreeWizardForm parentForm;

        public ResetParametersPage(string title, string label, int parameterNumber) : base(title)
        {
            AddRow(label, new ParameterComboBox { Name = "resetComboBox" }, parameterNumber);
        }

        public void SetParent(ref TreeWizardForm wizardForm)
        {
            parentForm = wizardForm;
        }

        public override WriteResult ApplyChanges()
        {
            WriteResult result = base.ApplyChanges();
            if (result.WriteCount > 0 && !result.HasMajorErrors && parentForm != null)
            {
                foreach (WizardPage page in parentForm.Pages)
                    foreach (IParameterControl pc in page.GetParameterControlsInControl(page))
                        if (pc.CachedParameter != null) pc.CachedParameter.Refresh();
                parentForm.RefreshPages();
            }
            return result;
        }
    }
}
