namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense
{
    /// <summary>
    /// The state of current selection
    /// </summary>
    public enum SimpleContextType
    {
        /// <summary>
        /// Where the caret is, used to decide which completions to offer.
        /// </summary>
        Default,
        FunctionCall,
        BranchDefault,
        BranchFunctionArgument

    }
}
