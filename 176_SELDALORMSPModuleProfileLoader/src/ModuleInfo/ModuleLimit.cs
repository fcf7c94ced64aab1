using System.Collections.Generic;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    /// <summary>
    /// Slot and target limits for one module.
    /// </summary>
    class ModuleLimit : IModuleLimit
    {
        #region Constructors

        #endregion

        #region Properties
        // Member          | Description   | Remarks
        // --------------- | ------------- | --------------------------------
        // EM_UI_NONE      | 0             | No UI Support.
        // EM_UI_READONLY  | 1             | No Configuration Support.
        // EM_UI_FULL      | 2 (Default)   | Full UI Support.
        public int UISupport { get; internal set; }

        /// <summary>
        /// Module family restrictions for chassis modules.
        /// </summary>
        public List<string> TargetFamilies { get; internal set; }

        /// <summary>
        /// The list of solution families that cannot upgrade/downgrade module to.
        /// </summary>
        public List<string> TargetExceptions { get; internal set; }

        /// <summary>
        /// Backplane module slot support. Bits 0-15 correspond to slots 0-15 where 0 indicates that the module doesn't support the corresponding slot and 1 indicates that the module does support it.
        /// </summary>
        public ushort SupportedSlots { get; internal set; }

        /// <summary>
        /// Copied from the instance without range checks.
        /// </summary>
        public ushort MaxNumInSlots { get; internal set; }
        #endregion
    }
}
