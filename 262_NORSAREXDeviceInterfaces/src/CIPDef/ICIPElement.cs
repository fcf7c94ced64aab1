using System;

namespace NORSAREX.Device.Interfaces.CIPDef
{
	/// <summary>
	/// Represents an element of a CIP definition.
	/// </summary>
	public interface ICIPElement : ICIPBase
	{
		/// <summary>
		/// Gets or sets the element name.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets the full name of the element.
		/// </summary>
		string FullName { get; }

		/// <summary>
		/// Gets the parent.
		/// </summary>
		ICIPBase Parent { get; }

		/// <summary>
		/// Gets or sets the data type.
		/// </summary>
		ICIPDataType DataType { get; set; }

		/// <summary>
		/// Gets the buffer size.
		/// </summary>
		int BufferSize { get; }

		/// <summary>
		/// Gets or sets whether the element is read only.
		/// </summary>
		bool IsReadOnly { get; set; }

		/// <summary>
		/// Sets the value.
		/// </summary>
		bool SetValue(string value);

		/// <summary>
		/// Gets the value.
		/// </summary>
		string GetValue();

		/// <summary>
		/// Sets the buffer.
		/// </summary>
		void SetBuffer(byte[] buffer);

		/// <summary>
		/// Gets the buffer.
		/// </summary>
		byte[] GetBuffer();

		/// <summary>
		/// Raised when the value changed.
		/// </summary>
		event EventHandler<EventArgs> ValueChanged;
	}
}
