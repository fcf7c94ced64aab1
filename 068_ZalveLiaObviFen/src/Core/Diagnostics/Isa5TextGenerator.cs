using System.Collections.Generic;
using System.IO;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Diagnostics;

namespace ZalveLia.ObviFen.Core.Diagnostics
{
    /// <summary>
    /// Base of the diagnostic text generators: writes one element at a margin, and hands each
    /// inner element to the generator that the factory picks for its type.
    /// </summary>
    public abstract class Isa5TextGenerator : AcfTextGenerator, IAcfDiagnosticTextGenerator
    {
        /// <summary>The elements written so far in one run, shared by all generators of that run.</summary>
        private HashSet<IAcfElement> _generatedElements;

        public string Margin { get; set; }

        protected IAcfElement Element { get; private set; }

        protected TextWriter Writer { get; private set; }

        /// <summary>The generator that handed this element on, or null for the first one.</summary>
        protected IAcfTextGenerator LastGenerator { get; private set; }

        protected override void GenerateCore(IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer)
        {
            LastGenerator = lastGenerator;
            Element = element;
            Writer = writer;
            if (Margin == null)
            {
                Margin = string.Empty;
            }
            var last = lastGenerator as Isa5TextGenerator;
            _generatedElements = last != null && last._generatedElements != null ? last._generatedElements : new HashSet<IAcfElement>();
            _generatedElements.Add(element);
            Generate();
        }

        /// <summary>Writes the element; overrides write their lines after the base ones.</summary>
        protected virtual void Generate()
        {
        }

        /// <summary>The table that picks the generators of inner elements.</summary>
        protected virtual Isa5TextGeneratorFactory GetGeneratorFactory()
        {
            return new Isa5TextGeneratorFactory();
        }

        /// <summary>True when the element was already written in this run.</summary>
        protected bool IsElementGenerated(IAcfElement element)
        {
            return _generatedElements != null && _generatedElements.Contains(element);
        }

        /// <summary>
        /// Writes an inner element at the margin with the generator that the last generator's
        /// factory picks for its type; an element without a generator writes nothing.
        /// </summary>
        protected static void Generate(IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer, string margin = "")
        {
            if (element == null)
            {
                return;
            }
            var last = lastGenerator as Isa5TextGenerator;
            var factory = last != null ? last.GetGeneratorFactory() : new Isa5TextGeneratorFactory();
            var generator = factory.CreateGenerator<Isa5TextGenerator>(element.GetType());
            if (generator == null)
            {
                return;
            }
            generator.Margin = margin;
            ((IAcfTextGenerator)generator).Generate(lastGenerator, element, writer);
        }
    }
}
