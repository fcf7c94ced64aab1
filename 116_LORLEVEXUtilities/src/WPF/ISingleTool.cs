namespace LORLEVEX.Utilities.WPF
{
	using System.Windows.Input;

    /// <summary>
    /// To be referred to as the 'ISingleTool' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'ISingleTool'.
    /// </summary>
    public interface ISingleTool : ITool
	{
		/// <summary>
		/// Runs when the single tool is invoked.
		/// </summary>
		ICommand Command { get; set; }
    }
}
