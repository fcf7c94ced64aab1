/*
 * Module built by the DLL loader: the shared sections from ModuleBase plus a product description
 * text and the module's own version.
 */
using System;

using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    class DllModule : ModuleBase, IDllModule
    {
        #region Constructors

        #endregion

        #region Properties

        public string ProductDescription { get; internal set; }
        public Version ModuleVersion { get; internal set; }

        #endregion
    }
}
