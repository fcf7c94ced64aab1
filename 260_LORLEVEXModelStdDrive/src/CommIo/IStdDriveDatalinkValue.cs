using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Parameters;

namespace LORLEVEX.Model.StdDrive.CommIo
{
    /// <summary>
    /// This interface defines the methods and properties that support datalink values.
    /// </summary>
    public interface IStdDriveDatalinkValue : IWritableData<uint>, ITrendData
    {
        /// <summary>
        /// Gets a value indicating whether this datalink is a to or from device datalink.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is to device datalink; <c>false</c> if it is a from device datalink.
        /// </value>
        bool IsToDeviceDatalink { get; }

        /// <summary>
        /// Gets a dictionary of the legal values for the datalink.
        /// </summary>
        /// <returns>The dictionary of legal values.</returns>
        Dictionary<IStdDriveParameterItem, uint> GetLegalValues();

        /// <summary>
        /// Tries to get a parameter given a value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="parameter">The parameter for the supplied value.</param>
        /// <returns>The result of the attempt to locate the parameter.</returns>
        bool TryGetParameter(uint value, out IStdDriveParameterItem parameter);

        /// <summary>
        /// Tries to get a value given a parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="value">The value for the supplied parameter.</param>
        /// <returns>The result of the attempt to locate the value.</returns>
        bool TryGetValue(IStdDriveParameterItem parameter, out uint value);
    }
}
