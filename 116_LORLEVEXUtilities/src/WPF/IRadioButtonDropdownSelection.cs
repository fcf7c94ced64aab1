namespace LORLEVEX.Utilities.WPF
{
	/// <summary>
	/// To be referred to as the 'IRadioButtonDropdownSelection' interface.
	/// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
	/// its role as a interface of type 'IRadioButtonDropdownSelection'.
	/// </summary>
	public interface IRadioButtonDropdownSelection
	{
		/// <summary>
		/// Read-only option contract for a radio dropdown.
		/// </summary>
		bool IsReadOnly { get; }
		string String { get; }
	}
}
