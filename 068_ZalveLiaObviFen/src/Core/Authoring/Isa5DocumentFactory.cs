/*
 * Keeps annexed documents for its element, one per file extension, and hands them out by relative
 * path. A path's extension is matched to DocumentType without regard to case. GetDocumentInfoCore
 * returns the stored document for an extension, or else creates one and adds it, so later lookups
 * get that same instance. GetDocumentInfo also returns a stored document when one exists, but
 * otherwise it returns a new document that is not added. Disposing clears the collection and then
 * disposes it.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using System;
using System.IO;
using System.Linq;

namespace ZalveLia.ObviFen.Core.Authoring
{
    public class Isa5DocumentFactory : AcfElement, IAcfDocumentFactory
    {
        private readonly Isa5Collection<Isa5AnnexedDocument> _annexedDocuments;

        public Isa5DocumentFactory()
        {
            _annexedDocuments = new Isa5Collection<Isa5AnnexedDocument>();
            PostInitializeChild(_annexedDocuments);
        }

        #region Document members (Public)

        public IAcfCollection<Isa5AnnexedDocument> AnnexedDocuments
        {
            get
            {
                lock (SyncRoot)
                {
                    return _annexedDocuments;
                }
            }
        }

        /// <summary>
        /// The new document is not added to AnnexedDocuments here. Callers that need it kept must
        /// add it themselves.
        /// </summary>
        public Isa5AnnexedDocument CreateAnnexedDocument(string documentType)
        {
            var annexedDocument = new Isa5AnnexedDocument(documentType);
            return annexedDocument;
        }

        #endregion Document members (Public)

        #region Element members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The documents are removed before the collection itself is disposed.
                _annexedDocuments.Clear();
                Isa5Element.DisposePart(_annexedDocuments);
            }

            base.Dispose(disposing);
        }

        #endregion Element members

        #region AcfDocumentFactory Members

        public IAcfDocumentInfo GetDocumentInfo(string relativePath)
        {
            lock (SyncRoot)
            {
                string fileType = Path.GetExtension(relativePath);

                var document = _annexedDocuments.FirstOrDefault(ad => ad.DocumentType.Equals(fileType, StringComparison.OrdinalIgnoreCase));
                if (document == null)
                {
                    // This document is not stored, so each call for a missing type returns a
                    // different instance, and the factory keeps none of its content.
                    document = CreateAnnexedDocument(fileType);
                }

                return document;
            }
        }

        public IAcfDocumentInfo GetDocumentInfoCore(string relativePath)
        {
            lock (SyncRoot)
            {
                // Unlike GetDocumentInfo, this adds a document for a new extension, so repeated
                // calls share one instance.
                return GetAnnexedDocument(Path.GetExtension(relativePath));
            }
        }

        #endregion AcfDocumentFactory Members

        #region Private members

        private Isa5AnnexedDocument GetAnnexedDocument(string fileType)
        {
            var annexed = _annexedDocuments.FirstOrDefault(ad => ad.DocumentType.Equals(fileType, StringComparison.OrdinalIgnoreCase));
            return annexed ?? InitializeAnnexedDocument(fileType);
        }

        private Isa5AnnexedDocument InitializeAnnexedDocument(string fileType)
        {
            // The add happens with notifications suspended. Disposing the token ends the
            // suspension even if Add throws.
            using (CreateNotificationSuspendToken())
            {
                var annexed = CreateAnnexedDocument(fileType);
                _annexedDocuments.Add(annexed);
                return annexed;
            }
        }

        #endregion Private members
    }
}
