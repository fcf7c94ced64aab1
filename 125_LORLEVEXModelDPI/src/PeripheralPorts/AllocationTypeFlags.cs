namespace LORLEVEX.Model.DPI.PeripheralPorts
{
	using System;

	/// <summary>
	/// Connection allocation type.
	/// </summary>
	[Flags]
	public enum AllocationTypeFlags : byte
	{
		/// <summary>
		/// Support no connections on this port.
		/// </summary>
		None = 0x00,

		/// <summary>
		/// Support type 0 connections.
		/// </summary>
		Type0 = 0x01,

		/// <summary>
		/// Support type 1 connections.
		/// </summary>
		Type1 = 0x02,

		/// <summary>
		/// Support type 2 connections.
		/// </summary>
		Type2 = 0x04,

		/// <summary>
		/// Support type 3 connections.
		/// </summary>
		Type3 = 0x08,

		/// <summary>
		/// Support type 4 connections.
		/// </summary>
		Type4 = 0x10,

		/// <summary>
		/// Support type 5 connections.
		/// </summary>
		Type5 = 0x20,

		/// <summary>
		/// Support type 6 connections.
		/// </summary>
		Type6 = 0x40,

		/// <summary>
		/// Support type 7 connections.
		/// </summary>
		Type7 = 0x80
	}
}
