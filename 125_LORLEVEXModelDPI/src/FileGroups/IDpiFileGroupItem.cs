namespace LORLEVEX.Model.DPI.FileGroups
{
	using System;

	/// <summary>
	/// Represents interface for file or group item.
	/// </summary>
	public interface IDpiFileGroupItem
	{
		/// <summary>
		/// Gets the name of the item.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets the instance of the item.
		/// </summary>
		ushort Instance { get; }

		/// <summary>
		/// Gets the descriptor value of the item.
		/// </summary>
		DpiFileGroupDescriptor Descriptor { get; }
	}

	/// <summary>
	/// Flags indicating special properties of the file and group items.
	/// </summary>
	[Flags]
	public enum DpiFileGroupDescriptor : byte
	{
		/// <summary>
		/// Bit 0 of the Access Level.
		/// </summary>
		AccessLevelBit0 = 0x01,

		/// <summary>
		/// Bit 1 of the Access Level.
		/// </summary>
		AccessLevelBit1 = 0x02,

		/// <summary>
		/// Bit 2 of the Access Level.
		/// </summary>
		AccessLevelBit2 = 0x04,

		/// <summary>
		/// Item is hidden.
		/// </summary>
		Hidden = 0x08,

		/// <summary>
		/// Item is writable.
		/// </summary>
		Writable = 0x10,

		/// <summary>
		/// Item is application group. Opposite to this is member group.
		/// </summary>
		ApplicationGroup = 0x20,
	}
}
