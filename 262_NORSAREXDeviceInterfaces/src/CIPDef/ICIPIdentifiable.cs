namespace NORSAREX.Device.Interfaces.CIPDef
{
	/// <summary>
	/// Represents a CIP element with an id.
	/// </summary>
	public interface ICIPIdentifiable : ICIPElement
	{
		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		int Id { get; set; }
	}
}
