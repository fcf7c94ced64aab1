using System;
using System.Diagnostics.CodeAnalysis;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface {
    /// <summary>
    /// The suppression is for the delegate, whose name does not match the rule's expected prefix.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T")]
    public delegate void ResponseCallback( ICIPServiceCommand cmd, byte[] data );

    /// <summary>
    /// Represents the common items in a CIP Service request
    /// </summary>
    public interface ICIPServiceCommand {
		/// <summary>
        /// Name of the service command issued.
        /// </summary>
		string ServiceName();

        /// <summary>
        /// Service command byte identifier.
        /// </summary>
        byte ServiceCode();

        /// <summary>
		/// Target CIP object class id.
		/// </summary>
		ushort ClassCode();

        /// <summary>
        /// Target CIP instance key
        /// </summary>
        ushort Instance();

        /// <summary>
        /// Target CIP Attribute key.  Can be zero to indicate no attribute 
        /// is specified.
        /// </summary>
        ushort Attribute();

        /// <summary>
        /// Payload data to send for this request.
        /// </summary>
        byte[] DataToSend();

        /// <summary>
        /// Boolean indicating if a response is expected for this command.
        /// </summary>
        bool IsResponseNeeded();


        /// <summary>
        /// If set, this is used to callback on response for the service request
        /// </summary>
        ResponseCallback ResponseCallback();



    }
}
