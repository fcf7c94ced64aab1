namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    /// <summary>
    /// The reason of the wire variable validation result.
    /// </summary>
    public enum WireVariableValidationResultReason
    {
		/// <summary>
		/// The incompatible data type
		/// </summary>
		IncompatibleDataType = 0,

		/// <summary>
		/// The invalid variable kind
		/// </summary>
		InvalidVariableKind = 1,

		/// <summary>
		/// The variable already wired
		/// </summary>
		VariableAlreadyWired = 2,

		/// <summary>
		/// The not enough channels
		/// </summary>
		NotEnoughChannels = 3,

		/// <summary>
		/// The not enough free channels
		/// </summary>
		NotEnoughFreeChannels = 4,
    }
}
