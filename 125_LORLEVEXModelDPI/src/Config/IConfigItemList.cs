using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// this is the configuration item list.
	/// </summary>   
	public interface IConfigItemList : IList<IDpiConfigItem>
	{
		/// <summary>
		/// returns a new list that can be used to enumerate items instead of having to lock the object.
		/// </summary>
		List<IDpiConfigItem> CopyList();
		/// <summary>
		/// This sets the configuration's ItemsLiveData
		/// </summary>
		void SetLiveData(ConfigLiveData liveData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);
	}
}
