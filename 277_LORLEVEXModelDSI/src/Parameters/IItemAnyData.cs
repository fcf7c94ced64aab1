/*
 * Changing uint data attached to one parameter item. InstanceValueUpdated takes whether the value
 * changed, a UTC timestamp and an update set.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DSI.Parameters
{
    public interface IItemAnyData : IChangingData<uint>
    {
        IDsiParameterItem Owner { get; }
        IDsiParametersClass Manager { get; }
        void InstanceValueUpdated(bool changed, DateTime utcTimeStamp, UpdatedDataSet updater);
    }
}
