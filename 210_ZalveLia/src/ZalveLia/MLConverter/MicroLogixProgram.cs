/*
 * Pairs a program's SlcProgramName with its CcwProgramName and holds the CommentEas that goes with
 * it.
 */
using ZalveLia.MLConverter.Comments;

namespace ZalveLia.MLConverter
{
  [System.Diagnostics.DebuggerDisplay("{SlcProgramName} -> {CcwProgramName}")]
  public class MicroLogixProgram
  {
    #region Properties
    public string SlcProgramName { get; set; }
    public string CcwProgramName { get; set; }
    public CommentEas CommentEas;
    #endregion
  }
}
