namespace LORLEVEX.Utilities.WPF
{
	using System.Windows.Media;

    /// <summary>
    /// To be referred to as the 'ITool' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'ITool'.
    /// </summary>
    public interface ITool
	{
		/// <summary>
		/// Shared display data for tool buttons.
		/// </summary>
		ImageSource Image { get; set; }
		string Name { get; set; }
		bool IsEnabled { get; set; }
		string CustomToolTip { get; set; }
    }
}
