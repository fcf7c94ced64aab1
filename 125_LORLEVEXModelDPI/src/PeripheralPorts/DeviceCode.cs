namespace LORLEVEX.Model.DPI.PeripheralPorts
{
	/// <summary>
	/// Values for Device Codes used with Device IDs for DPI Peripherals.
	/// </summary>
	/// <remarks>Changed to byte for serialization due to
	/// http://msdn.microsoft.com/en-us/library/system.runtime.serialization.enummemberattribute.value.aspx</remarks>
	public enum DeviceCode : byte
	{
		/// <summary>
		/// Converter, OEM, Polled.
		/// </summary>
		PolledOEM = 0x00,

		/// <summary>
		/// Converter, HMI, Polled.
		/// </summary>
		PolledHumanInterface = 0x01,

		/// <summary>
		/// Converter, Comm Gateway, Polled.
		/// </summary>
		PolledCommGateway = 0x02,

		/// <summary>
		/// Converter, I/O, Polled.
		/// </summary>
		PolledIO = 0x03,

		/// <summary>
		/// Converter, OEM, Peer.
		/// </summary>
		PeerOEM = 0x04,

		/// <summary>
		/// Converter, HMI, Peer.
		/// </summary>
		PeerHumanInterface = 0x05,

		/// <summary>
		/// Converter, Comm Gateway, Peer.
		/// </summary>
		PeerCommGateway = 0x06,

		/// <summary>
		/// Converter, I/O, Peer.
		/// </summary>
		PeerIO = 0x07,

		/// <summary>
		/// Converter, Active.
		/// </summary>
		ActiveConverter = 0x08,

		/// <summary>
		/// Custom OEM, Peer, HMI.
		/// </summary>
		CustomOemPeerHumanInterface = 0x09,
	}
}
