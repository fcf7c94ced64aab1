using System;
using System.Collections.Generic;

namespace SELDALOR.DataAccessor
{
    /// <summary>
    /// Named configuration items of one project object (an I/O module, a plug-in), read and
    /// written by the configuration pages. The project's objects implement it (IOObjectUP,
    /// IOObjectExpansion, IOModuleDataAccessor).
    /// </summary>
    public interface IConfigDataAccessor
    {
        string ConfigObjectName { get; }

        /// <summary>
        /// The item's value, or null for a name the object does not hold.
        /// </summary>
        object GetConfigItemValue(string name);

        /// <summary>
        /// Stores the value; 0 when it was stored, another code when it was refused.
        /// </summary>
        int SetConfigItemValue(string name, object newData);

        SortedList<int, string> GetConfigItemNameList();

        Type GetConfigItemType(string name);
    }
}
