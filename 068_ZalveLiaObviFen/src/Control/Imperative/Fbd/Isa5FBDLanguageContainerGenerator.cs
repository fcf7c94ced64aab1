using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
    /// <summary>
    /// Writes an FBD diagram as the text that FBDLanguageContainerParser reads: one line per box
    /// (its number, place, size, port counts and name), one per link (its two box ports and its
    /// route), then the container's other information.
    /// </summary>
    public sealed class Isa5FBDLanguageContainerGenerator : Isa5SourceCodeGenerator
    {
        private static Rectangle GetBounds(IAcfExpression expression)
        {
            var provider = expression as IAcfRectangleProvider;
            return provider != null && provider.Bounds != null ? provider.Bounds.Rect : Rectangle.Empty;
        }

        private static void WriteBox(string mnemonic, IAcfExpression expression, int inputs, int outputs, TextWriter writer)
        {
            Rectangle r = GetBounds(expression);
            writer.Write("{0} [{1}]: POS = ({2}, {3}), SIZE = ({4}, {5}), PORTS = ({6}, {7})",
                mnemonic, Isa5FBDLanguageContainer.GetId(expression), r.X, r.Y, r.Width, r.Height, inputs, outputs);
        }

        private static void WriteNamedBox(string mnemonic, IAcfExpression expression, int inputs, int outputs, string name, TextWriter writer)
        {
            WriteBox(mnemonic, expression, inputs, outputs, writer);
            writer.Write(", NAME = {{{0}}}", name);
        }

        private static string Reference(IAcfExpression access)
        {
            var element = access as IAcfElementAccess;
            return element != null ? element.Reference : string.Empty;
        }

        private static void WritePouCall(IAcfPouCall pouCall, TextWriter writer)
        {
            int inputs = pouCall.Arguments.Count(argument => argument.IsInput);
            int outputs = pouCall.Arguments.Count(argument => !argument.IsInput);
            // A named instance is written with its block's name, a function or operator with the
            // "0" qualifier; a corner keeps its own name alone.
            string name = string.IsNullOrEmpty(pouCall.InstanceName) ? pouCall.CalledPouName : pouCall.InstanceName;
            WriteNamedBox("@FB", pouCall, inputs, outputs, name, writer);
            writer.Write(";");
            if (!string.IsNullOrEmpty(pouCall.InstanceName))
            {
                writer.Write(" TYPE = {0}", pouCall.CalledPouName);
            }
            else if (!(pouCall is Isa5CornerCall))
            {
                writer.Write(" TYPE = 0");
            }
            var distributed = pouCall as Isa5FBDDistributedPouCall;
            if (distributed != null)
            {
                writer.Write(string.IsNullOrEmpty(distributed.DeviceName) ? " RES = {1}" : " RES = {0}.{1}",
                    distributed.DeviceName, distributed.ResourceName);
            }
        }

        private static string ContactLetter(AcfContactModifier modifier)
        {
            switch (modifier)
            {
                case AcfContactModifier.ClosedContact: return "I";
                case AcfContactModifier.NegativeTransitionSensingContact: return "N";
                case AcfContactModifier.PositiveTransitionSensingContact: return "P";
                default: return "D";
            }
        }

        private static string CoilLetter(AcfCoilModifier modifier)
        {
            switch (modifier)
            {
                case AcfCoilModifier.NegatedCoil: return "I";
                case AcfCoilModifier.SetCoil: return "S";
                case AcfCoilModifier.ResetCoil: return "R";
                case AcfCoilModifier.PositiveTransitionSensingCoil: return "P";
                case AcfCoilModifier.NegativeTransitionSensingCoil: return "N";
                default: return "D";
            }
        }

        private static void WriteLink(Isa5FBDLink link, TextWriter writer)
        {
            var core = link.LinkCore;
            writer.Write("{0} (FROM BOX.PORT, TO BOX.PORT) FROM = ({1}, {2}), TO = ({3}, {4})",
                link.Right is Isa5Not ? "@NOT" : "@LNK", core.LeftId, core.LeftPort, core.RightId, core.RightPort);
            var points = link.BrokenLine.Points;
            if (points.Count > 0)
            {
                writer.Write(" ROUTE = [{0}]", string.Join("; ", points.Select(point => point.Pt.X + ", " + point.Pt.Y)));
            }
        }

        /// <summary>
        /// Writes one statement; a statement of another kind (a hidden parameter's value is held
        /// by its block's argument) writes nothing and gives false.
        /// </summary>
        private static bool WriteStatement(IAcfExpression statement, TextWriter writer)
        {
            var link = statement as Isa5FBDLink;
            var pouCall = statement as IAcfPouCall;
            var contact = statement as Isa5FBDContact;
            var coil = statement as Isa5FBDCoil;
            var jump = statement as Isa5FBDJump;
            var label = statement as Isa5FBDLabel;
            var comment = statement as Isa5FBDComment;
            if (link != null) { WriteLink(link, writer); }
            else if (pouCall != null) { WritePouCall(pouCall, writer); }
            else if (contact != null) { WriteNamedBox("@CT" + ContactLetter(contact.Modifier), contact, 1, 1, Reference(contact.Right), writer); }
            else if (coil != null) { WriteNamedBox("@CO" + CoilLetter(coil.Modifier), coil, 1, 1, Reference(coil.Left), writer); }
            else if (jump != null) { WriteNamedBox("@JMP", jump, 1, 0, jump.LabelName, writer); }
            else if (label != null) { WriteNamedBox("@LBL", label, 0, 0, label.Name, writer); }
            else if (statement is Isa5FBDReturn) { WriteBox("@RET", statement, 1, 0, writer); }
            else if (statement is Isa5FBDLeftPowerRail) { WriteBox("@LPR", statement, 0, 1, writer); }
            else if (statement is Isa5FBDRightPowerRail) { WriteBox("@RPR", statement, 1, 0, writer); }
            else if (statement is Isa5FBDOrr) { WriteBox("@ORR", statement, 1, 1, writer); }
            else if (comment != null)
            {
                string text = (comment.Documentation ?? string.Empty).Replace("}", ")");
                WriteBox("@TXT", comment, 0, 0, writer);
                writer.Write(", MAX = {0} {{{1}}}", text.Length, text);
            }
            else if (statement is Isa5FBDVariableAccess)
            {
                WriteNamedBox("@VAR", statement, 0, 1, Reference(statement), writer);
            }
            else
            {
                return false;
            }
            writer.WriteLine();
            return true;
        }

        private static void WriteOtherInfo(Isa5FBDLanguageContainer container, TextWriter writer)
        {
            writer.WriteLine("#info= OTHER");
            writer.WriteLine("Version = INT({0})", container.Version);
            writer.WriteLine("CellSize = POINT({0}, {1})", container.CellSize.Width, container.CellSize.Height);
            if (container.IsManualExecutionOrder)
            {
                var order = container.Statements.OfType<IIsa5BoxNumber>()
                    .Where(box => ((IAcfExpression)box).ExecutionOrder > 0)
                    .OrderBy(box => ((IAcfExpression)box).ExecutionOrder)
                    .Select(box => box.BoxNumber.ToString())
                    .ToList();
                if (order.Count > 0)
                {
                    writer.WriteLine("ExecutionOrder = LIST({0})", string.Join(", ", order));
                }
            }
            writer.WriteLine("#end_info");
        }

        protected override void GenerateSourceCodeCore(Isa5SourceCodeGeneratorOptions options, Point coordinateFactor, IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer)
        {
            writer.WriteLine(GetSignatureTop());
            var container = element as Isa5FBDLanguageContainer;
            if (container != null)
            {
                foreach (var statement in container.Statements)
                {
                    WriteStatement(statement, writer);
                }
            }
            writer.WriteLine(GetSignatureBottom());
            if (container != null)
            {
                WriteOtherInfo(container, writer);
            }
        }

        public override bool IsSignatureProvided
        {
            get { return true; }
        }

        public override string GetSignatureTop()
        {
            return "#info= FBD";
        }

        public override string GetSignatureBottom()
        {
            return "#end_info";
        }
    }
}
