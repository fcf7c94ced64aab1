/*
 * Imports an Isa5DataBox into an IIsa5Library by handing the work to an inner
 * IIsa5DataImportSession built over the library's database. Parameterized import, owner
 * parameters, progress events, closing and disposal all forward to that inner session. Its row
 * events record in the box's NewIds which source row each new row came from, and give every
 * imported element a fresh Guid before its annexed data is imported.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.DataImport;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.DataImport;
using DataBox=ZalveLia.ObviFen.DataImport.Isa5DataBox;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies the ZalveLia implementaion of the <see cref="IAcfImportSession"/> interface for
    /// importing data from an ZalveLia library object.
    /// </summary>
    public class Isa5LibraryImportSession : Isa5ImportSession
    {
        #region Private Fields
        private readonly IIsa5Library _libraryHost;
        private readonly DataBox _dataBox;
        private IIsa5DataImportSession _dataImportSession;
        #endregion

        /// <summary>
        /// Gets or sets a <see cref="IIsa5DataImportSession"/> instance.
        /// </summary>
        protected IIsa5DataImportSession DataImportSession
        {
            // Created lazily on first read through the virtual CreateDataImportSession, which
            // needs _libraryHost and _dataBox. A value assigned through the setter does not
            // receive the event subscriptions made on the earlier instance.
            get { return _dataImportSession ?? (_dataImportSession = CreateDataImportSession(_libraryHost, _dataBox)); }
            set { _dataImportSession = value; }
        }

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5LibraryImportSession"/> class.
        /// </summary>
        /// <param name="envelope">
        /// The <see cref="IAcfEnvelope"/> object containing data to be imported.
        /// </param>
        /// <param name="libraryHost">
        /// The <see cref="IIsa5Library"/> object to receive the imported data.
        /// </param>
        /// <exception cref="ArgumentNullException"> <paramref name="libraryHost"/> is a null
        /// reference.</exception>
        public Isa5LibraryImportSession(IAcfEnvelope envelope, IIsa5Library libraryHost) : base (envelope)
        {
            // Checked before the envelope, so a null host is reported even when the envelope is
            // also null; the envelope has already reached the base constructor.
            if (libraryHost == null) { throw new ArgumentNullException(); }

            _libraryHost = libraryHost;

            if (envelope == null) { throw new ArgumentException(); }

            _dataBox = Isa5LibraryEnvelopeValidator.ValidateEnvelopeCompatible(envelope);

            // Clears mappings left from any earlier import of the same box, so NewIds holds only
            // this session's rows.
            _dataBox.NewIds.Clear();

            // Must stay last: its first read of DataImportSession creates the inner session, which
            // needs both fields. Because CreateDataImportSession is virtual, a derived override
            // runs here, before the derived constructor's body.
            SubscribeToInnerEvents();
        }
        #endregion

        /// <summary>
        /// Creates <see cref="IIsa5DataImportSession"/> instance.
        /// </summary>
        /// <param name="libraryHost">
        /// The ZalveLia library object that requests the <see cref="IIsa5DataImportSession"/> object.
        /// </param>
        /// <param name="compatibleEnvelope">
        /// An <see cref="Isa5DataBox"/> object that contains the data items to be imported.
        /// </param>
        /// <returns>A <see cref="IIsa5DataImportSession"/> object.</returns>
        protected virtual IIsa5DataImportSession CreateDataImportSession(IIsa5Library libraryHost,
                                                                                  Isa5DataBox compatibleEnvelope)
        {
            // The host must also implement IIsa5DatabaseWrapper, or this cast throws
            // InvalidCastException.
            return new Isa5DataImportSession(compatibleEnvelope, ((IIsa5DatabaseWrapper) libraryHost).GetDatabase());
        }

        /// <inheritdoc/>
        protected override void ImportParameterizedCore()
        {
            // The base work runs before the inner session's parameterized import.
            base.ImportParameterizedCore();

            DataImportSession.ImportParameterized();
        }

        /// <inheritdoc/>
        protected override void CloseSessionCore()
        {
            // Order: detach the handlers, close the inner session, then close the base session.
            UnsubscribeFromInnerEvents();

            DataImportSession.CloseSession();

            base.CloseSessionCore();
        }

        /// <inheritdoc/>
        protected override IAcfOwnerParameters AddOwnerParametersCore(IAcfElement owner)
        {
            return DataImportSession.AddOwnerParameters(owner);
        }

        /// <inheritdoc/>
        protected override void RemoveOwnerParametersCore(IAcfOwnerParameters owner)
        {
            DataImportSession.RemoveOwnerParameters(owner);
        }

        /// <inheritdoc/>
        protected override System.Collections.Generic.IEnumerable<IAcfOwnerParameters> GetOwnersCore()
        {
            return DataImportSession.GetOwners();
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // Reading DataImportSession here creates an inner session if none exists, for instance
            // after the setter was given null.
            if (disposing) { DataImportSession.Dispose(); }

            base.Dispose(disposing);
        }

        #region IAcfImportSession Members

        /// <inheritdoc/>
        public override event EventHandler<AcfSessioinProgressEventArgs> ProgressionCallback
        {
            // Subscribers are attached to the inner session, so progress comes from it directly.
            add { DataImportSession.ProgressionCallback += value; }
            remove { DataImportSession.ProgressionCallback -= value; }
        }
        #endregion

        #region Inner Data Import Session Handling
        private void SubscribeToInnerEvents()
        {
            DataImportSession.RowImported += OnRowImported;
            DataImportSession.RowAdded += OnRowAdded; 
        }

        private void UnsubscribeFromInnerEvents()
        {
            DataImportSession.RowImported -= OnRowImported;
            DataImportSession.RowAdded -= OnRowAdded; 
        }

        void OnRowAdded(System.Data.DataRow rootRow, System.Data.DataRow newRow, System.Data.DataRow sourceRow)
        {
            var newRowIdentifier = AcfDataLocalization.MakeIdentifier(newRow);
            var sourceRowIdentifier = AcfDataLocalization.MakeIdentifier(sourceRow);

            var databox = Envelope as Isa5DataBox;

            // Keyed by the new row's identifier, so a repeated identifier overwrites the earlier
            // source; nothing is recorded when Envelope is not an Isa5DataBox.
            if (databox != null) { databox.NewIds[newRowIdentifier] = sourceRowIdentifier; }
        }

        void OnRowImported(IAcfElement owner, IAcfElement parent, System.Data.DataRow elementRow)
        {
            var wrapper = GetWrapper(elementRow);
            if (wrapper == null) { return; }

            var guidWrapper = wrapper as IIsa5GuidPart;
            // Every imported element that carries a Guid gets a new one, so it does not share the
            // Guid of the element it was copied from.
            if (guidWrapper != null) { guidWrapper.ElementGuid = Guid.NewGuid(); }

            SafeInvokeImportAnnexedData(owner, parent, wrapper, false);
        }

        private static IAcfElement GetWrapper(System.Data.DataRow row)
        {
            return Isa5DataBox.GetWrapper(row);
        }
        #endregion
    }
}
