/*
 * Registers an LCD display Visual Studio package with the shell: two option pages under "Grid
 * Settings", a menu resource, one multi-instance tool window type and an auto-load context.
 * Initialize creates and loads the option pages, then builds the tool window service and registers
 * it. PostZombieInitialize then adds two menu commands that share one query handler and one invoke
 * handler. Both window kinds are instances of the same LCDDisplayToolWindow pane, told apart only
 * by an instance index. Showing, hiding, closing and F1 keyword calls all find the pane through
 * that index.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Aam;
using ZalveLia.ObviFen.Workbench.LCDDisplay.UI;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Vsx.OptionsPage;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.VsxBase.Shell;
using System.Linq;
using Microsoft.Win32;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Vsx {
  /// <summary>
  /// MultiInstances = true is what lets the LCD display and communication access windows exist side
  /// by side as two instances of one pane type, and ProvideAutoLoad loads the package when the
  /// given UI context becomes active.
  /// </summary>
  [PackageRegistration(UseManagedResourcesOnly = true)]
  [ProvideProfile(typeof(OptionsPageLCDDisplay), "Grid Settings", "LCD Display", 113, 118, true, DescriptionResourceID = 124)]
  [ProvideProfile(typeof(LayoutSettings), "Grid Settings", "LCD Display\\Default Layout", 113, 120, false, DescriptionResourceID = 125)]
  [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
  [ProvideMenuResource("Menus.ctmenu", 1)]
  [ProvideToolWindow(typeof(LCDDisplayToolWindow), MultiInstances = true, Transient = true)]
  [ProvideAutoLoad("{F1536EF8-92EC-443C-9ED7-FDADF150DA82}")]
  [Guid(LCDDisplayVsct.guidLCDDisplayPkgString)]

  [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
  [ProvideOptionPage(typeof(OptionsPageLCDDisplay), "Grid Settings", "LCD Display", 113, 117, true)]
  public sealed class LCDDisplayPackage : AcfPackage {
    /// <summary>
    /// Instance ids passed to FindToolWindow; GetToolWindowIndex maps a ToolWindowKind to one of
    /// these two values.
    /// </summary>
    private const int LCDDisplayToolWindowIndex = 0;
    private const int CommAccessToolWindowIndex = 1;
    /// <summary>
    /// This is the class implementing the package exposed by this assembly.
    /// 
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    /// </summary>
    public LCDDisplayPackage() {
      Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this));
    }


    /// <summary>
    /// Assigned in Initialize; stays null before then, or if the page returned by GetDialogPage is
    /// not a LayoutSettings.
    /// </summary>
    public LayoutSettings LayoutSettings { get; private set; }

    /// <summary>
    /// Created and initialized in Initialize, then published through the service container as
    /// IWbLCDDisplayToolWindowService.
    /// </summary>
    LCDDisplayToolWindowService _service;

    /////////////////////////////////////////////////////////////////////////////
    // Overriden Package Implementation

    /// <summary>
    /// Initialization of the package; this method is called right after the package is sited, so this is the place
    /// where you can put all the initialization code that rely on services provided by VisualStudio.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    protected override void Initialize() {
      Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this));
      try {
        // Must run first, because the dialog pages and services used below depend on the package
        // being fully sited.
        base.Initialize();
        // Options Page
        base.GetDialogPage(typeof(OptionsPageLCDDisplay));
        // Loading this page runs its LoadSettingsFromStorage override, which rebuilds
        // LayoutOptions.Instance.Columns from the stored strings.
        LayoutSettings = GetDialogPage(typeof(LayoutSettings)) as LayoutSettings;
        // Registers the key under which the package's per-solution user options are kept in the
        // solution user options stream.
        AddOptionKey("LcdDisplay");
        _service = new LCDDisplayToolWindowService(this);
        // The service is initialized before RegisterServices publishes it, so any consumer gets an
        // instance that is already set up.
        _service.Initialize();
        RegisterServices();


        StartVsShellPropertyChangesMonitoring();
      } catch(Exception ex) {

        // Any exception skips the remaining steps. It is reported as fatal only if the IAcfUIShell
        // service can be resolved; otherwise it is swallowed.
        var vsUIShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;

        if(vsUIShell != null) {
          vsUIShell.ReportFatalError("LCDDisplayPackage", ex, GetType(), string.Empty);
        }
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    protected override void PostZombieInitialize() {
      try {
        base.PostZombieInitialize();
        var commandService = GetService(typeof(IMenuCommandService)) as IMenuCommandService;

        if(commandService != null) {
          // Both commands use the same two handlers: QueryShowToolWindow runs before the menu
          // shows, and ShowToolWindow picks the window kind from the command ID.
          var toolwndCommandID1 = new CommandID(LCDDisplayVsct.guidLCDDisplayCmdSet, LCDDisplayVsct.CMD_LCDDisplayToolWindow);
          var menuToolWin1 = new OleMenuCommand(ShowToolWindow, null, QueryShowToolWindow, toolwndCommandID1);
          commandService.AddCommand(menuToolWin1);

          var toolwndCommandID2 = new CommandID(LCDDisplayVsct.guidLCDDisplayCmdSet, LCDDisplayVsct.CMD_CommunicationAccessToolWindow);
          var menuToolWin2 = new OleMenuCommand(ShowToolWindow, null, QueryShowToolWindow, toolwndCommandID2);
          commandService.AddCommand(menuToolWin2);
        } else {
          Trace.TraceError("Impossible to get an IMenuCommandService");
        }
      } catch(Exception ex) {
        var vsUIShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;

        if(vsUIShell != null) {
          // Unlike Initialize, failures here are reported as ordinary errors rather than fatal
          // ones.
          vsUIShell.ReportError("Package PostZombieInitialize", ex, null, string.Empty);
        }
      }
    }

    void RegisterServices() {
      IServiceContainer serviceContainer = this as IServiceContainer;
      // Passing promote = true adds the service to the parent container as well as this package's
      // own container.
      serviceContainer.AddService(typeof(IWbLCDDisplayToolWindowService), _service, true);
    }

    void QueryShowToolWindow(object sender, EventArgs e) {
      OleMenuCommand menuCommand = sender as OleMenuCommand;
      if(menuCommand != null) {
        IWbLCDDisplayToolWindowService service = AcfShell.Shell.GetService(typeof(IWbLCDDisplayToolWindowService)) as IWbLCDDisplayToolWindowService;
        // The command is visible and enabled only when the service resolves, the ShowMenuInView
        // option is on, and FindResource returns a resource. If any of these fails, the command is
        // both hidden and disabled.
        if(service != null
              && LCDOptions.Instance.ShowMenuInView
              && LCDDisplayToolWindowService.FindResource() != null) {
          menuCommand.Enabled = menuCommand.Visible = true;
        } else {
          menuCommand.Enabled = menuCommand.Visible = false;
        }
      }
    }

    void ShowToolWindow(object sender, EventArgs e) {
      IWbLCDDisplayToolWindowService service = AcfShell.Shell.GetService(typeof(IWbLCDDisplayToolWindowService)) as IWbLCDDisplayToolWindowService;

      if(service != null) {
        MenuCommand menuCommand = (MenuCommand)sender;
        // The cast assumes the sender is a MenuCommand; IDs other than the two tool window
        // commands do nothing.
        if(menuCommand.CommandID.ID == LCDDisplayVsct.CMD_CommunicationAccessToolWindow) {
          service.ShowToolWindow(ToolWindowKind.CommunicationAccessWindow);
        }else if(menuCommand.CommandID.ID == LCDDisplayVsct.CMD_LCDDisplayToolWindow) {
          service.ShowToolWindow(ToolWindowKind.LCDDisplayWindow);
        }
      }
    }

    /// <summary>
    /// With close true the frame is hidden, otherwise it is shown. When no window exists, create =
    /// true throws NotSupportedException and create = false returns quietly. For example, (true,
    /// false, LCDDisplayWindow) hides instance 0 if it exists and never creates it.
    /// </summary>
    internal void ShowToolWindow(bool close, bool create, ToolWindowKind windowKind)
    {
      int toolWindowIndex = GetToolWindowIndex(windowKind);
      var window = FindToolWindow(typeof(LCDDisplayToolWindow), toolWindowIndex, create) as LCDDisplayToolWindow;
      if (window == null || window.Frame == null) {
        if (create) {
          throw new NotSupportedException(Resources.CanNotCreateWindow);
        } else {
          return;
        }
      }
      var frame = (IVsWindowFrame)window.Frame;
      if(!close) {
        // Set before Show so that OnShow and InitDocument see the right kind and pick the matching
        // caption.
        window.ContextIsLcdDisplay = windowKind == ToolWindowKind.LCDDisplayWindow;
        ErrorHandler.ThrowOnFailure(frame.Show());
      } else {
        frame.Hide();
      }
    }

    internal static int GetToolWindowIndex(ToolWindowKind windowKind) {
      // Every kind other than LCDDisplayWindow maps to index 1.
      return windowKind == ToolWindowKind.LCDDisplayWindow ? LCDDisplayToolWindowIndex : CommAccessToolWindowIndex;
    }

    internal void SetF1Keyword(ToolWindowKind windowKind, string f1KeyworkValue) {
      int toolWindowIndex = GetToolWindowIndex(windowKind);
      // Uses create = true, so setting a keyword can create a window instance that did not exist
      // yet.
      var window = FindToolWindow(typeof(LCDDisplayToolWindow), toolWindowIndex, true) as LCDDisplayToolWindow;
      if(window!=null) {
        window.SetF1Keyword(f1KeyworkValue);
      }
    }

    /// <summary>
    /// Close the LCDDisplay tool windows
    /// </summary>
    public void CloseWindows() {
      // close this window
      CloseWindow(CommAccessToolWindowIndex);
      CloseWindow(LCDDisplayToolWindowIndex);
    }

    void CloseWindow(int index) {
      var window = FindToolWindow(typeof(LCDDisplayToolWindow), index, false) as LCDDisplayToolWindow;
      if(window != null && window.Frame != null) {
        var frame = (IVsWindowFrame)window.Frame;
        // ThrowOnFailure turns a failing HRESULT from CloseFrame into an exception. Windows that
        // were never created are skipped.
        ErrorHandler.ThrowOnFailure(frame.CloseFrame(65792u));
      }
    }

  }
}
