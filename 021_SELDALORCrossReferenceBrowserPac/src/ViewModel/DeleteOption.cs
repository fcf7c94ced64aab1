namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    /// <summary>
    /// Options for deleting unused variables
    /// </summary>
    public enum DeleteOption
    {
        /// <summary>
        /// Delete global and POU variables
        /// </summary>
        DeleteGlobalAndPOUVariables = 1,

        /// <summary>
        /// Delete all variables
        /// </summary>
        DeleteAllVariables = 2
    }
}
