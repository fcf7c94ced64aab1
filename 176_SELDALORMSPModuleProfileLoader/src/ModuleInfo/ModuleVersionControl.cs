/*
 * Minimum CCW and FWOS versions read from a module's type node; the module's own version is not
 * stored here.
 */
using System;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    class ModuleVersionControl : IModuleVersionControl
    {
        #region Constructors

        #endregion

        #region properties

        public Version MinCCWVersion { get; internal set; }
        public Version MinFWOSVersion { get; internal set; }

        #endregion
    }
}
