using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF755_StartupWizard
{
    /// <summary>
    /// Page of one digital output of an I/O module (or of the drive's own I/O): the source that
    /// drives the output, an indirect parameter chosen as on the analog output page. The output is
    /// a relay or a transistor output, numbered from 0 within its kind.
    /// </summary>
    public class PF755_DigitalOutputs : WizardPage
    {
        protected TreeWizardForm myparent;
        private readonly Label titleLabel = new Label { Name = "titleLabel", Location = new Point(8, 10), Size = new Size(440, 24), Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label outputLabel = new Label { Name = "outputLabel", Location = new Point(8, 44), Size = new Size(440, 20) };
        private readonly ParameterDescUnits SelectDescUnits = new ParameterDescUnits { Name = "SelectDescUnits", Location = new Point(8, 72), Size = new Size(500, 24) };
        private readonly PopupParameterHolder SelectParamHolder = new PopupParameterHolder { Name = "SelectParamHolder", Location = new Point(210, 1), Size = new Size(200, 22) };
        private readonly ParameterIndirectControl SelectParamIndir = new ParameterIndirectControl { Name = "SelectParamIndir", HideReserved = true };

        public PF755_DigitalOutputs()
        {
            SelectParamHolder.CollapsibleControl = SelectParamIndir;
            SelectDescUnits.Controls.Add(SelectParamHolder);
            Controls.AddRange(new Control[] { titleLabel, outputLabel, SelectDescUnits });
            Size = new Size(520, 360);
        }

        /// <param name="selectPID">the output's source select parameter</param>
        /// <param name="isRelay">a relay output (else a transistor output)</param>
        /// <param name="index">the output's number within its kind</param>
        public PF755_DigitalOutputs(TreeWizardForm mywizard, ParameterID selectPID, bool isRelay, int index)
            : this()
        {
            myparent = mywizard;
            TreeItemText = "Digital Output Port " + selectPID.Port;
            titleLabel.Text = TreeItemText;
            outputLabel.Text = (isRelay ? "Relay Out " : "Transistor Out ") + index;
            SelectParamIndir.ParameterID = new ParameterID(selectPID.Port, selectPID.Number, selectPID.Type);
            SelectDescUnits.ParameterID = SelectParamIndir.ParameterID;
        }
    }
}
