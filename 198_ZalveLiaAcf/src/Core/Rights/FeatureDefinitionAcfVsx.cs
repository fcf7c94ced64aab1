using System;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Feature names for the package, grouped under the Guid below. Every value is a const string
    /// and is copied into calling assemblies at compile time, so changed text only reaches callers
    /// after they rebuild. FeatureReportCanceledByUserException spells the class name
    /// AcfOperationCanceledByUserException in its value, so renaming that class leaves this string
    /// unchanged.
    /// </summary>
    public static class FeatureDefinitionAcfVsx
    {
        #region Guid definition of AcfVsxPkg
        /// <summary>
        /// Lower-case text is accepted. Guid parsing ignores case, so it yields the same value as
        /// the upper-case form.
        /// </summary>
        public const string guidAcfVsxPkgString = "76ee56b9-6bf4-4fe9-b51c-56542fe1d0ee";
        #endregion

        #region string definition

        /// <summary>
        /// To see if the end-user can show next statement with the "F2" accelerator.
        /// </summary>
        public const string FeatureShowNextStatement = "Show Next Statement";
        
        /// <summary>
        /// To see if the end-user can step into to debug code.
        /// </summary>
        public const string FeatureStepInto = "Step Into";

        /// <summary>
        /// To see if the end-user can step over to debug code.
        /// </summary>
        public const string FeatureStepOver = "Step Over";

        /// <summary>
        /// To see if the end-user can do cycle-to-cycle step.
        /// </summary>
        public const string FeatureCycleToCycle = "Cycle-to-Cycle";

        /// <summary>
        /// To see if the end-user can do one-cycle step.
        /// </summary>
        public const string FeatureOneCycle = "One Cycle";

        /// <summary>
        /// To see if the end-user can do online change operation.
        /// </summary>
        public const string FeatureOnlineChange = "Online Change";

        /// <summary>
        /// To see if the end-user can do simulation operation.
        /// </summary>
        public const string FeatureSimulation = "Simulation";

        /// <summary>
        /// To see if the end-user can do breakpoint operation.
        /// </summary>
        public const string FeatureBreakpoint = "Breakpoint";

        /// <summary>
        /// To see if the end-user can debug a program.
        /// </summary>
        public const string FeatureDebug = "Debug";

        /// <summary>
        /// To see if the end-user can build a project.
        /// </summary>
        public const string FeatureBuild = "Build";

        /// <summary>
        /// To see if the end-user can rebuild a project.
        /// </summary>
        public const string FeatureRebuild = "Rebuild";

        /// <summary>
        /// To see if the end-user can clean a project.
        /// </summary>
        public const string FeatureClean = "Clean";

        /// <summary>
        /// To see if the end-user can add new item in solution explorer.
        /// </summary>
        public const string FeatureAddNewItem = "Add New Item";

        /// <summary>
        /// To see if the end-user can add existing item in solution explorer.
        /// </summary>
        public const string FeatureAddExistingItem = "Add Existing Item";

        /// <summary>
        /// To see if the end-user can add new folder in solution explorer.
        /// </summary>
        public const string FeatureNewFolder = "New Folder";

        /// <summary>
        /// To see if the end-user can add SourceControl in solution explorer.
        /// </summary>
        public const string FeatureSourceControl = "SourceControl";

        /// <summary>
        /// To see if the end-user can raise the AcfOperationCanceledByUserException
        /// </summary>
        public const string FeatureReportCanceledByUserException = "Report AcfOperationCanceledByUserException";
        /// <summary>
        /// To see if the end-user can lock or unlock input-output database
        /// </summary>
        public const string FeatureIoLock = "IO Lock";
        /// <summary>
        /// To see if the the POU document should be closed when the appliction is disposed
        /// </summary>
        public const string FeatureDisposePouOnClose = "Dispose POU Document on Close";
        #endregion

        #region  Guid definition
        /// <summary>
        /// Parsed once at type initialization from the string above. Both must change together, or
        /// the const and the Guid will name different packages.
        /// </summary>
        public static readonly Guid guidAcfVsxPkg = new Guid(guidAcfVsxPkgString);
        #endregion
    }
}
