namespace SELDALOR.GUI.Action
{
    using System;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Globalization;
    using System.Runtime.InteropServices;

    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.Win32;

    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell. These attributes tell the pkgdef creation
    /// utility what data to put into .pkgdef file.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)] // Info on this package for Help/About
    [ProvideMenuResource(1000, 1)]
    [ProvideToolWindow(typeof(ActionToolWindow),
         MultiInstances = false,
         Transient = true)]
    [Guid(GuidList.GuidActionPkgString)]

  public sealed class RA_CCW_GUI_ActionPackage : Package
  {
    /// <summary>
    /// The most recently constructed package is exposed statically so other code can reach it.
    /// </summary>
    public static RA_CCW_GUI_ActionPackage ThePackage { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="RA_CCW_GUI_ActionPackage"/> class.
    /// </summary>
    public RA_CCW_GUI_ActionPackage()
    {
      Trace.WriteLine(
        string.Format(CultureInfo.InvariantCulture, "Entering constructor for: {0}", this.ToString()));
      ThePackage = this;
    }

    /// <summary>
    /// This function is the callback used to execute a command when the a menu item is clicked.
    /// See the Initialize method to see how the menu item is associated to this function using
    /// the OleMenuCommandService service and the MenuCommand class.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ShowToolWindow(object sender, EventArgs e)
    {
      // Get the instance number 0 of this tool window. This window is single instance so this instance
      // is actually the only one.
      // The last flag is set to true so that if the tool window does not exists it will be created.
      ToolWindowPane window = this.FindToolWindow(typeof(ActionToolWindow), 0, true);
      // FindToolWindow with create set to true can still return null or a window without a frame
      // if creation fails.
      if ((null == window) || (null == window.Frame))
      {
        throw new NotSupportedException(SELDALOR.GUI.Action.Resources.CanNotCreateWindow);
      }
      // A failing HRESULT from Show is turned into an exception.
      ErrorHandler.ThrowOnFailure(((IVsWindowFrame)window.Frame).Show());
    }

    /////////////////////////////////////////////////////////////////////////////
    // Overriden Package Implementation

    /// <summary>
    /// Initialization of the package; this method is called right after the package is sited, so this is the place
    /// where you can put all the initialization code that rely on services provided by VisualStudio.
    /// </summary>
    protected override void Initialize()
    {
      Trace.WriteLine(
        string.Format(CultureInfo.InvariantCulture, "Entering Initialize() of: {0}", this.ToString()));
      // The base Initialize must run before GetService, so the command service is available.
      base.Initialize();

      // Add our command handlers for menu (commands must exist in the .vsct file)
      OleMenuCommandService mcs = this.GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
      // Without a command service the menu command is not registered, and the window cannot be
      // opened from the menu.
      if (null != mcs)
      {
        // Create the command for the tool window
        CommandID toolwndCommandID = new CommandID(GuidList.GuidActionCmdSet, (int)PkgCmdIdList.CmdIdAction);
        // The GUID and ID pair must match the command defined in the .vsct file.
        MenuCommand menuToolWin = new MenuCommand(new EventHandler(ShowToolWindow), toolwndCommandID);
        mcs.AddCommand(menuToolWin);
      }
    }
  }
}
