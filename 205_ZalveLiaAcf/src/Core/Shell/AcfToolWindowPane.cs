/*
 * Hosts an extension tool window that routes its own menu commands, mouse-wheel messages and F1
 * help context. GetService hands out a lazily created AcfMenuCommandService, and that same object
 * is also returned as the IOleCommandTarget when it implements that interface. Exec and
 * QueryStatus handle the Refresh command here and forward everything else to that target.
 * UpdateUserContext keeps a private local help context that the non-local branch creates and the
 * local branch fills with keywords, so the non-local call must come first.
 */
using System;
using ZalveLia.Acf.VsxBase.Shell;
using log4net;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Acf.Core.Shell
{
  /// <summary>my acf ToolWindowPane</summary>
  [System.Runtime.InteropServices.ComVisible(true)]
  public abstract class AcfToolWindowPane : ToolWindowPane, IMouseWheelHelper, Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget
  {
    /// <summary>Implementation of IMenuCommandService</summary>
    private System.ComponentModel.Design.IMenuCommandService               _nestedMenuCommandService;

    /// <summary>
    /// Created on first access through IMouseWheelHelper.Helper and reused for every
    /// PreProcessMessage call afterwards.
    /// </summary>
    private WindowPaneHelper                                               _helper;

    /// <summary>
    /// Stays null until a non-local UpdateUserContext call finds a help service and a non-empty
    /// keyword; until then, local updates do nothing.
    /// </summary>
    private System.ComponentModel.Design.IHelpService                      _localUserContext;

    /// <summary>Initializes a new instance of the AcfToolWindowPane class.</summary>
    protected AcfToolWindowPane(IServiceProvider provider) :
        base(provider)
    {
    }

    #region add ide menu commands
    /// <summary>
    /// Gets the instance of the IMenuCommandService.
    /// </summary>
    /// <value>The instance of the IMenuCommandService.</value>
    /// <remarks>
    /// This should be used to add new commands to Visual Studio's IMenuCommandService.
    /// </remarks>
    public object InstanceMenuCommandService
    {
      get
      {
        // Created once per pane; GetService returns this same instance for both
        // IMenuCommandService and IOleCommandTarget requests.
        if (_nestedMenuCommandService == null)
        {
          _nestedMenuCommandService = new AcfMenuCommandService(this);
        }

        return _nestedMenuCommandService;
      }
    }

    /// <summary>Update user context to preview right help content.</summary>
    public void UpdateUserContext(object treeNode, bool bLocal = false)
    {
      if (bLocal)
      {
        // Local updates only rewrite an existing context, so they are skipped before any non-local
        // call has created one.
        if (_localUserContext == null || treeNode == null)
        {
          return;
        }

        // The keyword is resolved by the first match in this order: a trimmed string, a
        // help-linked part's HelpLink, then a tree node's F1 keyword; any other object leaves it
        // empty.
        string helpKeyword = string.Empty;
        if (treeNode is string)
        {
          helpKeyword = (treeNode as string).Trim();
        }
        else if (treeNode is Authoring.IAcfHelpLinkedPart)
        {
          helpKeyword = (treeNode as Authoring.IAcfHelpLinkedPart).HelpLink;
        }
        else if (treeNode is Authoring.AcfTreeNode)
        {
          helpKeyword = (treeNode as Authoring.AcfTreeNode).GetF1HelpKeyword();
        }

        // An empty keyword leaves the previous attributes in place rather than clearing them.
        if (!string.IsNullOrEmpty(helpKeyword))
        {
          _localUserContext.ClearContextAttributes();
          _localUserContext.AddContextAttribute("keyword", helpKeyword, System.ComponentModel.Design.HelpKeywordType.F1Keyword);
        }
      }
      else
      {
        // IHelpService is not handled by the override below, so this lookup falls through to the
        // base pane's provider.
        System.ComponentModel.Design.IHelpService helpService = GetService(typeof(System.ComponentModel.Design.IHelpService)) as System.ComponentModel.Design.IHelpService;

        string helpKeyword = string.Empty;
        if (treeNode is string)
        {
          helpKeyword = (treeNode as string).Trim();
        }
        else if (treeNode is Authoring.IAcfHelpLinkedPart)
        {
          helpKeyword = (treeNode as Authoring.IAcfHelpLinkedPart).HelpLink;
        }
        else if (treeNode is Authoring.AcfTreeNode)
        {
          helpKeyword = (treeNode as Authoring.AcfTreeNode).GetF1HelpKeyword();
        }

        // Sets the keyword on the shared help service, then replaces the local context: the old
        // one is cleared and detached before a fresh tool-window-selection context is created.
        if (!string.IsNullOrEmpty(helpKeyword) && helpService != null)
        {
          helpService.ClearContextAttributes();
          helpService.AddContextAttribute("keyword", helpKeyword, System.ComponentModel.Design.HelpKeywordType.F1Keyword);

          if (_localUserContext != null)
          {
            _localUserContext.ClearContextAttributes();
            helpService.RemoveLocalContext(_localUserContext);
          }

          _localUserContext = helpService.CreateLocalContext(System.ComponentModel.Design.HelpContextType.ToolWindowSelection);
        }
      }
    }

    /// <summary>
    /// This is called when the instance of the service is needed.
    /// </summary>
    /// <param name="serviceType">This is the type of the service to create.</param>
    /// <returns>The object instance of the service</returns>
    /// <remarks>
    /// This method allow to create this tool window and the MenuCommand service.
    /// To add new Command we should use the property: InstanceMenuCommandService
    /// </remarks>
    protected override object GetService(Type serviceType)
    {
      // IMenuCommandService requests get the pane's own lazily created command service instead of
      // the base provider's.
      if (serviceType == null)
      {
        throw new ArgumentNullException("serviceType");
      }

      if (serviceType == typeof(System.ComponentModel.Design.IMenuCommandService))
      {
        return this.InstanceMenuCommandService;
      }
      if (serviceType == typeof(Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget))
      {
        object oObj;

        // The recursive call resolves to InstanceMenuCommandService, so the command target is the
        // command service itself when it implements IOleCommandTarget.
        oObj = this.GetService(typeof(System.ComponentModel.Design.IMenuCommandService));

        if (oObj is Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget)
          return oObj;

        // Returning null here keeps IOleCommandTarget requests from reaching the base provider.
        return null;
      }
      else
      {
        return base.GetService(serviceType);
      }
    }
    #endregion

    #region IMouseWheelHelper Members
    /// <summary>Helper class to intercept messages for IMouseWheelHelper</summary>
    WindowPaneHelper IMouseWheelHelper.Helper
    {
      get
      {
        if (_helper == null)
        {
          _helper = new WindowPaneHelper(this);
        }

        return _helper;
      }
    }
    #endregion

    protected System.ComponentModel.Design.IHelpService LocalUserContext
    {
      get
      {
        return _localUserContext;
      }
    }

    /// <summary>
    /// Preprocesses the message.
    /// </summary>
    /// <param name="m">The m.</param>
    /// <returns></returns>
    /// <remarks>
    /// Reason for the Suppress message: If there is an error report on it and continue.
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031")]
    protected override bool PreProcessMessage(ref System.Windows.Forms.Message m)
    {
      try
      {
        // The wheel helper gets first chance; the base handler runs only when the helper returns
        // false.
        return ((IMouseWheelHelper)this).Helper.PreProcessMessage(ref m) || base.PreProcessMessage(ref m);
      }
      catch (System.Exception ex)
      {
        // Any exception from either handler is reported through the extension's UI shell instead
        // of propagating into the message loop.
        IAcfUIShell shell = (IAcfUIShell)GetService(typeof(SAcfUIShell));
        shell.ReportError(String.Empty, ex, this.GetType(), String.Empty);
      }

      // After a reported exception the message is treated as handled.
      return true;
    }
    #region IOleCommandTarget Members

    public int Exec(ref Guid pguidCmdGroup, uint nCmdId, uint nCmdExecOpt, IntPtr pvaIn, IntPtr pvaOut)
    {
      // Refresh is acted on here but not consumed; the command is still forwarded below.
      if (pguidCmdGroup == VsMenus.guidStandardCommandSet97 && nCmdId == (uint)VSConstants.VSStd97CmdID.Refresh)
      {
        RefreshToolWindow();
      }

      // Comparing against this stops the pane from forwarding a command back into its own Exec.
      var target = this.GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget)) as Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;
      if (target != null && target != this)
      {
        return target.Exec(ref pguidCmdGroup, nCmdId, nCmdExecOpt, pvaIn, pvaOut);
      }
      else
      {
        // With no distinct target, a fixed failure HRESULT is returned instead of S_OK.
        return unchecked((int)0x80040100);
      }
    }

    public int QueryStatus(
      ref Guid pguidCmdGroup,
      uint cCmds,
      Microsoft.VisualStudio.OLE.Interop.OLECMD[] prgCmds,
      IntPtr pCmdText)
    {
      // Matches the Refresh command by id alone, and only when exactly one command is queried. It
      // reports the command as enabled unless the debugger listener is in break mode.
      if (cCmds == 1
        && prgCmds[0].cmdID == (uint)VSConstants.VSStd97CmdID.Refresh
        && ZalveLia.Acf.VsxBase.Utility.DebuggerListener.Instance.DebugMode != ZalveLia.Acf.DebugEngine.AcfDBGMODE.DBGMODE_Break)
      {
        prgCmds[0].cmdf = (uint)(Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED | Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED);
        return VSConstants.S_OK;
      }

      var target = this.GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget)) as Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;
      if (target != null && target != this)
      {
        return target.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
      }
      else
      {
        return unchecked((int)0x80040100);
      }
    }

    private void RefreshToolWindow()
    {
      // Refreshes whichever tool window the selection monitor reports as the current frame, which
      // need not be this pane.
      var monitor = (IVsMonitorSelection)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SVsShellMonitorSelection));

      // Get the current Frame
      object windowFrame;
      int hr = monitor.GetCurrentElementValue(
          (uint)VSConstants.VSSELELEMID.SEID_WindowFrame,
          out windowFrame);

      if (ErrorHandler.Succeeded(hr))
      {
        var frame = windowFrame as IVsWindowFrame;
        if (frame != null)
        {
          // get the tool window associated with this
          Guid guidPersistenceSlot;
          // The frame's persistence slot GUID identifies the tool window to look up through the UI
          // shell.
          frame.GetGuidProperty((int)__VSFPROPID.VSFPROPID_GuidPersistenceSlot, out guidPersistenceSlot);

          // get UI Shell interface
          var shell = (IVsUIShell)GetService(typeof(SVsUIShell));
          if (shell != null)
          {
            IVsWindowFrame resultFrame;
            object windowInstance;
            // The lookup passes the fixed flag value shown as grfFTW and receives the frame in
            // resultFrame.
            shell.FindToolWindow(
              0x00800000u, // grfFTW
              ref guidPersistenceSlot,
              out resultFrame);

            // DocView holds the window object; it is refreshed only if it implements
            // IWindowRefresh.
            resultFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out windowInstance);

            if (windowInstance != null)
            {
              var refresher = windowInstance as IWindowRefresh;
              if (refresher != null)
              {
                refresher.Refresh();
              }
            }
          }
        }
      }
    }
    #endregion
  }
}
