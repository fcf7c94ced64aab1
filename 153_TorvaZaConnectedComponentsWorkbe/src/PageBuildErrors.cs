using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using SELDALOR.NavigationService;
using SELDALOR.Framework.Types;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Specific keys of status for each build errors.
    /// </summary>
    public static class CCWBridgeManagerConstants
    {
        /// <summary>
        /// Holds CCW Project Closed status key.
        /// </summary>
        public static readonly string CCWProjectClosed = "CCWProjectClosed";

        public static readonly string ControllerUserName = "ControllerUserName";

        /// <summary>
        /// Holds Pous which conatins array of script content for giving Pou
        /// </summary>
        public static readonly string Pous = "AcfPous";

        /// <summary>
        /// Holds PostCompile build results
        /// </summary>
        public static readonly string CCWPostCompile = "CCWPostCompile";

        /// <summary>
        /// Holds the Micro800 PLC Object of ConfigNode
        /// </summary>
        public static readonly string ConfigNode = "OptimusControllerNode";

        /// <summary>
        /// Holds the Micro800 PLC Object Name. Example: Micro830-42AWB
        /// </summary>
        public static readonly string ConfigNodeName = "OptimusControllerNodeName";

        /// <summary>
        /// Holds Tracking selection in Device Window.
        /// </summary>
        public static readonly string DeviceWindowTrackSelection = "DeviceWindowTrackSelection";

        public static readonly string Micro800CamLibraryType = "Micro800CamLibraryType";

        public static readonly string MotionToolWindow = "MotionToolWindow";

        public static readonly string ErrorTaskService = "ErrorTaskService";

        public static readonly string DiagnoseToolWindow = "DiagnoseToolWindow";
        public static readonly string CreateProject = "CreateProject";
        public static readonly string UnknownModuleCompileStatus = "UnknownModuleCompileStatus";
        public static readonly string ModbusCompileStatus = "ModbusCompileStatus";
        public static readonly string DatalogCompileStatus = "DatalogCompileStatus";
        public static readonly string RecipeCompileStatus = "RecipeCompileStatus";
    }

    /// <summary>
    /// Base build error with no navigation target, so OnNavigate does nothing unless a subclass
    /// supplies a context.
    /// </summary>
    public class Micro800BuildError
    {
        public CCWBuildErrorType Type { get; set; }
        public string Description { get; set; }
        public Guid FeatureCategory { get; set; }

        public string Document { get; set; }

        /// <summary>
        /// Returns the navigation context for respective CCW page.
        /// </summary>
        protected virtual INavigationContext NavigationContext
        {
            get
            {
                // base class should never be access
                return null;
            }
        }

        /// <summary>
        /// Performs navigation action. In Connected Components Workbench, 
        /// this will navigate to the appropriate context.
        /// </summary>
        public virtual void OnNavigate()
        {
            // The context is read through the virtual property. For FeaturePageBuildError each
            // read creates a new object.
            if (this.NavigationContext != null)
            {
                // Navigate to control.
                INavigationService navigationService =
                  Package.GetGlobalService(typeof(SNavigationService)) as INavigationService;
                // The navigation service may not be registered, for example outside the shell;
                // when it is missing the call does nothing.
                if (navigationService != null)
                {
                    navigationService.NavigateTo(this.NavigationContext);
                }
            }
        }
    }

    public class FeaturePageBuildError : Micro800BuildError
    {
        public string ErrorPath { get; set; }
        public string NavigationLevel1 { get; set; }
        public string NavigationLevel2 { get; set; }

        protected override INavigationContext NavigationContext
        {
            get
            {
                // The context is built from the current property values at navigation time, so
                // later changes to ErrorPath and the levels still take effect.
                return new Micro800FeaturePageControlNavigationContext(this.ErrorPath, this.NavigationLevel1, this.NavigationLevel2);
            }
        }
    }

    /// <summary>
    /// The navigation target is fixed when the object is built and cannot change afterwards.
    /// </summary>
    public sealed class DataProtectionPageBuildError : Micro800BuildError
    {
        private readonly INavigationContext _navigationContext;

        /// <summary>
        /// In CCW, Data Protection feature has
        /// tree node where additional error information is making it possible to navigate to
        /// a specific variable in the property grid. For example white-lists has different
        /// errors than Compiler Warnings, building error.
        /// However, node of retain() variable has different errors.
        /// This constructor is providing mechanism to handle this error situation.
        /// </summary>
        /// <param name="variableName">
        /// Variable name where error is encountered.
        /// This must not be null or empty to take effect.
        /// </param>
        public DataProtectionPageBuildError(string variableName = null)
        {
            // tree node: Compiler Warnings
            if (string.IsNullOrEmpty(variableName))
            {
                this._navigationContext = new DataProtectionPageNavigationContext();
                return;
            }
            
            // tree node: retain
            this._navigationContext = new DataProtectionPageControlNavigationContext(variableName);
        }

        protected override INavigationContext NavigationContext
        {
            get
            {
                return this._navigationContext;
            }
        }
    }

    public class PlugInModulePageBuildError : Micro800BuildError
    {
        public string ErrorPath { get; set; }
        protected override INavigationContext NavigationContext
        {
            get
            {
                // FeatureCategory is passed along with the path so the plug-in page can pick the
                // matching module category.
                return 
                  new PlugInModulePageNavigationContext(this.ErrorPath, this.FeatureCategory);
            }
        }
    }
}
