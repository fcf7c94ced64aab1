namespace RADrvWizardControls
{
    public partial class TreeWizardForm
    {
        /// <summary>The page shown last: already the new page when the navigation tree's selection
        /// follows it (AfterSelect).</summary>
        protected WizardPage m_LastShownPage
        {
            get { return CurrentPage; }
        }

        /// <summary>Whether the Help button is shown.</summary>
        public bool ShowHelpButton
        {
            get { return showHelpButton; }
            set
            {
                showHelpButton = value;
                hlpButton.Visible = value;
            }
        }

        private bool showHelpButton = true;
    }
}
