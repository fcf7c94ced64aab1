/*
 * Writes text for an element to a TextWriter, and is also given another IAcfTextGenerator as
 * lastGenerator.
 */
using System.IO;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfTextGenerator : IAcfPart
    {
        void Generate(IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer);
    }
}
