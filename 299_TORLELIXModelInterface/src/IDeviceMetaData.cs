using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Module;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// IDeviceMetaData defines methods to retrieve associated meta information of a
    /// physical device declared by its specified catalog id and firmware revision.
    /// </summary>
    public interface IDeviceMetaData
    {
        /// <summary>
        /// Unique id under which the device is kept in the object store and manifest.
        /// </summary>
        string DeviceId { get; }


        /// <summary>
        /// Gets the CatalogID of the CIP device.
        /// </summary>
        string CatalogId { get; }

        /// <summary>
        /// Gets the firmware major revision.
        /// </summary>
        MajorMinorRevision GsrFWRevision { get; }

        /// <summary>
        /// Tool software revision the device data was written with.
        /// </summary>
        MajorMinorRevision GsrSWRevision { get; }


        /// <summary>
        /// CCW revision the device data was written with.
        /// </summary>
        MajorMinorRevision CCWRevision { get; } 

        /// <summary>
        /// Gets the number of optional safety plugin slots.
        /// </summary>
        int SlotCount { get; }

        /// <summary>
        /// Gets the information for the available safety plugin slots.
        /// </summary>
        List<PluginSlotInfo> Slots { get; }

        /// <summary>
        /// Gets the list of all configuration objects Ids.
        /// If a device is a new created one, and it is not written into config file,
        /// then all the returned config obj id is from devicedef xml.
        /// Otherwise config file takes priority of config obj list.
        /// </summary>
        List<string> AllConfigObjIDs { get; }

        /// <summary>
        /// Gets the list working configuration objects of physical device.
        /// This list is used by ConfigureMgr to toggle IConfigObject.IsSafely property
        /// from true to false.
        /// </summary>
        /// 
        List<string> WorkingConfigObjIDs { get; }

        /// <summary>
        /// Gets the class code, instance ID and category.
        /// </summary>
        /// 
        List<CipObjInfoStruct> ConfigData { get; }

        /// <summary>
        /// Gets the maximum supported instance count for the SMF CIP Object.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:ParameterNamesShouldNotMatchMemberNames", MessageId="min")]
        ushort SMFMaxInstanceCount { get; }

        /// <summary>
        /// Gets the maximum supported instance count for the LLA CIP Object.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:ParameterNamesShouldNotMatchMemberNames", MessageId="min")]
        ushort LLAMaxInstanceCount { get; }

        /// <summary>
        /// Gets the maximum supported instance count for the LLB CIP Object.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:ParameterNamesShouldNotMatchMemberNames", MessageId="min")]
        ushort LLBMaxInstanceCount { get; }

        /// <summary>
        /// Gets the maximum supported instance count for the SOF CIP Object.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:ParameterNamesShouldNotMatchMemberNames", MessageId="min")]
        ushort SOFMaxInstanceCount { get; }

        /// <summary>
        /// Gets the name of the SLE ViewModel Class
        /// </summary>
        string SLEViewModelClassName { get; }

        /// <summary>
        /// Gets the name of the SLE DataModel Class
        /// </summary>
        string SLEDataModelClassName { get; }

        /// <summary>
        /// Gets the name of the Function Block Definition file.
        /// </summary>
        string FunctionBlockDefinitionFileName { get; }

        /// <summary>
        /// Gets the TELVEVIO extensions supported by the device.
        /// </summary>
        FeatureMatrix SupportedFeatures { get; }

        /// <summary>
        /// Retrieves if the specific feature is supported by the device.
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        bool IsFeatureSupported(FeatureMatrix feature);

        /// <summary>
        /// Find a member of AllConfigObjIDs, of which starting chars is identical to given param.
        /// </summary>
        /// <param name="partialKey"></param>
        /// <returns></returns>
        string GetConfigObjID(string partialKey);

        /// <summary>
        /// Find definition of a member of different config objs, of which ObjID is identical to given param.
        /// </summary>
        /// <param name="partialKey"></param>
        /// <returns></returns>
        string GetConfigObjDefinition(string partialKey);
    }
}
