using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.ModelInterface.View;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace TORLELIX.Vsx
{
  // Implements the IVsEditorFactory interface. This interface is used by the
  // Environment to create an "instance" of our editor, which is, in our case,
  // the logic editor window.
  [Guid("93fa4dc3-61ec-47af-b0ba-50cad3caf049")]
  public class EditorFactory : IVsEditorFactory, IDisposable
  {
    #region fields
    // Private member variables.
    // Used to communicate with Visual Studio services.
    private ServiceProvider vsServiceProvider = null;

    #endregion fields

    //=========================================================================
    #region properties

    protected GSRDeviceHeaderViewModel DeviceHeaderVM
    {
        // Looked up on every read, so it returns null whenever no device view is active.
        get
        {
            IDeviceViewManager viewManager = TORLELIX.ServicesProvider.GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceViewManager)) as IDeviceViewManager;

            if (viewManager != null && viewManager.ActiveDeviceViewFactory != null)
            {
                return viewManager.ActiveDeviceViewFactory.GetViewModel(TORLELIX.Utility.Guids.CAT_DetailWinHeader) as GSRDeviceHeaderViewModel;
            }
            return null;
        }
    }
    #endregion properties

    #region methods
    // Though we don't do a lot here, we need to be sure to clean up and
    // dispose of any services that we requested.
    //=========================================================================
    public void Dispose()
    {
      // Nothing derived overrides this, and no finalizer is declared, so disposal happens only
      // through this explicit call.
      this.Dispose(true);
    }

    //=========================================================================
    private void Dispose(bool disposing)
    {
      // Clearing the field makes a second Dispose call do nothing, but GetService then fails until
      // SetSite is called again.
      if (disposing && this.vsServiceProvider != null)
      {
        // Dispose of VS services.
        this.vsServiceProvider.Dispose();
        this.vsServiceProvider = null;
      }
    }

    // Called by the Environment before it attempts to create our editor
    // instance. This provide us a connection to the Environment.
    //=========================================================================
    public int SetSite(IOleServiceProvider psp)
    {
      // Replaces any earlier provider without disposing it.
      this.vsServiceProvider = new ServiceProvider(psp);
      return VSConstants.S_OK;
    }

    // This ensures our editor supports only our known view, which is
    // "Primary."
    //=========================================================================
    public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
    {
      // Only the primary logical view maps to the default physical view, which is signalled by a
      // null name. Every other view returns E_NOTIMPL, so the shell will not open it with this
      // factory.
      pbstrPhysicalView = null;
      int hr = 0;

      if (VSConstants.LOGVIEWID_Primary == rguidLogicalView)
      {
        hr = VSConstants.S_OK;
      }

      else // you get here when we return a failed HResult for any other guid
      {
        hr = VSConstants.E_NOTIMPL;
      }

      return hr;
    }

    //=========================================================================
    public int Close()
    {
      return VSConstants.S_OK;
    }


    /// <summary>
    /// Factory to create the supported editors
    /// </summary>
    /// <param name="grfCreateDoc">Flags that inform the factory what
    /// operation is being performed. The following are valid values
    ///     CreateNew   0x1     Call IVsRunningDocumentTable::CreateNewDocument
    ///     Open        0x2     Call IVsRunningDocumentTable::FindAndLockDocument
    ///     Save        0x4     Call IVsRunningDocumentTable::SaveDocuments</param>
    /// <param name="pszMkDocument">This parameter specifies the new or existing file.</param>
    /// <param name="pszPhysicalView">Physical view to open.</param>
    /// <param name="pvHier">Hierarchy that forwarded the request.</param>
    /// <param name="itemid">Item id.</param>
    /// <param name="punkDocDataExisting">The existing document data instance.</param>
    /// <param name="ppunkDocView">A pointer to the IUnknown interface for the
    /// document view object of the opened editor.</param>
    /// <param name="ppunkDocData">A pointer to the IUnknown interface for the
    /// document data Object of the opened editor.</param>
    /// <param name="pbstrEditorCaption">The frame title.</param>
    /// <param name="pguidCmdUI">Editor command UI guid.</param>
    /// <param name="pgrfCDW">Flags indicating if the document is to be opened
    /// with read or read write access. If the CDW has an undefined value, then the
    /// value in the registry will be used instead. That value is obtained by calling
    /// the GetDocumentFlags method.</param>
    /// <returns></returns>
    [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
    public int CreateEditorInstance( 
        uint grfCreateDoc, 
        string pszMkDocument, 
        string pszPhysicalView,
        IVsHierarchy pvHier,
        uint itemid,
        System.IntPtr punkDocDataExisting, 
        out System.IntPtr ppunkDocView,
        out System.IntPtr ppunkDocData, 
        out string pbstrEditorCaption, 
        out Guid pguidCmdUI, 
        out int pgrfCDW) 
    {
      // Initialize to null
      ppunkDocView = IntPtr.Zero;
      ppunkDocData = IntPtr.Zero;
      pguidCmdUI = GuidList.GuidEditorFactory;
      pgrfCDW = 0;
      pbstrEditorCaption = null;

      // The request is accepted only when the open-file or silent flag is set. A request that is
      // purely create-new is rejected.
      if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
      {
        return VSConstants.E_INVALIDARG;
      }

      // Validate inputs
      if (punkDocDataExisting != IntPtr.Zero)
      {
        // The editor keeps its own document data, so it cannot be attached to document data that
        // is already open. The shell is told the data is incompatible.
        return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
      }

      // Create the editor.      
      GSRLogicEditorWindow editorWindow = new GSRLogicEditorWindow();
      // The same window object serves as both view and document data, so the shell gets two
      // IUnknown references to one object.
      ppunkDocView = Marshal.GetIUnknownForObject(editorWindow);
      ppunkDocData = Marshal.GetIUnknownForObject(editorWindow);
      return VSConstants.S_OK;        

    }
    #endregion methods

    /// <summary>
    /// Get the service
    /// </summary>
    /// <param name="serviceType"></param>
    /// <returns></returns>
    public object GetService(Type serviceType)
    {
        // Throws when called before SetSite or after Dispose, because the provider is null then.
        return this.vsServiceProvider.GetService(serviceType);
    }
  } // end of class EditorFactory

} // end of namespace
