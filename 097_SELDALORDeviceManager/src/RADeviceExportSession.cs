/*
 * Export session whose exports return null for any element; it only returns the envelope passed to
 * its constructor.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;
namespace SELDALOR.DeviceManager
{
    public class RaDeviceExportSession: IAcfExportSession
    {

        public RaDeviceExportSession(IAcfEnvelope env)
        {
            m_envelope = env;
        }
        #region IAcfExportSession Members

        public IAcfElement Export(IAcfElement element, object annex)
        {
            return null;
        }

        public IAcfElement Export(IAcfElement element)
        {
            return null;
        }

        #endregion

        #region IAcfSession Members

        public void CloseSession()
        {
        }

        public IAcfEnvelope Envelope
        {
            get
            {
                return m_envelope;
            }
        }

        /// <summary>
        /// Declared for the interface; nothing shown here raises it.
        /// </summary>
        public event EventHandler<AcfSessioinProgressEventArgs> ProgressionCallback;

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Holds no resources, so closing and disposing do nothing.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region private fileds
        private IAcfEnvelope m_envelope;
        #endregion
    }
}
