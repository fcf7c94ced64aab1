using System;
using System.ComponentModel.Design;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// Defines a document that can be handled to support the commands issued by a set of command UI object.
	/// </summary>
	public abstract class AcfVsCommandTargetDocument : AcfVsDocument, IOleCommandTarget
	{
		private OleMenuCommandService _commandService;
		private IAcfDocument _acfDocument;

		/// <summary>
		/// Creates new instance of the ACF document to be associated with this VS document.
		/// Subclasses must override this method to provide real instances.
		/// </summary>
		protected abstract IAcfDocument CreateNewAcfDocument();

		/// <summary>
		/// Creates new instance of <see cref="AcfVsCommandTargetDocument"/> class.
		/// </summary>
		/// <param name="sp">
		/// Service provider instance.
		/// </param>
		protected AcfVsCommandTargetDocument(System.IServiceProvider sp)
			: base(sp)
		{
		}

		#region Undo/Redo

		/// <summary>
		/// The cast throws when the document has no undo support. QueryStatusUndo disables the
		/// command in that case, so this runs only when the cast succeeds.
		/// </summary>
		private void PerformUndo(object sender, EventArgs args)
		{
			((IAcfDocumentUndoRedo)AcfDocument).Undo();
		}

		private void QueryStatusUndo(object sender, EventArgs args)
		{
			var cmd = sender as MenuCommand;
			if (null == cmd)
			{
				return;
			}

			var doc = AcfDocument as IAcfDocumentUndoRedo;
			// The command is disabled when the document lacks undo support, rather than hidden.
			cmd.Enabled = null != doc && doc.IsUndoEnabled;
		}

		private void PerformRedo(object sender, EventArgs args)
		{
			((IAcfDocumentUndoRedo)AcfDocument).Redo();
		}

		private void QueryStatusRedo(object sender, EventArgs args)
		{
			var cmd = sender as MenuCommand;
			if (null == cmd)
			{
				return;
			}

			var doc = AcfDocument as IAcfDocumentUndoRedo;
			cmd.Enabled = null != doc && doc.IsRedoEnabled;
		}

		#endregion

		/// <summary>Clean up resource.</summary>
		/// <param name="disposing">
		/// True if need to clean up both native and managed resource.
		/// False if only native resource need to clean up.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _commandService != null)
			{
				_commandService.Dispose();
			}
			_commandService = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Undo and MultiLevelUndo share one handler, as do Redo and MultiLevelRedo, so toolbar
		/// drop-downs act as a single step.
		/// </summary>
		OleMenuCommandService InitializeCommandService()
		{
			#region Create Command for Supporting Undo/Redo and Add To Command Menu Service

			var undoMenuCommand = new OleMenuCommand(
				PerformUndo,
				null,
				QueryStatusUndo,
				new CommandID(VSConstants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.Undo));
			var redoMenuCommand = new OleMenuCommand(
				PerformRedo,
				null,
				QueryStatusRedo,
				new CommandID(VSConstants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.Redo));
			var undoLastMenuCommand = new OleMenuCommand(
				PerformUndo,
				null,
				QueryStatusUndo,
				new CommandID(VSConstants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.MultiLevelUndo));
			var redoLastMenuCommand = new OleMenuCommand(
				PerformRedo,
				null,
				QueryStatusRedo,
				new CommandID(VSConstants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.MultiLevelRedo));

			// The service uses this document as its parent provider, and GetServiceCore returns
			// the service itself, so lookups through it stay consistent.
			_commandService = new OleMenuCommandService(this);
			_commandService.AddCommand(undoMenuCommand);
			_commandService.AddCommand(redoMenuCommand);
			_commandService.AddCommand(undoLastMenuCommand);
			_commandService.AddCommand(redoLastMenuCommand);

			#endregion
			
            return _commandService;
		}

		OleMenuCommandService CommandService
		{
			// The service is created lazily on first use and kept until Dispose sets it to null.
			get { return _commandService ?? InitializeCommandService(); }
		}

		/// <summary>
		/// Closes the ACF document. Client code MUST check if the document has not been
		/// close before otherwise exception MAY be raised.
		/// </summary>
		protected sealed override void CloseAcfDocument()
		{
			// Closing is idempotent: a document that was never created, or was already closed, is
			// skipped, and the field is cleared so the next access creates a new one.
			if (_acfDocument == null)
				return;

			if (!_acfDocument.IsClosed)
				_acfDocument.Close();

			_acfDocument = null;
		}

		/// <summary>Gets service from acf document instance.</summary>
		/// <param name="serviceType">The service type.</param>
		/// <returns>
		/// A service object or
		/// null if there is no such service in the acf document.
		/// </returns>
		protected sealed override object GetServiceFromAcfDocument(Type serviceType)
		{
			// Services are not asked of a document that has not been created; this avoids creating
			// one during a service lookup.
			if (_acfDocument != null)
				return _acfDocument.GetService(serviceType);

			return null;
		}

		/// <summary>Gets the service core.</summary>
		/// <param name="serviceType">The service type.</param>
		/// <returns>The service</returns>
		protected override object GetServiceCore(Type serviceType)
		{
			// Asking for IMenuCommandService, IOleCommandTarget or any other type the service
			// implements returns this document's command service before the usual lookup.
			if (serviceType.IsInstanceOfType(CommandService))
			{
				return CommandService;
			}

			return base.GetServiceCore(serviceType);
		}

		IAcfDocument InitializeAcfDocument()
		{
			_acfDocument = CreateNewAcfDocument();
			return _acfDocument;
		}

		/// <summary>Gets the acf document handled by this object.</summary>
		public override IAcfDocument AcfDocument
		{
			// Access after CloseAcfDocument creates a fresh document through CreateNewAcfDocument.
			get { return _acfDocument ?? InitializeAcfDocument(); }
		}

		/// <summary>
		/// Executes the specified command.
		/// </summary>
		/// <param name="pguidCmdGroup">
		/// A unique identifier of the command group.
		/// The pguidCmdGroup parameter can be NULL to specify the standard group.
		/// </param>
		/// <param name="nCmdID">
		/// The command to be executed.
		/// This command must belong to the group specified with pguidCmdGroup.
		/// </param>
		/// <param name="nCmdexecopt">
		/// Values taken from the OLECMDEXECOPT enumeration that describe how the object should execute the command.
		/// </param>
		/// <param name="pvaIn">
		/// A pointer to a VARIANTARG structure containing input arguments.
		/// Can be null.
		/// </param>
		/// <param name="pvaOut">
		/// A pointer to a VARIANTARG structure to receive command output.
		/// Can be null.
		/// </param>
		/// <returns>
		/// If successful, returns S_OK.
		/// </returns>
		public virtual int Exec(
			ref Guid pguidCmdGroup,
			uint nCmdID,
			uint nCmdexecopt,
			IntPtr pvaIn,
			IntPtr pvaOut)
		{
			IOleCommandTarget commandService = CommandService;
			if (commandService == null) return VSConstants.E_NOTIMPL;

			var hResult = commandService.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);

			// A registered command marked unsupported overrides the service's result with
			// OLECMDERR_E_NOTSUPPORTED.
			var command = CommandService.FindCommand(new CommandID(pguidCmdGroup, (int)nCmdID));
			if (command != null)
			{
				if (!command.Supported)
				{
					return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
				}
			}

			return hResult;
		}

		/// <summary>
		/// Called for determining the query status of the command.
		/// </summary>
		/// <param name="pguidCmdGroup">
		/// [in] A unique identifier of the command group.
		/// The pguidCmdGroup parameter can be NULL to specify the standard group.
		/// </param>
		/// <param name="cCmds">[in] The number of elements in the prgCmds array.</param>
		/// <param name="prgCmds">[in, out] A caller-allocated array of OLECMD structures that indicate the commands for which the caller needs status information.</param>
		/// <param name="pCmdText">
		/// [in, out] A pointer to an OLECMDTEXT structure in which to return name
		/// and/or status information of a single command.
		/// Can be null to indicate that the caller does not need this information (i.e. olecmdf parameter was set to OLECMDF_NOTEXT).
		/// </param>
		/// <returns>
		/// If successful, returns S_OK.
		/// </returns>
		public virtual int QueryStatus(
			ref Guid pguidCmdGroup,
			uint cCmds,
			OLECMD[] prgCmds,
			IntPtr pCmdText)
		{
			IOleCommandTarget commandService = CommandService;
			if (commandService == null) return VSConstants.E_NOTIMPL;

			var hResult = commandService.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
			// The override is applied only for single-command queries; for batches the service's
			// result is returned as is.
			if (prgCmds.Length == 1)
			{
				var command = CommandService.FindCommand(new CommandID(pguidCmdGroup, (int)prgCmds[0].cmdID));
				if (command != null)
				{
					if (!command.Supported)
					{
						return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
					}
				}
			}
			return hResult;
		}

    }
}
