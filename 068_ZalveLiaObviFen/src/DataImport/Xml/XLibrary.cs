using System;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents a <see cref="IIsa5LibraryReference"/> in the <see cref="XConfigurationReader"/>
    /// </summary>
    public class XLibrary : XmlBase
    {
        /// <summary>
        /// the name of the element in the XML document
        /// </summary>
        public override string ElementName
        {
            get { return "Library"; }
        }

        /// <summary>
        /// Library element guid
        /// </summary>
        public Guid ElementGuid
        {
            // Reads Guid.Empty when the attribute is absent.
            get { return this.ReadAttribute(() => this.ElementGuid, Guid.Empty); }
            set { this.WriteAttribute(() => this.ElementGuid, value); }
        }

        /// <summary>
        /// The full path of library
        /// </summary>
        public string LibraryPath
        {
            get { return this.ReadAttribute(() => this.LibraryPath); }
            set { this.WriteAttribute(() => this.LibraryPath, value); }
        }

        /// <summary>
        /// Order of the <see cref="IIsa5LibraryReference"/> in the library
        /// </summary>
        public int Order
        {
            // Reads -1 when the attribute is absent.
            get { return this.ReadAttribute(() => this.Order, -1); }
            set { this.WriteAttribute(() => this.Order, value); }
        }

        /// <summary>
        /// Export the specified <paramref name="library"/>
        /// </summary>
        /// <param name="library"></param>
        /// <param name="libraryReference"></param>
        /// <param name="options">Export options</param>
        public void Export(Isa5Library library, IIsa5LibraryReference libraryReference, ExportOptions options)
        {
            // Stores the owning library's guid, so every exported reference of one library carries
            // the same value.
            this.ElementGuid = library.ElementGuid;
            this.LibraryPath = libraryReference.FullPath;
        }
    }
}
