namespace LORLEVEX.Model.DSI.DpiExtensions
{
    using System;
    using System.Runtime.InteropServices;
    using Parameters;
    using Core;
    using StdDrive;

    /// <summary>
    /// Defines properties and methods specific to the
        /// <see cref="IDsiDpiExtensionsClass"/>.
    /// </summary>
    [Guid("FB66B1B7-D505-4A62-A8E3-6FD05C118F8A")]
    public interface IDsiDpiExtensionsClass
        : IDsiModuleData, IStdDriveModuleData
    {
        /// <summary>
        /// Holds the current value object referencing
        /// <see cref="DpiExtensionsData.UserText"/>.
        /// </summary>
        IDsiUserText UserText { get; }

        /// <summary>
        /// Our copy of the catalog data.
        /// </summary>
        new DpiExtensionsCatalogData CatalogData { get; set; }

        /// <summary>
        /// Which command status parameter we are assigned to read and write.
        /// </summary>
        IDsiParameterItem CmdStatSelectParameter { get; }

        /// <summary>
        /// Sets the parameter.
        /// </summary>
        void LoadCmdStatSelectData(IDsiParameterItem loadCmdStatSelectParameter);

        /// <summary>
        /// Pushes a live data record into this object. The options and updater decide which changes
        /// are applied and who is notified, and the time stamp is in UTC. This overload takes the
        /// DPI extensions record rather than a base record.
        /// </summary>
        void SetLiveData(
            DpiExtensionsLiveData data,
            SetLiveDataOptions options,
            DateTime utcTimeStamp,
            UpdatedDataSet updater);

        /// <summary>
        /// Calculates live record.
        /// </summary>
        /// <param name="loadTypes">Flags to request types to load. Typically()
        /// </param>
        /// <param name="options">Options to fine tune which types to load. When a
        /// type is not in the loadTypes, no options for that type apply.
        /// </param>
        /// <returns>Returns a fully populated live data record.</returns>
        new DpiExtensionsLiveData GetLiveData(
            RecordTypes loadTypes,
            GetLiveDataOptions options);
    }
}
