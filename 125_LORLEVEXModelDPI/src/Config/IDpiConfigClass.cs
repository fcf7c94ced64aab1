using System;
using System.Linq;
using LORLEVEX.Utilities.Message;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// Interface for a DPI Configuration Class object. This object provides the ability to read, write, parse configuration data and more.
	/// </summary>
	[ComVisible(true), Guid("DAB390E8-43F1-4fc2-9118-40C7B66563E0")]
	[CLSCompliant(false)]
	public interface IDpiConfigClass
		: IDpiModuleData
	{
		/// <summary>
		/// indicates how to download this configuration data piecemeal if it can. It can also be used to filter Config Items for Upload, Download, ETC...
		/// </summary>
		DpiConfigClassDescriptor Descriptor { get; }
		/// <summary>
		/// this is the storage catalog object, handles headers and catalogs for devices.
		/// </summary>
		ConfigCatalogData CatalogData { get; set; }
		/// <summary>
		/// This stores the memory handling objects used to download and upload configurations from the device in various ways.
		/// </summary>
		ConfigDefinitionData DefinitionData { get; set; }
		/// <summary>
		/// this config content object stores raw data bytes to download when block order matters.
		/// </summary>
		DpiConfigBlockData OrderDependentBlocks { get; }
		/// <summary>
		/// this config content object stores order dependent data.
		/// </summary>
		DpiConfigParsedData OrderDependentData { get; }
		/// <summary>
		/// This is the read source instance to request new items from, instead of previous cached item list.
		/// </summary>
		ILongReadable ItemsReadSource { get; }
		/// <summary>
		/// returns the ItemsLiveData
		/// </summary>
		IConfigItemList Items { get; }
		/// <summary>
		/// This is a helper class used for the complexities of updating.
		/// </summary>
		IDpiConfigHelper ConfigHelper { get; }
		/// <summary>
		/// This is the config command of the device, such as DeleteAllStorage and more.
		/// </summary>
		IDpiCommandValue ConfigCommand { get; }
		/// <summary>
		/// if the DPI/DPI device contains Config Command support, this downloads the config data by the config block individually
		/// </summary>
		Boolean IsPiecemealDownload { get; }

		/// <summary>
		/// Updates the data for this class
		/// </summary>
		/// <param name="data">the ConfigLiveData read from the DPI or Dual Port source.</param>
		/// <param name="options">parser options to use when setting the data, defines which data to search for and set.</param>
		/// <param name="updater">an updater object to make this data update atomic across all devices.</param>
		/// <param name="utcTimeStamp">the time the data was read in from the device in UTC time.</param>
		void SetLiveData(ConfigLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);
		/// <summary>
		/// Gets the ConfigLive Data.
		/// </summary>
		/// <param name="loadTypes">These are the record types to retrieve based on available data and dirty flags.</param>
		/// <param name="options">these are the options to specify the data retrieval by ConfigOnly, AllClasses or offline only.</param>
		/// <returns>returns device config data.</returns>
		[CLSCompliant(false)]
		ConfigLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
	}
}
