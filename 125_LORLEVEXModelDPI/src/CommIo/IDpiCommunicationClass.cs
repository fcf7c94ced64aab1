using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.StdDrive.CommIo;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// this adds the ability to harness configuration communications
    /// </summary>
    [ComVisible(true),Guid("0EC3B9A3-CE45-445D-94DC-866A1841DE02")]
    [CLSCompliant(false), EditorBrowsable(EditorBrowsableState.Never)]
    public interface IDpiCommunicationClass
        :IDpiModuleData
    {
		/// <summary>
		/// Set Live Data for all of the items in this device
		/// </summary>
		/// <param name="data">the object that has all data members</param>
		/// <param name="options">these options tell the manager how to set the data to this device</param>
		/// <param name="updater">the updater used to update the device in the end</param>
		/// <param name="utcTimeStamp">the time stamp of the data</param>
		[CLSCompliant(false)]
        void SetLiveData(CommIoLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);
        /// <summary>
        /// gets the live data of this class
        /// </summary>
        /// <param name="loadTypes">the record types to retrieve</param>
        /// <param name="options">the options for the data retrieval</param>
        /// <returns>the live data</returns>
        [CLSCompliant(false)]
        CommIoLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
        /// <summary>
        /// gets the Parameters for this class in a IoParameterSetType Box
        /// </summary>
        List<IDpiBasicParameterItem> GetCommIoParameters(IoParameterSetType type);
    }
}
