namespace NORSAREX.Device.Interfaces.Comm
{
	/// <summary>
	/// Provides the parameters constituting a service command to be used by the CIP processor when 
	/// executing a CIP service.
	/// </summary>
	public interface ICIPServiceCommand
	{
        /// <summary>
        /// Gets service name.
        /// </summary>
        string ServiceName { get; }

		/// <summary>
		/// Get service code.
		/// </summary>
		byte ServiceCode { get; }

		/// <summary>
		/// Get class code.
		/// </summary>
		ushort ClassCode { get; }

		/// <summary>
		/// Get instance id.
		/// </summary>
		ushort InstanceId { get; }

		/// <summary>
		/// Get attribute id.
		/// </summary>
		ushort AttributeId { get; }

		/// <summary>
		/// Gets data to send.
		/// </summary>
		byte[] DataToSend { get; }

		/// <summary>
		/// Gets if response from device is needed.
		/// </summary>
		bool IsResponseNeeded { get; }

		/// <summary>
		/// Gets a device response handler.
		/// </summary>
		ResponseCallback ResponseCallback { get; }

	}
}
