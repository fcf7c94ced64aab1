/*
 * Checks one argument of a POU call in two steps that both add to the caller's result collection.
 * First, the right-hand expression is passed to its own validator. Then the argument's data type
 * is compared with the type of its right expression. For operator calls, the comparison uses the
 * operator's accepted input or output type lists instead of the assignment rules. Both
 * CanAssignFrom overloads are virtual, so a subclass can change how assignment compatibility is
 * decided.
 */
namespace ZalveLia.ObviFen.Control.Imperative
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.Core.Authoring;
    using ZalveLia.ObviFen.Globalization;

    public class Isa5ArgumentValidator : Isa5Validator
    {
        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            // Both steps below dereference the argument and its Right expression, so the source
            // given here must be an IAcfArgument with a right expression.
            var argument = source as IAcfArgument;

            // Validate the right expression
            ValidateArgumentRight(argument, results);

            // Verify compatibility between parent and right type
            this.ValidateArgumentAssignation(argument, results);
        }

        /// <summary>
        /// Passes the right expression to its own validator, which adds its findings to the same
        /// result collection. Two cases are skipped: a nested argument, and an unconnected output.
        /// </summary>
        private static void ValidateArgumentRight(IAcfArgument source, ICollection<IAcfValidationResult> results)
        {
            // A right expression that is itself an argument is not validated here.
            if (source.Right is IAcfArgument)
            {
                return;
            }

            //
            // An output argument of a called function, function block or program may have an empty right reference.
            // Then the output is not connected to a variable.
            //
            bool isRightResultEmpty = source.IsOutput &&
                                      source.PouCall != null &&
                                      source.PouCall.CalledPou != null &&
                                      (source.PouCall.CalledPou.Kind == AcfPouKind.Function ||
                                       source.PouCall.CalledPou.Kind == AcfPouKind.FunctionBlock ||
                                       source.PouCall.CalledPou.Kind == AcfPouKind.Program);
            
            // An empty variable reference on an output of a function, function block or program
            // call means the output is left unconnected. It skips validation so that no error is
            // reported. An empty reference on any other argument still reaches the right
            // validator.
            if (source.Right is IAcfVariableAccess &&
                ((IAcfVariableAccess)source.Right).Reference == string.Empty)
            {
                if (isRightResultEmpty)
                {
                    return;
                }
            }

            if (source.Right.Validator != null)
            {
                source.Right.Validator.Validate(source.Right, results);
            }
        }

        /// <summary>
        /// The checks run in a fixed order: output-to-literal, operator call, unknown types, then
        /// the direction-specific assignment check. Each of the first three returns early, so the
        /// later checks never run after one of them applies.
        /// </summary>
        private void ValidateArgumentAssignation(IAcfArgument source, ICollection<IAcfValidationResult> results)
        {
            // A literal cannot receive the value of an output argument.
            if (source.IsOutput && TryGetRightLiteral(source) != null)
            {
                // For example, an output argument wired to a literal such as 5 gets this result
                // and no type check.
                results.Add(new AcfValidationResult(source, Validation.InvalidAssignation, false));
                return;
            }

            // If the expression under study is an operator call, we verify it and return.
            IIsa5Operator operatorBlock = TryGetArgumentOperator(source);

            if (operatorBlock != null)
            {
                this.ValidateOperatorArgument(source, operatorBlock, results);
                return;
            }

            //
            // When a datatype is unknown there is nothing to compare.
            //
            if ((source.DataType == null) ||
                (source.Right.DataType == null))
            {
                return;
            }

            if (source.IsOutput)
            {
                // For an output the value flows from the argument into the variable. The check is
                // therefore reversed: the variable must accept the argument. Right expressions
                // that are not variable accesses are not compared.
                var rightVariableAccess = source.Right as IAcfVariableAccess;

                if (rightVariableAccess != null && !this.CanAssignFrom(rightVariableAccess, source))
                {
                    string message = this.GetAssignTypeMismatchWarning(source.Right.DataType, source.DataType);
                    results.Add(new AcfValidationResult(source, message, false));
                }
            }
            else if (source.IsInput && !this.CanAssignFrom(source))
            {
                string message = this.GetAssignTypeMismatchWarning(source.Right.DataType, source.DataType);
                var rightVariableAccess = source.Right as IAcfVariableAccess;

                // When the right reference matches the numeric literal pattern, the type-mismatch
                // text is replaced by the data type size message.
                if (rightVariableAccess != null && Isa5LiteralParser.REG_NUMERIC.IsMatch(rightVariableAccess.Reference))
                {
                    message = Validation.InvalidDataTypeSize;
                }

                results.Add(new AcfValidationResult(source, message, false));
            }
        }

        /// <summary>
        /// Returns the right expression itself when it is a literal. It also returns the first
        /// statement of a variable access whose statements are all literals. Otherwise it returns
        /// null.
        /// </summary>
        private static IAcfLiteralAccess TryGetRightLiteral(IAcfRightExpressionProvider source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (source.Right == null)
            {
                return null;
            }

            // check right expression for a immediate literal input
            if (source.Right is IAcfLiteralAccess)
            {
                return (IAcfLiteralAccess)source.Right;
            }

            // check for a literal inside container-access
            var rightVariableAccess = source.Right as IAcfVariableAccess;
            if (rightVariableAccess == null)
            {
                return null;
            }

            // The Any test is needed because All is true for an empty list, and First would then
            // throw.
            if (!rightVariableAccess.Statements.Any() ||
                !rightVariableAccess.Statements.All(access => access is IAcfLiteralAccess))
            {
                return null;
            }

            return (IAcfLiteralAccess)rightVariableAccess.Statements.First();
        }

        /// <summary>
        /// The as-cast can still yield null for an operator-kind POU that is not an IIsa5Operator.
        /// The argument then falls through to the generic type checks.
        /// </summary>
        private static IIsa5Operator TryGetArgumentOperator(IAcfArgument source)
        {
            if (source.PouCall != null &&
                source.PouCall.CalledPou != null &&
                source.PouCall.CalledPou.Kind == AcfPouKind.Operator)
            {
                return source.PouCall.CalledPou as IIsa5Operator;
            }

            return null;
        }

        /// <summary>
        /// An argument flagged as both input and output is checked against both type lists and can
        /// get two results.
        /// </summary>
        private void ValidateOperatorArgument(IAcfArgument source, IIsa5Operator operatorBlock, ICollection<IAcfValidationResult> results)
        {
            if (source.Right.DataType == null)
            {
                return;
            }

            if (source.IsInput)
            {
                // Validate the input argument only
                this.ValidateOperatorArgumentInput(source, operatorBlock, results);
            }

            if (source.IsOutput)
            {
                // Validate the output argument only
                this.ValidateOperatorArgumentOutput(source, operatorBlock, results);
            }
        }

        private void ValidateOperatorArgumentInput(IAcfArgument source, IIsa5Operator operatorBlock, ICollection<IAcfValidationResult> results)
        {
            ValidateOperatorArgumentDataTypes(source, operatorBlock.InputDataTypes, results);
        }

        private void ValidateOperatorArgumentOutput(IAcfArgument source, IIsa5Operator operatorBlock, ICollection<IAcfValidationResult> results)
        {
            ValidateOperatorArgumentDataTypes(source, operatorBlock.OutputDataTypes, results);
        }

        /// <summary>
        /// A Direct input passes when the operator lists Direct or DWord; for example, lists INT
        /// and DWORD accept it. Every other right type needs an exact StandardDataType match,
        /// except Void, which always passes. A Direct output goes to the second branch and needs an
        /// exact match.
        /// </summary>
        private void ValidateOperatorArgumentDataTypes(IAcfArgument source, IEnumerable<IAcfDataType> dataTypes, ICollection<IAcfValidationResult> results)
        {
            //
            // A direct input is accepted by an operator that takes a direct or a double word type.
            //
            if (source.Right.DataType.StandardDataType == AcfStandardDataType.Direct && source.IsInput)
            {
                if (!dataTypes.Any(dt =>
                    dt.StandardDataType == AcfStandardDataType.Direct ||
                    dt.StandardDataType == AcfStandardDataType.DWord))
                {
                    // The message names the right type and every accepted type, joined by
                    // ComposeDataTypes.
                    string message = string.Format(Validation.AssignTypeMispatch, source.Right.DataType.Name, ComposeDataTypes(dataTypes));
                    results.Add(new AcfValidationResult(source, message, false));
                }
            }
            //
            // Otherwise the right type must be one of the operator types, unless it is void.
            //
            else if (!dataTypes.Any(dt => dt.StandardDataType == source.Right.DataType.StandardDataType) &&
                source.Right.DataType.StandardDataType != AcfStandardDataType.Void)
            {
                string message = string.Format(Validation.AssignTypeMispatch, source.Right.DataType.Name, ComposeDataTypes(dataTypes));
                results.Add(new AcfValidationResult(source, message, false));
            }
        }

        /// <summary>
        /// Anonymous array types are named by their element type plus formatted dimensions instead
        /// of their own name, on both the assigned and expected side.
        /// </summary>
        private string GetAssignTypeMismatchWarning(IAcfDataType assignType, IAcfDataType expectedType)
        {
            string assignTypeName = assignType.Name;
            if (assignType is Isa5AnonymousArrayType)
            {
                IAcfDataType assignTypeArrayType = ((IAcfArrayType)assignType).ElementDataType;
                assignTypeName = assignTypeArrayType.Name + ZalveLia.ObviFen.Viewpoints.Dictionary.ArrayType.FormatDimensions(((IAcfArrayType)assignType));
            }

            string expectedTypeName = expectedType.Name;
            if (expectedType is Isa5AnonymousArrayType)
            {
                IAcfDataType expectedTpeArrayType = ((IAcfArrayType)expectedType).ElementDataType;
                expectedTypeName = expectedTpeArrayType.Name + ZalveLia.ObviFen.Viewpoints.Dictionary.ArrayType.FormatDimensions(((IAcfArrayType)expectedType));
            }

            return string.Format(Validation.AssignTypeMispatch, assignTypeName, expectedTypeName);
        }

        /// <summary>
        /// Joins names with ", ". For example, INT and DINT give "INT, DINT", and an empty list
        /// gives an empty string.
        /// </summary>
        private static string ComposeDataTypes(IEnumerable<IAcfDataType> dataTypes)
        {
            string result = string.Empty;

            foreach (var dataTypeName in dataTypes.Select(dt => dt.Name))
            {
                if (result != string.Empty)
                {
                    result += ", ";
                }

                result += dataTypeName;
            }

            return result;
        }

        #region ASSIGNMENT

        /// <summary>
        /// Treats the argument itself as a variable access and asks whether it accepts its right
        /// expression; used for inputs.
        /// </summary>
        public virtual bool CanAssignFrom(IAcfArgument source)
        {
            return ((IAcfVariableAccess)source).CanAssignFrom(source.Right);
        }

        /// <summary>
        /// Reversed direction used for outputs: the right variable must accept the argument.
        /// </summary>
        public virtual bool CanAssignFrom(IAcfVariableAccess rightVariableAccess, IAcfArgument source)
        {
            return rightVariableAccess.CanAssignFrom(source);
        }

        #endregion

    }
}
