using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface {
    /// <summary>
    /// Describes a CIP object and provide on-demand services required to
    /// discover, upload, and download to target connected components.
    /// </summary>
    /// <remarks>
    /// DeviceService's can request an inventory of target connected components to 
    /// build a hardware model.  Later, it will be important to validate that the user interaction represents 
    /// an accurate view of the component configuration.  CIPObject's provide basic object
    /// information as well as a few teaser operations.
    /// </remarks>
    [SuppressMessage( "Microsoft.Design", "CA1309", 
                      Justification="It should not be important that identifiers differ in insensitive casing." )]
    public interface ICIPObject {
        
        ushort CIPClass();
        
        ushort CIPInstance();

        bool IsCIPFile();

        uint CIPFileSize();

        ushort CIPVersion();
        
        /// <summary>
        /// Produce a set of CIPServiceCommands that would have the effect 
        /// of executing the specified action.
        /// </summary>
        List<ICIPServiceCommand> ActionToServiceConversion( Guid action );

        /// <summary>
        /// Update data assoiciated with this object.
        /// </summary>
        void FromPacket( ICIPServiceCommand cmd, byte[] data );

        /// <summary>
        /// Serializes object data to be applied to the device through CIP services.
        /// </summary>
        byte[] ToPacket( ICIPServiceCommand cmd );
        
        /// <summary>
        /// Produce a copy of this CIP object.
        /// </summary>
        ICIPObject DeepCopy();
        
        /// <summary>
        ///  Returns the verbs and sequence to use for the given upload/download type.
        /// </summary>
        IUploadDownloadInfo GetUploadDownloadInfo( eUploadDownload uploadDownloadType );

        /// <summary>
        /// Raises ObjectDownloaded once the object's data has been applied to the device.
        /// </summary>
        void OnDownloaded();

        event EventHandler<EventArgs> ObjectDownloaded;
    }
}
