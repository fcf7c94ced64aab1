using System;
using System.ComponentModel;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Workbench.Mlge.Aam
{
	/// <summary>
	/// A document based on a POU (program organization unit). POUs can be Programs, Functions or FunctionBlock.
	/// IWbDocument provides methods to drive the loading, saving of a program.
	/// </summary>
	public interface IWbDocument :	Workbench.Aam.IWbPart,
									IServiceProvider,
									INotifyPropertyChanged, IDisposable
	{
		/// <summary>
    /// Gets associated POU (Program Organization Unit).
		/// </summary>
		IAcfPou Pou { get; }

    /// <summary>
    /// Gets a value indicating whether the document has been loaded.
    /// </summary>
		bool Loaded { get; }

    /// <summary>
    /// Gets or sets a value indicating whether the document is modified.
    /// </summary>
		bool Modified { get; set; }

		/// <summary>
    /// Gets the POU's access mode.
		/// </summary>
		Workbench.Galvara.Mlge.WbPouAccessMode PouAccessMode { get; }


    /// <summary>
    /// Gets the online session manager.
    /// </summary>
    /// <remarks>
    /// Returns online session manager only in monitoring mode, else null.
    /// </remarks>
    IAcfOnlineSessionManager GetOnlineSessionManager();

    /// <summary>
    /// Gets the monitoring session provider.
    /// </summary>
    /// <remarks>
    /// Returns monitoring session provider only in monitoring mode, else null.
    /// </remarks>
    IAcfMonitoringSessionProvider GetMonitoringSessionProvider();


    /// <summary>
    /// Saves the document.
    /// <para>
    /// If the document is not opened, the method has no effect and returns true. 
    /// </para>
    /// </summary>
    /// <returns><c>true</c> if if the document has been saved succesfully.</returns>
		bool OnSave();

    /// <summary>
    /// Occurs after reload of the document.
    /// </summary>
    event DocumentReloadedEventHandler DocumentReloaded;
	}
}
