/*
 * Maps a library's defined words to and from a "DefineWords" XML element. Export writes one child
 * per defined word, and Import updates words that already exist by name and creates the missing
 * ones. A full import then removes every word the XML does not list. A resource or POU import
 * leaves existing words unchanged and skips cleaning. It creates missing words only when the core
 * port options allow it and reports the rest in the output window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XDefineWords : XmlBase
    {
        /// <summary>
        /// Cached wrapper over this element's children, created on first access.
        /// </summary>
        private XmlCollection<XDefineWord> _collection;

        #region XmlBase

        public override string ElementName { get { return "DefineWords"; } }

        #endregion

        #region Collection

        public virtual IEnumerable<XDefineWord> Collection
        {
            get
            {
                if (_collection == null)
                {
                    _collection = new XmlCollection<XDefineWord>(Element);
                }
                return _collection;
            }
        }

        #endregion

        public void Export(Isa5Library library, ExportOptions options)
        {
            foreach (var define in library.DefinedWords.OfType<Isa5DefinedWord>())
            {
                var element = new XDefineWord();
                element.Export(define, options);
                ((XmlCollection<XDefineWord>)Collection).Add(element);
            }
        }

        public void Import(Isa5Library library, ImportOptions options, bool fromResourceOrPou)
        {
            List<String> notCreatedElements = new List<string>();

            // Should missing defined words be created from resource or pou level?
            bool createDataTypes = true;
            // When no core port options are attached, missing words are always created.
            var corePortOptions = options.GetInnerOptions<AcfCorePortArguments>();
            if (corePortOptions != null)
            {
                createDataTypes = corePortOptions.CreateMissingElements;
            }

            foreach (var defval in Collection)
            {
                var def = library.DefinedWords.FirstOrDefault(d => d.Name == defval.Name) as Isa5DefinedWord;
                if (def != null)
                {
                    // From a resource or pou import, existing defined words are not overridden.
                    if (!fromResourceOrPou)
                    {
                        defval.Import(def, options);
                    }
                }
                else
                {
                    // A full library import always creates missing words, while a resource or POU
                    // import creates them only when CreateMissingElements is set.
                    if (!fromResourceOrPou || createDataTypes)
                    {
                        // The word is filled from the XML before it is added to the library, so it
                        // already carries its name when added.
                        def = (Isa5DefinedWord)library.CreateDefinedWord();
                        defval.Import(def, options);
                        library.DefinedWords.Add(def);
                    }
                    else
                    {
                        // Duplicate names in the XML are reported only once.
                        if (!notCreatedElements.Contains(defval.Name))
                        {
                            notCreatedElements.Add(defval.Name);
                        }
                    }
                }
            }

            // Logging to the output results.
            if (notCreatedElements.Any())
            {
                // The names are joined with ", ", so "A" and "B" become "A, B"; Aggregate needs a
                // non-empty list, which the Any check guarantees.
                string defWordsErMsg = String.Format(ImportExport.MissingElements, ImportExport.DefinedWords.ToLower(), library.Name, notCreatedElements.Aggregate((result, token) => result + ", " + token));
                // When the shell provides no output service, the message is dropped.
                var output = ((IServiceProvider)AcfShell.Shell).GetService(typeof(IAcfOutput)) as IAcfOutput;
                if (output != null) output.PrintToOutputWindow(defWordsErMsg, true, ImportExport.OutputImportExport);
            }

            // do not clean on a resource or pou import
            if (!fromResourceOrPou)
            {
                Clean(library);
            }
        }

        public void Clean(Isa5Library library)
        {
            // The result is materialized with ToArray before removal, so DefinedWords is not
            // changed while it is being enumerated.
            IAcfDefinedWord[] deleted = library.DefinedWords
                .Where(d => !Collection.Any(xd => xd.Name == d.Name)).ToArray();

            foreach (var d in deleted)
            {
                library.DefinedWords.Remove(d);
            }
        }
    }
}
