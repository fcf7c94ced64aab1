/*
 * Serves every file type without a dedicated parser; parsing does nothing and ParsedItem stays
 * null.
 */
using System.IO;

namespace LORLEVEX.Model.DPI.File
{
    public class EmptyParser : FileParser
    {
        public EmptyParser(Stream stream) : base(stream)
        {
        }

        public override void ParseFileStream()
        {
        }     
    }
}
