using ZalveLia.Acf.ComponentModel.Composition.Hosting;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen;
using SELDALOR.Core.Globalization;
using SELDALOR.CrossReferenceBrowserPackage.View;
using SELDALOR.CustomControls;
using SELDALOR.Logger;
using SELDALOR.NavigationService;
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Windows.Forms;
using ZalveLia.Workbench.DisplayNameMapper.Internal;
using WbAam = ZalveLia.Workbench.Aam;
using AcfAam = ZalveLia.Acf;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace SELDALOR.CrossReferenceBrowserPackage
{
    /// <summary>
    /// Auto-loads with no solution open so that the solution-event subscription and the two
    /// services exist before any project opens. Both tool windows are single instance and dock
    /// linked to the same host window.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideToolWindow(typeof(CrossReferenceBrowserWindow), MultiInstances = false, Style = VsDockStyle.Linked, Orientation = ToolWindowOrientation.Right, Window = "{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}")]
    [Guid(GuidList.GuidRA_CCW_CrossReferenceBrowserPackagePkgString)]
    [ProvideService(typeof(WbAam.CrossReference.SWbCrossReferenceService))]
    [ProvideService(typeof(SCrossReferenceDataService))]
    [ProvideService(typeof(SELDALOR.DisplayThemeManagerService.IDisplayThemeManagerService))]
    [ProvideToolWindow(typeof(UnusedVariableBrowserWindow), MultiInstances = false, Style = VsDockStyle.Linked, Orientation = ToolWindowOrientation.Right, Window = "{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}")]
    [ProvideAutoLoad(UIContextGuids80.NoSolution)]
    public sealed class RA_CCW_CrossReferenceBrowserPackage : Package , IVsSolutionEvents, IDisposable
    {
        #region Private Members
        private static CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private uint _solutionEventCookie;
        private CrossReferenceDataService _crossReferenceService = null;
        /// <summary>
        /// Set while the browser window is fetched for a symbol navigation so that the menu handler
        /// does not show the window a second time.
        /// </summary>
        private bool _suppressShowToolWindow;
        #endregion Private Members

        #region Properties
        public CrossReferenceDataService CrossReferenceService
        {
            get { return _crossReferenceService; }
        }
        #endregion Properties

       #region Constructor
        public RA_CCW_CrossReferenceBrowserPackage()
        {
        }
        #endregion Constructor

       #region IDisposable interface
       bool disposed = false;

       public void Dispose()
       {
            Dispose(true);
            GC.SuppressFinalize(this);
       }

       /// <summary>
       /// Guarded by the disposed flag so that repeated calls release the data service only once.
       /// The data service is created in RegisterServices, so a dispose before Initialize would hit
       /// a null service here.
       /// </summary>
       protected override void Dispose(bool disposing)
       {
           if (disposed)
           {
               return;
           }

           if (disposing)
           {
              _crossReferenceService.Dispose();
           }

           disposed = true;

           base.Dispose(disposing);
        }
        #endregion IDisposable interface

       #region Event Handlers
       /// <summary>
       /// Show the tool window when the menu item is clicked.
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
       private void ShowToolWindow(object sender, EventArgs e)
       {
           // Skipped while a symbol navigation is in progress. That path shows the window itself
           // after it has set the context.
           if (!_suppressShowToolWindow)
           {
               CrossReferenceBrowserWindow window = GetCrossReferenceBrowserWindow();
               // The frame is stored on the data service because the visibility checks and the
               // hide calls read it from there.
               _crossReferenceService.CrossReferenceWindowFrame = (IVsWindowFrame)window.Frame;
               Int32 hr = _crossReferenceService.CrossReferenceWindowFrame.Show();

               // Any HRESULT other than S_OK, including success codes other than zero, is logged
               // and thrown as the matching exception.
               if (hr != 0)
               {
                   Exception exception = Marshal.GetExceptionForHR(hr);
                   _logger.ErrorFormat("Exception thrown when attempting to show window : {0}", exception.StackTrace);
                   throw exception;
               }
           }
       }

       /// <summary>
       /// Show the tool window when the menu item is clicked.
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
       private void ShowToolWindowUnusedVariable(object sender, EventArgs e)
       {
           UnusedVariableBrowserWindow window = GetCrossReferenceUnusedVariableBrowserWindow();
           _crossReferenceService.UnusedVariableWindowFrame = (IVsWindowFrame)window.Frame;

           Int32 hr = _crossReferenceService.UnusedVariableWindowFrame.Show();
           if (hr != 0)
           {
               Exception exception = Marshal.GetExceptionForHR(hr);
               _logger.ErrorFormat("Exception thrown when attempting to show window : {0}", exception.StackTrace);
               throw exception;
           }
       }

       #endregion Event Handlers

       #region Overriden Package Implementation
       /////////////////////////////////////////////////////////////////////////////
       // Overriden Package Implementation
       #region Package Members

       /// <summary>
       /// Initialization of the package; this method is called right after the package is sited, so this is the place
       /// where you can put all the initialization code that rely on services provided by VisualStudio.
       /// </summary>
       protected override void Initialize()
       {
           base.Initialize();

           // Add our command handlers for menu (commands must exist in the .ctmenu file)
           OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
           if (null != mcs)
           {
               // Create the command for the tool window
               CommandID toolwndCommandID = new CommandID(GuidList.GuidRA_CCW_CrossReferenceBrowserPackageCmdSet, 257);
               MenuCommand menuToolWin = new MenuCommand(new EventHandler(ShowToolWindow), toolwndCommandID);
               mcs.AddCommand(menuToolWin);

               // Create the command for the tool window
               CommandID unusedVariableToolwndCommandID = new CommandID(GuidList.GuidRA_CCW_CrossReferenceBrowserPackageCmdSet, 258);
               MenuCommand unusedVariableMenuToolWin = new MenuCommand(new EventHandler(ShowToolWindowUnusedVariable), unusedVariableToolwndCommandID);
               mcs.AddCommand(unusedVariableMenuToolWin);
           }

           // Subscribing to solution events lets the windows hide before projects close and clear
           // when the solution closes. The cookie is kept only here.
           IVsSolution solution = Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution;
           solution.AdviseSolutionEvents(this, out _solutionEventCookie);

           // The display-name mapper has to be in place before any navigation event asks for
           // display names.
           CcwCrossReferenceDisplayNameService.WbDisplayNameMapper = GetWbDisplayNameMappingService<IWbDisplayNameMapper>();

           // Runs last, so the data service does not exist until Initialize has finished.
           RegisterServices();
       }
   #endregion
       #endregion

       #region Protected Members
       /// <summary>
        /// This function returns an export from the Acf Component Model.  We need to call this from the cross reference Package, because it
        /// does not match the profile of the services we attempt to load from SPackageServices.  The package services make us dependent on 
        /// the vshell to do the loading, instead of using the MEF Component Model to do the loading.  
        /// </summary>
        /// <typeparam name="T">Type of the Serivce we'd like to load</typeparam>
        /// <returns>An instance of the Service, or NULL as appropriate</returns>
       private T GetWbDisplayNameMappingService<T>()
        {            
            // Returns default(T), which is null for an interface, when no component model is
            // offered or the export is missing.
            T ret = default(T);
            IAcfComponentModel componentModel = GetService(typeof(IAcfComponentModel)) as IAcfComponentModel;
            if (componentModel != null)
            {
                ret = componentModel.DefaultExportProvider.GetExportedValueOrDefault<T>();
            }

            return ret;
        }

       #endregion

       #region Implementation Methods

       /// <summary>
       /// True if either of the two windows is on screen. A frame that has never been created
       /// counts as not visible.
       /// </summary>
       public Boolean IsCrossReferenceWindowVisible()
       {
           int fShow;
           if (_crossReferenceService.CrossReferenceWindowFrame != null)
           {
               _crossReferenceService.CrossReferenceWindowFrame.IsOnScreen(out fShow);
               if (fShow == 1)
               {
                   return true;
               }
           }

           if (_crossReferenceService.UnusedVariableWindowFrame != null)
           {
               _crossReferenceService.UnusedVariableWindowFrame.IsOnScreen(out fShow);
               if (fShow == 1)
               {
                   return true;
               }
           }

           return false;
       }
       #endregion Implementation Methods

       #region IVsSolutionEvents interface abstract implementation
 
       public int OnAfterCloseSolution(object pUnkReserved)
       {
           // Clears cached results so that a later solution does not show stale references.
           CrossReferenceService.ClearData();
           return VSConstants.S_OK;
       }
 
       public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
       {
           return VSConstants.S_OK;
       }
 
       public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
       {

           //Only update when a window of the cross reference service is visible
           if (_crossReferenceService.IsCrossReferenceWindowVisible())
           {
               // Refreshing only while a window is visible avoids collecting on every project
               // open. A window opened later refreshes when it is fetched.
               CrossReferenceService.RefreshData();
           }
           return VSConstants.S_OK;
       }
 
       public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
       {
           return VSConstants.S_OK;
       }
 
       public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
       {
           // Both windows are hidden before a project closes, so neither shows references into a
           // closing project.
           HideCrossReferenceWindow();
           return VSConstants.S_OK;
       }
 
       public int OnBeforeCloseSolution(object pUnkReserved)
       {
           HideCrossReferenceWindow();
           return VSConstants.S_OK;
       }

       public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
       {
           return VSConstants.S_OK;
       }

       public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
       {
           return VSConstants.S_OK;
       }

       public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
       {
           return VSConstants.S_OK;
       }

       public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
       {
           return VSConstants.S_OK;
       }
        #endregion

       #region Private Helpers
       /// <summary>
       /// This function registers all of the services into this package and keeps a reference to the CrossReferenceDataService object.
       /// </summary>
       private void RegisterServices()
       {
           //first register the cross reference service
           ((IServiceContainer)this).AddService(typeof(WbAam.CrossReference.SWbCrossReferenceService), new ServiceCreatorCallback(CreateCCWCrossReferenceService), true);

           //in order for SCrossReferenceDataService to be used, register SWbCrossReferenceService first            
           IAcfSolution2 acfSolution = SolutionItemsUtil.GetAcfSolution2();

           // The package keeps this instance so that it can refresh, clear and dispose the data it
           // holds.
           _crossReferenceService = new CrossReferenceDataService(acfSolution, new CrossReferenceCollector());
           ((IServiceContainer)this).AddService(typeof(SCrossReferenceDataService), _crossReferenceService, true);

           // The display theme (CCW or Logix instruction names) that the cross references, the ladder
           // editor and the instruction library read.
           ((IServiceContainer)this).AddService(typeof(SELDALOR.DisplayThemeManagerService.IDisplayThemeManagerService), new SELDALOR.ChangeThemePackage.DisplayThemeManager(), true);
       }

       /// <summary>
       /// This function hides both the cross reference window and the unused variable window.
       /// </summary>
       private void HideCrossReferenceWindow()
       {
           if (_crossReferenceService.CrossReferenceWindowFrame != null)
           {
               _crossReferenceService.CrossReferenceWindowFrame.Hide();
           }

           if (_crossReferenceService.UnusedVariableWindowFrame != null)
           {
               _crossReferenceService.UnusedVariableWindowFrame.Hide();
           }
       }

       /// <summary>
       /// This function will find the tool window for the cross reference browser if it does not already exist, 
       /// or tell the caller that the window cannot be created.
       /// </summary>
       /// <param name="refreshData"> if true, this function will refresh the data in the cross reference before returning.  
       ///                            If false, this function will not refresh the data inside the window</param>
       /// <returns>A CrossReferenceBrowserWindow object</returns>
       private CrossReferenceBrowserWindow GetCrossReferenceBrowserWindow(bool refreshData = true)
       {
           // Get the instance number 0 of this tool window. This window is single instance so this instance
           // is actually the only one.
           // The last flag is set to true so that if the tool window does not exists it will be created.
           ToolWindowPane window = FindToolWindow(typeof(CrossReferenceBrowserWindow), 0, true);
           if ((window == null) || (window.Frame == null))
           {
               _logger.ErrorFormat(CrossReferenceBrowser.CannotCreateWindow);
               throw new NotSupportedException(CrossReferenceBrowser.CannotCreateWindow);
           }

           // Refreshes by default, so every menu open and every navigation rebuilds the data.
           if (refreshData)
           {
               CrossReferenceService.RefreshData();
           }

           return window as CrossReferenceBrowserWindow;
       }

       /// <summary>
       /// This function will find the tool window for the unusedvariable browser if it does not already exist, 
       /// or tell the caller that the window cannot be created.
       /// </summary>
       /// <returns> an UnusedVariableBrowserWindow object </returns>
       private UnusedVariableBrowserWindow GetCrossReferenceUnusedVariableBrowserWindow()
       {
           ToolWindowPane window = FindToolWindow(typeof(UnusedVariableBrowserWindow), 0, true);
           if ((window == null) || (window.Frame == null))
           {
               _logger.ErrorFormat(CrossReferenceBrowser.CannotCreateWindow);
               throw new NotSupportedException(CrossReferenceBrowser.CannotCreateWindow);
           }

           // Always refreshes, unlike the browser window fetch, which can skip the refresh.
           CrossReferenceService.RefreshData();
           return window as UnusedVariableBrowserWindow;
       }

       /// <summary>
       /// This function is called when the workbench is asking for the service of getting the cross reference window.
       /// It returns an instance of the cross referecewindow object.
       /// </summary>
       /// <param name="container"> a reference to the service container</param>
       /// <param name="servicetype"> the service requestor</param>
       /// <returns> an instance of cross reference service</returns>
       private object CreateCCWCrossReferenceService(IServiceContainer container, System.Type servicetype)
       {
           // Returns null for any service type other than SWbCrossReferenceService.
           object service = null;
           if (typeof(WbAam.CrossReference.SWbCrossReferenceService) ==  servicetype)
           {
               //Create the cross reference service with syntax objects driver
               CCWCrossReferenceService crossReferenceService = new CCWCrossReferenceService(this);

               service = crossReferenceService;
               // The handler is attached to each instance the callback creates.
               crossReferenceService.SelectSymbolicElement += crossReferenceService_SelectSymbolicElement;
           }
           return service;
       }

       void crossReferenceService_SelectSymbolicElement(object sender, EventArgs e)
        {
           //according to CrossReferenceService.Contract, this event gets
           //fired only when one should navigate to cross reference window and the symbol passed
           if (e == null)
           {
               throw new ArgumentNullException("No event data");
           }

           CrossRefServiceEventArgs eventArgs = e as CrossRefServiceEventArgs;

           // With a missing context the user is warned and the data refreshed, and the window is
           // not opened.
           if (eventArgs == null || eventArgs.Context == null)
           {
               MessageBox.Show(CrossReferenceBrowser.SymbolicElementMissingCaption,
                           CrossReferenceBrowser.CrossReferenceBrowserHeadCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               CrossReferenceService.RefreshData();
               return;
           }

           CcwCrossReferenceDisplayNameService displayNameService = new CcwCrossReferenceDisplayNameService();

           AcfAam.Control.Imperative.AcfElementAccess variable = eventArgs.ContextAccess as AcfAam.Control.Imperative.AcfElementAccess;

           // For an element access the reference text is used as is. Otherwise the context name
           // goes through the display-name mapper.
           string contextAccessName = variable != null ? variable.Reference : eventArgs.Context.Name;

           if (variable == null)
           {
               contextAccessName = displayNameService.GetDisplayName(contextAccessName);
           }

           //we want to avoid from showing the window when it gets created
           _suppressShowToolWindow = true;
           CrossReferenceBrowserWindow window = GetCrossReferenceBrowserWindow();           
           _suppressShowToolWindow = false;

           _crossReferenceService.CrossReferenceWindowFrame = (IVsWindowFrame)window.Frame;
           Int32 hr = _crossReferenceService.CrossReferenceWindowFrame.Show();

           if (hr != 0)
           {
               Exception exception = Marshal.GetExceptionForHR(hr);
               _logger.ErrorFormat("Exception thrown when attempting to show window : {0}", exception.StackTrace);
               throw exception;
           }
           // The context is set only after the frame has shown successfully.
           window.SetContext(eventArgs.Context, contextAccessName);
        }
       #endregion
   }
}
