namespace ixmeRex
{
  using EnvDTE;
  using EnvDTE80;
  using Extensibility;
  using global::ZalveLia.Acf.Control;
  using global::ZalveLia.Acf.VsxBase.Utility;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.CommandBars;
  using Microsoft.VisualStudio.Shell;
  using Microsoft.VisualStudio.Shell.Interop;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using ixmeRex.IXMS;
  using ixmeRex.WorkBench;
  
  /// <summary>
  /// The object for implementing an Add-in.
  /// </summary>
  public partial class Connect : IDTExtensibility2, IDTCommandTarget, IVsSolutionEvents3
  {
    /// <summary>
    /// The short name is what gets registered as the menu command; the host reports it back
    /// prefixed with the add-in's class path, which is why QueryStatus and Exec compare against the
    /// full name below.
    /// </summary>
    private const string commandNameConfig = "selneBexOpenConfigResource";
    private const string fullCommandNameConfig = "ixmeRex.Connect.selneBexOpenConfigResource";
    private const string commandCaptionConfig = "iXMS Communication Configuration";

    private const string commandNameMonitor = "selneBexOpenStatusResource";
    private const string fullCommandNameMonitor = "ixmeRex.Connect.selneBexOpenStatusResource";
    private const string commandCaptionMonitor = "iXMS Communication Status";

    /// <summary>
    /// Passed to every IXMSDevice this class creates, so all devices share this one identifier.
    /// </summary>
    private const string isaGUID = "{4CD2D772-2A66-4919-8117-0A62F206A4AC}";

    /// <summary>
    /// Cache of one IXMSDevice per resource file-system path, filled lazily by
    /// GetiXMSDeviceFromResource and replaced with an empty list when a project or solution closes.
    /// </summary>
    private List<IXMSDevice> iXMSDevices;
    private static Boolean projectOpened = false;
    private uint _solutionEventCookies;
    private IVsSolution _vsSolution;
    private DTE2 dTE2Application;
    private AddIn addInInst;

    public static string ixmeRexCompiledVersion
    {
      get
      {
        var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        // Minor is zero-padded to two digits, so version 1.5 reads "1.05".
        return version.Major.ToString() + "." + version.Minor.ToString("00");
      }
    }

    public static string ixmeRexCompiledDate
    {
      get { return AssemblyCreationDate.Value.ToShortDateString(); }
    }

    /// <summary>Implements the constructor for the Add-in object. Place your initialization code within this method.</summary>
    public Connect()
    {

      VsOutput.PrintToOutputWindow("selneBex Addin Instantiation : Connect : Version " + ixmeRexCompiledVersion, "ixmeRex");

      iXMSDevices = new List<IXMSDevice>();

    }

    /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
    /// <param name='application'>Root object of the host application.</param>
    /// <param name='connectMode'>Describes how the Add-in is being loaded.</param>
    /// <param name='addInInst'>Object representing this Add-in.</param>
    /// <param term='custom'>An array of context-dependent values.</param>
    public void OnConnection(object application, ext_ConnectMode connectMode, object objAddInInst, ref System.Array custom)
    {
      dTE2Application = (DTE2)application;
      addInInst = (AddIn)objAddInInst;

      // Provide the BuildHelper static class with standard information
      BuildHelper.Instance.ApplicationObject = dTE2Application;
      BuildHelper.Instance.AddinInstance = addInInst;
      BuildHelper.Instance.Connect = this;

      // Menus are set up both on UI setup and on every normal startup, while the View menu item
      // below is created only on UI setup.
      if (connectMode == ext_ConnectMode.ext_cm_UISetup || connectMode == ext_ConnectMode.ext_cm_Startup)
      {
        AddinCommandUtil.SetUpMenus(VsMenus.guidSHLMainMenu, 1072, commandCaptionConfig, commandNameConfig, commandCaptionConfig, 1408, dTE2Application, addInInst);
        AddinCommandUtil.SetUpMenus(VsMenus.guidSHLMainMenu, 1072, commandCaptionMonitor, commandNameMonitor, commandCaptionMonitor, 2130, dTE2Application, addInInst);
      }

      // If the caller is asking for setup, then we want to create the toolbars.
      //
      if (connectMode == ext_ConnectMode.ext_cm_UISetup)
        CreateToolMenuItems();

      // set events
      _vsSolution = AddinUtility.GetService(dTE2Application, typeof(SVsSolution)) as IVsSolution;
      if (_vsSolution != null)
      {
        // The cookie is kept so OnDisconnection can unadvise the same registration.
        ErrorHandler.ThrowOnFailure(_vsSolution.AdviseSolutionEvents(this, out _solutionEventCookies));
      }
      else
      {
        // Without the solution service no close or unload events arrive, so the device cache would
        // never be cleared; loading fails instead.
        throw new InvalidOperationException();
      }

    }

    /// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
    /// <param name='disconnectMode'>Describes how the Add-in is being unloaded.</param>
    /// <param name='custom'>An array of context-dependent values.</param>
    public void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom)
    {
      if (_vsSolution != null)
        ErrorHandler.ThrowOnFailure(_vsSolution.UnadviseSolutionEvents(_solutionEventCookies));
    }

    /// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification that the collection of Add-ins has changed.</summary>
    /// <param name='custom'>An array of context-dependent values.</param>		
    public void OnAddInsUpdate(ref System.Array custom)
    {
    }

    /// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
    /// <param name='custom'>An array of context-dependent values.</param>
    public void OnStartupComplete(ref System.Array custom)
    {
    }

    /// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
    /// <param name='custom'>An array of context-dependent values.</param>
    public void OnBeginShutdown(ref System.Array custom)
    {
    }

    /// <summary>Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated</summary>
    /// <param name='commandName'>The name of the command to determine state for.</param>
    /// <param name='neededText'>Text that is needed for the command.</param>
    /// <param name='status'>The state of the command in the user interface.</param>
    /// <param name='commandText'>Text requested by the neededText parameter.</param>
    /// <seealso class='Exec' />
    public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
    {
      // Status is only set when no caption text is requested; for other requests it stays as the
      // host passed it.
      if (neededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
      {
        // commands that need an acf resource
        object[] selections = AddinDteUtil.GetSelection(dTE2Application);
        var resource = selections.OfType<IAcfResource>().FirstOrDefault();
        if (resource != null)
        {
          // The monitor command does not check the resource here, but the enclosing null check
          // already guarantees one is selected.
          if (((resource != null) && (commandName == fullCommandNameConfig)) || (commandName == fullCommandNameMonitor))
          {
            if (resource != null)
            {
              var isXMSResource = WorkbenchFunctions.IsResourceIXMSDevice(resource);
              if (isXMSResource)
                status = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported;
              else
                status = vsCommandStatus.vsCommandStatusInvisible;
            }
            else
              status = vsCommandStatus.vsCommandStatusInvisible;
          }
        }
      }
    }

    /// <summary>Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.</summary>
    /// <param name='commandName'>The name of the command to execute.</param>
    /// <param name='executeOption'>Describes how the command should be run.</param>
    /// <param name='varIn'>Parameters passed from the caller to the command handler.</param>
    /// <param name='varOut'>Parameters passed from the command handler to the caller.</param>
    /// <param name='handled'>Informs the caller if the command was handled or not.</param>
    /// <seealso class='Exec' />
    public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
    {
      // Starts unhandled so any command name not matched below falls through to the host.
      handled = false;

      if (executeOption == vsCommandExecOption.vsCommandExecOptionDoDefault)
      {
        // quickest path
        if (commandName == "ixmeRex.Connect.ixmeRexSample")
        {
          handled = true;
        }
        else if (commandName == "ixmeRex.Connect.selneBexOpenConfig")
        {
          handled = true;
        }
        else
        {
          if (commandName == fullCommandNameConfig)
          {
            object[] selections = AddinDteUtil.GetSelection(dTE2Application);
            // Only the first selected ACF resource is used; other selected items are ignored.
            var resource = selections.OfType<IAcfResource>().FirstOrDefault();
            if (resource != null)
            {
              if (resource != null)
              {
                var acfResource = resource;
                var iXMSDevice = GetiXMSDeviceFromResource(acfResource);
                  // Creates and caches the device on first use, so the form opens for that
                  // resource even if it was never compiled.
                  iXMSDevice.OpenConfiguration(false);
              }
            }

            handled = true;
          }
          else if (commandName == fullCommandNameMonitor)
          {
            object[] selections = AddinDteUtil.GetSelection(dTE2Application);
            var resource = selections.OfType<IAcfResource>().FirstOrDefault();
            if (resource != null)
            {
              if (resource != null)
              {
                var acfResource = resource;
                var iXMSDevice = GetiXMSDeviceFromResource(acfResource);
                iXMSDevice.OpenOnlineStatus();
              }
            }

            handled = true;
          }
          else
          {
            // default: do nothing
          }
        }
      }
    }

    // compile
    public bool CompileResource(IAcfResource resource, IsaSymbolFile isaSymbolFile)
    {
      VsOutput.PrintToOutputWindow("Connect: Compile Resource " + resource.FullName, "ixmeRex");
      var iXMSDevice = GetiXMSDeviceFromResource(resource);
      // Compilation goes through the same per-path cache, so the result reflects any configuration
      // already loaded for that resource.
      return iXMSDevice.CompileConfig(isaSymbolFile);
    }

    /// <summary>
    /// Looks up by file-system path, not by object identity, so two resource objects with the same
    /// path share one device. A miss creates the device and adds it to the cache.
    /// </summary>
    IXMSDevice GetiXMSDeviceFromResource(IAcfResource resource)
    {
      var resourceFullPath = WorkbenchFunctions.GetResourceFileSystemPath(resource);

      for (int i = 0; i < iXMSDevices.Count; i++)
      {
        if (iXMSDevices[i].FullPath == resourceFullPath)
          return iXMSDevices[i];
      }

      var newXMSDevice = new IXMSDevice(dTE2Application, addInInst, isaGUID, resource, resourceFullPath);
      iXMSDevices.Add(newXMSDevice);

      return newXMSDevice;
    }

    void UnloadAlliXMSDevices()
    {
      // Replaces the list rather than clearing it, so callers still holding the old list are
      // unaffected.
      iXMSDevices = new List<IXMSDevice>();
    }

    /// <summary>
    /// Tolerates a null list, unlike the other handlers that loop over the cache.
    /// </summary>
    void UnloadAlliXMSForms()
    {
      if(iXMSDevices == null)
        return;

      foreach (var iXMSDevice in iXMSDevices)
      {
        iXMSDevice.CloseAllForms();
      }
    }

    private void CreateToolMenuItems()
    {
      object[] contextGUIDS = new object[] { };

      var commands = (Commands2)dTE2Application.Commands;

      var viewMenuString = "View";
      var menuBarCommandBar = ((CommandBars)dTE2Application.CommandBars)["MenuBar"];
      var viewMenuControl = menuBarCommandBar.Controls[viewMenuString];
      var viewPopup = (CommandBarPopup)viewMenuControl;

      try
      {
        // The caption is reused as the button text, and the command is registered as supported and
        // enabled with a picture-and-text style.
        Command command1 = commands.AddNamedCommand2(addInInst, "selneBexOpenConfig", commandCaptionConfig, "Open Configuration", true, 301, ref contextGUIDS, (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled, (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
        if ((command1 != null) && (viewPopup != null))
        {
          // Inserted at position 2 of the View menu.
          command1.AddControl(viewPopup.CommandBar, 2);
        }
      }
      catch (ArgumentException)
      {
        //If we are here, then the exception is probably because a command with that name
        //  already exists. If so there is no need to recreate the command and we can 
        //  safely ignore the exception.
      }
    }

    private void AttachProjectSaveEvent(global::ZalveLia.Acf.Core.Authoring.IAcfSolution solution)
    {
      if (solution.Projects.Count > 0)
      {
        foreach (var project in solution.Projects)
        {
          // Event: CAMProject saved. If the connection does not exist in the 
          // project it will be newly created.
          project.ProjectSaved += OnProjectSaved;
          // Any change in online session status closes every open form of every cached device.
          project.CamProject.OnlineSessionManager.StatusChange += this.OnlineSessionManager_StatusChange;
        }
      }
    }

    void OnlineSessionManager_StatusChange(object sender, EventArgs e)
    {
      foreach (var iXMSDevice in iXMSDevices)
      {
        iXMSDevice.CloseAllForms();
      }
    }

    /// <summary>
    /// Every cached device is saved on any project save, not only the devices of the saved project.
    /// </summary>
    public void OnProjectSaved(global::ZalveLia.Acf.Core.Authoring.IAcfProject project)
    {
      if (project != null)
      {
        foreach (var iXMSDevice in iXMSDevices)
        {
          iXMSDevice.SaveConfiguration();
        }
      }
    }

    #region IVsSolutionEvents3 Members

    public int OnAfterCloseSolution(object pUnkReserved)
    {

      // Forms are closed before the cache is dropped, because once the list is replaced the
      // devices can no longer be reached to close them.
      UnloadAlliXMSForms();
      UnloadAlliXMSDevices();
      return VSConstants.S_OK;
    }

    public int OnAfterClosingChildren(IVsHierarchy pHierarchy)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnAfterMergeSolution(object pUnkReserved)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnAfterOpeningChildren(IVsHierarchy pHierarchy)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
    {
      // Exceptions from closing forms are swallowed so a project close is never blocked by this
      // add-in.
      try
      {
        UnloadAlliXMSForms();
        UnloadAlliXMSDevices();
      }
      catch
      {
      }
      // E_NOTIMPL is returned even though cleanup ran.
      return VSConstants.E_NOTIMPL;
    }

    public int OnBeforeCloseSolution(object pUnkReserved)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnBeforeClosingChildren(IVsHierarchy pHierarchy)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnBeforeOpeningChildren(IVsHierarchy pHierarchy)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
    {
      UnloadAlliXMSForms();
      UnloadAlliXMSDevices();
      return VSConstants.E_NOTIMPL;
    }

    public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
    {
      return VSConstants.E_NOTIMPL;
    }

    #endregion
  }
}
