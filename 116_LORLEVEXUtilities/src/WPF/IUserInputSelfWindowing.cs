namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// To be referred to as the 'IUserInputSelfWindowing' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IUserInputSelfWindowing'.
    /// </summary>
    public interface IUserInputSelfWindowing
	{
		/// <summary>
		/// Shows its own message box rather than relying on the caller.
		/// </summary>
		void ShowMessageBox();
	}
}
