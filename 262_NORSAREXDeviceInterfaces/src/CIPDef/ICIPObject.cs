using System.Collections.Generic;

namespace NORSAREX.Device.Interfaces.CIPDef
{
	/// <summary>
	/// Represents a CIP object with class and instance attributes.
	/// </summary>
	public interface ICIPObject : IConfigObject
	{
		/// <summary>
		/// Adds a class attribute.
		/// </summary>
		void AddClassAttribute(ICIPAttribute attribute);

		/// <summary>
		/// Gets the class attribute with the id.
		/// </summary>
		ICIPAttribute GetClassAttribute(int id);

		/// <summary>
		/// Adds an instance attribute.
		/// </summary>
		void AddInstanceAttribute(ICIPAttribute attribute);

		/// <summary>
		/// Gets the instance attribute with the id.
		/// </summary>
		ICIPAttribute GetInstanceAttribute(int id);

		/// <summary>
		/// Gets the class attributes.
		/// </summary>
		IEnumerable<ICIPAttribute> ClassAttributesList { get; }

		/// <summary>
		/// Gets the instance attributes.
		/// </summary>
		IEnumerable<ICIPAttribute> InstanceAttributesList { get; }
	}
}
