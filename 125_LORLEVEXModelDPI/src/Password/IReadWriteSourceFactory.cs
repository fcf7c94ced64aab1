using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Password
{
	/// <summary>
	/// Factory interface for obtaining the source for reading or writing the DPI password objects.
	/// </summary>
	public interface IReadWriteSourceFactory
	{
		/// <summary>
		/// Gets the password value writer.
		/// </summary>
		/// <param name="owner">Owner of the password value.</param>
		/// <returns>Writable password value.</returns>
		IWritable<ushort> GetPasswordValueWriter(IDpiPasswordValue owner);
	}
}
