// Stand-in for the FBD source code generator, which writes an FBD diagram as the FBD body text of
// the target's source files. That text format is known only through its grammar, whose tables
// are not in the tree (see FBDLanguageContainerParserDataTable), so neither side of it can be
// rebuilt here. Generating FBD source says so, instead of writing a made-up format.
using System;
using System.Drawing;
using System.IO;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
    public sealed class Isa5FBDLanguageContainerGenerator : Isa5SourceCodeGenerator
    {
        protected override void GenerateSourceCodeCore(Isa5SourceCodeGeneratorOptions options, Point coordinateFactor, IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer)
        {
            throw new NotSupportedException("The FBD source text format (its grammar) is not part of this build.");
        }
    }
}
