namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.BasicParameters;
	using LORLEVEX.Utilities;

	/// <summary>
	/// Defines a parameter value whose data may be set with or without propagating the change.
	/// </summary>
	internal interface IDpiParameterValuePropagate : IDpiBasicParameterItemValue
	{
		/// <summary>
		/// Sets the data of the value.
		/// </summary>
		/// <param name="data">The data to set.</param>
		/// <param name="updater">The updated data set that collects the changed data.</param>
		/// <param name="propagate">True to propagate the change to dependent values.</param>
		/// <returns>True if the data was changed.</returns>
		bool SetData(Datum data, UpdatedDataSet updater, bool propagate);
	}
}
