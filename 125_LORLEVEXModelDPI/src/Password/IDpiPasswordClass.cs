using System.Collections.Generic;
using System.Runtime.InteropServices;

using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Password
{
	/// <summary>
	/// Represents a password class.
	/// </summary>
	[Guid("11FEDF0B-0704-4c37-AAB0-667B17A8C9F5")]
	public interface IDpiPasswordClass : IDpiModuleData
	{
		/// <summary>
		/// Gets the collection of the elements.
		/// </summary>
		IReadOnlyList<IDpiPasswordItem> Items { get; }

		/// <summary>
		/// Gets or sets the password definition data.
		/// </summary>
		PasswordDefinitionData DefinitionData { get; set; }

		/// <summary>
		/// Sets the language translation data.
		/// </summary>
		/// <param name="langData">language data object</param>
		void SetLanguageData(PasswordLanguageData langData);

		/// <summary>
		/// Gets or sets the live data of the password value.
		/// </summary>
		/// <param name="data">Live password data object.</param>
		/// <param name="options">The options to set the live data with (i.e. do not update definition CRCs, etc.)</param>
		/// <param name="utcTimeStamp">When setting live password data, sets the utc timestamp.</param>
		/// <param name="updater">Setting of the value must update the data.</param>
		void SetLiveData(PasswordLiveData data, SetLiveDataOptions options, System.DateTime utcTimeStamp, UpdatedDataSet updater);

		/// <summary>
		/// Gets the live version of the data.
		/// </summary>
		/// <param name="loadTypes">Load types to load.</param>
		/// <param name="options">Options to get the live data.</param>
		/// <returns>Live data of the password value.</returns>
		PasswordLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
	}
}
