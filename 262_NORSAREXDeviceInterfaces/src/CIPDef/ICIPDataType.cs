using System;

namespace NORSAREX.Device.Interfaces.CIPDef
{
	/// <summary>
	/// Represents a CIP data type.
	/// </summary>
	public interface ICIPDataType : ICIPElement, ICIPCloneable
	{
		/// <summary>
		/// Gets or sets the type name.
		/// </summary>
		string TypeName { get; set; }

		/// <summary>
		/// Gets or sets the default value.
		/// </summary>
		string DefaultValue { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		string Value { get; set; }

		/// <summary>
		/// Gets the real value.
		/// </summary>
		object RealValue { get; }

		/// <summary>
		/// Gets the type of the value.
		/// </summary>
		Type ValueType { get; }
	}
}
