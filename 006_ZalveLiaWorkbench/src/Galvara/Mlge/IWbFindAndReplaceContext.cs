/*
 * Carries a search's caller data and replace flag, plus methods that find or replace in a given
 * text buffer.
 */
namespace ZalveLia.Workbench.Galvara.Mlge
{
  public interface IWbFindAndReplaceContext
  {
    object UserContext { get; set; }
    bool IsReplace { get; }

    bool FindText(string buffer);
    /// <summary>
    /// The longer overloads also give the match's start index and length as unsigned counts.
    /// </summary>
    bool FindText(string buffer, out uint indexPatternFound, out uint lengthPatternfound);

    bool FindAndReplaceText(string buffer, out string bufferWithPatternReplaced);
    bool FindAndReplaceText(string buffer, out string bufferWithPatternReplaced, out uint indexPatternFound, out uint lengthPatternfound, out uint lengthPatternReplaced);
  }
}
