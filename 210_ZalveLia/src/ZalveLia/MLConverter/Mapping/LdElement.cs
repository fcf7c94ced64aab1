/*
 * Describes one ladder instruction and turns it into STF text. The constructor stores the
 * instruction's name, identifier, instance name and arguments and immediately sizes it; a branch's
 * Add then gives it a CoordXY. ToString renders the text and, while formatting each argument,
 * reports addressing warnings; ReportMessages forwards the messages stored on the identifier, the
 * arguments and the element itself. Both reporting paths turn positions into file lines and
 * columns from the rung's Y plus this element's coordinate, so CoordXY should be set before either
 * is called, or (0,0) is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ZalveLia.Acf.Control;
using ZalveLia.MLConverter.Globalization;
using ZalveLia.MLConverter.CAMCCW;

namespace ZalveLia.MLConverter.Mapping
{
    /// <summary>
    /// Class that holds information from Logix instructions needed for code generation.
    /// Not intended to be serialized.
    /// </summary>
    internal class LdElement : LdElementForCoordinate
    {
        #region private attributes

        /// <summary>
        /// Supplies the base Y used as the file line number in every report; it is dereferenced
        /// when reporting, so it must not be null.
        /// </summary>
        private readonly ILdElementForCoordinate _rung;
        private readonly IList<ParameterMapped> _arguments;
        private readonly ParameterMapped _identifier;
        private readonly bool _includeCoordinate;
        private readonly string _instanceName;
        private readonly IMessagesStorage _messageStorage;
        /// <summary>
        /// Smallest Order among output arguments, or 0 when there are none; output rows in
        /// ConvertArgumentToString are measured from it.
        /// </summary>
        private int _minOutputOrder;
        #endregion

        #region constructors

        public LdElement(ILdElementForCoordinate rung, string name, ParameterMapped identifier, string instanceName, IList<ParameterMapped> arguments, bool includeCoordinate, IMessagesStorage msgStorage)
        {
            Name = name;
            _rung = rung;
            _identifier = identifier;
            _arguments = arguments;
            _includeCoordinate = includeCoordinate;
            _instanceName = instanceName;
            _messageStorage = msgStorage;

            // Must run after the fields and Name are set, since sizing reads Name, _arguments and
            // _includeCoordinate; changing Name later does not resize the element.
            InitOutputOffsetValueAndSize();
        }

        #endregion

        #region public methods
        /// <summary>
        /// Report response messages so the callers can listen to it.
        /// </summary>
        public void ReportMessages()
        {
            // Reports in a fixed order: the identifier's messages, then each argument's in list
            // order, then the element's own; null storages are skipped by the overload.
            if (_identifier != null)
            {
                ReportMessages(_identifier.MessagesStorage);
            }

            if (_arguments != null)
            {
                foreach (var argument in _arguments)
                {
                    ReportMessages(argument.MessagesStorage);
                }
            }

            ReportMessages(_messageStorage);
        }

        public override string ToString()
        {
            string result;
            // An unnamed element renders as an empty string, matching its (0,0) dimension; the
            // special formatting below leaves it unchanged.
            if (string.IsNullOrEmpty(Name))
            {
                result = string.Empty;
            }
            else
            {
                result = Name;
                if (_includeCoordinate)
                {
                    result += @" [" + CoordXY + @"] ";
                }

                if (_identifier != null)
                {
                    result += Constants.CommentBeginWithParenthesys + _identifier.Identifier + Constants.CommentEndWithParenthesys + " " + Constants.CommentBeginWithParenthesys + _instanceName + Constants.CommentEndWithParenthesys;
                }

                // Inputs and outputs are written in list order, separated by " , ", with " ; "
                // between the two groups even when one is empty; arguments of any other direction
                // are left out. Formatting each argument can log warnings, so every ToString call
                // reports them again.
                if (_arguments != null && _arguments.Any())
                {
                    result = result + " ( ";
                    List<string> tempList = new List<string>();
                    foreach (var input in _arguments.Where(argument => argument.Direction == AcfVariableKind.Input))
                    {
                        var sInput = ConvertArgumentToString(input);
                        tempList.Add(sInput);
                    }
                    result = result + string.Join(" , ", tempList);

                    tempList.Clear();
                    result = result + " ; ";

                    foreach (var output in _arguments.Where(argument => argument.Direction == AcfVariableKind.Output))
                    {
                        var sOutput = ConvertArgumentToString(output);
                        tempList.Add(sOutput);
                    }
                    result = result + string.Join(" , ", tempList);
                    tempList.Clear();
                    result = result + " ) ";
                }
            }

            // Apply special formatting to some STFs.
            result = ApplySpecialStfFormatting(result);
            return result;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Each STF instruction may output multiple lines. It will end in a comment string that represents the last character position of the STF block.
        ///   -> if there is no name or if the coordinate is not included only a  <code>(* [1] *)</code> and no parameter will be appended.
        ///   -> if the instruction has parameters it will also append the coordinate and =,  (e.g. <code>(* [3x2] *)</code>
        /// </summary>
        ///                 OUTPUT_1
        ///               /  
        ///    NAME (**) - OUTPUT_2 (**)
        ///  INSTANCE
        private void InitOutputOffsetValueAndSize()
        {
            var inputArgumentsCount = 0;
            var outputArgumentsCount = 0;
            var outputArgumentsMinOrder = int.MaxValue;

            if (_arguments != null)
            {
                foreach (var argument in _arguments)
                {
                    switch (argument.Direction)
                    {
                        case AcfVariableKind.Input:
                            {
                                inputArgumentsCount++;
                                break;
                            }
                        case AcfVariableKind.Output:
                            {
                                outputArgumentsCount++;
                                outputArgumentsMinOrder = Math.Min(outputArgumentsMinOrder, argument.Order);
                                break;
                            }
                    }
                }
            }

            // With no outputs the minimum stays int.MaxValue and is replaced by 0.
            _minOutputOrder = outputArgumentsMinOrder == int.MaxValue ? 0 : outputArgumentsMinOrder;

            int dx, dy;
            if (string.IsNullOrEmpty(Name))
            {
                dx = 0;
                dy = 0;
            }
            else
            {
                // Without a coordinate a named element takes one row and no width.
                if (!_includeCoordinate)
                {
                    dx = 0;
                    dy = 1;

                }
                else
                {
                    // If ladder element has multiple inputs we need to actually advance in the LD diagram.
                    bool hasInputs = _arguments != null && _arguments.Any();
                    // Example: 2 inputs and 1 output give a dimension of (3,2), and no arguments
                    // give (1,1). A list holding only arguments that are neither input nor output
                    // still counts as having inputs but gives a height of 0.
                    dx = hasInputs ? 3 : 1;
                    dy = hasInputs ? System.Math.Max(inputArgumentsCount, outputArgumentsCount) : 1;
                }
            }

            Dimension = new Point(dx, dy);
        }

        private string ApplySpecialStfFormatting(string body)
        {
            var result = body;
            // Only whitespace is added: EOR starts a new line, BST and NXB start an indented line,
            // and BND is also followed by a line break; matching ignores case and other names pass
            // through unchanged.
            if ("EOR".Equals(Name, StringComparison.InvariantCultureIgnoreCase))
            {
                result = "\n" + result;
            }
            else if ("BST".Equals(Name, StringComparison.InvariantCultureIgnoreCase))
            {
                result = "\n " + result;
            }
            else if ("BND".Equals(Name, StringComparison.InvariantCultureIgnoreCase))
            {
                result = "\n " + result + "\n";
            }
            else if ("NXB".Equals(Name, StringComparison.InvariantCultureIgnoreCase))
            {
                result = "\n   " + result;
            }

            return result;
        }

        private string ConvertArgumentToString(ParameterMapped param)
        {
            // The returned text depends only on the argument's name and identifier; the rest of
            // the method only reports warnings and never changes this string.
            var paramString = " " + Constants.CommentBeginWithParenthesys + param.Name + Constants.CommentEndWithParenthesys + Constants.CommentBeginWithParenthesys + param.Identifier + Constants.CommentEndWithParenthesys + Constants.CommentBeginWithParenthesys + Constants.CommentEndWithParenthesys;

            if (string.IsNullOrEmpty(param.Identifier)==false)
            {
                int resultOffsetY;
                int resultOffsetX;

                // The offset places the warning on the argument's row within the element: outputs
                // on the right edge, counted from the first output, and inputs on the left at
                // their Order. Example: width 3, output Order 5 and minimum output order 4 give
                // (2,1).
                if (param.Direction == AcfVariableKind.Output)
                {
                    resultOffsetY = param.Order - _minOutputOrder;
                    resultOffsetX = ((int)Dimension.X == 0) ? 0 : ((int)Dimension.X) - 1;
                }
                else
                {
                    resultOffsetY = param.Order;
                    resultOffsetX = 0;
                }

                MicroLogixVariable microVariable = null;
                var microFilenameType = string.Empty;
                // A null token or one the Variable expression rejects leaves microVariable null
                // and the file type empty; an ArgumentException while parsing is logged and does
                // not stop formatting.
                try
                {
                    if (param.MicroLogixTokenValue != null && MicroLogixConverterRegularExpressions.Variable.IsMatch(param.MicroLogixTokenValue))
                    {
                        microVariable = new MicroLogixVariable(param.MicroLogixTokenValue);
                        microFilenameType = microVariable.SplittedParts[VariableNamePart.FileType];
                    }
                }
                catch (ArgumentException ex)
                {
                    Log.GetLogger().Error("Cannot create a MicroLogixVariable with: '" + param.MicroLogixTokenValue + @"'", ex);
                }

                // SPECIAL CASE: 
                // 1 - '#': the # prefix can be used only with BT, N, or ST data files (e.g. #N2:0).
                // 2 - Identifiers using the ':' notation are reported as not supported.
                if (param.Identifier.FirstOrDefault() == '#')
                {
                    var resourceTokenMsg = ConversionReportResource.IndexedAddressingError;
                    if (microVariable != null)
                    {
                        var pre = microVariable.SplittedParts[VariableNamePart.FileType];
                        if (pre.Equals("I", StringComparison.InvariantCultureIgnoreCase) || pre.Equals("O", StringComparison.InvariantCultureIgnoreCase))
                        {
                            resourceTokenMsg = ConversionReportResource.IndexedAddressingErrorInputOutput;
                        }
                    }

                    // The format receives the token value, the identifier and the file type, in
                    // that order.
                    var message = string.Format(resourceTokenMsg, param.MicroLogixTokenValue, param.Identifier, microFilenameType);
                    ReportWarning(message, new Point(resultOffsetX, resultOffsetY), resourceTokenMsg);
                }
                // The indirect addressing '::' syntax cannot be in a user defined function block's parameter, but we still have to support them in other places 
                // (e.g. ';' separator in parameter order. e.g.  LIM Low Test Limit Test Value High Limit; 10; I:0/1; I:0/0;).
                else if (IsMicroLogixIdentifierNotation(param.Identifier))
                {
                    // Reached only for identifiers without a leading '#' that
                    // IsMicroLogixIdentifierNotation accepts; the format receives the identifier
                    // and the file type.
                    var resourceTokenMsg = ConversionReportResource.ConversionNotSupported;
                    var message = string.Format(resourceTokenMsg, param.Identifier, microFilenameType);
                    ReportWarning(message, new Point(resultOffsetX, resultOffsetY), resourceTokenMsg);
                }
            }
            return paramString;
        }

        private bool IsMicroLogixIdentifierNotation(string variableName)
        {
            // True only for a non-empty name containing ':' that is not wrapped in
            // SingleQuoteCharacter at both ends. Example: N7:0 gives true, the same text wrapped
            // in that character gives false, and a one-character name is never treated as wrapped.
            var isIdentifierNotation = false;
            if (string.IsNullOrEmpty(variableName) == false)
            {
                if (variableName.Length < 2 || variableName.First() != Constants.SingleQuoteCharacter || variableName.Last() != Constants.SingleQuoteCharacter)
                {
                    isIdentifierNotation = variableName.Contains(':');
                }
            }
            return isIdentifierNotation;
        }
        #endregion

        #region private methods - conversion report
        /// <summary>
        /// Source rung coordinate will be used as file line number (3rd argument)
        /// The others in current instruction will be used as, transform to string as argument of file column number (4th arugment).
        /// </summary>
        private void ReportWarning(string message, Point coordinateOffet, string resourcePhrase)
        {
            // An empty message is rejected like a null one, both with ArgumentNullException.
            if (string.IsNullOrEmpty(message))
            {
                throw new ArgumentNullException("message");
            }


            var selectedStf = Ladder.GetStfFilenameFromSelection();
            var columnNumber = Convert.ToInt32(CoordXY.X) + Convert.ToInt32(coordinateOffet.X);
            // Source rung coordinate will be used as file line number.
            var lineNumber = Convert.ToInt32(_rung.CoordXY.Y) + Convert.ToInt32(CoordXY.Y) + Convert.ToInt32(coordinateOffet.Y);
            // The resource phrase is passed in the sender-name position of the warning event; the
            // end line and end column are left at 0.
            Report.GetReporter().LogWarningEvent(new Microsoft.Build.Framework.BuildWarningEventArgs(null, null, selectedStf, lineNumber, columnNumber, 0, 0, message, null, resourcePhrase));
        }

        private void ReportMessages(IMessagesStorage messagesStorage)
        {
            // A missing storage is skipped, so callers can pass an identifier's or argument's
            // storage without checking it.
            if (messagesStorage == null)
            {
                return;
            }

            var selectedStf = Ladder.GetStfFilenameFromSelection();
            // Stored messages carry no offset, so all of them point at the element's own top-left
            // cell.
            var columnNumber = Convert.ToInt32(CoordXY.X);
            var lineNumber = Convert.ToInt32(_rung.CoordXY.Y) + Convert.ToInt32(CoordXY.Y);

            // Errors are logged first, then warnings, then plain messages at normal importance.
            foreach (var error in messagesStorage.Errors)
            {
                Report.GetReporter().LogErrorEvent(new Microsoft.Build.Framework.BuildErrorEventArgs(null, null, selectedStf, lineNumber, columnNumber, 0, 0, error.Message, null, error.ResourceName));
            }

            foreach (var warning in messagesStorage.Warnings)
            {
                Report.GetReporter().LogWarningEvent(new Microsoft.Build.Framework.BuildWarningEventArgs(null, null, selectedStf, lineNumber, columnNumber, 0, 0, warning.Message, null, warning.ResourceName));
            }

            foreach (var message in messagesStorage.Messages)
            {
                Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, selectedStf, lineNumber, columnNumber, 0, 0, message.Message, null, message.ResourceName, Microsoft.Build.Framework.MessageImportance.Normal));
            }
        }
        #endregion
    }
}
