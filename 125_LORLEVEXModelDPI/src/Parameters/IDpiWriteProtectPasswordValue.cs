namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Model.Core;

	/// <summary>
	/// Represents a property for setting a password.
	/// </summary>
	public interface IDpiWriteProtectPasswordValue : IWritableData<ushort>, ITrendData
	{
		/// <summary>
		/// Gets the manager of DPI Parameters.
		/// </summary>
		IDpiParametersClass Manager { get; }
	}
}
