/*
 * Holds the text of an SFC comment and converts between plain text and Structured Text comment
 * form, which wraps text in "(*" and "*)". Equality and hashing depend only on the stored text, so
 * two instances with the same text are equal. Equals rejects a mismatched hash first, then checks
 * the type and compares the text.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
  public class Isa5SfcComment : AcfElement
  {
    private string _comment;

    #region Overrides of AcfCommentedElement

    protected override string GetCommentCore()
    {
      return _comment;
    }

    protected override void SetCommentCore(string comment)
    {
      _comment = comment;
    }

    #endregion

    #region Implementation

    private const string StLeftDelimiter = "(*";
    private const string StRightDelimiter = "*)";

    /// <summary>
    /// A trailing "*)" is removed only after a leading "(*" was removed. So "(*abc*)" gives "abc",
    /// "(*abc" gives "abc", and "abc*)" comes back unchanged. A null argument throws at StartsWith.
    /// </summary>
    public static string TrimAnyStDelimiter(string stComment)
    {
      if (!stComment.StartsWith(StLeftDelimiter))
        return stComment;

      stComment = stComment.Substring(StLeftDelimiter.Length, stComment.Length - StLeftDelimiter.Length);
      return stComment.EndsWith(StRightDelimiter) ? stComment.Substring(0, stComment.Length - StRightDelimiter.Length) : stComment;
    }

    public static string MakeStComment(string comment)
    {
      return string.Concat(StLeftDelimiter, comment, StRightDelimiter);
    }

    #endregion

    #region Overrides of AcfElement

    /// <summary>
    /// With no text the hash comes from the type, so every instance without text shares one hash.
    /// </summary>
    public override int GetHashCode()
    {
      return _comment == null ? GetType().GetHashCode() : _comment.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(obj, this))
        return true;

      if (obj == null)
        return false;

      if (obj.GetHashCode() != GetHashCode())
        return false;

      var sfcComment = obj as Isa5SfcComment;
      if (sfcComment == null)
        return false;

      return _comment == sfcComment._comment;
    }

    #endregion
  }
}
