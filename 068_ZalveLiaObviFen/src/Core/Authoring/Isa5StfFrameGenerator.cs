/*
 * Produces the textual source of one POU. It finds the POU that encloses the requested element and
 * writes a header line with the POU kind and name. Each language container then writes its own
 * body text through a generator service, followed by an ID_MAX info block when that container
 * reports a positive next id. A matching END keyword closes the output. The prologue and epilogue
 * each hold their own kind mapping, so both must change together when a kind is added; an unmapped
 * kind throws ArgumentException from either.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Core.Authoring
{
    public sealed class Isa5StfFrameGenerator : Isa5SourceCodeGenerator
    {
        /// <summary>
        /// Walks up the Parent chain, starting with the element itself, and returns the first
        /// element that implements IIsa5Pou. Returns null once it passes the root.
        /// </summary>
        private static ZalveLia.ObviFen.Control.IIsa5Pou FindPouDefinition(IAcfElement element)
        {
            if (element == null)
            {
                return null;
            }

            var pou = element as ZalveLia.ObviFen.Control.IIsa5Pou;

            return pou ?? FindPouDefinition(element.Parent);
        }

        public static void WritePrologue(AcfPouKind pouKind, string name, TextWriter writer)
        {
            var pouKindToken = string.Empty;

            // Subroutines and methods are written as FUNCTION_BLOCK, and both program kinds as
            // PROGRAM. For example, Function with name Foo yields the line FUNCTION Foo.
            switch (pouKind)
            {
                case AcfPouKind.Function:
                    pouKindToken = "FUNCTION";
                    break;
                case AcfPouKind.ASubroutine:
                case AcfPouKind.FunctionBlock:
                case AcfPouKind.AMethod:
                    pouKindToken = "FUNCTION_BLOCK";
                    break;
                case AcfPouKind.AProgram:
                case AcfPouKind.Program:
                    pouKindToken = "PROGRAM";
                    break;
                default:
                    throw new ArgumentException(string.Format(
                        CultureInfo.CurrentCulture,
                        ZalveLia.ObviFen.Globalization.SourceCode.NotSupportedPouKind,
                        pouKind));
            }

            writer.WriteLine("{0} {1}",
                pouKindToken,
                name);
        }

        private void WriteImplementation(IAcfLanguageContainer container, TextWriter writer)
        {
            // The container supplies its own language-specific generator, and this frame generator
            // is passed to it as the first argument. Containers without that service add no body
            // text.
            var textGenerator = container.GetService(typeof(IIsa5SourceCodeGenerator)) as IIsa5SourceCodeGenerator;

            if (textGenerator != null)
            {
                textGenerator.Generate(this, container, writer);
            }
        }

        private static void WriteIdMax(int idMax, TextWriter writer)
        {
            // With idMax 12 the block is three lines: #info= ID_MAX, NextId=12 and #end_info.
            writer.WriteLine("#info= ID_MAX");
            writer.WriteLine("NextId={0}", idMax);
            writer.WriteLine("#end_info");
        }

        public static void WriteEpilogue(AcfPouKind pouKind, TextWriter writer)
        {
            var pouKindToken = string.Empty;

            switch (pouKind)
            {
                case AcfPouKind.Function:
                    pouKindToken = "END_FUNCTION";
                    break;
                case AcfPouKind.ASubroutine:
                case AcfPouKind.FunctionBlock:
                case AcfPouKind.AMethod:
                    pouKindToken = "END_FUNCTION_BLOCK";
                    break;
                case AcfPouKind.AProgram:
                case AcfPouKind.Program:
                    pouKindToken = "END_PROGRAM";
                    break;
                default:
                    throw new ArgumentException(string.Format(
                        CultureInfo.CurrentCulture,
                        ZalveLia.ObviFen.Globalization.SourceCode.NotSupportedPouKind,
                        pouKind));
            }

            // Write rather than WriteLine, so the closing keyword ends the output with no trailing
            // newline.
            writer.Write(pouKindToken);
        }

        protected override
            void
            GenerateSourceCodeCore(Isa5SourceCodeGeneratorOptions options,
                Point coordinateFactor, IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer)
        {
            var pou = FindPouDefinition(element);

            // An element outside any POU cannot be framed, so generation stops with
            // NotSupportedException before anything is written.
            if (pou == null)
            {
                throw new NotSupportedException(
                    ZalveLia.ObviFen.Globalization.SourceCode.ExpectingParentPouDefinition);
            }

            // An element that carries language containers itself is generated on its own;
            // otherwise every container of the enclosing POU is used.
            var provider = element as IAcfLanguageContainerCollectionProvider ?? pou;

            // Write prologue
            // ----------------------------
            WritePrologue(pou.Kind, pou.Name, writer);

            // Write body
            // ----------------------------
            foreach (var container in provider.LangageContainers)
            {
                WriteImplementation(container, writer);

                var generator = container as IIsa5IdMaxGenerator;

                // The block follows its own container's body, and only when that container reports
                // an id and the id is above zero.
                if (generator != null &&
                    generator.HasIdMax && generator.IdMax > 0)
                {
                    WriteIdMax(generator.IdMax, writer);
                }
            }

            // Write epilogue
            // ----------------------------
            WriteEpilogue(pou.Kind, writer);
        }
    }
}
