using System.ComponentModel;
using System.Windows.Forms;

namespace RADrvWizardControls
{
    public partial class RADrvAPIForm
    {
        /// <summary>True once the wizard has been asked to close: a page that reads the drive step
        /// by step while it loads stops there.</summary>
        [Browsable(false)]
        public bool CancelRequested { get; protected set; }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel) CancelRequested = true;
        }
    }

    public partial class TreeWizardForm
    {
        /// <summary>Called when a page has been made visible (and so has loaded, the first time),
        /// before it is shown: false leaves it unshown, for a wizard that a page has told to close
        /// because it cannot work with the drive.</summary>
        protected virtual bool PageLoaded(WizardPage page)
        {
            return true;
        }
    }
}
