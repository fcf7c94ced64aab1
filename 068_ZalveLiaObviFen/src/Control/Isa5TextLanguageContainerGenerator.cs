/*
 * Writes the raw text of a text language container as generated source, making sure the output
 * ends with a line break; any other element produces no output.
 */
using System;
using System.Drawing;
using System.IO;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control
{
	public sealed class Isa5TextLanguageContainerGenerator :
        Isa5SourceCodeGenerator
	{
		protected override void GenerateSourceCodeCore(
            Isa5SourceCodeGeneratorOptions options,
            Point coordinateFactor, 
            IAcfTextGenerator lastGenerator, 
            IAcfElement element, 
            TextWriter writer)
		{
			var text = element as IAcfTextLanguageContainer;
			if (text == null)
			{ return; }
			writer.Write(text.Text);
			// The check uses the writer's own NewLine with an ordinal compare. Text "a := 1;" gets
			// a line break added; text that already ends with NewLine is left as it is.
			if (!text.Text.EndsWith(writer.NewLine, StringComparison.Ordinal))
			{ writer.WriteLine(); }
		}
	}
}
