using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
using System.Collections.ObjectModel;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// An Enumerated parameter item
    /// </summary>
    public interface IDpiBasicParameterItemEnum
        : IDpiBasicParameterItem
    {
        /// <summary>
        /// The enum values available to DPIs squential from 0
        /// </summary>
        ReadOnlySortedList<byte, string> EnumValues { get; }
        /// <summary>
        /// A reverse lookup table for the sorted list used for drop down boxes.
        /// </summary>
        ReadOnlyCollection<KeyValuePair<byte, String>> EnumList { get; }
    }
}
