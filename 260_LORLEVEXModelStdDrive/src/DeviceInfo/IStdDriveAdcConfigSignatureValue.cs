namespace LORLEVEX.Model.StdDrive.DeviceInfo
{
    using System;
    using Core;
    using Utilities;

    /// <summary>
    /// A value that represents the configuration and revision of the drive.
    /// </summary>
    public interface IStdDriveAdcConfigSignatureValue :  IWritableData<AdcConfigSigValue>, 
                                                         IValidateData<AdcConfigSigValue>,
                                                         ITrendData
    {
        /// <summary>
        /// Access to the object that manages informatoin about the module.
        /// </summary>
        IStdDriveDeviceInfoClass Manager { get; }

        /// <summary>
        /// indicates whether the configuration can be read.
        /// </summary>
        bool CanRead { get; }

        /// <summary>
        /// Updates whether the value can be read from the drive.
        /// </summary>
        /// <param name="isValid">Whether the value is valid.</param>
        /// <param name="utcTimeStamp">The UTC timestamp of the update.</param>
        /// <param name="updater">The list of data values updated.</param>
        void UpdateIsValid(bool isValid, DateTime utcTimeStamp, UpdatedDataSet updater);

        /// <summary>
        /// Set the signature from the current database of the article value.
        /// </summary>
        /// <param name="updater">The list of updated values that occur from
        /// a signature update.</param>
        /// <returns>The updated signature.</returns>
        AdcConfigSigValue UpdateSignatureIfInvalid(UpdatedDataSet updater);
    }
}
