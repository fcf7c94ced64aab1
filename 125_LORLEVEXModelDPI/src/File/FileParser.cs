/*
 * Base for file parsers: it keeps the stream given at construction, and ParsedItem is null unless
 * a subclass overrides it.
 */
using LORLEVEX.Utilities;
using System.IO;
using System.Xml.Serialization;

namespace LORLEVEX.Model.DPI.File
{
    public abstract class FileParser
    {
        public Stream Stream { get; private set; }

        public FileParser(Stream stream)
        {
            this.Stream = stream;
        }

        public abstract void ParseFileStream();

        public virtual IParsedItem ParsedItem { get; }
    }
}
