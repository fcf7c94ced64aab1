using System.IO;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Core.Diagnostics.Statement;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    /// <summary>
    /// Base of the chart element generators: the comment, text location and body lines that the
    /// element generators share.
    /// </summary>
    internal class Isa5SfcElementTextGenerator : Isa5TextGenerator
    {
        protected override Isa5TextGeneratorFactory GetGeneratorFactory()
        {
            return new Isa5SfcLanguageContainerGeneratorFactory();
        }

        /// <summary>Writes an inner element at the margin (none given: no margin).</summary>
        protected new void Generate(IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer, string margin = "")
        {
            Isa5TextGenerator.Generate(lastGenerator, element, writer, margin);
        }

        /// <summary>Writes the comment when there is one.</summary>
        protected void GenerateCommentIfRequired(string comment, string margin)
        {
            if (!string.IsNullOrEmpty(comment))
            {
                Writer.WriteLine("{0}Comment : {1}", margin, comment);
            }
        }

        /// <summary>Writes the text location; an unset location (all zeros) is left out.</summary>
        protected void GenerateTextBufferLocation(IAcfTextBufferLocationPart location, string margin)
        {
            if (location != null && (location.TextBufferCharIndex != 0 || location.TextBufferColumn != 0 || location.TextBufferLine != 0))
            {
                Writer.WriteLine("{0}TextBufferLocation : Char index : {1}, Column : {2}, Line : {3}",
                                 margin, location.TextBufferCharIndex, location.TextBufferColumn, location.TextBufferLine);
            }
        }

        /// <summary>
        /// Writes the language containers of an action's or transition's body: a chart container
        /// with the chart generators, any other with the statement generators.
        /// </summary>
        protected void GenerateBody(Isa5SfcElement element, string margin)
        {
            foreach (var container in element.LangageContainers.ToList())
            {
                var generator = new Isa5SfcLanguageContainerGeneratorFactory().CreateGenerator<Isa5TextGenerator>(container.GetType())
                                ?? new Isa5StatementLanguageContainerTextGeneratorFactory().CreateGenerator<Isa5TextGenerator>(container.GetType());
                if (generator != null)
                {
                    generator.Margin = margin;
                    ((IAcfTextGenerator)generator).Generate(this, container, Writer);
                }
            }
        }
    }
}
