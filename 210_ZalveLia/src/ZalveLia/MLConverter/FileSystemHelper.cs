/*
 * Checks lengths against limits of 260 for full paths and 248 for directories; a length equal to
 * the limit already counts as too long.
 */
namespace ZalveLia.MLConverter
{
  public static class FileSystemHelper
  {
    public const int MaxPath = 260;
    public const int MaxDir = MaxPath - 12;
    public static bool IsFullnameTooLong(string fullname)
    {
      return fullname.Length >= MaxPath;
    }
    public static bool IsDirnameTooLong(string dirname)
    {
      return dirname.Length >= MaxDir;
    }
  }
}
