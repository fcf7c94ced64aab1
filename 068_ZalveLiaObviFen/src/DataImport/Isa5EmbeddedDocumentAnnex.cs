/*
 * Serializable data annex that carries a document extension alongside the data of its base annex.
 */
using ZalveLia.Acf.DataImport;

namespace ZalveLia.ObviFen.DataImport
{
    [System.Serializable]
    public class Isa5EmbeddedDocumentAnnex : AcfDataAnnex
    {
        private string _documentExtension;

        public string DocumentExtension { get { return _documentExtension; } set { _documentExtension = value; } }
    }
}
