namespace ZalveLia.MLConverter.Mapping
{
    /// <summary>
    /// Marks of the textual ladder (QLD) that the converter writes and reads back: comments are
    /// enclosed in "(*" and "*)", and a MicroLogix identifier may be written in single quotes.
    /// </summary>
    internal static class Constants
    {
        public const string CommentBeginWithParenthesys = "(*";

        public const string CommentEndWithParenthesys = "*)";

        public const char SingleQuoteCharacter = '\'';
    }
}
