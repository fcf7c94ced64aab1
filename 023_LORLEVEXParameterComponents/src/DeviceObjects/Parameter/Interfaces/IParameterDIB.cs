namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces
{
    using System.Collections.Generic;

    using LORLEVEX.Model.DPI.Parameters;

    using TorvaZa.Client.Services.Query.AbstractItem;
    using TorvaZa.UI.Views;

    /// <summary>
    /// Contains the contract that is required of a parameter component to  
    /// proper display the standard parameter selector.
    /// </summary>
    public interface IParameterDIB
    {
        /// <summary>
        /// Gets the Standard Parameter Selector Client Manager for the DPI paramater.
        /// </summary>
        LORLEVEX.ParameterComponents.DpiParSelClientManager Manager { get; }

        /// <summary>
        /// Gets a value indicating whether the parameter is writable or not.
        /// </summary>
        bool CanWrite { get; }

        /// <summary>
        /// Gets a value indicating whether to show the legal values
        /// when the parameter selection is first launched
        /// </summary>
        bool DisplayOnInitialLoad { get; }

        /// <summary>
        /// Sets the selected value on the parameter after a legal value has been selected
        /// from the Edit Parameter control.
        /// </summary>
        /// <param name="dib">The data item browser object containing selected valued</param>
        void DIBItemSelected(DataItemBrowser dib);

        /// <summary>
        /// Gets the list of legal values for the parameter
        /// </summary>
        IEnumerable<DataItemBase> LegalValues { get; }

        /// <summary>
        /// Gets a value indicating whether the Parameter
        /// has a disabled option in its legal value list
        /// </summary>
        bool HasDisabledOption { get; }

        /// <summary>
        /// Gets a value indicating whether the Parameter
        /// allows bit-enumeration or not
        /// </summary>
        bool DoesParItemUseBits { get; }

        /// <summary>
        /// Gets access to the wrapped Parameter instance.
        /// </summary>
        IDpiParameterItemParRef ParameterItem { get; }
    }
}
