/*
 * Records ordered references from an I/O device instance, which implements the provider, to simple
 * I/O device instances. Each entry holds an object reference to its simple instance. The older
 * integer references and list-management calls remain only as Obsolete members.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5ComplexInstanceList : IIsa5OrderedElement, IAcfElement{

        /// <summary>
        /// This object reference sits beside the Obsolete integer references below, whose
        /// attributes name no replacement.
        /// </summary>
        IIsa5IODeviceInstance SimpleIoDeviceInstance { get; set; }
        
        #region deprecated
        
        [System.Obsolete()]
        int RefCpxInstance { get; set; }

        [System.Obsolete()]
        int RefSpleInstance { get; set; }
        


        #endregion
    }

    public interface IIsa5ComplexInstanceListCollectionProvider : IAcfCollectionProvider
    {

        #region SimpleIoDeviceInstanceReferences

        IAcfCollection<IIsa5ComplexInstanceList> SimpleIoDeviceInstanceReferences { get; }

        IIsa5ComplexInstanceList CreateSimpleIoDeviceInstanceReference();

        #endregion

        #region deprecated

        /// <summary>
        /// Per its message, this and AddComplexInstanceList are covered by
        /// SimpleIoDeviceInstanceReferences and CreateSimpleIoDeviceInstanceReference.
        /// </summary>
        [System.Obsolete("Redundant with the collection of io device instance references.")]
        IIsa5ComplexInstanceList CreateComplexInstanceList();

        [System.Obsolete("Redundant with the collection of io device instance references.")]
        void AddComplexInstanceList(IIsa5ComplexInstanceList isa5ComplexInstanceList);


        /// <summary>
        /// Picks the entry by an int named like the Obsolete RefSpleInstance property, not by the
        /// SimpleIoDeviceInstance object.
        /// </summary>
        [System.Obsolete("Redundant with the collection of io device instance references.")]
        void DeleteComplexInstanceList(int RefSpleInstance);

        #endregion
    }
}
