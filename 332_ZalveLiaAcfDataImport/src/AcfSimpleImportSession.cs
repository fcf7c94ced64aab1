/*
 * Import session for one element, built on the same envelope type as export. ImportParameterized
 * passes the envelope's element to every IAcfPort2 port through the main port service, and the
 * session reports a single owner made from that element.
 */
namespace ZalveLia.Acf.DataImport
{
    using System;
    using System.Collections.Generic;
    using Core.DistributedComponents;
    using Core.Shell;

#pragma warning disable 1591

    public class AcfSimpleImportSession : AcfSimpleSession, IAcfImportSession
    {
        /// <summary>
        /// Created once from the session's element and never replaced, so GetOwners always returns
        /// this one entry.
        /// </summary>
        private readonly IAcfOwnerParameters _ownerParameters;

        #region Constructors

        public AcfSimpleImportSession(IAcfElement element) : base(element)
        {
            _ownerParameters = new AcfSimpleOwnerParameters(element);
        }

        #endregion

        #region IAcfImportSession Members

        public void ImportParameterized()
        {
            // Same cast rule as export: a main port without IAcfPort2 throws, and a missing one
            // makes this call do nothing.
            var mainPort = (IAcfPort2)AcfShell.Shell.GetService(typeof(IAcfMainPort));
            if (mainPort != null)
            {
                // The envelope's element serves as owner, parent, source and destination, and
                // replaced is always false.
                mainPort.ImportElementAnnexedData(this, _envelope.Element, _envelope.Element, _envelope.Element, false);
            }
        }

        /// <summary>
        /// The owner set is fixed, so adding or removing owners always throws
        /// NotSupportedException.
        /// </summary>
        public IAcfOwnerParameters AddOwnerParameters(IAcfElement owner)
        {
            throw new NotSupportedException();
        }

        public void RemoveOwnerParameters(IAcfOwnerParameters owner)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IAcfOwnerParameters> GetOwners()
        {
            return new[] { _ownerParameters };
        }

        #endregion
    }
}
