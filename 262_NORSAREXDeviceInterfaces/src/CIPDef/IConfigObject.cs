using System;
using System.Collections.Generic;
using NORSAREX.Base;
using NORSAREX.Enums;

namespace NORSAREX.Device.Interfaces.CIPDef
{
	/// <summary>
	/// Represents a configure object of the device.
	/// </summary>
	public interface IConfigObject : ICIPBase, ICleanable
	{
		/// <summary>
		/// Gets or sets the class code.
		/// </summary>
		ushort ClassCode { get; set; }

		/// <summary>
		/// Gets or sets the instance id.
		/// </summary>
		ushort InstanceId { get; set; }

		/// <summary>
		/// Gets or sets the major revision.
		/// </summary>
		ushort MajorRev { get; set; }

		/// <summary>
		/// Gets or sets the minor revision.
		/// </summary>
		ushort MinorRev { get; set; }

		/// <summary>
		/// Gets the service codes.
		/// </summary>
		IEnumerable<int> ServiceCodes { get; }

		/// <summary>
		/// Gets the feature codes.
		/// </summary>
		IEnumerable<CIPFeatureEnum> FeatureCodes { get; }

		/// <summary>
		/// Gets the key.
		/// </summary>
		string Key { get; }

		/// <summary>
		/// Adds a service code.
		/// </summary>
		void AddServiceCode(int serviceCode);

		/// <summary>
		/// Adds a feature code.
		/// </summary>
		void AddFeatureCode(CIPFeatureEnum featureCode);

		/// <summary>
		/// Reads the object from a packet.
		/// </summary>
		void FromPacket(byte[] data);

		/// <summary>
		/// Writes the object to a packet.
		/// </summary>
		byte[] ToPacket();

		/// <summary>
		/// Gets the buffer to download.
		/// </summary>
		byte[] GetDownloadableBuffer();

		/// <summary>
		/// Raised when a property changed.
		/// </summary>
		event EventHandler<EventArgs> PropertyChanged;

		/// <summary>
		/// Gets the value of the data type with the full name.
		/// </summary>
		string GetValue(string fullName);

		/// <summary>
		/// Sets the value of the data type with the full name.
		/// </summary>
		bool SetValue(string fullName, string value);

		/// <summary>
		/// Gets the data type with the full name.
		/// </summary>
		ICIPDataType GetCIPDataType(string fullName);

		/// <summary>
		/// Gets the full names of all data types.
		/// </summary>
		IEnumerable<string> DataTypeFullNames { get; }

		/// <summary>
		/// Checks the crc.
		/// </summary>
		bool CheckCrc(string crcFullName, int crcCount, CrcType crcType);
	}
}
