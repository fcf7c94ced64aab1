namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    /// <summary>
    /// The tokens of the LD ASCII language, with the ids of TokenId that the tagger colours.
    /// TRUE and FALSE are both Boolean tokens; the end of the text is the end token, -1.
    /// </summary>
    public enum LdAsciiToken
    {
        DocumentEnd = -1,
        WhiteSpaces = TokenId.Whitespace,
        NewLine = TokenId.NewLine,
        identifier = TokenId.Identifier,
        Dot = TokenId.Dot,
        Comma = TokenId.Comma,
        LBracket = TokenId.OpenSquareBracket,
        RBracket = TokenId.ClosedSquareBracket,
        IntegerNumber = TokenId.Integer,
        RealNumber = TokenId.Float,
        LineTerminator = 10,
        keywordSingleExpression = TokenId.Function,
        keywordBranchStart = TokenId.BranchStart,
        keywordBranchEnd = TokenId.BranchEnd,
        keywordMoreSubBranch = TokenId.NextBranch,
        TRUE = TokenId.Boolean,
        FALSE = TokenId.Boolean,
        ParameterInterrogation = TokenId.Question,
        keywordRPExpression = TokenId.UnKnown,
        constant = TokenId.ConstantString,
        Separator = TokenId.Operator,
        keywordLPExpression = TokenId.Pound,
        InputsCountParameter = TokenId.InputsCount,
        EnEnoParameter = TokenId.Eneno,
        Tab = TokenId.Tab,
        Conversion = TokenId.OtherSystemNumber
    }
}
