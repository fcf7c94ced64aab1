namespace LORLEVEX.Model.DSI.CommIo
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using Utilities.Message;
    using Core;
    using Parameters;
    using StdDrive.CommIo;
    using Utilities;

    /// <summary>
    /// Defines properties and methods specific to the <see cref="IHsDsiCommIoClass"/>.
    /// </summary>
    [Guid("980366FF-77CF-453D-8990-3C384BD92E57")]
    public interface IHsDsiCommIoClass : IDsiModuleData, IStdDriveCommIoClass
    {
        /// <summary>
        /// Where parameters are associated.
        /// </summary>
        IHsDsiHostIoClass Host { get; }

        /// <summary>
        /// Pushes a live data record into this object. The options and updater decide which changes
        /// are applied and who is notified, and the time stamp is in UTC.
        /// </summary>
        void SetLiveData(
            HsDsiCommIoLiveData data,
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
        HsDsiCommIoLiveData GetLiveData(
            RecordTypes loadTypes,
            GetLiveDataOptions options);

        /// <summary>
        /// Needs to return the set of parameters that will be written to
        /// the network node object when the device is in the given
        /// <paramref name="type"/>. This may be implemented by returning the
        /// set of parameters to write or by explicitly writing them.
        /// </summary>
        List<IDsiParameterItem> GetCommIoParameters(
            IoParameterSetType type);
    }
}
