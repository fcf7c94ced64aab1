/*
 * Chooses a parser by file instance: frame rating table files get PeripheralFrameRatingTableParser
 * and every other type gets EmptyParser. The parser is returned unparsed, with ParseFileStream not
 * yet called.
 */
using System.IO;

namespace LORLEVEX.Model.DPI.File
{
    /// <summary>
    /// Creator of the parser suited to a file instance.
    /// </summary>
    internal static class ParserFactory
    {
        //====================================================================
        public static FileParser GetFileParser(FileInstance instance, Stream stream)
        {
            switch (instance)
            {
                case FileInstance.PeripheralFRT:
                    return new PeripheralFrameRatingTableParser(stream);
                default:
                    return new EmptyParser(stream);
            }
        }
    }
}
