/*
 * Defers applying imported POU bodies. Stack records a POU row with its annex, and Sync later
 * drains the records last in, first out, skipping rows that have been detached from their table. A
 * text POU body is loaded into the POU's body document. Embedded document data becomes an annexed
 * document in the POU's document factory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DataImport;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Core.Authoring;
using static ZalveLia.ObviFen.ProjectStructure;
using POUsRow = ZalveLia.ObviFen.ProjectStructure.POUsRow;


namespace ZalveLia.ObviFen.DataImport
{
    public class Isa5PouBodySync
    {
        private class SyncPouBodyStackData : 
            Isa5SyncAnnexStackData
        {
            /// <summary>
            /// A typed copy of the base Row, kept so Sync can call GetWrapper without a cast.
            /// </summary>
            internal readonly POUsRow PouRow;

            internal SyncPouBodyStackData(POUsRow pouRow, AcfDataAnnex annex) :
                base(pouRow, annex)
            {
                PouRow = pouRow;
            }
        }

        private Stack<SyncPouBodyStackData> _dataStack;

        public Isa5PouBodySync()
        {
            _dataStack = new Stack<SyncPouBodyStackData>();
        }

        internal void Stack(POUsRow pouRow, AcfDataAnnex annex)
        {
            _dataStack.Push(new SyncPouBodyStackData(pouRow, annex));
        }
        
        public void Sync()
        {
            while (_dataStack.Any())
            {
                var data = _dataStack.Pop();

                // A detached row no longer belongs to a table, so its POU is not synced.
                if (data.Row.RowState == DataRowState.Detached)
                {
                    continue;
                }

                var pou = data.PouRow.GetWrapper();

                // IAcfPouBody is tested first, so a body type that matches both interfaces is
                // treated as text.
                if (typeof(IAcfPouBody).IsAssignableFrom(data.Annex.BodyType))
                {
                    pou.InitializePouBodyDocument((string)data.Annex.Body);
                }
                else if (typeof(IAcfDocumentData).IsAssignableFrom(data.Annex.BodyType))
                {
                    var embeddedData = data.Annex as Isa5EmbeddedDocumentAnnex;

                    // Document bodies are accepted only from embedded annexes, which carry the
                    // document extension the factory needs.
                    if (embeddedData == null)
                    {
                        throw new InvalidOperationException("Invalid body type.");
                    }

                    // Hack
                    var documentFactory = (Isa5DocumentFactory)pou.DocumentFactory;

                    Isa5AnnexedDocument annexedDocument = documentFactory.CreateAnnexedDocument(embeddedData.DocumentExtension);

                    // The annex body is cast to a byte array to form the content, and the document
                    // is then registered with the factory.
                    annexedDocument.Content = (byte[])embeddedData.Body;

                    documentFactory.AnnexedDocuments.Add(annexedDocument);
                }
            }
        }
    }
}
