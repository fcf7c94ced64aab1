namespace LORLEVEX.Model.DSI.FileGroups
{
    using LORLEVEX.Utilities;
    using System;
    using System.Runtime.InteropServices;
    using StdDrive;
    
    /// <summary>
    /// Holds the device's file list, with the groups under each file. Files are sorted by their
    /// ushort instance.
    /// </summary>
    [Guid("46bcb807-5b00-4f0d-9a8c-aec8bebe0bc7")]
    public interface IDsiFileGroupsClass : IDsiModuleData, IStdDriveModuleData
    {      
        /// <summary>
        /// The list of files and their associated groups.  These cannot be 
        /// configured.
        /// </summary>
        ReadOnlySortedList<ushort, IDsiFileItem> Files { get; }

        /// <summary>
        /// Applies language data, such as translated names, to the files and groups.
        /// </summary>
        void SetLanguageData(
            FileGroupsLanguageData data);

        /// <summary>
        /// Our copy of the device data.
        /// </summary>
        FileGroupsDefinitionData DefinitionData { get; set; }

        /// <summary>
        /// Pushes a live data record into this object. The options and updater decide which changes
        /// are applied and who is notified, and the time stamp is in UTC.
        /// </summary>
        void SetLiveData(
            FileGroupsLiveData data,
            Core.SetLiveDataOptions options,
            DateTime utcTimeStamp,
            Core.UpdatedDataSet updater);
        
        /// <summary>
        /// Calculates live record.
        /// </summary>
        /// <param name="loadTypes">Flags to request types to load. Typically()
        /// </param>
        /// <param name="options">Options to fine tune which types to load. When a
        /// type is not in the loadTypes, no options for that type apply.
        /// </param>
        /// <returns>Returns a fully populated live data record.</returns>
        FileGroupsLiveData GetLiveData(
            Core.RecordTypes loadTypes,
            Core.GetLiveDataOptions options);
    }
}
