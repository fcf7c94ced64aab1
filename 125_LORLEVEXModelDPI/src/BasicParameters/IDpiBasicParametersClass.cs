using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// This represents a manager of DPI Parameters
    /// </summary>
    public interface IDpiBasicParametersClass
        :IStdDriveParameterClass, IDpiModuleData
    {
        /// <summary>
        /// this provides a common locking object for job objects
        /// </summary>
        [CLSCompliant(false)]
        object SyncRoot { get; }

        /// <summary>
        /// determines if the product uses UNICODE characters
        /// </summary>
        bool IsUnicode { get; }

        /// <summary>
        /// the list of items for this device
        /// </summary>
        ReadOnlySortedList<UInt16, IDpiBasicParameterItem> Items { get; }

        /// <summary>
        /// sets the live data given a new manager
        /// </summary>
        [CLSCompliant(false)]
        void SetLiveData(ParameterLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);

        /// <summary>
        /// gets the live data of this class
        /// </summary>
        ParameterLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
    }
}
