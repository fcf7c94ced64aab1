/*
 * Hosts the grid for either the LCD display or the communication access view inside a panel that
 * the frame shows as its window. The ContextIsLcdDisplay flag, kept in sync with the document,
 * decides which view the pane serves. The grid is built lazily: OnShow opens the document pane and
 * calls InitDocument. OnClose disposes the grid and closes the document pane, so the next show
 * rebuilds it. A successful import or export hides both windows through the package.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Aam;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Model;
using ZalveLia.ObviFen.Workbench.LCDDisplay.UI;
using ZalveLia.Workbench.Aam.Core.Authoring;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Button = System.Windows.Forms.Button;
using ContextMenu = System.Windows.Forms.ContextMenu;
using Control = System.Windows.Forms.Control;
using DataGrid = System.Windows.Forms.DataGrid;
using MenuItem = System.Windows.Forms.MenuItem;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Vsx {
  /// <summary>
  /// This class implements the tool window exposed by this package and hosts a user control.
  ///
  /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
  /// usually implemented by the package implementer.
  ///
  /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
  /// implementation of the IVsWindowPane interface.
  /// </summary>
  [Guid("98d7f15f-68a0-420d-8e30-a1282dc2a156")]
  public class LCDDisplayToolWindow : ToolWindowPane, IVsWindowFrameNotify3 {
    /// <summary>
    /// Resolved in OnToolWindowCreated; until then SetF1Keyword does nothing.
    /// </summary>
    IHelpService _helpservice;
    /// <summary>
    /// Fixed container returned from Window; the grid control is swapped in and out of it.
    /// </summary>
    readonly global::System.Windows.Forms.Control _topControl;
    /// <summary>
    /// Null until OnShow opens the document and InitDocument runs, and reset to null by OnClose.
    /// SetColumnVisibility uses it directly, so it needs an existing grid.
    /// </summary>
    LCDDisplayGridControl _control;
    readonly LCDDisplayDocument _document = new LCDDisplayDocument();
    bool _contextIsLcdDisplay = true;
    IWbImportExportNotificationService _importExportNotificationService;

    public bool ContextIsLcdDisplay {
      get {
        return _contextIsLcdDisplay;
      }
      set {
        _contextIsLcdDisplay = value;
        // Mirrors the flag into the document so the document and the pane always agree on the
        // kind.
        _document.IsLcdDisplay = value;
      }
    }

    public LCDDisplayToolWindow()
      : base(null) {
      Caption = LCDRes.ToolWindowName;

      _topControl = new global::System.Windows.Forms.Panel();

      BitmapResourceID = 302;
      BitmapIndex = 1;
    }

    public override global::System.Windows.Forms.IWin32Window Window {
      get { return (_topControl); }
    }

    public LCDDisplayDocument Document {
      get { return _document; }
    }

    public override void OnToolWindowCreated() {
      base.OnToolWindowCreated();
      _helpservice = GetService(typeof(IHelpService)) as IHelpService;

      if(ImportExportNotificationService != null) {
        ImportExportNotificationService.StatusUpdated += ImportExportNotificationService_StatusUpdated;
      }

    }



    public void SetColumnVisibility(bool isVisible, string columnName) {
      _control.SetColumnVisibility(isVisible, columnName);
      // Only hiding the "CommunicationAccess" column sets the override. Any other call, including
      // showing that column again or hiding another column, clears it.
      if(!isVisible && columnName == "CommunicationAccess") {
        _document.IsCommunicationAccessDependencyOverriden = true;
      } else {
        _document.IsCommunicationAccessDependencyOverriden = false;
      }
    }

    private void ImportExportNotificationService_StatusUpdated(AcfImportExportStatus status) {
      if(status == AcfImportExportStatus.Success) {
        // Both windows are hidden with create = false, so a window that does not exist is not
        // created just to be hidden.
        var package1 = (LCDDisplayPackage)Package;
        package1.ShowToolWindow(true, false, ToolWindowKind.LCDDisplayWindow);

        var package = (LCDDisplayPackage)Package;
        package.ShowToolWindow(true, false, ToolWindowKind.CommunicationAccessWindow);

      }
    }

    IWbImportExportNotificationService ImportExportNotificationService {
      // The lookup result is cached, but a null result is not, so the lookup runs again on the
      // next access.
      get { return _importExportNotificationService ?? (_importExportNotificationService = ZalveLia.Acf.VsxBase.Utility.Utilities.GetGlobalService(typeof(IWbImportExportNotificationService)) as IWbImportExportNotificationService); }
    }

    public void InitDocument() {
      _control = new LCDDisplayGridControl();
      // The LCD view keeps the caption set in the constructor; only the communication access view
      // changes it.
      if(!ContextIsLcdDisplay) {
        Caption = LCDRes.CommunicationAccess;
      }
      _control.Document = _document;
      _control.ServiceProvider = this;
      // Clearing first ensures that a rebuild after a close does not stack a second grid in the
      // panel.
      _topControl.Controls.Clear();
      _topControl.Controls.Add(_control);
      _control.Dock = global::System.Windows.Forms.DockStyle.Fill;
      _control.UpdateSchemaDataGrid(_document.Variables);
      _control.Refresh();
    }

    public int OnShow(int fShow) {
      var frameShow = (__FRAMESHOW)fShow;
      // The grid is built on the shown state, the tab-activated state, or the raw value 12; every
      // other notification is ignored.
      if(frameShow == __FRAMESHOW.FRAMESHOW_WinShown
            || frameShow == __FRAMESHOW.FRAMESHOW_TabActivated
            || fShow == 12) {
        // Builds the grid only when none exists and OpenWindowPane succeeds, so repeated shows
        // keep the same grid. If opening fails, _control stays null and the next show tries again.
        if(_control == null && _document.OpenWindowPane(LCDDisplayToolWindowService.FindResource())) {
          InitDocument();
        }
      }

      return VSConstants.S_OK;
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public int OnClose(ref uint pgrfSaveOptions) {

      if(_control != null) {
        try {
          // The finally block clears the field even when disposal throws, so a later OnShow
          // rebuilds the grid; the exception itself still propagates.
          _control.BeforeDispose();
          _control.Dispose();
        } finally {
          _control = null;
        }
      }
      if(_document != null) {
        // Pairs with OpenWindowPane in OnShow.
        _document.CloseWindowPane();
      }

      return VSConstants.S_OK;
    }

    /// <summary>
    /// The remaining frame notifications are accepted without any action.
    /// </summary>
    public int OnDockableChange(Int32 fDockable, Int32 x, Int32 y, Int32 w, Int32 h) {
      return VSConstants.S_OK;
    }

    public int OnMove(Int32 x, Int32 y, Int32 w, Int32 h) {
      return VSConstants.S_OK;
    }

    public int OnSize(Int32 x, Int32 y, Int32 w, Int32 h) {
      return VSConstants.S_OK;
    }

    public void SetF1Keyword(string f1KeyworkValue) {
      if(_helpservice != null) {
        _helpservice.AddContextAttribute("keyword", f1KeyworkValue, HelpKeywordType.F1Keyword);
      }
    }
  }

}
