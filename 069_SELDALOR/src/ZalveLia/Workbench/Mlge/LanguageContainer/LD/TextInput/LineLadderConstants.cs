namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput
{
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax;

    /// <summary>
    /// Token ids that the IntelliSense code looks for, as the LD ASCII lexer gives them. Chains,
    /// assignments, parentheses and comments are not in that language: their ids are never given.
    /// </summary>
    public enum LineLadderConstants
    {
        Identifier = LdAsciiToken.identifier,
        Literal = LdAsciiToken.constant,
        FunctionReference = LdAsciiToken.keywordSingleExpression,
        OpenSquareBracket = LdAsciiToken.LBracket,
        CloseSquareBracket = LdAsciiToken.RBracket,
        RungEnd = LdAsciiToken.DocumentEnd,
        ToEdgeChain = 101,
        ToStepChain = 102,
        ToActionChain = 103,
        AssigningVariable = 104,
        AssigningVariable2 = 105,
        OpenParenthesis = 106,
        CloseParenthesis = 107
    }

    /// <summary>Line and comment token ids; the LD ASCII language has line ends and no comments.</summary>
    public enum Tokens
    {
        LineTerminator = LdAsciiToken.NewLine,
        BlockComment = 108,
        LineComment = 109
    }

    /// <summary>The lexical states of the LD ASCII lexer: it has one, in which function names are keywords.</summary>
    public enum LexicalState
    {
        KeyWords = LdAsciiLexicalStateId.Default
    }
}
