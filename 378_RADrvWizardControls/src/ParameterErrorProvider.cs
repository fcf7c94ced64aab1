using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace RADrvWizardControls
{
    /// <summary>
    /// The wizard's error provider: besides showing the errors beside the controls, it tells how
    /// many controls of the wizard show one, and whether a page holds any. It counts the controls
    /// that an error was set on through it (asking every control would give each an error icon
    /// window of its own).
    /// </summary>
    public class ParameterErrorProvider : ErrorProvider
    {
        private readonly HashSet<Control> marked = new HashSet<Control>();

        public ParameterErrorProvider(IContainer container) : base(container)
        {
        }

        /// <summary>Shows the error beside the control (empty: none).</summary>
        public new void SetError(Control control, string value)
        {
            if (control == null) return;
            if (!string.IsNullOrEmpty(value)) marked.Add(control);
            base.SetError(control, value);
        }

        /// <summary>The number of the wizard's controls that show an error.</summary>
        public int TotalErrors
        {
            get
            {
                int count = 0;
                foreach (Control c in marked)
                    if (!c.IsDisposed && !string.IsNullOrEmpty(GetError(c))) count++;
                return count;
            }
        }

        /// <summary>True when a control on the page (nested ones included) shows an error.</summary>
        public bool DoesPageHaveError(Control page)
        {
            foreach (Control c in marked)
                if (!c.IsDisposed && !string.IsNullOrEmpty(GetError(c)) && (c == page || page.Contains(c))) return true;
            return false;
        }
    }
}
