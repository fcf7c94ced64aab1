using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using ZalveLia.Acf.Core.Shell;

using log4net;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// This class acts as a bridge between Visual Studio SDK and ACF SDK. It implements interface
	/// IVsPersistDocData to cover lifecycle of a document. Technical details on IVsPersistDocData is
	/// here: http://msdn.microsoft.com/en-us/library/bb161946.aspx.
	/// </summary>
	public abstract class AcfVsDocument : AcfPart, IServiceProvider, IVsPersistDocData
	{
		/// <summary>The hierarchy property id that holds the tree node of an item.</summary>
		private const int TreeNodePropertyId = 32769;

		/// <summary>Instance fields.</summary>
		private readonly IServiceProvider _sp;

		/// <summary>
		/// Create a new AcfVsDocument.
		/// </summary>
		/// <param name="sp">The default service provider.</param>
		/// <exception cref="System.ArgumentNullException">If sp is null.</exception>
		protected AcfVsDocument(IServiceProvider sp)
		{
			if (sp == null)
			{
				throw new ArgumentNullException("sp");
			}

			_sp = sp;

			// The document starts out of the RDT; OnRegisterDocData sets the cookie and flag once
			// Visual Studio registers it.
			IsInRdt = false;
			RdtCookie = 0;
			AcfTreeNode = null;
		}

		/// <summary>
		/// Gets a value indicating whether current object is Appear in RDT (Running Document Table).
		/// </summary>
		public bool IsInRdt { get; private set; }

		/// <summary>
		/// For Tree node. The AcfTreeNode object.
		/// </summary>
		public IAcfTreeNode AcfTreeNode { get; private set; }
		/// <summary>
		/// This guards against re-entry when the document's own GetService calls back into this
		/// provider for the same lookup.
		/// </summary>
		private bool _recursingGetServiceFromDocument;

		/// <summary>Retrieves the cookie provided to the IVsRunningDocumentTable service.</summary>
		/// <value>The cookie.</value>
		public uint RdtCookie { get; private set; }

		/// <summary>
		/// Gets the GUID of the editor that this factory knows how to create an
		/// editor for.
		/// </summary>
		/// <value>The editor GUID.</value>
		protected abstract Guid FactoryId { get; }

		/// <summary>Gets the acf document handled by this object.</summary>
		public abstract IAcfDocument AcfDocument { get; }

		/// <summary>
		/// Closes the ACF document. Client code MUST check if the document has not been
		/// close before otherwise exception MAY be raised.
		/// </summary>
		protected abstract void CloseAcfDocument();

		/// <summary>Gets service from acf document instance.</summary>
		/// <param name="serviceType">The service type.</param>
		/// <returns>A service object or
		/// null if there is no such service in the acf document.</returns>
		protected abstract object GetServiceFromAcfDocument(Type serviceType);

		/// <summary>
		/// Gets or sets a flag that indicates whether current object is in read-only mode or
		/// read-write mode. This is required by the IVsPersistDocData interface.
		/// </summary>
		protected abstract bool IsReadOnly { get; set; }

		/// <summary>Clean up resource.</summary>
		/// <param name="disposing">
		/// True if need to clean up both native and managed resource.
		/// False if only native resource need to clean up.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The ACF document is closed only on explicit disposal; on finalization only the
				// flags below are reset.
				CloseAcfDocument();
			}

			IsInRdt = false;
			AcfTreeNode = null;

			base.Dispose(disposing);
		}

		private object GetServiceFromTreeNode(Type serviceType)
		{
			IAcfTreeNode sourceItem = AcfTreeNode;
			if (sourceItem != null)
			{
				// The tree node is returned only when it is itself an instance of the requested
				// type; it is never asked for services.
				if (!serviceType.IsInstanceOfType(sourceItem))
				{
					return null;
				}

				return sourceItem;
			}

			return null;
		}

		private object GetServiceFromDocumentCore(Type serviceType)
		{
			// During a nested lookup null is returned, so the lookup falls through to the outer
			// service provider instead of recursing without end.
			if (_recursingGetServiceFromDocument)
			{
				return null;
			}

			try
			{
				_recursingGetServiceFromDocument = true;
				return GetServiceFromAcfDocument(serviceType);
			}
			finally
			{
				// The flag is cleared even when the document throws, so later lookups are not
				// blocked.
				_recursingGetServiceFromDocument = false;
			}
		}

		/// <summary>Gets the service core.</summary>
		/// <param name="serviceType">The service type.</param>
		/// <returns>The service</returns>
		protected virtual object GetServiceCore(Type serviceType)
		{
			// The lookup order is tree node, then ACF document, then the default provider. The
			// first non-null result wins.
			return GetServiceFromTreeNode(serviceType) ??
			       GetServiceFromDocumentCore(serviceType) ??
			       _sp.GetService(serviceType);
		}

		#region IServiceProvider Members

		/// <summary>Gets the service object of the specified type.</summary>
		/// <param name="serviceType">An object that specifies the type of service object to get.</param>
		/// <returns>
		/// A service object of type serviceType.-or- null if there
		/// is no service object of type serviceType.
		/// </returns>
		public object GetService(Type serviceType)
		{
			// A null serviceType returns null instead of throwing, unlike the window pane's
			// GetService.
			return serviceType != null ? GetServiceCore(serviceType) : null;
		}

		#endregion

		#region IVsPersistDocData Members

		/// <summary>
		/// Closes the file specified. If file is dirty, it will be saved based on the dwSave value.
		/// </summary>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031")]
		public int Close()
		{
			try
			{
				// Failures while closing are logged and reported but never returned, so Close
				// always reports S_OK to Visual Studio.
				CloseAcfDocument();
			}
			catch (Exception ex)
			{
                Logger.Error("Close", ex);
                
				var uiShell = _sp.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ACF Extension", ex, GetType(), string.Empty);
                }
			}

			return VSConstants.S_OK;
		}

		/// <summary>
		/// Retrieves the GUID of the editor type in case document data is being created by a
		/// special editor (usually a custom editor).
		/// </summary>
		/// <param name="pClassID">[out] Return the GUID.</param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		public int GetGuidEditorType(out Guid pClassID)
		{
			pClassID = FactoryId;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Determines whether the document has been modified since the last save.
		/// Also determines whether the document is an untitled document.
		/// </summary>
		/// <param name="isDirty">
		/// [out] A true-or-false value; true = document has been
		/// modified. false = document has not been modified.
		/// </param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031")]
		public int IsDocDataDirty(out int isDirty)
		{
			try
			{
				isDirty = AcfDocument.IsDirty ? 1 : 0;
				return VSConstants.S_OK;
			}
			catch (ExternalException exception)
			{
				isDirty = 0;
                Logger.Error("IsDocDataDirty", exception);
                
                //
				// Return the error code that arose. Here are 3 sample error code that you
				// can return:
				// Return E_NOTIMPL for lack of support for this optional method.
				// Return E_FAIL for general errors that do not yield a specific error code.
				// Return E_UNEXPECTED for unexpected errors (i.e. catastrophic failures).
				// Any error listed on the VsShell documentation is also valid.
				//
				// In this case, return the original error arose.
				return exception.ErrorCode;
			}
			catch (Exception ex) 
			{
                isDirty = 0;
                Logger.Error("IsDocDataDirty", ex);
	            
                var uiShell = _sp.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ACF Extension", ex, GetType(), string.Empty);
                }
                
                return VSConstants.E_UNEXPECTED;
			}
		}

		/// <summary>
		/// Determines whether the document is in read-only mode.
		/// </summary>
		/// <param name="pfReadOnly">[out] 1 if the document is read-only; otherwise 0.</param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031")]
		public int IsDocDataReadOnly(out int pfReadOnly)
		{
			try
			{
				pfReadOnly = IsReadOnly ? 1 : 0;
				return VSConstants.S_OK;
			}
			catch (ExternalException exception)
			{
				pfReadOnly = 0;
                Logger.Error("IsDocDataReadOnly", exception);
				return exception.ErrorCode;
			}
			catch (Exception ex)
			{
				pfReadOnly = 0;
                Logger.Error("IsDocDataReadOnly", ex);

                var uiShell = _sp.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ACF Extension", ex, GetType(), string.Empty);
                }

                return VSConstants.E_UNEXPECTED;
			}
		}

		/// <summary>
		/// Will determine whether the document is to be reloaded from an updated copy on
		/// disk on the next open of the document, when the document is already instantiated.
		/// </summary>
		/// <param name="pfReloadable">
		/// [out] Pointer to indicate whether the document is
		/// reloadable (true) or not.
		/// </param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		public int IsDocDataReloadable(out int pfReloadable)
		{
			// Documents always report themselves reloadable, so ReloadDocData may be called for
			// any instance.
			pfReloadable = 1;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Opens and reads a file into the open document based on the path passed to it.
		/// </summary>
		/// <param name="pszMkDocument">[in] Represents a path to open the file (empty or NULL).</param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031")]
		public int LoadDocData(string pszMkDocument)
		{
			try
			{
				AcfDocument.Load(pszMkDocument);
				return VSConstants.S_OK;
			}
			catch (ArgumentException exception)
			{
                Logger.Error("LoadDocData", exception);
				return VSConstants.E_INVALIDARG;
			}
			catch (ExternalException exception)
			{
                Logger.Error("LoadDocData", exception);
				return exception.ErrorCode;
			}
			catch (Exception ex)
			{
                Logger.Error("LoadDocData", ex);
	            
                var uiShell = _sp.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ACF Extension", ex, GetType(), string.Empty);
                }
                
                return VSConstants.E_UNEXPECTED;
			}
		}

		/// <summary>
		/// Gets the docCookie for the document initialized by this editor factory.
		/// </summary>
		/// <param name="docCookie">The RDT key.</param>
		/// <param name="pHierNew">
		/// [in] The IVsHierarchy interface pointer of the project
		/// containing the document.
		/// </param>
		/// <param name="itemidNew">[in] The item identifier from the document.</param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		public int OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
		{
			RdtCookie = docCookie;

			object itemValue;
			// The tree node is taken only when the hierarchy returns an IAcfTreeNode for the
			// property; otherwise any earlier node is kept.
			if (pHierNew != null && ErrorHandler.Succeeded(pHierNew.GetProperty(itemidNew, TreeNodePropertyId, out itemValue)))
			{
				var value = itemValue as IAcfTreeNode;
				if (value != null)
					AcfTreeNode = value;
			}

			// The cookie and flag are set even without a hierarchy, because registration in the
			// RDT has happened either way.
			IsInRdt = true;

			return VSConstants.S_OK;
		}

		/// <summary>Reloads a document opened in Visual Studio.</summary>
		/// <param name="grfFlags">
		/// [in] Documents can have nonmodal dialog boxes open. These require a special flag.
		/// </param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031")]
		public int ReloadDocData(uint grfFlags)
		{
			try
			{
				var document = AcfDocument;
				var mkDocument = document.Moniker;
				// Reload needs a moniker to read from; an untitled document yields E_FAIL rather
				// than an exception.
				if (string.IsNullOrEmpty(document.Moniker))
					return VSConstants.E_FAIL;

				document.Load(mkDocument);
				return VSConstants.S_OK;
			}
			catch (ArgumentException exception)
			{
                Logger.Error("ReloadDocData", exception);
				return VSConstants.E_INVALIDARG;
			}
			catch (ExternalException exception)
			{
                Logger.Error("ReloadDocData", exception);
				return exception.ErrorCode;
			}
			catch (Exception ex)
			{
                Logger.Error("ReloadDocData", ex);
	            
                var uiShell = _sp.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ACF Extension", ex, GetType(), string.Empty);
                }
                
                return VSConstants.E_UNEXPECTED;
			}
		}

		/// <summary>
		/// Changes the name of an untitled document championed by this editor type.
		/// </summary>
		/// <param name="grfAttribs">[in] It is a required parameter. Should be 0.</param>
		/// <param name="pHierNew">[in] The hierarchy containing the document.</param>
		/// <param name="itemidNew">
		///		[in] The place within the hierarchy containing the document.
		///		This item ID can refer to other items within the window or tab rather
		///		than to this document.
		/// </param>
		/// <param name="pszMkDocumentNew">[in] The normal moniker you want to assign to the document.</param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031")]
		public int RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
		{
			try
			{
				var document = AcfDocument;
				document.Moniker = pszMkDocumentNew;
				return VSConstants.S_OK;
			}
			catch (ArgumentNullException exception)
			{
                Logger.Error("RenameDocData", exception);
				return VSConstants.E_INVALIDARG;
			}
			catch (ExternalException exception)
			{
                Logger.Error("RenameDocData", exception);
				return exception.ErrorCode;
			}
			catch (Exception ex)
			{
                Logger.Error("RenameDocData", ex);
	            
                var uiShell = _sp.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ACF Extension", ex, GetType(), string.Empty);
                }
                
                return VSConstants.E_UNEXPECTED;
			}
		}

		/// <summary>Saves a document.</summary>
		/// <param name="dwSave">
		/// [in] The flags whose values are taken from the VSSAVEFLAGS enumeration.
		/// </param>
		/// <param name="pbstrMkDocumentNew">[out] The path to the new document.</param>
		/// <param name="pfSaveCanceled">[out] True on return, when the user cancels the save operation.</param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031")]
		public int SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
		{
            var acfDoc = AcfDocument;
            var moniker = acfDoc.Moniker;
			
            // An untitled document cannot be saved here. It is reported as canceled with E_FAIL,
            // and the save path is not asked for.
            if (string.IsNullOrEmpty(moniker))
            {
                pbstrMkDocumentNew = string.Empty;
                pfSaveCanceled = 1;
                return VSConstants.E_FAIL;
            }
            
            // The output path is set before saving so that it is assigned on every path that
            // follows, including failures.
            pbstrMkDocumentNew = moniker;
			try
			{
				acfDoc.Save();
				pfSaveCanceled = 0;
				return VSConstants.S_OK;
			}
			catch (ExternalException exception)
			{
                Logger.Error("SaveDocData", exception);
				pfSaveCanceled = 1;
				return exception.ErrorCode;
			}
			catch (Exception ex)
			{
                Logger.Error("SaveDocData", ex);
				pfSaveCanceled = 1;
                
                var uiShell = _sp.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ACF Extension", ex, GetType(), string.Empty);
                }
                
                return VSConstants.E_UNEXPECTED;
			}
		}

		/// <summary>
		/// Call this method to set the dirty state of the document. If fDirty is set to 1,
		/// the document is marked as dirtyotherwise it is reset to 0. Typically, have to
		/// mark the document dirty when changed. When document is saved Visual Studio calls
		/// SaveDocData which sets the dirty state of the document to 0.
		/// </summary>
		/// <param name="fDirty">[in] Specifies the flag to set the dirty state of the document.</param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031")]
		public int SetDocDataDirty(int fDirty)
		{
			try
			{
				var document = AcfDocument;
				// Only the value 1 marks the document dirty; any other non-zero value clears the
				// flag.
				document.IsDirty = fDirty == 1;
				return VSConstants.S_OK;
			}
			catch (ExternalException exception)
			{
                Logger.Error("SetDocDataDirty", exception);
				return exception.ErrorCode;
			}
			catch (Exception ex)
			{
                Logger.Error("SetDocDataDirty", ex);
	            
                var uiShell = _sp.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ACF Extension", ex, GetType(), string.Empty);
                }
            
                return VSConstants.E_UNEXPECTED;
			}
		}

		/// <summary>
		/// Sets file status to read-only or read-write as specified. This does not modify
		/// file permissions, it sets a flag in the document window frame to enable or
		/// disable editing in an editor.
		/// </summary>
		/// <param name="fReadOnly">[in] Specifies the flag to set the state.</param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031")]
		public int SetDocDataReadOnly(int fReadOnly)
		{
			try
			{
				// As with dirty, only 1 sets read-only; other values mean read-write.
				IsReadOnly = fReadOnly == 1;
				return VSConstants.S_OK;
			}
			catch (ExternalException exception)
			{
                Logger.Error("SetDocDataReadOnly", exception);
				return exception.ErrorCode;
			}
			catch (Exception ex)
			{
                Logger.Error("SetDocDataReadOnly", ex);
	            
                var uiShell = _sp.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ACF Extension", ex, GetType(), string.Empty);
                }
            
                return VSConstants.E_UNEXPECTED;
			}
		}

		/// <summary>Sets the Untitled document path.</summary>
		/// <param name="pszDocDataPath">
		/// [in] Specifies the path for the Untitled document, including extension.
		/// </param>
		/// <returns>If successful, returns S_OK; otherwise, returns an error code.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031")]
		public int SetUntitledDocPath(string pszDocDataPath)
		{
			try
			{
				var document = AcfDocument;
				document.Moniker = pszDocDataPath;
				return VSConstants.S_OK;
			}
			catch (ExternalException exception)
			{
                Logger.Error("SetUntitledDocPath", exception);
				return exception.ErrorCode;
			}
			catch (Exception ex)
			{
                Logger.Error("SetUntitledDocPath", ex);
	            
                var uiShell = _sp.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportError("ACF Extension", ex, GetType(), string.Empty);
                }
            
                return VSConstants.E_UNEXPECTED;
			}
		}

		#endregion

        /// <summary>The logger.</summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(AcfVsCommandTargetDocument));
	}
}
