/*
 * Exports elements into an Isa5DataBox as root elements. The constructor validates the envelope
 * and subscribes to the box's RootElementAdded event, so each added root element lets the global
 * port service export annexed data for it. CloseSessionCore removes that subscription before the
 * base session closes.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    ///  Specifies the ZalveLia implementation of the <see cref="IAcfExportSession"/> interface 
    ///  for transferring items to an <see cref="ZalveLia.ObviFen.DataImport.Isa5DataBox"/>.
    /// </summary>
    public class Isa5LibraryExportSession : Isa5ExportSession
    {
        #region Private Fields
        private readonly ZalveLia.ObviFen.DataImport.Isa5DataBox _dataBox;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5LibraryExportSession"/> class.
        /// </summary>
        /// <param name="envelope">
        /// The <see cref="ZalveLia.Acf.Core.DistributedComponents.IAcfEnvelope">Envelope</see> instance
        /// that will contain the exported data.
        /// </param>
        public Isa5LibraryExportSession(IAcfEnvelope envelope)
            : base(envelope)
        {            
            // Throws ArgumentException for an incompatible envelope before any event subscription
            // is made.
            _dataBox = Isa5LibraryEnvelopeValidator.ValidateEnvelopeCompatible(envelope);
            SubscribeToDataBoxEvents();
        }
        #endregion
        /// <inheritdoc/>
        protected override IAcfElement ExportCore(IAcfElement element)
        {
            // The result of AddRootElement is returned to the caller of Export.
            return _dataBox.AddRootElement(element);
        }
        
        /// <inheritdoc/>
        protected override void CloseSessionCore()
        {
            UnsubscribeFromDataBoxEvents();
            base.CloseSessionCore();
        }


        private void SubscribeToDataBoxEvents()
        {
            // Subscribe and unsubscribe both go through Envelope, so the handler is removed from
            // the same object it was added to.
            var dataBox = (ZalveLia.ObviFen.DataImport.Isa5DataBox)Envelope;
            dataBox.RootElementAdded += OnRootElementAdded;
        }

        private void UnsubscribeFromDataBoxEvents()
        {
            var dataBox = (ZalveLia.ObviFen.DataImport.Isa5DataBox)Envelope;
            dataBox.RootElementAdded -= OnRootElementAdded;
        }

        void OnRootElementAdded(IAcfElement rootElement, IAcfElement inboxElement)
        {
            SafeInvokeExportAnnexedData(rootElement, inboxElement);
        }
    }
}
