using System;

namespace RADrvWizardControls
{
    public partial class WizardPage
    {
        /// <summary>
        /// The page's window is made as soon as the page is placed in the wizard, before it is
        /// shown and loaded: pages that start a worker thread while they load (to poll the drive)
        /// then find the page owned by the wizard's thread when the worker calls Invoke.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null && Parent.IsHandleCreated && !IsHandleCreated && !DesignMode)
                CreateHandle();
        }
    }
}
