/*
 * Builds the LL parser grammar that turns LD ASCII tokens into an AST of rungs, instructions,
 * branches, sub-branches and function parameters. The constructor creates a terminal for each
 * token kind it uses and wires the nonterminal productions, tree-construction rules, error
 * handlers and completion callbacks. The handlers and callbacks below run only when the parser
 * invokes them during a parse. The error handlers scan ahead with the token reader to
 * resynchronise at the next instruction keyword, branch keyword or line end, then let parsing
 * continue. The completion callbacks for inputs-count and EnEno tokens look back through the token
 * list and ask the injected instructions model about the preceding function, reporting a warning
 * when the parameter is not accepted there.
 */
#region Using directives

using System;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Lexing;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.LLParser;
using ActiproSoftware.Text.Parsing.LLParser.Implementation;
using ZalveLia.Acf.Control;
using SELDALOR.TextBaseLadderEditor;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

#endregion

namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    #region Class: LdAsciiGrammar

    /// <summary>
    /// A grammar for the LD Ascii language.
    /// </summary>
    public class LdAsciiGrammar : Grammar
    {
        #region Fields
        /// <summary>
        /// Kept as a field, unlike the other nonterminals, because ErrorSingleLineEnd calls
        /// CanMatch on it to stop skipping once an instruction can start.
        /// </summary>
        private readonly NonTerminal instructionStatement;
        /// <summary>
        /// Instructions model queried by the look-back helpers to map a function's text to a name
        /// and to read that POU's flags.
        /// </summary>
        private readonly IInstructionsModel instructionListEditor;
        /// <summary>
        /// Inputs-count texts compared case-insensitively against the completed token; either value
        /// draws the non-standard-syntax warning before any look-back check runs.
        /// </summary>
        private const string InuptsCount0 = "IN:=0";
        private const string InuptsCount1 = "IN:=1";
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the LdAsciiGrammar class.
        /// </summary>
        public LdAsciiGrammar(IInstructionsModel instructionListEditor, IEditorDocument document, LdAsciiClassificationTypeProvider classificationProvider)
            : base("LD ASCII language")
        {
            this.instructionListEditor = instructionListEditor;

            // ---Create terminalClasses---

            TokenId tokenId = new TokenId();

            // Every terminal shares this one TokenId and takes its numeric id from an LdAsciiToken
            // value, so these ids are what the parser compares against the tokens it reads.
            Terminal tkDot = new Terminal((int)LdAsciiToken.Dot, tokenId);
            Terminal tkConstant = new Terminal((int)LdAsciiToken.constant, tokenId);
            Terminal tkComa = new Terminal((int)LdAsciiToken.Comma, tokenId);
            // ErrorAlias gives the text used for the terminal in parse error messages instead of
            // its internal name.
            Terminal tkLBracket = new Terminal((int)LdAsciiToken.LBracket, tokenId) { ErrorAlias = "[" };
            Terminal tkRBracket = new Terminal((int)LdAsciiToken.RBracket, tokenId) { ErrorAlias = "]" };
            Terminal tkIdentifier = new Terminal((int)LdAsciiToken.identifier, tokenId);
            Terminal tkSingleExpression = new Terminal((int)LdAsciiToken.keywordSingleExpression, tokenId);

            Terminal tkBranchStart = new Terminal((int)LdAsciiToken.keywordBranchStart, tokenId) { ErrorAlias = "BST" };
            Terminal tkBranchEnd = new Terminal((int)LdAsciiToken.keywordBranchEnd, tokenId) { ErrorAlias = "BND" };
            Terminal tkMoreSubBranch = new Terminal((int)LdAsciiToken.keywordMoreSubBranch, tokenId) { ErrorAlias = "NXB" };

            Terminal tkInteger = new Terminal((int)LdAsciiToken.IntegerNumber, tokenId);
            Terminal tkReal = new Terminal((int)LdAsciiToken.RealNumber, tokenId);

            // Line and document ends take their error texts from the localized resources.
            Terminal tkNewLine = new Terminal((int)LdAsciiToken.NewLine, tokenId) { ErrorAlias = TextLDResource.NewLineErrorAlias };
            Terminal tkEndOfDocument = new Terminal((int)LdAsciiToken.DocumentEnd, tokenId) { ErrorAlias = TextLDResource.DocumentEndErrorAlias };

            Terminal tkTRUE = new Terminal((int)LdAsciiToken.TRUE, tokenId);
            Terminal tkFALSE = new Terminal((int)LdAsciiToken.FALSE, tokenId);
            Terminal tkRPExpression = new Terminal((int)LdAsciiToken.keywordRPExpression, tokenId);
            Terminal tkParameterInterrogation = new Terminal((int)LdAsciiToken.ParameterInterrogation, tokenId);
            Terminal tkConversion = new Terminal((int)LdAsciiToken.Conversion, tokenId);
            Terminal tkSeparator = new Terminal((int)LdAsciiToken.Separator, tokenId);
            Terminal tkLPExpression = new Terminal((int)LdAsciiToken.keywordLPExpression, tokenId);
            // These two terminals get completion callbacks in the constantParameter production
            // that may raise a warning.
            Terminal tkInputsCount = new Terminal((int)LdAsciiToken.InputsCountParameter, tokenId);
            Terminal tkEnEno = new Terminal((int)LdAsciiToken.EnEnoParameter, tokenId);

            // ---Create productions---
            Root = new NonTerminal ("rungList");
            // Only the constructor refers to these nonterminals, so locals suffice; productions
            // are assigned after all are created because they refer to one another recursively.
            NonTerminal rung = new NonTerminal ("rung");
            instructionStatement = new NonTerminal("instruction_statement");
            NonTerminal function = new NonTerminal ("function_call");
            NonTerminal subBranch = new NonTerminal ("subBranch_statement");
            // A branch is BST, instructions, one or more NXB sub-branches and BND; the leading
            // instructions become the first SubBranchAstNode, so BST A NXB B NXB C BND yields
            // three sub-branches holding A, B and C.
            NonTerminal branch = new NonTerminal ("branch_statement");
            // One or more parameter specs after a function keyword; the list is optional, so a
            // function may have no parameters.
            NonTerminal parameterList = new NonTerminal ("parameterList");
            // A variable is an array access followed by zero or more dot-separated field accesses,
            // each either another array access or a bare integer element, as in x[1].y.2.
            NonTerminal variableAccess = new NonTerminal ("variableAccess");
            // Optional identifier and up to two bracket specifiers, as in m[1][2]; each specifier
            // is added to the node conditionally on whether its label matched.
            NonTerminal arrayAccess = new NonTerminal ("arrayAccess");
            // Constants are tried before variable access in parameterSpec; only the variable
            // alternative gets the document and classification provider, and only it recovers with
            // AdvanceToFunction.
            NonTerminal constantParameter = new NonTerminal ("constantParameter");
            NonTerminal fieldAccess = new NonTerminal ("fieldAccess");
            // Brackets hold comma-separated field groups, and each group holds parameter specs
            // joined by the separator token, so variables and constants can appear nested as
            // indexes.
            NonTerminal arraySpecifier = new NonTerminal ("arraySpecifier");
            NonTerminal elementAccess = new NonTerminal ("elementAccess");
            NonTerminal arraySpecFields = new NonTerminal ("arraySpecFields");
            // Its ErrorAlias names the whole parameter in messages when neither alternative
            // matches.
            NonTerminal parameterSpec = new NonTerminal ("parameterSpec") { ErrorAlias = TextLDResource.ParameterErrorAlias };
            NonTerminal unknownFunction = new NonTerminal("unknown Fct");
            // Any number of rungs must end at the document-end token; OnErrorContinue keeps the
            // parse going when that token is not reached, and each rung AST is added to the list's
            // Members.
            Root.Production =
                (rung.ZeroOrMore().SetLabel ("rungs") + tkEndOfDocument.OnErrorContinue())
                > Ast<RungListAstNode>()
                .AddToCollectionProperty<RungAstNode>(rl => rl.Members, AstChildrenFrom("rungs"));
               
            // CanAlwaysMatch makes a rung count as matchable whatever the look-ahead token is, so
            // an unexpected token at a line start goes into the rung production and its
            // ErrorSingleLineEnd handler.
            rung.CanMatchCallback = CanAlwaysMatch;
            // --- rung ---
            rung.Production =
                (instructionStatement.ZeroOrMore().SetLabel("instruction")
                + tkNewLine.OnError(ErrorSingleLineEnd))
                > Ast<RungAstNode>()
                .AddToCollectionProperty<InstructionAstNode>(r => r.Members, AstChildrenFrom("instruction"));

            // A rung is zero or more instructions up to a newline. Each instruction is a known
            // function keyword, whose value node gives the Name and whose parameter children
            // become Members; a branch, recovered by AdvanceToFunction on error; or an unknown
            // keyword token that keeps only its name.
            instructionStatement.Production =
                (function.ToTerm().SetLabel("function")
                > Ast<FunctionAstNode>()
                .AddToCollectionProperty<VariableAstNode>(f => f.Members, AstChildrenFrom("function"))
                .SetProperty<string>(f => f.Name, AstValueOf(AstChildrenFrom("function"))))
                | (branch.ToTerm().SetLabel("branch").OnError(AdvanceToFunction)
                > Ast<BranchAstNode>().AddToCollectionProperty<InstructionAstNode>(b => b.Members, AstChildrenFrom("branch")))
                | (unknownFunction.ToTerm().SetLabel("unkfunction")
                > Ast<UnKnowFunc>()
                .SetProperty<string>(f => f.Name, AstValueOf(AstChildrenFrom("unkfunction"))))
                ;

            // --- branch ---
            branch.Production =
                (tkBranchStart + instructionStatement.ZeroOrMore().SetLabel("instructions") + subBranch.OneOrMore().SetLabel("subBranch") + tkBranchEnd)
                > Ast("branchSpec",
                    Ast<SubBranchAstNode>().AddToCollectionProperty<InstructionAstNode>(b => b.Members, AstChildrenFrom("instructions")),
                    AstChildrenFrom("subBranch"));

            // --- subBranch ---
            subBranch.Production =
                (tkMoreSubBranch + instructionStatement.ZeroOrMore().SetLabel("moresubbranches"))
                > Ast<SubBranchAstNode>()
                .AddToCollectionProperty<InstructionAstNode>(b => b.Members, AstChildrenFrom("moresubbranches"));
            
            // --- function ---
            function.Production =
                 (tkSingleExpression.SetLabel("name") + parameterList.SetLabel("parameterList").Optional())
                 > AstValueOf(AstFrom("name"), AstChildrenFrom("parameterList"));
                 

            // --- unknownFunction ---
            unknownFunction.Production =
                tkRPExpression.SetLabel("name")
                > AstValueOf(AstFrom("name"));
               
            // --- parameterList ---
            parameterList.Production =
                (parameterSpec.OneOrMore()).SetLabel("param")
                > AstFrom("param");

            // --- parameterSpec ---
            parameterSpec.Production =
                (constantParameter
                > new VariableTreeConstructionNode(Ast<VariableAstNode>()))
                | (variableAccess.OnError(AdvanceToFunction)
                > new VariableTreeConstructionNode(Ast<VariableAstNode>(), document, classificationProvider))
                ;
            // --- constantParameter ---
            constantParameter.Production =
                tkReal
                | tkInteger
                | tkParameterInterrogation
                | tkTRUE
                | tkFALSE
                | tkConstant
                | tkLPExpression
                | tkConversion
                | tkInputsCount.OnComplete(OnInputCountParameterComplete)
                | tkEnEno.OnComplete(OnEnenoParameterComplete)
                ;

            // --- variableAccess ---
            variableAccess.Production =
                (arrayAccess.SetLabel("field") + (tkDot + fieldAccess.SetLabel("field")
                    > AstFrom("field")).ZeroOrMore().SetLabel("morefields"))
                > Ast("Variable", AstFrom("field"), AstChildrenFrom("morefields"));

            // --- arrayAccess ---
            arrayAccess.Production =
                (tkIdentifier.SetLabel("identifier").Optional() + (arraySpecifier.Optional()).SetLabel("arr") + (arraySpecifier.Optional()).SetLabel("arrmore"))
                > Ast("arrayAccess", AstFrom("identifier"), AstConditionalFrom("arraySpec", "arr"), AstConditionalFrom("arraySpec", "arrmore"));

            // --- fieldAccess ---
            fieldAccess.Production =
                arrayAccess | elementAccess;
               
            // --- elementAccess ---
            elementAccess.Production =
                tkInteger.SetLabel("elementAccess").ToProduction();

            // --- arraySpecifier ---
            arraySpecifier.Production =
                (tkLBracket + arraySpecFields.SetLabel("arraySpec")
                + (tkComa + arraySpecFields.SetLabel("arraySpec") > AstFrom("arraySpec")).ZeroOrMore().SetLabel("morearraySpecs")
                + tkRBracket)
                > Ast("arraySpec", AstFrom("arraySpec"), AstChildrenFrom("morearraySpecs"));
            
            // --- arraySpecFields ---
            arraySpecFields.Production =
                (parameterSpec.SetLabel("parameterSpec") + (tkSeparator + parameterSpec.SetLabel("parameterSpec")).ZeroOrMore().SetLabel("parameterSpecs"))
                > Ast("arraySpecFields", AstFrom("parameterSpec"), AstChildrenFrom("parameterSpecs"));
        }
        #endregion

        /// <summary>
        /// Error handler for branches and variable parameters: peeks forward without consuming
        /// until the first function keyword, BST, NXB, BND or NewLine, then advances the real
        /// reader to that token so parsing resumes there.
        /// </summary>
        private IParserErrorResult AdvanceToFunction(IParserState state)
        {
            // At most one flag is set, because the scan breaks at the first match.
            bool expressionFound = false;
            bool lperpeFound = false;
            bool callFunctionFound = false;
            bool unkcallFunctionFound = false;
            // Push saves the position so that Pop can undo the look-ahead scan below.
            state.TokenReader.Push();
            while (!state.TokenReader.IsAtEnd)
            {
                // Keywords are checked before NewLine on each token, and the scan never passes the
                // line end, so only a keyword on the same line can be chosen.
                if (state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.keywordSingleExpression)
                {
                    expressionFound = true;
                    break;
                }
                if (state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.keywordBranchStart)
                {
                    lperpeFound = true;
                    break;
                }
                if (state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.keywordMoreSubBranch)
                {
                    callFunctionFound = true;
                    break;
                }
                if (state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.keywordBranchEnd)
                {
                    unkcallFunctionFound = true;
                    break;
                }
                if (state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.NewLine)
                {
                    break;
                }
                state.TokenReader.Advance();
            }
            // Restores the reader to where the error occurred; the actual skipping happens only in
            // the branch below that matches the set flag.
            state.TokenReader.Pop();

            if (expressionFound)
            {
                // No advance is made when the reader already sits on the target, for example when
                // the error token itself is a function keyword.
                if (state.TokenReader.LookAheadToken.Id != (int)LdAsciiToken.keywordSingleExpression)
                {
                    state.TokenReader.AdvanceTo((int)LdAsciiToken.keywordSingleExpression);
                }
            }
            else if (lperpeFound)
            {
                if (state.TokenReader.LookAheadToken.Id != (int)LdAsciiToken.keywordBranchStart)
                {
                    state.TokenReader.AdvanceTo((int)LdAsciiToken.keywordBranchStart);
                }
            }
            else if (callFunctionFound)
            {
                if (state.TokenReader.LookAheadToken.Id != (int)LdAsciiToken.keywordMoreSubBranch)
                {
                    state.TokenReader.AdvanceTo((int)LdAsciiToken.keywordMoreSubBranch);
                }
            }
            else if (unkcallFunctionFound)
            {
                if (state.TokenReader.LookAheadToken.Id != (int)LdAsciiToken.keywordBranchEnd)
                {
                    state.TokenReader.AdvanceTo((int)LdAsciiToken.keywordBranchEnd);
                }
            }

            else if (state.TokenReader.LookAheadToken.Id != (int)LdAsciiToken.NewLine)
            {
                // Nothing was found before the line end or end of input, so skip to the NewLine
                // and let the rung production close the line.
                state.TokenReader.AdvanceTo((int)LdAsciiToken.NewLine);
            }

            // Returning Continue lets the parse go on from the reader's new position.
            return ParserErrorResults.Continue;
        }
        /// <summary>
        /// Error handler for a rung's missing newline: skips tokens until the line can be closed or
        /// a new instruction can begin.
        /// </summary>
        private IParserErrorResult ErrorSingleLineEnd(IParserState state)
        {
            // A missing newline just before document end is tolerated: Ignore accepts the rung as
            // it is.
            if (state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.DocumentEnd)
                return ParserErrorResults.Ignore;

            while (!state.TokenReader.IsAtEnd)
            {
                if (state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.NewLine)
                {
                    // The newline is consumed here, so the rung ends at it.
                    state.TokenReader.Advance();
                    break;
                }
                else if (state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.keywordBranchEnd
                        || state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.keywordMoreSubBranch
                        || state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.keywordBranchStart)
                {
                    // On a branch keyword, the rest of the line is skipped up to, but not onto,
                    // the next NewLine or DocumentEnd.
                    int[] adv = new int[] { (int)LdAsciiToken.NewLine, (int)LdAsciiToken.DocumentEnd };
                    state.TokenReader.AdvanceTo(adv);
                    break;
                }
                else if (this.instructionStatement.CanMatch(state))
                    break;
                // A token that cannot start an instruction is dropped; when CanMatch succeeds the
                // loop stops instead, leaving the reader on that instruction.
                state.TokenReader.Advance();
            }
            return ParserErrorResults.Continue;
        }
        /// <summary>
        /// Accepts an inputs-count token only when the character after it is a separator and the
        /// nearest earlier non-whitespace token is a function keyword whose mapped name the model
        /// reports as an input POU.
        /// </summary>
        private bool IsPreviewFunctionInputs(IParserState state)
        {
            if (!IsNextSeparator(state))
                return false;

            // Starts two below the last index and decrements before reading, so the first token
            // examined is at Count - 3; with 10 tokens the scan reads indexes 7 down to 0.
            int tokenPos = TokenList.Tokens.Count - 1 - 1;
            while (tokenPos > 0)
            {
                tokenPos--;
                IToken prevToken = TokenList.Tokens[tokenPos];
                if (prevToken == null)
                    return false;
                // Whitespace and line terminator tokens are skipped; the first token of any other
                // kind decides the result.
                if (prevToken.Id == (int)LdAsciiToken.WhiteSpaces
                    || prevToken.Id == (int)LdAsciiToken.LineTerminator)
                    continue;
                else
                {
                    if (prevToken.Id == (int)LdAsciiToken.keywordSingleExpression)
                    {
                        return IsFunctionHasInuptsCount(state, prevToken);
                    }
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Accepts an EnEno token after the separator check in three forms, found by skipping
        /// whitespace backward: directly after a function keyword that is not instanciable; after
        /// an identifier that itself follows an instanciable function keyword; or after an
        /// inputs-count token that follows an input-POU function keyword. In each form
        /// IsFunctionHasEnEnoProvidedReadonly must return true for that function.
        /// </summary>
        private bool IsPreviewFunctionEnEnoProvided(IParserState state)
        {
            if (!IsNextSeparator(state))
                return false;

            // Which of these is set records the token found before the function keyword and
            // decides which check the second loop makes.
            bool isParameterOpen = false;
            bool isLBrace = false;
            int tokenPos = TokenList.Tokens.Count - 1 - 1;
            while (tokenPos > 0)
            {
                tokenPos--;
                IToken prevToken = TokenList.Tokens[tokenPos];
                if (prevToken == null)
                    return false;
                if (prevToken.Id == (int)LdAsciiToken.WhiteSpaces
                    || prevToken.Id == (int)LdAsciiToken.LineTerminator)
                    continue;
                else
                {
                    if (prevToken.Id == (int)LdAsciiToken.identifier)
                    {
                        isParameterOpen = true;
                        break;
                    }
                    if (prevToken.Id == (int)LdAsciiToken.InputsCountParameter)
                    {
                        isLBrace = true;
                        break;
                    }
                    if (prevToken.Id == (int)LdAsciiToken.keywordSingleExpression)
                    {
                        if (!IsFunctionHasEnEnoProvidedReadonly(state, prevToken))
                            return false;
                        if (IsFunctionInstanciable(state, prevToken))
                            return false;
                        return true ;
                    }
                    return false;
                }
            }
            // Continues from where the first loop broke, without resetting tokenPos, to find the
            // token before the identifier or inputs-count token.
            while (tokenPos > 0)
            {
                tokenPos--;
                IToken prevToken = TokenList.Tokens[tokenPos];
                if (prevToken == null)
                    return false;
                if (prevToken.Id == (int)LdAsciiToken.WhiteSpaces
                    || prevToken.Id == (int)LdAsciiToken.LineTerminator)
                    continue;
                else
                {
                    if (prevToken.Id == (int)LdAsciiToken.keywordSingleExpression)
                    {
                        if (!IsFunctionHasEnEnoProvidedReadonly(state, prevToken))
                            return false;
                        if (isParameterOpen && IsFunctionInstanciable(state, prevToken))
                            return true;
                        if (isLBrace && IsFunctionHasInuptsCount(state, prevToken))
                            return true;
                    }
                    // Any other non-whitespace token there rejects the parameter.
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// This and the next two helpers take the token's snapshot text and map it through
        /// GetMapingName before asking the model about it.
        /// </summary>
        private bool IsFunctionHasInuptsCount(IParserState state, IToken token)
        {
            string func = state.Snapshot.GetSubstring(token.TextRange);
            func = instructionListEditor.GetMapingName(func);
            if (instructionListEditor.IsInputPouName(func))
                return true;
            return false;
        }
        private bool IsFunctionInstanciable(IParserState state, IToken token)
        {
            string func = state.Snapshot.GetSubstring(token.TextRange);
            func = instructionListEditor.GetMapingName(func);
            if (instructionListEditor.IsPouInstanciable(func))
                return true;
            return false;
        }
        /// <summary>
        /// True only when the model finds a POU for the mapped name and HasEnEnoProvidedReadonly is
        /// false for it; an unknown function gives false.
        /// </summary>
        private bool IsFunctionHasEnEnoProvidedReadonly(IParserState state, IToken token)
        {
            string func = state.Snapshot.GetSubstring(token.TextRange);
            func = instructionListEditor.GetMapingName(func);
            IAcfPou pou = instructionListEditor.FindPou(func);
            if (pou == null)
                return false;
            if (instructionListEditor.HasEnEnoProvidedReadonly(pou))
                return false;
            return true;
        }

        /// <summary>
        /// True at document end, or when the single character at the reader's offset is a space,
        /// tab, carriage return or line feed; any other character, such as a bracket, gives false.
        /// </summary>
        private bool IsNextSeparator(IParserState state)
        {
            // If there's no next token, we're at the end so accept tokens
            if (state.TokenReader.LookAheadToken.Id == (int)LdAsciiToken.DocumentEnd) //DocumentEnd
                return true;

            string text = state.Snapshot.GetSubstring(state.TokenReader.Offset, 1);

            return text == " " || text == "\t" || text == "\r" || text == "\n";
        }

        /// <summary>
        /// Completion callback for an inputs-count token. Both checks report the same warning and
        /// the parse goes on; for example, in:=1 warns through the case-insensitive match, while
        /// another inputs-count text after an input-POU function and followed by a space passes.
        /// </summary>
        private void OnInputCountParameterComplete(IParserState state)
        {
            // TokenReader.Token is the token just completed, so its range gives the parameter
            // text.
            string snapShot = state.Snapshot.GetSubstring(state.TokenReader.Token.TextRange);
            if (String.Compare(snapShot, InuptsCount0, System.StringComparison.OrdinalIgnoreCase) == 0
                || String.Compare(snapShot, InuptsCount1, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Non standard syntax
                state.ReportError(ParseErrorLevel.Warning, TextLDResource.OptionalParameterErrorMsg, state.TokenReader.Token);
                return;
            }

            if (!IsPreviewFunctionInputs(state))
            {
                state.ReportError(ParseErrorLevel.Warning, TextLDResource.OptionalParameterErrorMsg, state.TokenReader.Token);
            }
        }

        /// <summary>
        /// Completion callback for an EnEno token: warns unless the look-back check accepts the
        /// token in one of its three forms.
        /// </summary>
        private void OnEnenoParameterComplete(IParserState state)
        {
            if (!IsPreviewFunctionEnEnoProvided(state))
            {
                state.ReportError(ParseErrorLevel.Warning, TextLDResource.OptionalParameterErrorMsg, state.TokenReader.Token);
            }
        }
    }
    #endregion
}
