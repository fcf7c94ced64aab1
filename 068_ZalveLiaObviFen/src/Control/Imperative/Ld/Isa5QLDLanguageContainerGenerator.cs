/*
 * Generates a bracketed text form of a ladder diagram from a statement language container, written
 * between the '#info= QLD' and '#end_info' lines. GenerateSourceCodeCore passes the container to
 * WriteContent, which writes each rung with WriteRung. Rung statements go through WriteStatements
 * and WriteExpression, which looks up a per-type delegate to emit contacts, coils, POU calls,
 * jumps, returns or nested branches. Each writer reports the grid width and height it occupied
 * through ref parameters, and callers use these to place the next element to the right, or the
 * next sub-branch or rung below. Along the way each written element's TextBufferLocation is set to
 * its absolute grid cell, and branch and POU-call parts may also be updated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
    /// <summary>
    /// Static helpers do all the work; the only instance members are the overrides that the base
    /// generator calls to produce the text.
    /// </summary>
    public sealed class Isa5QLDLanguageContainerGenerator : Isa5SourceCodeGenerator
    {
        /// <summary>
        /// Common signature for every per-type writer so one table can dispatch them all; the two
        /// ref ints return the number of grid columns and rows the expression occupied.
        /// </summary>
        private delegate void GeneratorDelegate(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IAcfExpression expression, ref int expressionWidth, ref int expressionHeight, TextWriter writer);

        /// <summary>
        /// Parameter names compared case-insensitively with argument references, so that a call
        /// which already names EN or ENO does not get a second synthesized one.
        /// </summary>
        private const string EN = "EN";
        private const string ENO = "ENO";

        /// <summary>
        /// Maps an expression type to its writer; starts null, is filled by
        /// InitializeTypeGenerators on first access, then grows as concrete runtime types are
        /// cached.
        /// </summary>
        private static IDictionary<Type, GeneratorDelegate> _typeGenerators;

        private static void WriteMnemonic(Point rungCoords, IAcfExpression expression, string mnemonic, Point coords, TextWriter writer)
        {
            // Link placeholders pass a null expression, so only the text is written and no element
            // location is changed.
            if (expression != null)
            {
                expression.TextBufferLocation.TextBufferColumn = coords.X + rungCoords.X;
                expression.TextBufferLocation.TextBufferLine = coords.Y + rungCoords.Y;
            }
            writer.Write(mnemonic + " [" + coords.X + ',' + coords.Y + ']');
        }

        /// <summary>
        /// Adds the identifier and alias as two comment-delimited fields after the position, e.g.
        /// 'XIC  [1,0] (*Start*) (*S1*)'.
        /// </summary>
        private static void WriteMnemonic(Point rungCoords, IAcfExpression expression, string mnemonic, Point coords, string name, string alias, TextWriter writer)
        {
            WriteMnemonic(rungCoords, expression, mnemonic, coords, writer);
            writer.Write(" (*" + name + "*) (*" + alias + "*)");
        }

        /// <summary>
        /// Writes an XIL placeholder used to fill an empty sub-branch; the empty name and alias
        /// fields keep the same field layout as contacts.
        /// </summary>
        private static void WriteLinkMnemonic(Point rungCoords, IAcfExpression expression, Point coords, TextWriter writer)
        {
            WriteMnemonic(rungCoords, expression, " XIL", coords, string.Empty, string.Empty, writer);
        }

        /// <summary>
        /// Treats Bool, D_O, AnyDerived and Event as boolean-like when deciding whether EN/ENO
        /// pseudo-arguments are needed; a null data type counts as not boolean.
        /// </summary>
        private static bool IsBoolDataType(IAcfDataType dataType)
        {
            if (dataType == null) { return false; }
            switch (dataType.StandardDataType)
            {
                case AcfStandardDataType.Bool:
                case AcfStandardDataType.D_O:
                case AcfStandardDataType.AnyDerived:
                case AcfStandardDataType.Event: return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// For operators: true if any declared input parameter (or, when isInput is false, any
        /// output parameter) of the called POU is boolean-like; VarInOut is not considered here.
        /// </summary>
        private static bool IsBoolOperator(bool isInput, IAcfPouCall pouCall)
        {
            if (pouCall == null) { return false; }
            if (pouCall.CalledPou == null) { return false; }
            var parameters = pouCall.CalledPou.Variables.Where(p => p.Kind == (isInput ? AcfVariableKind.VarInput : AcfVariableKind.VarOutput));

            return parameters.Any(parameter => IsBoolDataType(parameter.DataType));
        }

        /// <summary>
        /// For functions and blocks only the first matching parameter in declaration order decides:
        /// inputs include VarInput and VarInOut, outputs VarOutput and VarInOut.
        /// </summary>
        private static bool IsBoolFuFb(bool isInput, IAcfPouCall pouCall)
        {
            if (pouCall == null) { return false; }
            if (pouCall.CalledPou == null) { return false; }
            IEnumerable<IAcfVariable> parameters;
            if (isInput)
            {
                parameters = pouCall.CalledPou.Variables.Where(p => p.Kind == AcfVariableKind.VarInput || p.Kind == AcfVariableKind.VarInOut);
            }
            else
            {
                parameters = pouCall.CalledPou.Variables.Where(p => p.Kind == AcfVariableKind.VarOutput || p.Kind == AcfVariableKind.VarInOut);
            }
            var first = parameters.FirstOrDefault();
            return first != null && IsBoolDataType(first.DataType);
        }

        /// <summary>
        /// Writes '( inputs ; outputs )', where each argument is '(*ref[:alias]*)(*value*)
        /// (*comment*)' joined by '  , ', and reports how many input and output arguments the call
        /// has so WritePouCall can size the box.
        /// </summary>
        private static void WritePouCallArguments(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point expressionCoords, IAcfPouCall pouCall, out int inputsCount, out int outputsCount, TextWriter writer)
        {
            var inputsText = new StringBuilder();
            inputsCount = 0;
            var outputsText = new StringBuilder();
            outputsCount = 0;
            bool isInputsFirst = true;
            bool isOutputsFirst = true;
            // The ENO flags record whether the call already has an EN or ENO argument; the add
            // flags record whether one must be synthesized. Once an add flag is true it is not
            // re-evaluated.
            bool isInputsENO = false;
            bool isOutputsENO = false;
            bool addInputsENToPouCall = false;
            bool addOutputsENOToPouCall = false;

            foreach (IAcfArgument argument in pouCall.Arguments)
            {
                StringBuilder target;
                if (argument.IsInput)
                {
                    target = inputsText;
                    ++inputsCount;
                    if (!isInputsENO) { isInputsENO = argument.Reference.Equals(EN, StringComparison.OrdinalIgnoreCase); }

                    if (!addInputsENToPouCall)
                    {
                        // Operators are checked on each input argument until the flag is set; the
                        // answer depends only on the called POU's parameters, so it is the same
                        // each time.
                        if (pouCall.CalledPou is IAcfOperator)
                        {
                            addInputsENToPouCall = !IsBoolOperator(true, pouCall);
                        }
                        else
                        {
                            // Other POUs are checked only on the first input argument; a missing
                            // CalledPou leaves the flag false.
                            if (isInputsFirst) { addInputsENToPouCall = pouCall.CalledPou != null && !IsBoolFuFb(true, pouCall); }
                        }
                    }

                    isInputsFirst = false;
                }
                else
                {
                    target = outputsText;
                    ++outputsCount;
                    if (!isOutputsENO) { isOutputsENO = argument.Reference.Equals(ENO, StringComparison.OrdinalIgnoreCase); }

                    if (!addOutputsENOToPouCall)
                    {
                        if (pouCall.CalledPou is IAcfOperator)
                        {
                            addOutputsENOToPouCall = !IsBoolOperator(false, pouCall);
                        }
                        else
                        {
                            if (isOutputsFirst) { addOutputsENOToPouCall = pouCall.CalledPou != null && !IsBoolFuFb(false, pouCall); }
                        }
                    }

                    isOutputsFirst = false;
                }

                // The separator goes before every argument except the first in its list.
                if (target.Length > 0) { target.Append("  , "); }
                var vari = argument.Variable as IIsa5Variable;
                target.Append("(*" + argument.Reference);
                // With aliases enabled, the reference is followed by ':' and the variable's alias,
                // falling back to the reference when the argument variable is not an
                // IIsa5Variable.
                string alias = options.GenerateVariablesAliases ? ":" + ((vari != null) ? vari.Alias : argument.Reference) : string.Empty;
                target.Append(alias + "*)");
                //
                // Update TextBufferLocation coordinates.
                //
                if (argument.IsInput)
                {
                    argument.TextBufferLocation.TextBufferColumn = rungCoords.X + expressionCoords.X;
                    argument.TextBufferLocation.TextBufferLine = rungCoords.Y + expressionCoords.Y + inputsCount - 1;
                }
                else
                {
                    argument.TextBufferLocation.TextBufferColumn = rungCoords.X + expressionCoords.X + 2;
                    argument.TextBufferLocation.TextBufferLine = rungCoords.Y + expressionCoords.Y + outputsCount - 1;
                }

                // Stays empty unless comments are enabled and a reference is written, so the
                // trailing field is otherwise '(**)'.
                string comment = string.Empty;
                var rightAccess = argument.Right as IAcfElementAccess;
                if (rightAccess != null)
                {
                    string initialValue = TryGetInitialValue(vari, pouCall);
                    // When the right side has no reference but the variable has an initial value,
                    // the value field is left empty and no variable comment is looked up.
                    if (string.IsNullOrEmpty(rightAccess.Reference) && vari != null && vari.DataType != null && vari.InitialValue != null && !string.IsNullOrEmpty(initialValue))
                    {
                        target.Append("(**)");
                    }
                    else
                    {
                        target.Append("(*" + rightAccess.Reference + "*)");

                        if (options.IncludeVariablesComments) { comment = FormatVariableComment(rightAccess as IAcfVariableAccess); }
                    }
                }
                else
                {
                    // Arguments whose right side is not an element access get an empty value
                    // field.
                    target.Append("(**)");
                }
                target.Append(" (*" + comment + "*)");
            }

            // The synthesized EN goes at the front of the inputs, followed by a separator if other
            // inputs exist, and is skipped when the call already names an EN argument; ENO is
            // handled the same way on the outputs.
            if (addInputsENToPouCall && !isInputsENO)
            {
                if (inputsText.Length > 0) { inputsText.Insert(0, "  , "); }
                inputsText.Insert(0, "(*EN:EN*)(**) (**)");
            }
            if (addOutputsENOToPouCall && !isOutputsENO)
            {
                if (outputsText.Length > 0) { outputsText.Insert(0, "  , "); }
                outputsText.Insert(0, "(*ENO:ENO*)(**) (**)");
            }

            writer.Write("( " + inputsText);
            writer.Write(" ; " + outputsText + " )");
        }

        /// <summary>
        /// Returns the leading run of letters, digits and spaces of the variable's comment,
        /// stopping at the first other character; e.g. 'Pump 2 run (auto)' gives 'Pump 2 run '.
        /// Returns empty when there is no variable.
        /// </summary>
        private static string FormatVariableComment(IAcfVariableAccess variableAccess)
        {
            if (variableAccess != null && (variableAccess.Variable != null))
            {
                return new string(variableAccess.Variable.Comment.TakeWhile(c => char.IsLetterOrDigit(c) || (c == ' ')).ToArray());
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes 'FB  [x,y] (*pou*) (*instance*) ( args )' and sizes the box as three columns wide
        /// and as tall as its longer argument list, with at least one row.
        /// </summary>
        private static void WritePouCall(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point expressionCoords, IAcfPouCall pouCall, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            string pouName = pouCall.CalledPouName;
            string instanceName = pouCall.InstanceName;

            var isa5PouCall = pouCall as IIsa5PouCall;
            // Applies only when aliases are enabled and there is no instance name. An automatic
            // instance reuses its box number; otherwise a new number is taken from the
            // IIsa5IdMaxGenerator service and stored on the call, so later generations reuse it
            // instead of drawing another.
            if (options.GenerateVariablesAliases && string.IsNullOrEmpty(instanceName))
            {
                // A call that is not an IIsa5PouCall, or one with no service available, gets an
                // empty instance field.
                if (isa5PouCall == null) { instanceName = string.Empty; }
                else if (isa5PouCall.IsAutomaticInstance) { instanceName = isa5PouCall.BoxNumber.ToString(); }
                else
                {
                    var service = AcfPart.GetServiceFromElement<IIsa5IdMaxGenerator>(pouCall);
                    if (service != null)
                    {
                        int idMax = service.GenerateIdMax();
                        isa5PouCall.IsAutomaticInstance = true;
                        isa5PouCall.BoxNumber = idMax;
                        instanceName = idMax.ToString();
                    }
                }
            }

            WriteMnemonic(rungCoords, pouCall, "FB ", expressionCoords, writer);

            writer.Write(' ');
            writer.Write("(*" + pouName + "*) ");
            writer.Write("(*" + instanceName + "*) ");

            int inputsCount;
            int outputsCount;
            WritePouCallArguments(options, rungCoords, expressionCoords, pouCall, out inputsCount, out outputsCount, writer);

            // E.g. 2 inputs and 3 outputs give a 3x3 box; a call with no arguments still takes one
            // row.
            expressionWidth = 3;
            expressionHeight = Math.Max(inputsCount, outputsCount);
            expressionHeight = Math.Max(expressionHeight, 1);
        }

        /// <summary>
        /// JMP carries the target label as its name field, with an empty alias.
        /// </summary>
        private static void WriteJump(Point rungCoords, Point expressionCoords, IAcfJump jump, TextWriter writer)
        {
            WriteMnemonic(rungCoords, jump, "JMP", expressionCoords, jump.LabelName, string.Empty, writer);
        }

        private static void WriteReturn(Point rungCoords, Point expressionCoords, IAcfReturn ret, TextWriter writer)
        {
            WriteMnemonic(rungCoords, ret, "RET", expressionCoords, writer);
        }

        /// <summary>
        /// Maps the coil modifier to its mnemonic, with unknown modifiers falling back to OTE; the
        /// coil's target is taken from its Left side.
        /// </summary>
        private static void WriteCoil(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point expressionCoords, IAcfCoil coil, TextWriter writer)
        {
            string mnemonic;
            string identifierName = string.Empty;
            string alias = string.Empty;

            switch (coil.Modifier)
            {
                case AcfCoilModifier.Coil: mnemonic = "OTE "; break;
                case AcfCoilModifier.NegatedCoil: mnemonic = "OTO "; break;
                case AcfCoilModifier.SetCoil: mnemonic = "OTS "; break;
                case AcfCoilModifier.ResetCoil: mnemonic = "OTR "; break;
                case AcfCoilModifier.PositiveTransitionSensingCoil:
                case AcfCoilModifier.Pulse: mnemonic = "OTP "; break;
                case AcfCoilModifier.NegativeTransitionSensingCoil: mnemonic = "OTF"; break;
                default: mnemonic = "OTE"; break;
            }
            // The name field is the reference. The alias field holds the trimmed variable comment
            // when comments are enabled, otherwise the IIsa5Variable alias, and stays empty for
            // non-variable targets.
            var variableAccess = coil.Left as IAcfVariableAccess;
            if (variableAccess != null)
            {
                identifierName = variableAccess.Reference;
                if (options.IncludeVariablesComments) { alias = FormatVariableComment(variableAccess); }
                else
                {
                    var isa5Variable = variableAccess.Variable as IIsa5Variable;
                    if (isa5Variable != null) { alias = isa5Variable.Alias; }
                }
            }
            WriteMnemonic(rungCoords, coil, mnemonic, expressionCoords, identifierName, alias, writer);
        }

        /// <summary>
        /// Works like WriteCoil but for contacts, whose tested variable is on the Right side;
        /// unknown modifiers fall back to XIC.
        /// </summary>
        private static void WriteContact(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point expressionCoords, IAcfContact contact, TextWriter writer)
        {
            string mnemonic;
            string identifierName = string.Empty;
            string alias = string.Empty;

            switch (contact.Modifier)
            {
                case AcfContactModifier.OpenedContact: mnemonic = "XIC "; break;
                case AcfContactModifier.ClosedContact: mnemonic = "XIO "; break;
                case AcfContactModifier.PositiveTransitionSensingContact: mnemonic = "XIP "; break;
                case AcfContactModifier.NegativeTransitionSensingContact: mnemonic = "XIF "; break;
                default: mnemonic = "XIC "; break;
            }
            var variableAccess = contact.Right as IAcfVariableAccess;
            if (variableAccess != null)
            {
                identifierName = variableAccess.Reference;
                if (options.IncludeVariablesComments) { alias = FormatVariableComment(variableAccess); }
                else
                {
                    var isa5Variable = variableAccess.Variable as IIsa5Variable;
                    if (isa5Variable != null) { alias = isa5Variable.Alias; }
                }
            }
            WriteMnemonic(rungCoords, contact, mnemonic, expressionCoords, identifierName, alias, writer);
        }

        /// <summary>
        /// Lays out a series of expressions left to right from expressionCoords. Each one starts
        /// where the previous ended, total width is the sum and height is the tallest; e.g. a
        /// contact (1x1) then a call box (3x2) give width 4 and height 2, with the box starting one
        /// column after the contact.
        /// </summary>
        private static void WriteStatements(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IEnumerable<IAcfExpression> lineElements, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            expressionWidth = 0;
            expressionHeight = 0;
            foreach (var item in lineElements)
            {
                int currentExpressionWidth = 0;
                int currentExpressionHeight = 0;
                // Two spaces precede every element, including the first.
                writer.Write("  ");
                WriteExpression(options, rungCoords, parentCoords, expressionCoords, item, ref currentExpressionWidth, ref currentExpressionHeight, writer);

                expressionCoords.X += currentExpressionWidth;
                expressionWidth += currentExpressionWidth;
                expressionHeight = Math.Max(expressionHeight, currentExpressionHeight);
            }
        }

        /// <summary>
        /// Writes one rung: two blank lines, its documentation as a comment cut to
        /// LdRungMaximumCommentLength, 'SOR' with the rung name at expressionCoords, the
        /// statements, then 'EOR' after the last used column.
        /// </summary>
        private static void WriteRung(Isa5SourceCodeGeneratorOptions options, IAcfRung rung, Point expressionCoords, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            Point rungCoords = new Point(0, 0);
            Point parentCoords = new Point(1, 0);

            writer.WriteLine();
            writer.WriteLine();

            var doc = rung as IAcfDocumentedPart;
            string comment = (doc != null && doc.Documentation != null) ? doc.Documentation : string.Empty;
            if (comment.Length > options.LdRungMaximumCommentLength) { comment = comment.Substring(0, options.LdRungMaximumCommentLength); }
            writer.WriteLine("(*" + comment + "*)");

            writer.WriteLine();
            // Point.Empty as the offset makes the rung's stored location equal to expressionCoords
            // itself.
            WriteMnemonic(Point.Empty, rung, "SOR ", expressionCoords, rung.Name, string.Empty, writer);

            var lineElements = rung.Statements;
            // Arguments are positional: expressionCoords becomes the rung offset for all
            // statements, and statements start at local cell (1,0), to the right of the SOR cell.
            WriteStatements(options, expressionCoords, rungCoords, parentCoords, lineElements, ref expressionWidth, ref expressionHeight, writer);
            writer.WriteLine();

            // EOR goes one column past the statements, e.g. statements 4 wide give '[5,0]'; the
            // null expression means no location is updated.
            WriteMnemonic(Point.Empty, null, "EOR", new Point(1 + expressionWidth, 0), writer);
            writer.WriteLine();
        }

        /// <summary>
        /// Writes 'BST', the first sub-branch, 'NXB', the rest, then 'BND'. Width is the widest
        /// sub-branch and height is the sum of their heights, so sub-branches stack downward from
        /// expressionCoords.
        /// </summary>
        private static void WriteBranch(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IAcfBranch branch, IList<IAcfSubBranch> subBranches, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            expressionWidth = 0;
            expressionHeight = 0;

            int subBranchesCount = subBranches.Count;;

            int width2 = 0;
            int height2 = 0;

            writer.Write(" BST");
            // Write first subBranch
            WriteStatements(options, rungCoords, parentCoords, expressionCoords, subBranches[0].Statements, ref expressionWidth, ref expressionHeight, writer);

            // The branch and its first sub-branch record the branch's top-left cell through their
            // Isa5QLD subparts, when present.
            FillBranchCoreInformation(branch, expressionCoords);
            FillSubBranchCoreInformation(subBranches[0], expressionCoords);

            // An empty first sub-branch still gets an XIL link at its start row and counts as one
            // row, so the next sub-branch starts beneath it.
            if (subBranches[0].Statements.Count == 0) { WriteLinkMnemonic(rungCoords, null, new Point(expressionCoords.X, expressionCoords.Y + expressionHeight), writer); ++expressionHeight; }

            writer.WriteLine();
            writer.Write("   NXB");
            // With exactly two sub-branches the second is written directly under the first; e.g. a
            // first sub-branch 2 rows tall puts the second at Y+2, and the branch height is 2 plus
            // the second's height.
            if (subBranchesCount == 2)
            {
                if(!subBranches[1].Statements.Any())
                {
                    // An empty second sub-branch gets an XIL link at its start cell.
                    WriteLinkMnemonic(rungCoords, null, new Point(expressionCoords.X, expressionCoords.Y + expressionHeight), writer);
                }
                WriteStatements(options, rungCoords, parentCoords, new Point(expressionCoords.X, expressionCoords.Y + expressionHeight), subBranches[1].Statements, ref width2, ref height2, writer);

                FillSubBranchCoreInformation(subBranches[1], new Point(expressionCoords.X, expressionCoords.Y + expressionHeight));

                writer.WriteLine();
            }
            else if (subBranchesCount > 2)
            {
                // With more than two, the remainder is written as a nested branch below the first;
                // that recursive call emits its own BST and BND, and its size is folded in the
                // same way.
                writer.WriteLine();
                var l = new List<IAcfSubBranch>(subBranches);
                l.RemoveAt(0);
                WriteBranch(options, rungCoords, parentCoords, new Point(expressionCoords.X, expressionCoords.Y + expressionHeight), branch, l, ref width2, ref height2, writer);
            }

            // With a single sub-branch nothing is written between NXB and BND, and width2 and
            // height2 stay zero.
            writer.WriteLine(" BND");
            expressionWidth = Math.Max(expressionWidth, width2);
            expressionHeight += height2;
        }

        /// <summary>
        /// Finds an Isa5QLDSubBranch subpart of the part and hands it the cell; parts without one
        /// are left unchanged.
        /// </summary>
        private static void FillSubBranchCoreInformation(IAcfPart acfPart, Point pt)
        {
            var subBranch = acfPart.FindSubpart<Isa5QLDSubBranch>();
            if (subBranch != null)
            {
                subBranch.FillStatementCore(pt);
            }
        }

        /// <summary>
        /// Same lookup as for sub-branches, but for an Isa5QLDBranch subpart.
        /// </summary>
        private static void FillBranchCoreInformation(IAcfPart acfPart, Point pt)
        {
            var branch = acfPart.FindSubpart<Isa5QLDBranch>();
            if (branch != null)
            {
                branch.FillStatementCore(pt);
            }
        }

        /// <summary>
        /// Entry point from the dispatch table: starts the branch on a new line and passes all of
        /// the branch's sub-branches.
        /// </summary>
        private static void WriteBranch(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IAcfBranch branch, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            writer.WriteLine();
            WriteBranch(options, rungCoords, parentCoords, expressionCoords, branch, branch.SubBranches, ref expressionWidth, ref expressionHeight, writer);
        }

        /// <summary>
        /// Contacts, coils, jumps and returns each occupy a single 1x1 cell; POU calls and branches
        /// compute their own size.
        /// </summary>
        private static void CoilGenerator(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IAcfExpression expression, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            WriteCoil(options, rungCoords, expressionCoords, (IAcfCoil)expression, writer);
            expressionWidth = 1;
            expressionHeight = 1;
        }

        private static void ContactGenerator(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IAcfExpression expression, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            WriteContact(options, rungCoords, expressionCoords, (IAcfContact)expression, writer);
            expressionWidth = 1;
            expressionHeight = 1;
        }

        private static void PouCallGenerator(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IAcfExpression expression, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            WritePouCall(options, rungCoords, expressionCoords, (IAcfPouCall)expression, ref expressionWidth, ref expressionHeight, writer);
        }

        private static void BranchGenerator(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IAcfExpression expression, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            WriteBranch(options, rungCoords, parentCoords, expressionCoords, (IAcfBranch)expression, ref expressionWidth, ref expressionHeight, writer);
        }

        private static void ReturnGenerator(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IAcfExpression expression, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            WriteReturn(rungCoords, expressionCoords, (IAcfReturn)expression, writer);
            expressionWidth = 1;
            expressionHeight = 1;
        }

        private static void JumpGenerator(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IAcfExpression expression, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            WriteJump(rungCoords, expressionCoords, (IAcfJump)expression, writer);
            expressionWidth = 1;
            expressionHeight = 1;
        }

        /// <summary>
        /// Reduces a concrete expression to the model interface it implements, tested in this order
        /// so an object implementing several gets the first match. IAcfRung is returned but has no
        /// writer in the table, so a rung met as an expression produces nothing.
        /// </summary>
        private static Type RetrieveImperativeType(IAcfExpression expression)
        {
            if (expression is IAcfCoil) { return typeof(IAcfCoil); }
            if (expression is IAcfContact) { return typeof(IAcfContact); }
            if (expression is IAcfPouCall) { return typeof(IAcfPouCall); }
            if (expression is IAcfBranch) { return typeof(IAcfBranch); }
            if (expression is IAcfRung) { return typeof(IAcfRung); }
            if (expression is IAcfJump) { return typeof(IAcfJump); }
            if (expression is IAcfReturn) { return typeof(IAcfReturn); }
            return null;
        }

        /// <summary>
        /// Builds the table with one writer per supported interface and stores it in the static
        /// field.
        /// </summary>
        private static IDictionary<Type, GeneratorDelegate> InitializeTypeGenerators()
        {
            _typeGenerators = new Dictionary<Type, GeneratorDelegate>(500)
            {
                {typeof(IAcfCoil), CoilGenerator },
                {typeof(IAcfContact), ContactGenerator },
                {typeof(IAcfPouCall), PouCallGenerator },
                {typeof(IAcfBranch), BranchGenerator },
                {typeof(IAcfJump), JumpGenerator },
                {typeof(IAcfReturn), ReturnGenerator }
            };

            return _typeGenerators;
        }

        /// <summary>
        /// Creates the table lazily on first use.
        /// </summary>
        private static IDictionary<Type, GeneratorDelegate> TypeGenerators
        {
            get { return _typeGenerators ?? InitializeTypeGenerators(); }
        }

        /// <summary>
        /// Looks up the expression's runtime type first. On a miss it maps the type to its
        /// interface, and if that interface has a writer it caches the runtime type so later
        /// lookups hit directly. Unsupported expressions return null; WriteExpression then writes
        /// nothing and the size stays at the caller's values, which WriteStatements sets to zero.
        /// </summary>
        private static GeneratorDelegate RetrieveImperativeGenerator(IAcfExpression expression)
        {
            var typeGenerators = TypeGenerators;

            Type type;
            GeneratorDelegate retValue;
            if (typeGenerators.TryGetValue(type = expression.GetType(), out retValue)) { return retValue; }

            Type ldType = RetrieveImperativeType(expression);
            if (ldType == null) { return null; }
            if (typeGenerators.TryGetValue(ldType, out retValue))
            {
                typeGenerators.Add(type, retValue);
                return retValue;
            }
            return null;
        }

        private static void WriteExpression(Isa5SourceCodeGeneratorOptions options, Point rungCoords, Point parentCoords, Point expressionCoords, IAcfExpression expression, ref int expressionWidth, ref int expressionHeight, TextWriter writer)
        {
            GeneratorDelegate generator = RetrieveImperativeGenerator(expression);
            if (generator != null) { generator(options, rungCoords, parentCoords, expressionCoords, expression, ref expressionWidth, ref expressionHeight, writer); }
        }

        /// <summary>
        /// Writes 'BOF', every top-level rung, then 'EOF'. Statements that are not rungs are
        /// skipped, and an empty container writes nothing between the signature lines.
        /// </summary>
        private static void WriteContent(Isa5SourceCodeGeneratorOptions options, IAcfStatementLanguageContainer languageContainer, TextWriter writer)
        {
            var expressions = languageContainer.Statements;
            if (!expressions.Any()) { return; }

            Point rungCoords = new Point(0, 0);
            Point expressionCoords = rungCoords;

            var rungs = expressions.OfType<IAcfRung>();
            if(rungs.Any()) { writer.WriteLine("BOF"); }
            foreach (var rung in rungs)
            {
                int expressionWidth = 0;
                int expressionHeight = 0;
                // Rungs stack downward, each starting one row after the previous rung's
                // statements; e.g. a first rung 2 rows tall starts at Y=1 and the next at Y=4.
                ++expressionCoords.Y;
                WriteRung(options, rung, expressionCoords, ref expressionWidth, ref expressionHeight, writer);
                var isa5Rung = rung as Isa5QLDRung;
                // The rung's start row is stored after it is written, and only on Isa5QLDRung
                // instances.
                if (isa5Rung != null) { isa5Rung.StartOfRungYCoord = expressionCoords.Y; }
                expressionCoords.Y += expressionHeight;
            }
            if (rungs.Any()) { writer.WriteLine("EOF"); }
        }

        /// <summary>
        /// The output is surrounded by the signature lines even when the element is not a statement
        /// language container.
        /// </summary>
        protected override void GenerateSourceCodeCore(Isa5SourceCodeGeneratorOptions options, Point coordinateFactor, IAcfTextGenerator lastGenerator, IAcfElement element, TextWriter writer)
        {
            writer.WriteLine(GetSignatureTop());
            var languageContainer = element as IAcfStatementLanguageContainer;
            if (languageContainer != null)
            {
                WriteContent(options, languageContainer, writer);
            }
            writer.WriteLine(GetSignatureBottom());
        }

        /// <summary>
        /// Tells the base generator that this output carries its own top and bottom signature
        /// lines.
        /// </summary>
        public override bool IsSignatureProvided
        {
            get { return true; }
        }

        public override string GetSignatureTop()
        {
            return "#info= QLD";
        }

        public override string GetSignatureBottom()
        {
            return "#end_info";
        }

    }
}
