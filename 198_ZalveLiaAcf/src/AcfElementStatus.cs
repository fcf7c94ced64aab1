using System;
using System.ComponentModel;
using ZalveLia.Acf.ComponentModel;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Describes the versionnable status of an item within an IAcfProjectApps.
    /// This is a bitwize enumeration, as more than one flag usually
    /// applies to an IAcfElement object.
    /// </summary>
    [TypeConverter(typeof(AcfLocalizedEnumConverter))]
    [Flags]
    public enum AcfElementStatus
    {
        /// <summary>
        /// Indicates that the object CAN be read...
        /// </summary>
        Readable = 0x01,
        /// <summary>
        /// Indicates that the object CAN be modified. 
        /// </summary>
        Modifiable = 0x02,
        /// <summary>
        /// Indicates that the object CAN be deleted. 
        /// </summary>
        Deletable = 0x04,
        /// <summary>
        /// Indicates that the object was modified since last save. 
        /// </summary>
        Modified = 0x08,
        /// <summary>
        /// Indicates that the object is deleted. When such object is tagged as deletable false is returned even if the deletable state is valid.
        /// </summary>
        Deleted = 0x10,
        /// <summary>
        /// Indicates that the object is hidden. When an object is hidden its state cannot be considered valid.
        /// </summary>
        Hidden = 0x20,
        /// <summary>
        /// Indicates that the object is locked for editing. When an object is locked its state cannot be considered valid.
        /// </summary>
        Locked = 0x40,
        /// <summary>
        /// Indicates that the object is encrypted and cannot be deciphered. When an object is encrypted its state cannot be considered valid.
        /// </summary>
        Encrypted = 0x80,
        /// <summary>
        /// Indicates that the object (a breakpoint) is valid.
        /// </summary>
        Valid = 0x100,
        /// <summary>
        /// Indicates that the object (a breakpoint) is bound to code on the device.
        /// </summary>
        Bound = 0x200,
        /// <summary>
        /// Indicates that the object (a POU) is included from another POU.
        /// </summary>
        InclusionFlag = 0x400,
        /// <summary>
        /// Indicates that the object is not used by the project any more.
        /// </summary>
        NotUsed = 0x800,
        /// <summary>
        /// Indicates that the object (a file) is write-protected on disk.
        /// </summary>
        ReadOnly = 0x1000,
        /// <summary>
        /// Indicates that the object (a file) may be opened by several users.
        /// </summary>
        MultiUser = 0x2000,
        /// <summary>
        /// Indicates that the object (a file) may be opened for editing.
        /// </summary>
        AvailableForEditing = 0x4000,
        // The three flags below are read by 082's property descriptors (there named AcfStatus and
        // PrjElementStatus); no file gives their values, so the next free bits are taken.
        /// <summary>
        /// Indicates that the object has been disposed.
        /// </summary>
        IsDispose = 0x8000,
        /// <summary>
        /// Indicates that the object is being modified.
        /// </summary>
        InModification = 0x10000,
        /// <summary>
        /// Indicates that the object has been compiled.
        /// </summary>
        Compiled = 0x20000,
        // The flags below are read by the dictionary viewpoints (144) and the viewpoint property
        // descriptors (082): ReadAllowed is the Readable flag under their name; no file gives the
        // others' values, so the next free bits are taken.
        ReadAllowed = Readable,
        Disposing = 0x40000,
        Protected = 0x80000,
        Orphan = 0x100000,
        Obsolete = 0x200000,
        Warning = 0x400000,
        Informed = 0x800000,
        // The flags below are read by the workbench (096; Deactivated and Instantiated there under
        // the names AcfObjectStatus and AcfAuthoringStatus): IsReadOnly is ReadOnly under its name;
        // no file gives the others' values, so the next free bits are taken.
        IsReadOnly = ReadOnly,
        PartOfPackage = 0x1000000,
        UserAccessible = 0x2000000,
        Deactivated = 0x4000000,
        Instantiated = 0x8000000,
        // The ObviFen model (068) sets and tests: no flag, and New, Denied, IndirectStatus (a status taken from a superclass) and External, which have
        // no counterpart, so the last free bits are taken.
        None = 0,
        New = 0x10000000,
        Denied = 0x20000000,
        IndirectStatus = 0x40000000,
        External = unchecked((int)0x80000000)
    }
}
