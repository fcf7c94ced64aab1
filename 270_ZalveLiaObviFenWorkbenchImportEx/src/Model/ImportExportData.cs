/*
 * Holds the state behind an import/export window: an ImportedData and an ExportedData that are
 * created lazily, the hosting window frame, and a status value whose changes are forwarded to a
 * global notification service. SetDestinationElement must run before Close or IsFloating, because
 * both use the frame it stores. Its first call creates both halves, and later calls only retarget
 * them at the new element. Service requests go to the provider passed to the constructor, and
 * disposing releases whichever halves exist.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.VsxBase;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Workbench.Aam.Core.Authoring;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model
{
    using Utilities = ZalveLia.Acf.VsxBase.Utility.Utilities;

    public class ImportExportData : NotifyItem, IServiceProvider, IDisposable
    {
        private IServiceProvider _sp = null;
        private ImportedData _import;
        private ExportedData _export;
        private IWbImportExportNotificationService _importExportNotificationService;
        /// <summary>
        /// Starts as Error. The setter skips equal values, so assigning Error first raises no
        /// notification.
        /// </summary>
        private AcfImportExportStatus _importExportStatus = AcfImportExportStatus.Error;

        public ImportExportData(IServiceProvider serviceProvider)
        {
            _sp = serviceProvider;
        }

        ~ImportExportData()
        {
            Dispose(false);
        }

        private IWbImportExportNotificationService ImportExportNotificationService
        {
            get
            {
                if (_importExportNotificationService == null)
                {
                    // Looked up once and cached. If the lookup yields null, the field stays null
                    // and every later access looks it up again.
                    _importExportNotificationService = Utilities.GetGlobalService(typeof(IWbImportExportNotificationService)) as IWbImportExportNotificationService;
                }

                return _importExportNotificationService;
            }
        }

        public AcfImportExportStatus ImportExportStatus
        {
            get
            {
                return _importExportStatus;
            }
            set
            {
                if (_importExportStatus == value) { return; }

                _importExportStatus = value;

                // When no notification service can be found, the status still changes but nobody
                // is told.
                if (ImportExportNotificationService != null)
                {
                    ImportExportNotificationService.NotifyImportExportStatusChanged(_importExportStatus);
                }
            }
        }

        public ImportedData Import
        {
            get
            {
                return _import;
            }
            private set
            {
                if (_import != value)
                {
                    _import = value;
                    RaisePropertyChanged("Import");
                }
            }
        }

        public ExportedData Export
        {
            get
            {
                return _export;
            }
            private set
            {
                if (_export != value)
                {
                    _export = value;
                    RaisePropertyChanged("Export");
                }
            }
        }

        private IVsWindowFrame Frame { get; set; }

        /// <summary>
        /// Only the first call creates the import and export halves, each given this instance.
        /// Every call points both halves at the given element and replaces the stored frame.
        /// </summary>
        public void SetDestinationElement(IVsWindowFrame frame, IAcfServiceProviderElement acfServiceProviderElement)
        {
            Frame = frame;
            if (Import == null)
            {
                Import = new ImportedData(this);
            }

            Import.SelectedDestination = acfServiceProviderElement;

            if (Export == null)
            {
                Export = new ExportedData(this);
            }

            Export.Element = acfServiceProviderElement;
        }

        internal void Close()
        {
            Frame.Hide();
        }

        public bool IsImport { get; set; }

        public bool IsFloating
        {
            get
            {
                object pvar;
                // ThrowOnFailure turns a failing HRESULT into an exception, so this property
                // throws instead of answering false when the frame cannot report its mode.
                ErrorHandler.ThrowOnFailure(Frame.GetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, out pvar));
                return (VSFRAMEMODE)pvar == VSFRAMEMODE.VSFM_Float;
            }
        }

        public object GetService(Type serviceType)
        {
            object service = null;
            if (_sp != null)
            {
                service = _sp.GetService(serviceType);
            }
            return service;
        }

        /// <summary>
        /// Disposes only the halves that were created; a half that is still null is skipped.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_import != null)
            {
                _import.Dispose();
            }

            if (_export != null)
            {
                _export.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from calling Dispose(false) again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }
    }
}
