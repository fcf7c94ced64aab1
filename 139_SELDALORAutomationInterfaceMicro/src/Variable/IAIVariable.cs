using System;
using System.Collections.Generic;
namespace SELDALOR.AutomationInterface.Micro800.Types.Variable
{
    /// <summary>
    /// Encapsulates the details of an IAI Variable within a device
    /// </summary>
    public interface IAIVariable
    {
        /// <summary>
        /// Gets or sets the variable name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the variable AccessRights
        /// </summary>
        AccessRights AccessRights { get; set; }

        /// <summary>
        /// Gets or sets the variable Directions
        /// </summary>
        Directions Directions { get; set; }

        /// <summary>
        /// Gets or sets the variable Modifiers
        /// </summary>
        Modifiers Modifiers { get; set; }

        /// <summary>
        /// Gets or sets the variable internal data type
        /// </summary>
        string DataType { get; set; }

        /// <summary>
        /// Gets or sets variable STRING size
        /// </summary>
        int StringSize { get; set; }

        /// <summary>
        /// Gets or sets variable dimensions in a tuple.
        /// 0 dim - List is empty
        /// 1 dim - List contains exactly 1 entry;
        /// 2 dim - List contains exactly 2 entries;
        /// </summary>
        List<Tuple<uint, uint>> Dimensions { get; set; }
    }
}
