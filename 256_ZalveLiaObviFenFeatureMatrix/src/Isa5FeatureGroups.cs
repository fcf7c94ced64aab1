/*
 * Collects feature identifiers into five lookup sets by kind of operation: edit, add, remove,
 * rename and view. Each set is a HashSet<Guid> filled by a collection initializer during static
 * initialization, mixing identifiers from the Acf libraries with the Isa5 classes of this
 * assembly. First use of this class therefore also initializes every class it references.
 * Membership is by Guid value, so a caller classifies an operation by calling Contains on the set
 * for that kind. Every field declared in the four Isa5 feature classes appears in exactly one of
 * the edit, add or remove sets, while rename and view start empty.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.FeatureMatrix.Features.Control.Iec61131;
using ZalveLia.ObviFen.FeatureMatrix.Features.Control.Imperative;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using System;
using System.Collections.Generic;

namespace ZalveLia.ObviFen.FeatureMatrix
{
    /// <summary>
    /// The fields are readonly, which stops the sets from being replaced. HashSet itself stays
    /// mutable, though, so an Add or Remove call on one of them changes the grouping for every
    /// reader in the process.
    /// </summary>
    public static class Isa5FeatureGroups
    {
        /// <summary>
        /// The Edit group lists 33 identifiers: 21 from the Acf libraries and 12 from the Isa5
        /// classes (nine control and three device-management). The Iec61499 entry carries its full
        /// namespace because the short name AcfFeatures already refers to the type brought in by
        /// the using directives, which supplies EditNetwork, EditDevice and EditDeviceNode. A
        /// collection initializer calls Add for each entry, and HashSet.Add returns false on a
        /// repeat instead of throwing. Listing a value twice, or two fields sharing one value,
        /// therefore silently keeps a single element and leaves Count below the listed number.
        /// </summary>
        public static readonly HashSet<Guid> EditFeatures
            = new HashSet<Guid>
                {
                    Acf61131Features.EditConfiguration,
                    Acf61131Features.EditResource,
                    Acf61131Features.EditResourceProgram,
                    Acf61131Features.EditTask,
                    Acf61131Features.EditElementaryValue,
                    AcfControlFeatures.EditConfiguration,
                    AcfControlFeatures.EditDataType,
                    AcfControlFeatures.EditLanguageContainer,
                    AcfControlFeatures.EditLibrary,
                    AcfControlFeatures.EditPou,
                    AcfControlFeatures.EditVariable,
                    AcfControlFeatures.EditSfcElement,
                    AcfControlFeatures.EditBindingGroup,
                    AcfControlFeatures.EditLabel,
                    AcfFeatures.EditNetwork,
                    AcfFeatures.EditDevice,
                    AcfFeatures.EditDeviceNode,
                    AcfGraphicalFeatures.EditPoint,
                    AcfGraphicalFeatures.EditRect,
                    ZalveLia.Acf.Control.Iec61499.AcfFeatures.EditDistributedPou,
                    AcfAuthoringFeatures.EditTag,

                    Isa5ControlFeatures.EditDirectVariableOrder,
                    Isa5ControlFeatures.EditDirectVariablePhysicalOrder,
                    Isa5ControlFeatures.EditOemParameter,
                    Isa5ControlFeatures.EditResourceIODevice,
                    Isa5ControlFeatures.EditResourceIODeviceOrder,
                    Isa5ControlFeatures.EditVarNetPara,
                    Isa5ControlFeatures.EditParameterOrder,
                    Isa5ControlFeatures.EditBindingVariable,
                    Isa5ControlFeatures.EditStructureFieldOrder,
                    Isa5DeviceManagementFeatures.EditConnectionParameter,
                    Isa5DeviceManagementFeatures.EditResourceInterrupt,
                    Isa5DeviceManagementFeatures.EditResourceTargetParameterValue
                };

        /// <summary>
        /// The Add group lists 46 identifiers: 14 from the Acf libraries, then 17 control, one
        /// imperative, one Iec61131 and 13 device-management identifiers from this assembly. Each
        /// entry is paired by name with a Remove entry in RemoveFeatures, for example AddDPMNetwork
        /// with RemoveDPMNetwork. If a new Add identifier is placed here without its Remove partner
        /// going into RemoveFeatures, Contains on RemoveFeatures returns false for that partner.
        /// Order inside the initializer has no effect on lookups.
        /// </summary>
        public static readonly HashSet<Guid> AddFeatures
            = new HashSet<Guid>
                {
                    //Configuration
                    Acf61131Features.AddConfiguration,

                    //Resource
                    Acf61131Features.AddResource,
                    Acf61131Features.AddResourceProgram,
                    //Task
                    Acf61131Features.AddTask,

                    AcfControlFeatures.AddBranch,
                    AcfControlFeatures.AddLabel,
                    AcfControlFeatures.AddLanguageContainer,
                    AcfControlFeatures.AddPou,
                    AcfControlFeatures.AddVariable,
                    AcfFeatures.AddDevice,
                    AcfFeatures.AddDeviceNode,
                    ZalveLia.Acf.Control.Iec61499.AcfFeatures.AddDistributedPou,
                    AcfAuthoringFeatures.AddTag,
                    AcfAuthoringFeatures.AddTagReference,

                    Isa5ControlFeatures.AddArrayDimension,
                    Isa5ControlFeatures.AddArrayField,
                    Isa5ControlFeatures.AddBindingErrorVariable,
                    Isa5ControlFeatures.AddComplexInstanceList,
                    Isa5ControlFeatures.AddDataType,
                    Isa5ControlFeatures.AddDirectVariable,
                    Isa5ControlFeatures.AddExportedBindingGroup,                   
                    Isa5ControlFeatures.AddFunctionBlockField,
                    Isa5ControlFeatures.AddImportedBindingGroup,
                    Isa5ControlFeatures.AddInstanceExportedVarNetPara,
                    Isa5ControlFeatures.AddInstanceImportedVarNetPara,
                    Isa5ControlFeatures.AddIOBoardList,
                    Isa5ControlFeatures.AddIODevice,
                    Isa5ControlFeatures.AddLibraryReference,
                    Isa5ControlFeatures.AddOemParameter,
                    Isa5ControlFeatures.AddOemParameterValue,
                    Isa5ControlFeatures.AddStructureField,
                    Isa5ImperativeFeatures.AddSfcElement,
                    Isa5Iec61131Features.AddDefinedWord,
                    Isa5DeviceManagementFeatures.AddConnection,
                    Isa5DeviceManagementFeatures.AddConnectionConnectParameter,
                    Isa5DeviceManagementFeatures.AddConnectionInfo,
                    Isa5DeviceManagementFeatures.AddConnectionParameters,
                    Isa5DeviceManagementFeatures.AddDeviceInfo,
                    Isa5DeviceManagementFeatures.AddDPMNetwork, 
                    Isa5DeviceManagementFeatures.AddNetworkInfo,
                    Isa5DeviceManagementFeatures.AddNetworkNetParameter,
                    Isa5DeviceManagementFeatures.AddNetworkParameter,
                    Isa5DeviceManagementFeatures.AddResourceNetworkParameter,
                    Isa5DeviceManagementFeatures.AddResourceTargetParameterValue,
                    Isa5DeviceManagementFeatures.AddResourceNetworkParameterValue,
                    Isa5DeviceManagementFeatures.AddResourceInterrupt
                };

        /// <summary>
        /// The Remove group mirrors AddFeatures: the same 46 names with Remove in place of Add,
        /// drawn from the same source classes. Entry order differs slightly from AddFeatures; for
        /// example, ResourceNetworkParameterValue precedes ResourceTargetParameterValue here, but
        /// order does not affect Contains. As with the other groups, a repeated value is dropped
        /// without error, and an identifier listed in neither set yields false.
        /// </summary>
        public static readonly HashSet<Guid> RemoveFeatures
            = new HashSet<Guid>
                {
                    //Configuration
                    Acf61131Features.RemoveConfiguration,

                    //Resource
                    Acf61131Features.RemoveResource,
                    Acf61131Features.RemoveResourceProgram,
                    //Task
                    Acf61131Features.RemoveTask,
                    AcfControlFeatures.RemoveBranch,
                    AcfControlFeatures.RemoveLabel,
                    AcfControlFeatures.RemoveLanguageContainer,
                    AcfControlFeatures.RemovePou,
                    AcfControlFeatures.RemoveVariable,
                    
                    AcfFeatures.RemoveDevice,                   
                    AcfFeatures.RemoveDeviceNode,
                    ZalveLia.Acf.Control.Iec61499.AcfFeatures.RemoveDistributedPou,
                    AcfAuthoringFeatures.RemoveTag,
                    AcfAuthoringFeatures.RemoveTagReference,

                    Isa5ControlFeatures.RemoveArrayDimension,
                    Isa5ControlFeatures.RemoveArrayField,
                    Isa5ControlFeatures.RemoveBindingErrorVariable,
                    Isa5ControlFeatures.RemoveComplexInstanceList,
                    Isa5ControlFeatures.RemoveDataType,
                    Isa5ControlFeatures.RemoveDirectVariable,
                    Isa5ControlFeatures.RemoveExportedBindingGroup,
                    Isa5ControlFeatures.RemoveFunctionBlockField,
                    Isa5ControlFeatures.RemoveImportedBindingGroup,
                    Isa5ControlFeatures.RemoveInstanceExportedVarNetPara,
                    Isa5ControlFeatures.RemoveInstanceImportedVarNetPara,
                    Isa5ControlFeatures.RemoveIOBoardList,
                    Isa5ControlFeatures.RemoveIODevice,
                    Isa5ControlFeatures.RemoveLibraryReference,
                    Isa5ControlFeatures.RemoveOemParameter,
                    Isa5ControlFeatures.RemoveOemParameterValue,
                    Isa5ControlFeatures.RemoveStructureField,
                    Isa5ImperativeFeatures.RemoveSfcElement,
                    Isa5Iec61131Features.RemoveDefinedWord,
                    Isa5DeviceManagementFeatures.RemoveConnection,
                    Isa5DeviceManagementFeatures.RemoveConnectionConnectParameter,
                    Isa5DeviceManagementFeatures.RemoveConnectionInfo,
                    Isa5DeviceManagementFeatures.RemoveConnectionParameters,
                    Isa5DeviceManagementFeatures.RemoveDeviceInfo,
                    Isa5DeviceManagementFeatures.RemoveDPMNetwork,
                    Isa5DeviceManagementFeatures.RemoveNetworkInfo,
                    Isa5DeviceManagementFeatures.RemoveNetworkNetParameter,
                    Isa5DeviceManagementFeatures.RemoveNetworkParameter,
                    Isa5DeviceManagementFeatures.RemoveResourceNetworkParameter,
                    Isa5DeviceManagementFeatures.RemoveResourceNetworkParameterValue,
                    Isa5DeviceManagementFeatures.RemoveResourceTargetParameterValue,
                    Isa5DeviceManagementFeatures.RemoveResourceInterrupt
                };

        /// <summary>
        /// Starts with no elements, so Contains returns false for any Guid until something calls
        /// Add on it. Because the field is readonly, the set itself cannot be swapped for another.
        /// </summary>
        public static readonly HashSet<Guid> RenameFeatures
            = new HashSet<Guid>();

        /// <summary>
        /// Likewise starts empty, so a view check against it returns false for every identifier
        /// until an element is added.
        /// </summary>
        public static readonly HashSet<Guid> ViewFeatures
            = new HashSet<Guid>();
    }
}
