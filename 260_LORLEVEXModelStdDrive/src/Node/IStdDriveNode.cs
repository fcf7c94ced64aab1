namespace LORLEVEX.Model.StdDrive.Node
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Core;
    using Utilities.Message;

    /// <summary>
    /// Interface for the DPI node area of the DPI device.
    /// </summary>
    [Guid("659E1183-AF16-4A4D-9B9B-F7EE5C3EB24E")]
    public interface IStdDriveNode : INode
    {
        /// <summary>
        /// Used to control notification from a drive concerning what is being done (or should be done).
        /// </summary>
        IStdDriveControl Control { get; }

        /// <summary>
        /// Used to perform general utility operations, like uploading and downloading.
        /// </summary>
        IStdDriveNodeUtility Utility { get; }
        
        /// <summary>
        /// The primary or adapter location for the node.
        /// </summary>
        IStdDriveModule PrimaryModule { get; }

        /// <summary>
        /// When there is a peripheral attched, the module of the peripheral.
        /// </summary>
        IStdDriveModule ConnectedModule { get; }

        /// <summary>
        /// Gets the help path for the article from the ModuleDefinition.xml.
        /// </summary>
        /// <param name="id">The article ID of the module.</param>
        /// <returns>Path from the help location to the
        /// help.</returns>
        string GetDeviceHelpLocation(DraroVioId id);

        /// <summary>
        /// Sends a DpiMessage out of the adapter for adapter-specific behavior.
        /// </summary>
        /// <param name="message">Message to send.</param>
        /// <returns>OnlineResponseMessage used for inspecting the response from an Adapter module</returns>
        OnlineResponseMessage SendGeneric(DpiMessage message);

        /// <summary>
        /// The brand required for 
        /// </summary>
        DraroVioBrandCode LegalBrand { get; }

        /// <summary>
        /// Gets the missing language databases of this node.
        /// </summary>
        /// <param name="langs">The languages to list.</param>
        /// <returns>The missing language databases</returns>
        List<string> GetMissingLanguages(DbLanguagesToCreate langs);

        /// <summary>
        /// Gets a value indicating whether this node supports automatic language changes.
        /// </summary>
        /// <remarks>
        /// Older adapter modules, such as the # version of a 20-COMM- module do not support language changes.
        /// This will indicate whether the node tested is using an adapter module that can support that feature.
        /// This will always be true for non-adapter devices.
        /// </remarks>
        /// <value>
        /// <c>true</c> if [supports automatic language changes]; otherwise, <c>false</c>.
        /// </value>
        bool SupportAutomaticLanguageChanges { get; }

        /// <summary>
        /// Gets the physical port number of a module in a hardware stack arrangement, relative to the adapter.
        /// </summary>
        /// <param name="port">The module.</param>
        /// <returns>The port number, relative to the adapter, where 0 is the adapter.
        /// Resolves to null if the module was not part of the arrangement reported by the hardware.
        /// </returns>
        byte? GetPort(IModule port);

        /// <summary>
        /// Gets the module for a given port number in a hardware stack arrangement.
        /// </summary>
        /// <param name="port">The port number, relative to the adapter, where 0 is the adapter.
        /// </param>
        /// <returns>The module at that port. Resolves to null if there is no module at the port or
        /// the route has not yet been computed based upon the hardware.</returns>
        IStdDriveModule GetPort(byte? port);

        /// <summary>
        /// An enumerator used for identifying all of the ports on the node.
        /// </summary>
        IReadOnlyDictionary<byte, IStdDriveModule> Ports { get; }

        /// <summary>
        /// Compares two ports to determine if they both match the
        /// base portions of their FRN numbers.  You don't give numbers
        /// because the numbers are relative to the base number of the
        /// node, for instance, port 0 does not make sense unless you
        /// know what adapter you're attached to.
        /// </summary>
        /// <param name="node">Other node to compare too.</param>
        /// <param name="thisPort">Port of this node that is being compared,
        /// 0-based relative to the adapter.</param>
        /// <param name="otherNodePort">Port to compare too,
        /// 0-based relative to the adapter.</param>
        /// <returns>The compare failures.</returns>
        CompareResult ComparePorts(IStdDriveNode node, byte thisPort, byte otherNodePort);

        /// <summary>
        /// Provides for operations relating to managing the individual hardware modules within the device
        /// </summary>
        IStdDrivePortManagement PortManagement { get; }
    }
}
