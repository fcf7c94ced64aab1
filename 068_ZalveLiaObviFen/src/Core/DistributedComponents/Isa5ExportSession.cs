/*
 * Base export session: the two Export overloads take SyncRoot and dispatch to matching virtual
 * ExportCore methods, which return null unless overridden. Derived sessions call
 * SafeInvokeExportAnnexedData so the global port service can export extra data attached to an
 * element without its errors stopping the export.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies a base class implementation of the <see cref="IAcfExportSession"/> interface.
    /// </summary>
    public class Isa5ExportSession : Isa5Session, IAcfExportSession
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5ExportSession"/> class.
        /// </summary>
        /// <param name="envelope">
        /// The <see cref="IAcfEnvelope"/> instance that will contain the exported data.
        /// </param>
        public Isa5ExportSession(IAcfEnvelope envelope) : base(envelope)
        {
        }
        #endregion

        #region IAcfExportSession Members
        /// <inheritdoc/>
        public override event System.EventHandler<AcfSessioinProgressEventArgs> ProgressionCallback
        {
            // Handlers passed to add or remove are not stored, so subscribers to this session
            // never receive progress.
            add
            {

            }

            remove
            {

            }
        }

        /// <inheritdoc/>
        protected virtual IAcfElement ExportCore(IAcfElement element)
        {
            return null;
        }

        /// <inheritdoc/>
        protected virtual IAcfElement ExportCore(IAcfElement element, object annex)
        {
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected void SafeInvokeExportAnnexedData(IAcfElement sourceElement, IAcfElement destinationElement)
        {
            try
            {
                // Without a global port service there is nothing to export, and the call ends
                // quietly.
                if (GetGlobalPortService() == null)
                {
                    return;
                }

                GetGlobalPortService().ExportAnnexedData(this, sourceElement, destinationElement);
            }
            catch (Exception ex)
            {
                // Any exception from the service is logged and swallowed, so the caller's export
                // continues.
                LogServiceUnhandledException(ex);
            }
        }

        /// <inheritdoc/>
        public IAcfElement Export(IAcfElement element)
        {
            lock (SyncRoot)
            {
                // The element is passed to ExportCore unchecked; a derived session decides what a
                // null element means.
                return ExportCore(element);
            }
        }

        /// <inheritdoc/>
        public IAcfElement Export(IAcfElement element, object annex)
        {
            lock (SyncRoot)
            {
                return ExportCore(element, annex);
            }
        }

        #endregion
    }
}
