/*
 * Moves a POU body between a POU and the text of a PouBody XML element. Export takes the body from
 * an annex in the library's data box when the library has one; otherwise it reads the POU's ".stf"
 * file from its editing path, base64-encoding the file when the POU is encrypted. Import writes
 * the element's text back to that same file, decoding base64 for encrypted POUs. Errors raised
 * while reading or writing the file are added to the options' message list instead of being
 * thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DataImport;
using ZalveLia.DotNet;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.DataImport.Xml {
    /// <summary>
    /// Intermediate class used as a Pou Body is to be imported from the Xml serialization.
    /// </summary>
    public class XPouBody : XmlBase {
        /// <summary>Override of the ElementName indexer for demand.</summary>
        public override string ElementName {
            get { return "PouBody"; }
        }
        #region Methods
        /// <summary>
        /// Main export routine for Pou Body.
        /// </summary>
        /// <param name="pou">The Pou from which to export information.</param>
        /// <param name="options">The exporting options to apply.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Export(Isa5Pou pou, ExportOptions options) {
            Isa5DataBox db = null;
            var library = pou.GetService(typeof(IAcfLibrary)) as Isa5Library;
            if (library != null && library.InnerEnvelope != null) {
                db = library.InnerEnvelope as Isa5DataBox;
            }

            // When a data box exists, the file system is never consulted, even if no matching
            // annex is found; in that case the element is left empty.
            if (db != null) {
                AcfDataTableRowIdentifier id = AcfDataLocalization.MakeIdentifier(pou.GetPouRow());

                // The annex must match both the body type and the identifier built from this POU's
                // row, so bodies that belong to other POUs in the same box are skipped.
                AcfDataAnnex pouBodyAnnex = db.GetAnnexes().FirstOrDefault(a => a.BodyType == typeof(ZalveLia.ObviFen.Control.Isa5PouBody) && id.Equals(a.Definition));

                if (pouBodyAnnex != null) {
                    string value = pouBodyAnnex.Body.ToString();
                    this.Element.Add(new XCData(value));
                }
            } else {
                string path = pou.GetPouFullPath(AcfFileSystemBindingKind.EditingPath);

                if (!string.IsNullOrEmpty(path)) {
                    string bdPath = Path.Combine(path, pou.Name + ".stf");

                    if (File.Exists(bdPath)) {
                        try {
                            // Encrypted bodies are read as raw bytes and stored as base64 text, so
                            // binary content can sit inside the CDATA section.
                            if (pou.IsEncrypted) {
                                byte[] data;
                                data = File.ReadAllBytes(bdPath);
                                string value = Convert.ToBase64String(data);
                                this.Element.Add(new XCData(value));
                            }
                            else {
                                string value;
                                value = File.ReadAllText(bdPath);
                                this.Element.Add(new XCData(value));
                            }
                        }
                        catch (Exception e) {
                            options.Messages.Add(string.Format("The Pou Body file {0} cannot be open, error: {1}.", bdPath, e.Message));
                        }
                    }
                    else {
                        options.Messages.Add(string.Format("The Pou Body file {0} is missing.", bdPath));
                    }
                }
            }
        }
        /// <summary>
        /// Main import routine for a Pou Body
        /// </summary>
        /// <param name="pou">The Pou from which to import information.</param>
        /// <param name="options">The importing options to apply.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Import(Isa5Pou pou, ImportOptions options) {
            // Element.Value concatenates all text content, so the CDATA written by Export comes
            // back unwrapped; the XCData wrapper is only read back through its Value.
            string value = this.Element.Value;
            XCData data = new XCData(value);
            
            string path = pou.GetPouFullPath(AcfFileSystemBindingKind.EditingPath);

            // An empty body or a missing editing path skips the write entirely, so any existing
            // body file is left untouched.
            if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(data.Value)) {
                string bdPath = Path.Combine(path, pou.Name + ".stf");
                try {
                    string currentPath = Path.GetDirectoryName(bdPath);
                    // The folder is created first so that import also works for a POU whose
                    // directory does not exist yet.
                    if (!Directory.Exists(currentPath)) Directory.CreateDirectory(currentPath);
                    if (pou.IsEncrypted) {
                        byte[] bytes;
                        // This must mirror the export encoding; text that is not valid base64
                        // throws here, and the catch below turns that into a message.
                        bytes = Convert.FromBase64String(data.Value);
                        File.WriteAllBytes(bdPath, bytes);
                    }
                    else {
                        File.WriteAllText(bdPath, data.Value);
                    }
                }
                catch (Exception e) {
                    options.Messages.Add(string.Format("The Pou Body file {0} cannot be open, error: {1}.", bdPath, e.Message));
                }
            }
        }
        #endregion Methods
    }
}
