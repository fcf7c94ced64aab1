using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Shell;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// Abstract class defining properties common to all VsView components.  Derived classes will provide implementation matching
	/// the functionality of the VS Editor.
	/// </summary>
	public abstract class AcfVsView : AcfVsxWindowPane, IVsRunningDocTableEvents
	{
		/// <summary>
		/// These services come from the pane's own context; a miss on any of them must not fall
		/// through to the document's provider.
		/// </summary>
		public static readonly HashSet<Type> ContextServices = new HashSet<Type> { typeof(IMenuCommandService), 
                                                                                   typeof(IOleCommandTarget),
                                                                                   typeof(IHelpService) };
        private AcfVsCommandTargetDocument _vsDocument;
		private uint _rdtEventCookie;
		private uint _rdtDocCookie;

        protected AcfVsView(AcfVsCommandTargetDocument vsDocument)
            :base(vsDocument)
		{
			if (vsDocument == null)
				throw new ArgumentNullException("vsDocument");
            _vsDocument = vsDocument;
        }
        
        #region Document Properties Subsection

        protected AcfVsCommandTargetDocument VsDocument
        {
            get { return _vsDocument; }
        }
        #endregion

		#region Running Document Table Event Subscriptions

		private void SubscribeToRTDEvents()
		{
			IVsRunningDocumentTable rdt = GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
			IVsHierarchy pHier;
			uint itemId;
			IntPtr docData;
			uint cookie;

			// RDT_NoLock looks up the cookie without adding a lock, so nothing has to be unlocked
			// later.
			if (rdt.FindAndLockDocument((uint)_VSRDTFLAGS.RDT_NoLock, _vsDocument.AcfDocument.Moniker, out pHier, out itemId, out docData, out cookie) == VSConstants.S_OK)
			{
				// Kept so that RDT window events for other documents sharing this frame can be
				// filtered out.
				_rdtDocCookie = cookie;

				// FindAndLockDocument hands back an AddRef'd document data pointer; only the
				// cookie is needed, so the reference is released straight away.
				if (docData != IntPtr.Zero)
					System.Runtime.InteropServices.Marshal.Release(docData);

				// Subscribing happens only after the document is found, so an event cookie never
				// exists without a doc cookie.
				if (rdt.AdviseRunningDocTableEvents(this, out _rdtEventCookie) != VSConstants.S_OK)
				{
					//failed to subscribe, shouldn't really happen...
					_rdtEventCookie = 0;
					return;
				}
			}
			else
			{
				//not saved, or document open w/o being loaded via locking mechanism
				_rdtEventCookie = 0;
				_rdtDocCookie = 0;	//queried editors can have a copy of the same physical file
									//w/ the same moniker.  this shouldn't be an issue since we are
									//reading cookies
			}
		}

		private void UnsubscibeFromRDTEvents(IVsRunningDocumentTable rdt)
		{
			// A cookie of 0 means not subscribed, so unadvising twice or never subscribing is
			// harmless.
			if (_rdtEventCookie != 0)
			{
				rdt.UnadviseRunningDocTableEvents(_rdtEventCookie);
				_rdtEventCookie = 0;
			}
		}

		#endregion Running Document Table Event Subscriptions

		/// <summary>
		/// Gets the underlying document
		/// </summary>
		protected IAcfDocument AcfDocument
		{
			get 
			{
				if (_vsDocument == null)
					return null;
				return _vsDocument.AcfDocument;
			}
		}

		/// <summary>
		/// Provides access to services in the shell context via the Document object.  This will be used
		/// to access shell services not available in the VsView's context (see VS' IOleCommandTarget)
		/// </summary>
		/// <param name="serviceType"></param>
		/// <returns></returns>
		private object GetDocumentService(Type serviceType)
		{
			// A context service that the base lookup could not find is reported as absent instead
			// of being taken from the document.
			if (ContextServices.Contains(serviceType))//check if provided already
				return null;	//if service is provided, but it doesn't exist then fail

			return _vsDocument.GetService(serviceType);	//check for service provided by document
		}

		protected override object GetService(Type serviceType)
		{
			// The pane's own services win; the document is asked only when the base returns null.
			return base.GetService(serviceType) ?? GetDocumentService(serviceType);
		}

		protected virtual void OnBeforeDocumentWindowShow(bool isFirstWindowShow) { }

		protected virtual void OnAfterDocumentWindowHide() { }

		protected override void Initialize()
		{
			base.Initialize();
			// An unsaved document has no moniker and no RDT entry yet, so subscribing waits until
			// the Moniker property changes.
			if (_vsDocument.AcfDocument.Moniker == null || _vsDocument.AcfDocument.Moniker.Equals(string.Empty))
			{
				//find the corresponding run doc table cookies.
				//this will fail if the document wasn't saved
				_vsDocument.AcfDocument.PropertyChanged += acfDocumentPropertyChanged;
			}
			else
				SubscribeToRTDEvents();
		}

		void acfDocumentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals("Moniker"))
			{
				SubscribeToRTDEvents();
				// Unhooked after the first moniker change so that a later rename does not
				// subscribe a second time.
				_vsDocument.AcfDocument.PropertyChanged -= acfDocumentPropertyChanged;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Without an event cookie there is nothing to unadvise, so the RDT service is not
			// requested.
			if (_rdtEventCookie != 0)
			{
				//would like to keep a reference to the rdt, but
				//we can't guarantee that it will still be valid
				//at this point.
				var rdt = GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;

				if (rdt != null)
					UnsubscibeFromRDTEvents(rdt);
			}

			base.Dispose(disposing);
		}

		#region IVsRunningDocTableEvents

		int IVsRunningDocTableEvents.OnAfterAttributeChange(uint docCookie, uint grfAttribs)
		{
			//not throwing an error because this event can be invoked during identity recorver
			return VSConstants.S_OK;
		}

		int IVsRunningDocTableEvents.OnAfterDocumentWindowHide(uint docCookie, IVsWindowFrame pFrame)
		{
			//hidden vs windows can correspond to multiple
			//document entries
			if (docCookie == _rdtDocCookie)
				OnAfterDocumentWindowHide();

			return VSConstants.S_OK;
		}

		int IVsRunningDocTableEvents.OnAfterFirstDocumentLock(uint docCookie, uint dwRDTLockType, uint dwReadLocksRemaining, uint dwEditLocksRemaining)
		{
			return VSConstants.S_OK;
		}

		int IVsRunningDocTableEvents.OnAfterSave(uint docCookie)
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Gets invoked before we a document window is showed.  We can have queried editors for
		/// a document that aren't a part of the same VS editor.			
		/// </summary>
		/// <param name="docCookie"></param>
		/// <param name="fFirstShow"></param>
		/// <param name="pFrame"></param>
		/// <returns></returns>
		int IVsRunningDocTableEvents.OnBeforeDocumentWindowShow(uint docCookie, int fFirstShow, IVsWindowFrame pFrame)
		{
			// fFirstShow is an int from COM; only the value 1 counts as the first show.
			if (docCookie == _rdtDocCookie)
				OnBeforeDocumentWindowShow(fFirstShow == 1);

			return VSConstants.S_OK;
		}

		int IVsRunningDocTableEvents.OnBeforeLastDocumentUnlock(uint docCookie, uint dwRDTLockType, uint dwReadLocksRemaining, uint dwEditLocksRemaining)
		{
			return VSConstants.S_OK;
		}

		#endregion IVsRunningDocTableEvents
	}
}
