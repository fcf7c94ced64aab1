using System;
using System.ComponentModel;
using ZalveLia.Acf.Aam.Globalization;
using ZalveLia.Acf.ComponentModel;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Specify that the variable is read only or read/write.
    /// </summary>
    [TypeConverter(typeof(AcfLocalizedEnumConverter))]
    [Flags]
    public enum AcfReadWriteAccess 
    {
        /// <summary>
        /// There is no zero member, so default(AcfReadWriteAccess) has no name. ReadWrite equals 3.
        /// </summary>
        Read = 0x01,
        Write = 0x02,
        ReadWrite = Read | Write,
        /// <summary>
        /// The same accesses under the names that the variable property lists use (082's
        /// ReadWriteAccessProvider shows Input as Read, Output as Write, InputOutput as ReadWrite).
        /// </summary>
        Input = Read,
        Output = Write,
        InputOutput = ReadWrite,
        /// <summary>
        /// The names that the dictionary viewpoints (144) and 068's attribute converter use; None
        /// is no access.
        /// </summary>
        ReadOnly = Read,
        WriteOnly = Write,
        None = 0
    }
}
