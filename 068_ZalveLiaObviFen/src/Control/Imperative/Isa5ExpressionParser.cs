using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Utilities;

namespace ZalveLia.ObviFen.Control.Imperative
{
  /// <summary>
  /// Turns an operand string into an access tree. A defined word is tried first, then a literal,
  /// then a direct variable, and anything else is treated as a variable path.
  /// </summary>
  public class Isa5ExpressionParser : AcfServiceProviderElement, IAcfExpressionParser
  {
    #region Constants

    // By default, assume a non-inclusive character identifier.
    private const string FieldPattern = @"(_?[_0-9a-zA-Z])*";
    private const char OpenBrace = '[';
    private const char CloseBrace = ']';
    private const char Quote = '\'';
    private const char PathSeparator = '.';
    private const char SubscriptSeparator = ',';
    private const Int32 OneChar = 1;

    #endregion

    #region Public Methods

    /// <summary>
    /// Parses the expression.
    /// </summary>
    /// <param name="symbolTable">The symbol table.</param>
    /// <param name="expressionLiteral">The expression literal.</param>
    /// <returns>A parsed expression.</returns>
    public IAcfExpression ParseExpression(IAcfSymbolicElementTable symbolTable, string expressionLiteral)
    {
      // A null table and a null string are replaced by the empty table and the empty string, so
      // the parsers below never see null.
      if (symbolTable == null)
        symbolTable = AcfSymbolicElementTable.Empty;

      if (expressionLiteral == null)
        expressionLiteral = String.Empty;

      var result = ParsePrimaryExpression(symbolTable, expressionLiteral);
      // References are resolved only after the whole tree is built, so every nested access is in
      // place before lookup.
      result.UpdateReferences(symbolTable);

      return result;
    }

    /// <summary>
    /// Parses the primary expression.
    /// </summary>
    /// <param name="symbolTable">The symbol table.</param>
    /// <param name="expression">The expression.</param>
    /// <returns></returns>
    public IAcfElementAccess ParsePrimaryExpression(IAcfSymbolicElementTable symbolTable, string expression)
    {
      // Each top-level parse gets a fresh set of defined-word names. The comparison ignores case,
      // so a definition that refers back to itself in another casing is still caught as circular.
      return ParsePrimaryExpressionCore(new HashSet<String>(StringComparer.OrdinalIgnoreCase), symbolTable, expression);
    }

    private IAcfElementAccess ParsePrimaryExpressionCore(ICollection<String> usedDefinedWords,
      IAcfSymbolicElementTable symbolTable, string expression)
    {
      IAcfElementAccess access;

      // The order of these tries matters. A defined word is looked up before the literal check, so
      // a defined name that reads like a literal resolves to its definition.
      if ((access = TryParseDefinedWord(usedDefinedWords, symbolTable, expression)) != null)
        return access;

      if ((access = TryParseLiteral(symbolTable, expression)) != null)
        return access;

      if ((access = TryParseDirectVariable(expression)) != null)
        return access;

      return ParseVariable(expression);
    }

    /// <summary>
    /// Parses the specified expression into top-level variables.
    /// </summary>
    /// <param name="expression">The expression.</param>
    /// <returns></returns>
    private IAcfVariableAccess ParseVariable(string expression)
    {
      var access = CreateVariableAccess(expression);
      var index = IndexOfDelimiter(expression);
      // An expression with no dot or bracket, or one the numeric pattern matches, stays a single
      // variable access. The numeric check keeps a value such as "1.5" from being split at its
      // dot.
      if (index == -1 || Isa5LiteralParser.REG_NUMERIC.IsMatch(expression))
        return access;

      // For "a.b[1]" the delimiter is 1. The statements become the access for "a", then the field
      // "b", then the array item "1", each taking the one before it as its left side.
      var items = ParseMultiElementVariable(expression, index);
      access.Statements.AddRange(items);
      return access;
    }

    /// <summary>
    /// Indexes the of delimiter.
    /// </summary>
    /// <param name="expressionLiteral">The expression literal.</param>
    /// <returns></returns>
    public Int32 IndexOfDelimiter(string expressionLiteral)
    {
      // Only a dot or an opening bracket can start a member access. For "a.b" this returns 1, and
      // it returns -1 when neither is present.
      return expressionLiteral.IndexOfAny(new[] { PathSeparator, OpenBrace });
    }

    /// <summary>
    /// Parses the multi element variable.
    /// </summary>
    /// <param name="expression">The expression.</param>
    /// <param name="delimiter">The delimiter.</param>
    /// <returns></returns>
    public IEnumerable<IAcfExpression> ParseMultiElementVariable(string expression, Int32 delimiter)
    {
      var items = new List<IAcfExpression>();
      var identifier = expression.Substring(0, delimiter);
      // A leading delimiter, as in ".x" or "[0]", leaves no base identifier. The result is then an
      // empty list.
      if (identifier == String.Empty)
        return items;

      IAcfElementAccess access = CreateVariableAccess(identifier);
      items.Add(access);

      // Each pass consumes one field or one subscript. The delimiter then points at the character
      // that follows it.
      while (delimiter != -1 && delimiter < expression.Length)
      {
        switch (expression[delimiter])
        {
          case PathSeparator:
            {
              var fieldDelimiterIndex = delimiter + OneChar;
              // The field name runs until the first character the field pattern does not accept.
              // The next delimiter therefore ends the name.
              delimiter = IndexOfEndingSymbol(fieldDelimiterIndex, expression);
              var fieldExpression = expression.Substring(fieldDelimiterIndex, delimiter - fieldDelimiterIndex);
              access = CreateField(fieldExpression, access);
              break;
            }
          case OpenBrace:
            {
              var subscriptDelimiterIndex = delimiter + OneChar;
              // The closing bracket search skips nested brackets and quoted text, so "a[b[1]]"
              // takes "b[1]" as the whole subscript.
              delimiter = IndexOfClosingBrace(subscriptDelimiterIndex, expression);
              if (delimiter == -1)
                throw new AcfMalformedExpressionException(String.Format(CultureInfo.CurrentCulture,
                  "Missing closing bracket in expression '{0}'.", expression));
              var arrayExpression = expression.Substring(subscriptDelimiterIndex, delimiter - subscriptDelimiterIndex);
              access = CreateArrayItem(arrayExpression, access);
              // Steps past the closing bracket so the next pass reads the character after it.
              delimiter = delimiter + OneChar;
              break;
            }
          default:
            // Any other character ends the path parse, and the accesses collected so far are
            // returned.
            return items;
        }

        items.Add(access);
      }

      return items;
    }

    /// <summary>
    /// Gets the index where the next comma is found. If the current character is a
    /// bracket, then only the end of the bracket is checked.
    /// </summary>
    /// <param name="startingIndex">The starting index.</param>
    /// <param name="expression">The expression.</param>
    /// <returns></returns>
    public static Int32 IndexOfComma(Int32 startingIndex, string expression)
    {
      // Finds the comma that ends the current subscript and skips any bracketed parts along the
      // way. For "x[1,2],y" searched from 0 it returns 6, the comma after the closing bracket.
      var indexOf = startingIndex;
      do
      {
        indexOf = expression.IndexOfAny(new[] { SubscriptSeparator, OpenBrace }, indexOf);
        if (indexOf == -1)
          return -1;

        // The common case, where the comma is found before any other addition declaration.
        if (expression[indexOf] == SubscriptSeparator)
          return indexOf;

        if (expression[indexOf] != OpenBrace)
          throw new InvalidOperationException();

        // A nested bracket is skipped as a whole, so commas inside it are not taken as separators.
        indexOf = IndexOfClosingBrace(indexOf + OneChar, expression);
        if (indexOf == -1)
          return -1;
        indexOf++;
      }
      while (indexOf < expression.Length);
      return -1;
    }

    /// <summary>
    /// Returns the index of the bracket that closes the one just before openingBraceIndex, or -1 if
    /// none is found. Quoted text is skipped, so a bracket inside quotes does not count.
    /// </summary>
    private static Int32 IndexOfClosingBrace(Int32 openingBraceIndex, string expression)
    {
      var result = openingBraceIndex;

      do
      {
        result = expression.IndexOfAny(new[] { Quote, OpenBrace, CloseBrace }, result);
        if (result == -1)
          return -1;

        // Another common case.
        if (expression[result] == CloseBrace)
          return result;

        if (expression[result] == Quote)
        {
          result = IndexOfClosingQuote(result + OneChar, expression);
        }
        else if (expression[result] == OpenBrace)
        {
          // Recursion handles nested brackets to any depth. Each level returns the index of its
          // own closing bracket.
          result = IndexOfClosingBrace(result + OneChar, expression);
        }

        if (result == -1)
          return -1;
        // Moves past the quote or bracket just closed, so the search goes on after it.
        ++result;
      } while (result < expression.Length);

      return result;
    }

    private static Int32 IndexOfClosingQuote(Int32 openingQuote, string expression)
    {
      // Quotes are matched plainly, with no escape handling. The next quote character closes the
      // string.
      return expression.IndexOf(Quote, openingQuote);
    }

    /// <summary>
    /// Gets the index where the field declaration ends.
    /// </summary>
    /// <param name="startingSymbol">The starting symbol.</param>
    /// <param name="expression">The expression.</param>
    /// <returns></returns>
    public static Int32 IndexOfEndingSymbol(Int32 startingSymbol, string expression)
    {
      // The pattern can match zero characters, so a match always succeeds. For ".[" the field name
      // is empty and the returned index equals startingSymbol.
      var regex = new Regex(FieldPattern);
      var matchResult = regex.Match(expression, startingSymbol);
      if (!matchResult.Success)
      {
        return startingSymbol;
      }

      return startingSymbol + matchResult.Length;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Tries the parse defined word.
    /// </summary>
    /// <param name="usedDefinedWords">The used defined words.</param>
    /// <param name="symbolTable">The symbol table.</param>
    /// <param name="expression">The expression.</param>
    /// <returns></returns>
    private IAcfElementAccess TryParseDefinedWord(ICollection<string> usedDefinedWords,
      IAcfSymbolicElementTable symbolTable, string expression)
    {
      // Tried first so a defined word wins over every other reading of the same text.
      var definedWord = symbolTable.Find<IAcfDefinedWord>(expression);
      if (definedWord == null)
        return null;

      // The name is already on the current expansion path, so expanding it again would recurse
      // without end. The set is shared down the whole chain, so a loop such as A to B to A is also
      // rejected.
      if (usedDefinedWords.Contains(definedWord.Name))
      {
        var message = String.Format(CultureInfo.CurrentCulture,
          global::ZalveLia.ObviFen.Globalization.Control.CircularDefinedWordReference,
          expression);
        throw new AcfMalformedExpressionException(message);
      }
      usedDefinedWords.Add(definedWord.Name);

      var access = CreateVariableAccess(expression);
      // The equivalent text is parsed with the same set of used names. It can itself be a defined
      // word, a literal or a path.
      var item = ParsePrimaryExpressionCore(usedDefinedWords, symbolTable, definedWord.Equivalent);
      access.Statements.Add(item);

      return access;
    }

    /// <summary>
    /// Tries the parse literal.
    /// </summary>
    /// <param name="symbolTable">The symbol table.</param>
    /// <param name="expression">The expression.</param>
    /// <returns></returns>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private IAcfElementAccess TryParseLiteral(IAcfSymbolicElementTable symbolTable, string expression)
    {
      var parser = Isa5LiteralParser.TryParseLiteral(symbolTable, expression);
      if (parser != null)
      {
        // The value is checked against the declared data type only when the grandparent is a
        // variable access.
        if (Parent != null && Parent.Parent != null && Parent.Parent is AcfVariableAccess)
        {
          var variable = ((AcfVariableAccess)Parent.Parent).Variable;
          try
          {
            if (variable != null)
              Isa5SimpleBodyValueValidator.ValidateStringValue(variable.DataType, expression);
          }
          catch (InvalidOperationException)
          {
            // A value that fails the type check is not taken as a literal. Parsing then goes on to
            // the direct-variable and variable readings.
            return null;
          }
          catch (ArgumentNullException)
          {
            return null;
          }
          catch (Exception ex)
          {
            // Any other validation error is only logged and reported. The literal is still
            // created.
            Isa5Logger.Logger.Warn("Error in TryParseLiteral->ValidateStringValue", ex);
            AcfOutputUtility.OutputService.PrintToOutputWindow("Error in TryParseLiteral->ValidateStringValue: " + ex.Message, true);
          }
        }
        return CreateLiteral(symbolTable, expression, parser);
      }

      return null;
    }

    /// <summary>
    /// Tries the parse direct variable.
    /// </summary>
    /// <param name="expression">The expression.</param>
    /// <returns></returns>
    private IAcfElementAccess TryParseDirectVariable(string expression)
    {
      // Text that is a valid wiring protocol is kept whole as one variable access and is not split
      // at dots or brackets.
      if (Isa5DirectVariable.IsValidWiringProtocol(expression))
        return CreateVariableAccess(expression);

      return null;
    }

    /// <summary>
    /// Creates the literal.
    /// </summary>
    /// <param name="symbolTable">The symbol table.</param>
    /// <param name="literalConstant">The literal constant.</param>
    /// <param name="parser">The parser.</param>
    /// <returns></returns>
    private IAcfElementAccess CreateLiteral(IAcfSymbolicElementTable symbolTable, string literalConstant,
      Isa5LiteralParserFunction parser)
    {
      var access = (IAcfLiteralAccess)CreatePart(typeof (IAcfLiteralAccess));
      access.Reference = literalConstant;

      var isa5LiteralAccess = access as Isa5LiteralAccess;
      // The literal parser is attached only when the created part is this concrete type.
      if (isa5LiteralAccess != null)
        isa5LiteralAccess.LiteralParser = parser;

      access.UpdateReferences(symbolTable);
      return access;
    }

    /// <summary>
    /// Creates the field.
    /// </summary>
    /// <param name="fieldExpression">The field expression.</param>
    /// <param name="left">The left.</param>
    /// <returns></returns>
    private IAcfElementAccess CreateField(string fieldExpression, IAcfElementAccess left)
    {
      var access = (IAcfFieldAccess)CreatePart(typeof (IAcfFieldAccess));
      access.Reference = fieldExpression;
      access.Left = left;
      return access;
    }

    /// <summary>
    /// Creates the array item.
    /// </summary>
    /// <param name="arrayExpression">The array expression.</param>
    /// <param name="left">The left.</param>
    /// <returns></returns>
    private IAcfElementAccess CreateArrayItem(string arrayExpression, IAcfElementAccess left)
    {
      var access = (IAcfArrayItemAccess)CreatePart(typeof (IAcfArrayItemAccess));
      access.Reference = arrayExpression;
      access.Left = left;
      return access;
    }

    /// <summary>
    /// Creates the variable access.
    /// </summary>
    /// <param name="expression">The expression.</param>
    /// <returns></returns>
    private IAcfVariableAccess CreateVariableAccess(string expression)
    {
      var access = (IAcfVariableAccess)CreatePart(typeof (IAcfVariableAccess));
      access.Reference = expression;
      return access;
    }

    #endregion
  }
}
