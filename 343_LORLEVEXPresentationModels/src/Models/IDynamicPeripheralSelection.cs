using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Dropdown entry pairing a value with the parameter it is written to.
    /// </summary>
    public interface IDynamicPeripheralSelection : IRadioButtonDropdownSelection
    {
        /// <summary>
        /// Gets the value the object represents.
        /// </summary>
        uint Value { get; }

        /// <summary>
        /// Gets the Parameter the object represents.
        /// </summary>
        ushort Parameter { get; }
    }
}
