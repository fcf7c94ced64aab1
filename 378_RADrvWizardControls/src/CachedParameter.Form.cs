namespace RADrvWizardControls
{
    public partial class CachedParameter
    {
        /// <summary>The wizard form whose cache holds the parameter.</summary>
        public RADrvAPIForm apiForm;
    }
}
