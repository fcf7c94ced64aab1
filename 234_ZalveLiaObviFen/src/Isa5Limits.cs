/*
 * Holds numeric limits; the LD rung comment length limit is 255.
 */
namespace ZalveLia.ObviFen
{
  public static class Isa5Limits
  {
    #region properties

    public const int LdRungMaximumCommentLength = 255;

    #endregion
  }
}
