namespace RADrvWizardControls
{
    public partial class WizardPage
    {
        /// <summary>Whether the page asks for the wizard's tool bar (a page with something to print
        /// sets it).</summary>
        public bool ShowToolBar { get; set; }
    }
}
