using System;

namespace ZalveLia.MLConverter.Mapping
{
    /// <summary>
    /// This class computes a condensed version of a POU body so it is much easier to make body comparisons.
    /// </summary>
    public class CondensedPouBody : IComparable<CondensedPouBody>
    {
        #region private attributes

        private readonly string _condensedPouBody;

        #endregion

        #region constructors

        public CondensedPouBody(string pouBody)
        {
            _condensedPouBody = ComputeCondensedPouBody(pouBody);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Computes a condensed body where :
        ///  - The first line is removed
        ///  - all spaces are removed
        ///  - all newlines are removed
        ///  - all comments are removed.
        /// </summary>
        /// <returns></returns>
        private static string ComputeCondensedPouBody(string body)
        {
            // Removes first line.
            var result = body;
            // Only the text after the first "\n" is kept, so a body without any newline is kept
            // whole. For example, "#info= QLD\nBOF" keeps "BOF".
            var firstLineReturnPosition = result.IndexOf("\n", StringComparison.InvariantCultureIgnoreCase);
            if (firstLineReturnPosition >= 0)
            {
                result = result.Remove(0, firstLineReturnPosition + "\n".Length);
            }

            // Removes spaces and new lines
            result = result.Replace(" ", string.Empty);
            // Only spaces and "\n" are stripped. Tabs and "\r" stay, so CRLF and LF versions of
            // the same body condense to different lengths.
            result = result.Replace("\n", string.Empty);

            // Removes comments
            // Will treat incomplete comments as comments.
            bool mightContainMoreComment;
            // Each pass removes the first start marker up to the first end marker, and the loop
            // runs again until no start marker comes before an end marker. An unmatched or
            // reversed pair ends the loop and stays in the text.
            do
            {
                var startCommentPositon = result.IndexOf(Constants.CommentBeginWithParenthesys, StringComparison.InvariantCultureIgnoreCase);
                var endCommentPosition = result.IndexOf("*)", StringComparison.InvariantCultureIgnoreCase);

                // Check if end comment is after begin comment.
                if (startCommentPositon >= 0 && endCommentPosition >= 0 && startCommentPositon < endCommentPosition)
                {
                    result = result.Remove(startCommentPositon, endCommentPosition - startCommentPositon + Constants.CommentBeginWithParenthesys.Length);
                    mightContainMoreComment = true;
                }
                else
                {
                    // Only incomplete comment are left
                    mightContainMoreComment = false;
                }
            }
            while (mightContainMoreComment);

            return result;
        }

        #endregion

        #region IComparable<CondensedPouBody> Members

        /// <summary>
        /// Ordering is by condensed length only, so two different bodies of equal length compare as
        /// 0 and are treated as the same.
        /// </summary>
        public int CompareTo(CondensedPouBody other)
        {
            return Compare(this, other);
        }

        #endregion

        #region public static methods

        /// <summary>
        /// Compares the pou body's length.
        /// Do not compare the actual string, because the versions in the original STF file and MicroLogixConverter may have different ordering. 
        ///   e.g. ORDERING: SOR, OTE, LBL .... EOR Vs. SOR, LBL, .... OTE , EOR
        /// Do not compare case, since the tool does not guarantee to maintain the same capitalization for all tokens.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int Compare(CondensedPouBody x, CondensedPouBody y)
        {
            // A null body sorts before any non-null body, and two nulls compare as equal.
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            return x._condensedPouBody.Length.CompareTo(y._condensedPouBody.Length);
        }
        #endregion
    }
}
