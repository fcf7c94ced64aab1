/*
 * Mirrors an Isa5Library's dependency references to and from a Libraries XML element that holds
 * one XLibrary child per reference. Export appends a child for each IIsa5LibraryReference
 * dependency. Import adds a dependency for each XML path not yet referenced, then drops references
 * whose path the XML lacks. Both directions use the shared, lazily built Collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents all libraries
    /// </summary>
    public class XLibraries : XmlBase
    {
        #region Fields

        XmlCollection<XLibrary> _libraries;

        #endregion

        #region Properties

        /// <summary>
        /// Element name
        /// </summary>
        public override string ElementName
        {
            get { return "Libraries"; }
        }

        /// <summary>
        /// Libraries collection
        /// </summary>
        public XmlCollection<XLibrary> Collection
        {
            get
            {
                if (_libraries == null)
                {
                    // Built on first access and then reused, so every call works on the same
                    // wrapper over this element.
                    _libraries = new XmlCollection<XLibrary>(this.Element);
                }
                return _libraries;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Export to xml document
        /// </summary>
        /// <param name="library">Libraty to export</param>
        /// <param name="options">Export options</param>
        public void Export(Isa5Library library, ExportOptions options)
        {
            foreach (var libraryReference in library.Dependencies.OfType<IIsa5LibraryReference>())
            {
                var libraryXml = new XLibrary();
                // Each child gets the owning library's ElementGuid, so all children from one
                // export share it, plus the reference's own path.
                libraryXml.Export(library, libraryReference, options);
                this.Collection.Add(libraryXml);
            }
        }

        /// <summary>
        /// Import to a <paramref name="library"/>
        /// </summary>
        /// <param name="library">Library</param>
        /// <param name="options">Import options</param>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public virtual void Import(Isa5Library library, ImportOptions options)
        {
            // This query is deferred and runs again on each use, so later checks in this method
            // see dependencies added by earlier iterations, and a path repeated in the XML is
            // added only once.
            var references = library.Dependencies.OfType<IIsa5LibraryReference>();
            foreach (var xLibrary in this.Collection)
            {
                try
                {
                    // create or check the dependency 
                    var libraryReference = (IIsa5LibraryReference)library.CreatePart(typeof(IAcfDependency));
                    libraryReference.Parent = library;
                    libraryReference.FullPath = xLibrary.LibraryPath;
                    // Stores the path as the reference returns it, so the case-insensitive
                    // comparisons below use that same form.
                    xLibrary.LibraryPath = libraryReference.FullPath;
                    if (!references.Any(r => r.FullPath.Equals(xLibrary.LibraryPath, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        // add to library dependencies
                        library.Dependencies.Add(libraryReference);
                    }
                }
                catch (Exception ex)
                {
                    // A failing entry is recorded, and the loop goes on with the next one.
                    options.Messages.Add(ex.Message);
                }
            }

            // remove reference that are not available in XML
            foreach (var reference in references.ToArray())
            {
                if (!this.Collection.Any(x => x.LibraryPath.Equals(reference.FullPath, StringComparison.InvariantCultureIgnoreCase)))
                {
                    library.Dependencies.Remove(reference);
                }
            }
        }

        #endregion
    }
}
