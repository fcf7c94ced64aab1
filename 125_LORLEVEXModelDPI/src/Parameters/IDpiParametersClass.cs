using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.BasicParameters;
	using LORLEVEX.Model.StdDrive.Parameters;
	using LORLEVEX.Utilities;

	/// <summary>
	/// Defines the interface for the DPI parameters.
	/// </summary>
	[Guid("e7e01320-e8b3-45c8-aba4-2882ab5f5650")]
	public interface IDpiParametersClass : IDpiModuleData, IDpiBasicParametersClass, IStdDriveParameterClass
	{
		/// <summary>
		/// Gets or sets the parameter definition data.
		/// </summary>
		ParameterDefinitionData DefinitionData { get; set; }

		/// <summary>
		/// Gets the collection of the parameter items.
		/// </summary>
		ReadOnlySortedList<ushort, IDpiParameterItem> Items { get; }

		/// <summary>
		/// Gets the object for sending an NVS command.
		/// </summary>
		IDpiNvsCommandValue NvsCommandWrite { get; }

		/// <summary>
		/// Gets the write protect password object.
		/// </summary>
		IDpiWriteProtectPasswordValue Password { get; }

		/// <summary>
		/// Gets the maximum value of the password.
		/// </summary>
		ushort MaximumPasswordValue { get; }

		/// <summary>
		/// Gets the parameter checksum object.
		/// </summary>
		IDpiNvsParameterChecksumValue ParameterChecksum { get; }

		/// <summary>
		/// Gets the link checksum object.
		/// </summary>
		IDpiNvsLinkChecksumValue LinkChecksum { get; }

		/// <summary>
		/// Gets the object for sending a link command.
		/// </summary>
		IDpiLinkCommandValue LinkCommand { get; }

		/// <summary>
		/// Gets the datalinks from net object.
		/// </summary>
		IDpiDatalinksFromNetValue DatalinkFromNet { get; }

		/// <summary>
		/// Gets the datalinks to net object.
		/// </summary>
		IDpiDatalinksToNetValue DatalinkToNet { get; }

		/// <summary>
		/// Gets the text displayed for a disabled value.
		/// </summary>
		string DisabledText { get; }

		/// <summary>
		/// Gets a value indicating whether links are supported.
		/// </summary>
		bool IsLinksSupported { get; }

		/// <summary>
		/// Gets the number of SI datalinks.
		/// </summary>
		ushort NumberSiDatalinks { get; }

		/// <summary>
		/// Gets a value indicating whether indirect lists are supported.
		/// </summary>
		bool IsIndirectListSupported { get; }

		/// <summary>
		/// Gets the indirect lists by their type specific instance.
		/// </summary>
		IDictionary<DpiIndirectTypeSpecificInstances, IList<ushort>> IndirectLists { get; }

		/// <summary>
		/// Propagates an update of a parameter value to the dependent values.
		/// </summary>
		/// <param name="source">The value that was updated.</param>
		/// <param name="changed">True if the value was changed.</param>
		/// <param name="updater">The updated data set that collects the changed data.</param>
		void PropagateUpdate(IDpiBasicParameterItemValue source, bool changed, UpdatedDataSet updater);

		/// <summary>
		/// Sets the language translation data.
		/// </summary>
		/// <param name="langData">Language data object.</param>
		void SetLanguageData(ParameterLanguageData langData);
	}
}
