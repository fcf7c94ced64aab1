namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Parsing
{
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax;

    /// <summary>
    /// Token ids that the case corrector reacts to, as the LD ASCII lexer gives them: a space typed
    /// (BitNC) after an instruction or after BST.
    /// </summary>
    public enum LDTokenType
    {
        BitNC = LdAsciiToken.WhiteSpaces,
        Instruction = LdAsciiToken.keywordSingleExpression,
        OpenBracket = LdAsciiToken.keywordBranchStart,
        CloseBracket = LdAsciiToken.keywordBranchEnd,
        EndOfLine = LdAsciiToken.NewLine
    }
}
