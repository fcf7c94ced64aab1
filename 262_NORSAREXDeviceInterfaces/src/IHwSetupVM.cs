using System.Collections.Generic;
using NORSAREX.ConfigViewInterface;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Enums;

namespace NORSAREX.Device.Interfaces
{
    /// <summary>
	/// Interface to informs HW Setup page about registered Hardware Changes.
	/// </summary>
	public interface IHwSetupVM 
    {
        /// <summary>
        /// DeviceID of the light curtain whose setup changed
        /// </summary>
        int DeviceId { get; }

        /// <summary>
        /// Get the Cascading VMs of the light curtain
        /// </summary>
        IEnumerable<ICascadingVM> CascadingVMs { get; }

        /// <summary>
        /// Event invoked when Plugin is changed.
        /// </summary>
        event System.EventHandler<System.EventArgs> PluginTypeChanged;

        /// <summary>
        /// Event invoked when resolution is changed.
        /// </summary>
        event System.EventHandler<System.EventArgs> ResolutionChanged;

        /// <summary>
        /// Gets the current LC hardware type.
        /// </summary>
        HwType? LightCurtainHwType { get; set; }

        /// <summary>
        /// Event invoked when LC Hardware Type is changed.
        /// </summary>
        event System.EventHandler<HwChangedEventArgs> HwTypeChanged;

        /// <summary>
        /// Event invoked when top plugin is changed.
        /// </summary>
        event System.EventHandler<System.EventArgs> TopPluginTypeChanged;

        /// <summary>
        /// Event invoked when Tx top plugin is changed.
        /// </summary>
        event System.EventHandler<System.EventArgs> TxTopPluginTypeChanged;	 
		
		/// <summary>
        /// Get the cascading plugin of the light curtain
        /// </summary>
        CascadingPluginType? CascadingPlugin { get; }

        /// <summary>
        /// Get the Top plugin of the transmitter
        /// </summary>
        CascadingPluginType? TxCascadingPlugin { get; }

        /// <summary>
        /// Current Rx Plugin Setting for Flex
        /// </summary>
        ConnectionPluginRxType? ConnectionPluginRx { get; set; }

		/// <summary>
		/// Event invoked when the total number of lenses is changed.
		/// </summary>
		event System.EventHandler<System.EventArgs> TotoaLensesChanged;
		
		/// <summary>
        /// Gets the total number of lenses of the light curtain
        /// </summary>
        uint TotaLenses { get; }

        /// <summary>
        /// Gets the resulting resolution which dependds on the Blanking settings
        /// </summary>
        decimal ResultingResolutionValue { get;}

        /// <summary>
        /// File object for the system info
        /// </summary>
        ICIPFile SystemInfo { get; }

        /// <summary>
        /// Return the Blanking Options Status
        /// </summary>
        bool IsBlankingActive { get;}

        /// <summary>
		/// Event invoked when dip switch setting is changed.
		/// </summary>
        event System.EventHandler<System.EventArgs> DipSwitchSettingChanged;

        /// <summary>
        /// Called on change of the dip switch setting.
        /// </summary>
        void OnDipSwitchSettingChanged();
    }
}
