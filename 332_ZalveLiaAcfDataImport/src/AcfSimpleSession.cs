/*
 * Base for both simple sessions. Each session owns a new envelope for its element, and
 * CloseSession signals completion to any progress listeners.
 */
namespace ZalveLia.Acf.DataImport
{
    using System;
    using Core.DistributedComponents;

#pragma warning disable 1591

    public class AcfSimpleSession : IAcfSession
    {
        /// <summary>
        /// Protected so the import session can reach the envelope's element directly.
        /// </summary>
        protected readonly AcfSimpleEnvelope _envelope;

        #region Constructors

        public AcfSimpleSession(IAcfElement element)
        {
            _envelope = new AcfSimpleEnvelope(element);
        }

        #endregion

        #region IAcfSession Members

        /// <summary>
        /// Empty: it releases nothing and neither closes the session nor raises progress.
        /// </summary>
        public void Dispose()
        {
        }

        public void CloseSession()
        {
            if (_progression != null)
            {
                // Reports 1 of 1 with an empty message, and only when a handler is subscribed.
                _progression(this, new AcfSessioinProgressEventArgs(1, 1, string.Empty));
            }
        }

        public IAcfEnvelope Envelope
        {
            get { return _envelope; }
        }

        private EventHandler<AcfSessioinProgressEventArgs> _progression;

        /// <summary>
        /// The explicit accessors store handlers in _progression, which CloseSession invokes.
        /// </summary>
        public event EventHandler<AcfSessioinProgressEventArgs> ProgressionCallback
        {
            add { _progression += value; }
            remove { _progression -= value; }
        }

        #endregion
    }
}
