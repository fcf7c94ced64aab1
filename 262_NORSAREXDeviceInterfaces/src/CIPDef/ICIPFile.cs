using System.Collections.Generic;

namespace NORSAREX.Device.Interfaces.CIPDef
{
	/// <summary>
	/// Represents a CIP file object.
	/// </summary>
	public interface ICIPFile : IConfigObject
	{
		/// <summary>
		/// Gets the config data size.
		/// </summary>
		uint ConfigDataSize { get; }

		/// <summary>
		/// Gets or sets the minimum data size.
		/// </summary>
		uint MinDataSize { get; set; }

		/// <summary>
		/// Gets or sets the maximum data size.
		/// </summary>
		uint MaxDataSize { get; set; }

		/// <summary>
		/// Gets the file size.
		/// </summary>
		uint FileSize { get; }

		/// <summary>
		/// Gets or sets whether the file is read only.
		/// </summary>
		bool IsReadOnly { get; set; }

		/// <summary>
		/// Gets the fields.
		/// </summary>
		IEnumerable<ICIPField> FieldsList { get; }

		/// <summary>
		/// Adds a field.
		/// </summary>
		void AddField(ICIPField field);

		/// <summary>
		/// Gets the field with the id.
		/// </summary>
		ICIPField GetField(int id);
	}
}
