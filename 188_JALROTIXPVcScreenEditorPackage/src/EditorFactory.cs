/*
 * Acts as the shell's editor factory, creating screen editors as EditorPane objects. SetSite wraps
 * the shell's service provider, and GetService forwards to that wrapper, so SetSite must run
 * before any GetService call. MapLogicalView accepts only the primary logical view.
 * CreateEditorInstance returns one new EditorPane as both the document view and the document data,
 * then hands it to the owning package as its screen editor service provider. Dispose releases only
 * the wrapped service provider.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace JALROTIX.PVcScreenEditorPackage
{
	/// <summary>
	/// This class implements the IVsEditorFactory interface.
	/// </summary>
	[Guid("03074034-32e5-409d-b240-15195bf023b8")]
	public sealed class EditorFactory :  IVsEditorFactory, IDisposable
	{
		/// <summary>
		/// Owning package, passed to each new EditorPane and notified when one is created; Dispose
		/// does not release it.
		/// </summary>
		private PVcScreenEditorPkgPackage m_EditorPackage;
        /// <summary>
        /// Null until SetSite runs; Dispose checks for that case.
        /// </summary>
        private ServiceProvider m_VsServiceProvider;
		#region Constructors/Destructors
		/// <summary>
		/// EditorFactory constructor
		/// </summary>
		/// <param name="package"></param>
		public EditorFactory(PVcScreenEditorPkgPackage package)
		{
			Trace.WriteLine (String.Format(CultureInfo.CurrentCulture, "Entering {0} constructor", this.ToString())); 
			m_EditorPackage = package;
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
            if (m_VsServiceProvider != null)
                m_VsServiceProvider.Dispose();
		}
		#endregion
		#region IVsEditorFactory Members
		public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
		{
            m_VsServiceProvider = new ServiceProvider(psp);
			return VSConstants.S_OK;
		}

        public object GetService(Type serviceType)
        {
            // Throws NullReferenceException if SetSite has not yet stored a provider.
            return m_VsServiceProvider.GetService(serviceType);
        }

		public int MapLogicalView(
			ref Guid rguidLogicalView,
			out string pbstrPhysicalView)
		{
			// The primary view uses the default physical view, so no name is returned; every other
			// logical view gets E_NOTIMPL.
			pbstrPhysicalView = null;

			if (VSConstants.LOGVIEWID_Primary == rguidLogicalView)
				return VSConstants.S_OK;
			else
				return VSConstants.E_NOTIMPL;
		}

		public int Close()
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Create the editor instance
		/// </summary>
		/// <param name="grfCreateDoc"></param>
		/// <param name="pszMkDocument"></param>
		/// <param name="pszPhysicalView"></param>
		/// <param name="pvHier"></param>
		/// <param name="itemid"></param>
		/// <param name="punkDocDataExisting"></param>
		/// <param name="ppunkDocView"></param>
		/// <param name="ppunkDocData"></param>
		/// <param name="pbstrEditorCaption"></param>
		/// <param name="pguidCmdUI"></param>
		/// <param name="pgrfCDW"></param>
		/// <returns></returns>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, UnmanagedCode = true)]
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
            // Every out parameter is set before validation, so the early error returns still leave
            // defined values.
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering {0} CreateEditorInstace()", this.ToString()));
            ppunkDocView = IntPtr.Zero;
            ppunkDocData = IntPtr.Zero;
            pguidCmdUI = GuidList.guidPVcScreenEditorPkgEditorFactory;
            pgrfCDW = 0;
            pbstrEditorCaption = null;

            // Validate inputs
            if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
            {
                return VSConstants.E_INVALIDARG;
            }
            // The pane is always its own document data, so it cannot share data that some other
            // editor already opened.
            if (punkDocDataExisting != IntPtr.Zero)
            {
                return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
            }

            // One object serves as both view and data; each GetIUnknownForObject call returns a
            // separate counted reference that the shell then owns.
            EditorPane editorPane = new EditorPane(m_EditorPackage);
            ppunkDocView = Marshal.GetIUnknownForObject(editorPane);
            ppunkDocData = Marshal.GetIUnknownForObject(editorPane);
            pbstrEditorCaption = ""; // By returning the empty string here, the shell marks the title area for our view as empty.
            m_EditorPackage.SetScreenEditorServiceProvider(editorPane);
            return VSConstants.S_OK;
        }

		#endregion
	}
}
