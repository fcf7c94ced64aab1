using System.Runtime.Serialization;

namespace NORSAREX.Device.Interfaces.CIPDef
{
	/// <summary>
	/// Base interface of all CIP definitions.
	/// </summary>
	public interface ICIPBase
	{
		/// <summary>
		/// Writes this object to the serialization info.
		/// </summary>
		/// <param name="info">serialization info.</param>
		void Serialize(SerializationInfo info);

		/// <summary>
		/// Reads this object from the serialization info.
		/// </summary>
		/// <param name="info">serialization info.</param>
		void Deserialize(SerializationInfo info);

		/// <summary>
		/// Compares this object with another one.
		/// </summary>
		/// <param name="obj">the object to compare.</param>
		/// <returns>true if they are equal, otherwise false.</returns>
		bool Compare(ICIPBase obj);

		/// <summary>
		/// Copies this object to the destination.
		/// </summary>
		/// <param name="dest">the destination object.</param>
		void CopyTo(ICIPBase dest);
	}
}
