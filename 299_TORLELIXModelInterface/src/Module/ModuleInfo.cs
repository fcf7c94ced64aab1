using System.Collections.Generic;
using TORLELIX.Utility;
using TORLELIX.ModelInterface.Common;
using System;

namespace TORLELIX.ModelInterface.Module
{
    /// <summary>
    /// Plugin module information
    /// </summary>
    public class ModuleInfo
    {
        /// <summary>
        /// Gets or sets the ID of the module.
        /// </summary>
        /// <value>The ID of the module.</value>
        public UInt16 ModuleID { get; set; }
        
        /// <summary>
        /// Gets or sets the max module rev.
        /// </summary>
        /// <value>The max rev.</value>
        public MajorMinorRevision MaxRev{ get; set; }
        
        /// <summary>
        /// Gets or sets the min module rev.
        /// </summary>
        /// <value>The min rev.</value>
        public MajorMinorRevision MinRev{ get; set; }

        /// <summary>
        /// Gets or sets the supported slots.
        /// </summary>
        /// <value>The supported slots.</value>
        public List<Int32> SupportedSlots { get; set; }
    }
}
