namespace LORLEVEX.Model.DPI.Parameters
{
	using Core;

	using LORLEVEX.Model.DPI.BasicParameters;

	/// <summary>
	/// Factory for Readers and Writers for the standard DPI parameters.
	/// </summary>
	public interface IReadSourceFactory
	{
		/// <summary>
		/// Gets full online read adapter.
		/// </summary>
		/// <param name="owner">Owner of full online read.</param>
		/// <returns>Full online read adapter.</returns>
		IReadable GetOnlineFullReader(IDpiOnlineReadFull owner);

		/// <summary>
		/// Gets value scaled writer.
		/// </summary>
		/// <param name="owner">Owner of the value scaled writer.</param>
		/// <returns>Scaled value writer.</returns>
		IWritable<DpiParameterData> GetValueWriter(IDpiParameterInternalValue owner);

		/// <summary>
		/// Gets the link adapter.
		/// </summary>
		/// <param name="owner">Owner of the link adapter.</param>
		/// <returns>Link writer.</returns>
		IWritable<ushort> GetLinkWriter(IDpiLinkValue owner);

		/// <summary>
		/// Gets the password adapter.
		/// </summary>
		/// <param name="owner">Owner of the password adapter.</param>
		/// <returns>Password writer.</returns>
		IWritable<ushort> GetPasswordWriter(IDpiWriteProtectPasswordValue owner);

		/// <summary>
		/// Gets the nvs command adapter.
		/// </summary>
		/// <param name="owner">Owner of the nvs command adapter.</param>
		/// <returns>NVS command writer.</returns>
		IWritable<NVSWriteCommand> GetNvsCommandWriter(IDpiNvsCommandValue owner);

		/// <summary>
		/// Gets the parameter checksum data reader.
		/// </summary>
		/// <param name="owner">Owner of the parameter checksum.</param>
		/// <returns>Parameter checksum reader.</returns>
		IReadable GetParameterChecksumReader(IDpiNvsParameterChecksumValue owner);

		/// <summary>
		/// Gets the link checksum data reader.
		/// </summary>
		/// <param name="owner">Owner of the link checksum.</param>
		/// <returns>Link checksum reader.</returns>
		IReadable GetLinkChecksumReader(IDpiNvsLinkChecksumValue owner);

		/// <summary>
		/// Gets the link command adapter.
		/// </summary>
		/// <param name="owner">Owner of the link command adapter.</param>
		/// <returns>Link command writer.</returns>
		IWritable<LinkCommand> GetLinkCommandWriter(IDpiLinkCommandValue owner);

		/// <summary>
		/// Gets the datalinks from net adapter.
		/// </summary>
		/// <param name="owner">Owner of the datalinks from net reader.</param>
		/// <returns>Datalinks from net reader.</returns>
		IReadable GetDatalinksFromNetReader(IDpiDatalinksFromNetValue owner);

		/// <summary>
		/// Gets the datalinks from to net adapter.
		/// </summary>
		/// <param name="owner">Owner of the datalinks to net reader.</param>
		/// <returns>Datalinks to net reader.</returns>
		IReadable GetDatalinksToNetReader(IDpiDatalinksToNetValue owner);
	}
}
