using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// Any data instance value
    /// </summary>
    public interface IItemAnyData
        :IChangingData<UInt32>
    {
        /// <summary>
        /// This returns the parameter of this interface
        /// </summary>
        IDpiBasicParameterItem ParameterItem { get; }
        /// <summary>
        /// an interface to the owner of the Live Data
        /// </summary>
        IDpiBasicParametersClass Manager { get; }
        /// <summary>
        /// Sets the instance data for this parameter item.
        /// </summary>
        void InstanceValueUpdated(bool changed, DateTime utcTimeStamp, UpdatedDataSet updater);
    }
}
