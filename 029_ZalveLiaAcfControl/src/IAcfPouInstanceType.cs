using System.ComponentModel;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Structure type whose fields come from a program unit instance.
    /// </summary>
    public interface IAcfPouInstanceType : IAcfStructureType, IAcfDataType, IAcfSymbolicElement, IAcfNamedPart, IAcfInitializedData, IAcfFieldCollectionProvider, IAcfServiceProviderElement, IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        /// <summary>
        /// Program unit this instance type is created from.
        /// </summary>
        IAcfPou Pou { get; set; }

        /// <summary>
        /// Create an unique instance name for the Pou property based on the specified base name.
        /// </summary>
        string GenerateInstanceName(IAcfSymbolicElementTable symbolTable, string baseName);
    }
}
