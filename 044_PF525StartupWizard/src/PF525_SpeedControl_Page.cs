/*
 * Reads the drive port number from the parent form, copies it into every parameter combo box and
 * text box nested anywhere inside this page, and pairs three speed-reference combo boxes with
 * their error labels in CBToLabelDictionary.
 */
using RADrvWizardControls;
using System.Diagnostics;
using System.Windows.Forms;

namespace PF525StartupWizard
{
    public partial class PF525_SpeedControl_Page : RADrvWizardControls.WizardPage
    {
        public PF525_SpeedControl_Page(RADrvWizardControls.TreeWizardForm parent)
            : base()
        {

            // This call is required by the designer.
            InitializeComponent();
            // The parent must be a RADrvAPIForm or this cast throws, and it must run before
            // recursiveSetPortNumber, which reads portNumber.
            this.portNumber = ((RADrvWizardControls.RADrvAPIForm)parent).PortNumber;

            // Add any initialization after the InitializeComponent() call.
            Control temp = this;
            recursiveSetPortNumber(ref temp);

            // Each speed-reference combo box is keyed to its own error label.
            CBToLabelDictionary.Add(this.cmbSpeedReference, this.lblSpeedReferenceErrorLabel);
            CBToLabelDictionary.Add(this.cmbSpeedReference2, this.lblSpeedReference2ErrorLabel);
            CBToLabelDictionary.Add(this.cmbSpeedReference3, this.lblSpeedReference3ErrorLabel);

        }

        protected void recursiveSetPortNumber(ref Control control)
        {
            // Depth-first: a container's children are handled before the container itself is
            // checked.
            foreach (Control comp in control.Controls)
            {
                if (comp.Controls.Count > 0)
                {
                    Control child = comp;
                    recursiveSetPortNumber(ref child);
                }

                if (comp is ParameterComboBox)
                {
                    ((ParameterComboBox)comp).PortNumber = portNumber;
                }

                if (comp is ParameterTextBox)
                {
                    ((ParameterTextBox)comp).PortNumber = portNumber;
                }
            }
        }

        //Component overrides Dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    // CloseThread runs only on explicit disposal with a non-null component list,
                    // before those components are released.
                    CloseThread();
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
