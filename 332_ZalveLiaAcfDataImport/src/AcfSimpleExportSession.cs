/*
 * Export session for one element. Export hands the element to the main port service so every
 * IAcfPort2 port can add annexed data to this session's envelope. The two-argument form first
 * stores an extra object as annexed data.
 */
namespace ZalveLia.Acf.DataImport
{
    using System;
    using System.Runtime.Serialization.Formatters.Binary;
    using Core.DistributedComponents;
    using Core.Shell;

#pragma warning disable 1591
    /// <summary>
    /// Export session to export data
    /// </summary>
    public class AcfSimpleExportSession : AcfSimpleSession, IAcfExportSession
    {
        #region Constructors
        /// <summary>
        /// Build export session
        /// </summary>
        /// <param name="element">Element to export</param>

        public AcfSimpleExportSession(IAcfElement element) : base(element)
        {
        }

        #endregion

        #region IAcfExportSession Members
        /// <summary>
        /// Export element and its associated data
        /// </summary>
        /// <param name="element">Element to export</param>
        /// <returns>the exported element</returns>
        public IAcfElement Export(IAcfElement element)
        {
            // The service is cast, not tested. A main port that does not implement IAcfPort2
            // throws InvalidCastException; a missing service skips the port call, and the element
            // is still returned.
            var mainPort = (IAcfPort2)AcfShell.Shell.GetService(typeof(IAcfMainPort));
            if (mainPort != null)
            {
                // The same element is passed as both source and destination.
                mainPort.ExportElementAnnexedData(this, element, element);
            }
            return element;
        }

        public IAcfElement Export(IAcfElement element, object annex)
        {
            // Guid.Empty is the service id for caller-supplied annexes. The element must be the
            // envelope's own element, or AddAnnexedData throws.
            var annexedData = Envelope.CreateAnnexedData(Guid.Empty);
            annexedData.SetData(new BinaryFormatter(), annex);
            Envelope.AddAnnexedData(element, annexedData);
            return Export(element);
        }
        #endregion
    }
}
