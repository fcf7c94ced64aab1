/*
 * Contract for a module that holds a device name, a description and an optional flag, and copies
 * them to and from NameDescriptionLiveData. Its Guid must stay equal to
 * NameDescriptionClass.INameDescriptionGuid, which registers adapters under that key.
 * IsNodeNameDescription separates the node-level instance from owned ones.
 */
using System;
using System.Runtime.InteropServices;

using LORLEVEX.Model.Core.AddIns.NameDescription.Interfaces;

namespace LORLEVEX.Model.Core.AddIns.NameDescription
{
    [Guid("384E105C-288B-4115-BC13-B97927683BC0")]
    public interface INameDescriptionClass : IModuleData
    {
        INameValue DeviceName { get; }
        
        IDescriptionValue DeviceDescription { get; }

        bool IsNodeNameDescription { get; }

        IOptionalValue IsOptional { get; }

        void SetLiveData(NameDescriptionLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);
        NameDescriptionLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options);
    }
}
