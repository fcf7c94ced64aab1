namespace LORLEVEX.Utilities.WPF
{
	/// <summary>
	/// To be referred to as the 'IUDCHelp' interface.
	/// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
	/// its role as a interface of type 'IUDCHelp'.
	/// </summary>
	public interface IUDCHelp
	{
		/// <summary>
		/// Names the help topic to show for this element.
		/// </summary>
		string HelpTopic { get; }
	}
}
